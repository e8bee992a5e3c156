// SKELETON (to be filled for issue 3): stand-in for Visma Administration's interface BELNOLIO.Adk.
using System;

namespace BELNOLIO.Adk
{
    public static class AdkRegInfo
    {
        public static string GetProgramPath() => string.Empty;
    }

    public class AdkUtils : IDisposable
    {
        public static bool CurrencyClientActive { get; set; }
        public void Dispose() { }
    }
}

namespace BELNOLIO.Adk.Models
{
    public class Invoice : IDisposable
    {
        public bool AdkNavFind(string key, bool a, bool b) => throw new NotImplementedException();
        public double Balance { get; set; }
        public double Total_amount { get; set; }
        public string Type_of_invoice { get; set; }
        public DateTime? DueDate { get; set; }
        public string Customer_name { get; set; }
        public string Currency_code { get; set; }
        public long Order_number { get; set; }
        public double Currency_rate { get; set; }
        public long Document_number { get; set; }
        public DateTime Document_date1 { get; set; }
        public bool Document_printed { get; set; }
        public void AddRecord() => throw new NotImplementedException();
        public void UpdateRecord() => throw new NotImplementedException();
        public void Dispose() { }
    }

    public class Order : IDisposable
    {
        public bool MatchOnKeyField(string key) => throw new NotImplementedException();
        public bool Document_cancelled { get; set; }
        public bool Order_delivered { get; set; }
        public DateTime? OrderDate { get; set; }
        public void Dispose() { }
    }

    public class Prm : IDisposable
    {
        public void AdkNavFirst() { }
        public string AsString(int field) => throw new NotImplementedException();
        public void Dispose() { }
    }

    public class Prm2 : IDisposable
    {
        public void AdkNavFirst() { }
        public double Vat1 { get; set; }
        public double Vat2 { get; set; }
        public double Vat3 { get; set; }
        public double Vat4 { get; set; }
        public void Dispose() { }
    }
}
