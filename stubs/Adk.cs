// Stand-in for Visma Administration's interface BELNOLIO.Adk (the accounting program's company
// database, which needs the host program and cannot run here). One company is one plain file,
// company.xml, in the company's folder: the company name and VAT rates, invoices, orders and the
// customer payments booked on invoices. AdkUtils.OpenCompany opens it; the model classes work on the
// open company and every AddRecord/UpdateRecord writes the file back.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using BELNOLIO.Adk.Models;

namespace BELNOLIO.Adk
{
    public static class AdkRegInfo
    {
        public static string GetProgramPath() => string.Empty;
    }

    /// <summary>The contents of company.xml.</summary>
    public class Company
    {
        public const string FileName = "company.xml";

        public string Name { get; set; }
        public double Vat1 { get; set; }
        public double Vat2 { get; set; }
        public double Vat3 { get; set; }
        public double Vat4 { get; set; }
        public List<Invoice> Invoices { get; set; } = new List<Invoice>();
        public List<Order> Orders { get; set; } = new List<Order>();
        public List<CustomerPayment> Payments { get; set; } = new List<CustomerPayment>();

        [XmlIgnore]
        public string Folder { get; set; }

        public static Company Load(string folder)
        {
            var file = Path.Combine(folder, FileName);
            if (!File.Exists(file))
                throw new FileNotFoundException("Företagsfilen saknas: " + file);
            using (var reader = new StreamReader(file))
            {
                var company = (Company)new XmlSerializer(typeof(Company)).Deserialize(reader);
                company.Folder = folder;
                return company;
            }
        }

        public void Save(string folder)
        {
            Directory.CreateDirectory(folder);
            using (var writer = new StreamWriter(Path.Combine(folder, FileName)))
                new XmlSerializer(typeof(Company)).Serialize(writer, this);
        }
    }

    public class AdkUtils : IDisposable
    {
        public static bool CurrencyClientActive { get; set; }

        /// <summary>The company the model classes work on; null when none is open.</summary>
        internal static Company Current { get; private set; }

        internal static Company Open => Current ?? throw new InvalidOperationException("Inget företag är öppnat.");

        internal static void Save() => Current.Save(Current.Folder);

        public void OpenCompany(string folder)
        {
            Current = Company.Load(folder);
        }

        public void Dispose()
        {
            Current = null;
        }
    }

    /// <summary>Copies a record's public fields, as a model reads or writes its current record.</summary>
    internal static class Record
    {
        internal static void Copy<T>(T from, T to)
        {
            foreach (var p in typeof(T).GetProperties().Where(p => p.CanRead && p.CanWrite))
                p.SetValue(to, p.GetValue(from));
        }
    }
}

namespace BELNOLIO.Adk.Models
{
    /// <summary>
    /// An invoice ("F") or credit invoice ("K"). AdkNavFind/AdkNavFirst/AdkNavNext make a stored
    /// invoice the current record and read it into this object.
    /// </summary>
    public class Invoice : IDisposable
    {
        private Invoice current;
        private int position = -1;

        public long Document_number { get; set; }
        public string Type_of_invoice { get; set; } = "F";
        public long Order_number { get; set; }
        public string Customer_name { get; set; }
        public string Currency_code { get; set; } = "SEK";
        public double Currency_rate { get; set; } = 1;
        public DateTime Document_date1 { get; set; } = DateTime.Today;
        public DateTime? DueDate { get; set; }
        public double Total_amount { get; set; }
        public double Balance { get; set; }
        public string Your_reference { get; set; } = "";
        public string Contract_number { get; set; }
        public string Customer_order_number { get; set; }
        public long Credit_document { get; set; }
        public bool Document_printed { get; set; }

        public bool AdkNavFind(string key, bool a, bool b)
        {
            var list = AdkUtils.Open.Invoices;
            return Select(list.FindIndex(i => i.Document_number.ToString() == key));
        }

        public bool AdkNavFirst() => Select(0);

        public bool AdkNavNext() => Select(position + 1);

        private bool Select(int index)
        {
            var list = AdkUtils.Open.Invoices;
            if (index < 0 || index >= list.Count)
                return false;
            position = index;
            current = list[index];
            Record.Copy(current, this);
            return true;
        }

        /// <summary>Makes a new invoice from the order named in Order_number and marks the order invoiced.</summary>
        public void AddRecord()
        {
            var company = AdkUtils.Open;
            var order = company.Orders.FirstOrDefault(o => o.Document_number == Order_number)
                ?? throw new InvalidOperationException("Order " + Order_number + " finns inte.");
            var invoice = new Invoice
            {
                Document_number = company.Invoices.Select(i => i.Document_number).DefaultIfEmpty(0).Max() + 1,
                Order_number = order.Document_number,
                Customer_name = order.Customer_name,
                Currency_code = order.Currency_code,
                DueDate = DateTime.Today.AddDays(30),
                Total_amount = order.Total_amount,
                Balance = order.Total_amount,
                Your_reference = order.Your_reference
            };
            company.Invoices.Add(invoice);
            order.Invoice_number = invoice.Document_number;
            AdkUtils.Save();
            Select(company.Invoices.Count - 1);
        }

        public void UpdateRecord()
        {
            Record.Copy(this, current ?? throw new InvalidOperationException("Ingen faktura vald."));
            AdkUtils.Save();
        }

        public void Dispose() { }
    }

    /// <summary>An order; MatchOnKeyField/AdkNavFirst/AdkNavNext read a stored order into this object.</summary>
    public class Order : IDisposable
    {
        private int position = -1;

        public long Document_number { get; set; }
        public DateTime? OrderDate { get; set; }
        public bool Document_cancelled { get; set; }
        public bool Order_delivered { get; set; }
        public string Customer_name { get; set; }
        public string Currency_code { get; set; } = "SEK";
        public double Total_amount { get; set; }
        public string Text1 { get; set; }
        public string Text2 { get; set; }
        public string Text3 { get; set; }
        public long Invoice_number { get; set; }
        public string Your_reference { get; set; } = "";

        public bool MatchOnKeyField(string key) =>
            Select(AdkUtils.Open.Orders.FindIndex(o => o.Document_number.ToString() == key));

        public bool AdkNavFirst() => Select(0);

        public bool AdkNavNext() => Select(position + 1);

        private bool Select(int index)
        {
            var list = AdkUtils.Open.Orders;
            if (index < 0 || index >= list.Count)
                return false;
            position = index;
            Record.Copy(list[index], this);
            return true;
        }

        public void Dispose() { }
    }

    /// <summary>
    /// A customer payment on an invoice. Amount and the write-off lower the invoice's balance; the
    /// fee and tax are parts of the amount booked on their own codes.
    /// </summary>
    public class CustomerPayment : IDisposable
    {
        public long Invoice_number { get; set; }
        public DateTime Payment_date { get; set; }
        public double Amount { get; set; }
        public string Payment_code { get; set; }
        public double Fee_amount { get; set; }
        public string Fee_code { get; set; }
        public double Tax_amount { get; set; }
        public string Tax_code { get; set; }
        public double Write_off_amount { get; set; }
        public string Write_off_code { get; set; }

        public void AddRecord()
        {
            var company = AdkUtils.Open;
            var invoice = company.Invoices.FirstOrDefault(i => i.Document_number == Invoice_number)
                ?? throw new InvalidOperationException("Faktura " + Invoice_number + " finns inte.");
            var payment = new CustomerPayment();
            Record.Copy(this, payment);
            company.Payments.Add(payment);
            invoice.Balance = Math.Round(invoice.Balance - Amount - Write_off_amount, 2);
            AdkUtils.Save();
        }

        public void Dispose() { }
    }

    /// <summary>Company parameters; field 0 is the company name.</summary>
    public class Prm : IDisposable
    {
        private string name;

        public void AdkNavFirst() { name = AdkUtils.Open.Name; }

        public string AsString(int field)
        {
            if (field != 0)
                throw new ArgumentOutOfRangeException(nameof(field));
            return name;
        }

        public void Dispose() { }
    }

    /// <summary>Company parameters: the VAT rates.</summary>
    public class Prm2 : IDisposable
    {
        public void AdkNavFirst()
        {
            var company = AdkUtils.Open;
            Vat1 = company.Vat1;
            Vat2 = company.Vat2;
            Vat3 = company.Vat3;
            Vat4 = company.Vat4;
        }

        public double Vat1 { get; set; }
        public double Vat2 { get; set; }
        public double Vat3 { get; set; }
        public double Vat4 { get; set; }
        public void Dispose() { }
    }
}
