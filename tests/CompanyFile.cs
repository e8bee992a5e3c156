using System;
using System.Linq;
using BELNOLIO.Adk;
using BELNOLIO.Adk.Models;

namespace CalvaFen.Tests
{
    /// <summary>
    /// A company of the accounting stand-in for a test: writes its company.xml into a new folder
    /// under the data folder, chooses it as the program's company, and reads it back.
    /// </summary>
    public static class CompanyFile
    {
        /// <summary>Writes the company and sets Properties.Settings.Default.LastCompany to its folder.</summary>
        public static string Create(string name, Invoice[] invoices, Order[] orders = null)
        {
            var folder = TestSupport.NewFolder("company-" + Guid.NewGuid().ToString("N"));
            new Company { Name = name, Vat1 = 25, Vat2 = 12, Vat3 = 6, Invoices = invoices.ToList(), Orders = (orders ?? new Order[0]).ToList() }.Save(folder);
            Properties.Settings.Default.LastCompany = folder;
            return folder;
        }

        /// <summary>An open invoice of the amount, due in 30 days.</summary>
        public static Invoice Invoice(long number, double amount, string customer = "Kund AB")
        {
            return new Invoice { Document_number = number, Total_amount = amount, Balance = amount, Customer_name = customer, DueDate = DateTime.Today.AddDays(30) };
        }

        public static Company Read(string folder) => Company.Load(folder);

        public static double Balance(string folder, long invoice) => Read(folder).Invoices.Single(i => i.Document_number == invoice).Balance;
    }
}
