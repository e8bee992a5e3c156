using System;
using System.IO;
using System.Linq;
using System.Text;
using CalvaFen.Controllers;
using CalvaFen.Enums;
using CalvaFen.Models;
using Xunit;

namespace CalvaFen.Tests
{
    /// <summary>
    /// Payments of a BGMax file matched to a test company's invoices and orders and booked there,
    /// through AppForm's own import path.
    /// </summary>
    public class BookingTests
    {
        /// <summary>A BGMax file dated 2024-03-15 with one payment record per (reference, amount).</summary>
        private static string BgMax(string folder, params Tuple<string, decimal>[] payments)
        {
            var lines = new[] { "01BGMAX               0120240315101010123456TEST".PadRight(80) }
                .Concat(payments.Select(p => ("200000012345" + p.Item1.PadRight(25) + ((long)(p.Item2 * 100)).ToString("D18")).PadRight(80)));
            var file = Path.Combine(folder, "bg.txt");
            File.WriteAllLines(file, lines, Encoding.GetEncoding("iso-8859-1"));
            return file;
        }

        private static Tuple<string, decimal> P(string reference, decimal amount) => Tuple.Create(reference, amount);

        private static ImportResult Row(string reference) => ApplicationController.Result.Items.Single(r => r.Reference == reference);

        [Fact]
        public void BgMaxPaymentsAreBookedOnInvoicesAndOverpaymentsAndUnknownReferencesShown()
        {
            TestSupport.ResetData();
            var company = CompanyFile.Create("Testbolaget AB", new[]
            {
                CompanyFile.Invoice(1001, 500, "Kund Ett"),
                CompanyFile.Invoice(1002, 300)
            });
            var file = BgMax(TestSupport.NewFolder("in"), P("1001", 200m), P("1002", 350m), P("9999", 100m));

            using (var form = TestSupport.NewAppForm())
            using (var answers = new TestSupport.DialogAnswerer(null))
            {
                TestSupport.Import(form, InputFileType.BGMAX, file);
                Assert.Empty(answers.Messages);

                var paid = Row("1001");
                Assert.Equal("Betalning skapad", paid.StatusText);
                Assert.Equal(200, paid.Amount);
                Assert.Equal(300, paid.Saldo);
                Assert.Equal("Kund Ett", paid.CustomerName);
                Assert.Equal("SEK", paid.Currency);
                Assert.Equal(DateTime.Today.AddDays(30), paid.DueDate);
                Assert.Equal(new DateTime(2024, 3, 15), paid.PaymentDate);
                Assert.Equal(300, CompanyFile.Balance(company, 1001));

                Assert.Equal(0, CompanyFile.Balance(company, 1002));
                var over = (Overpayment[])TestSupport.Field<System.Windows.Forms.DataGridView>(form, "OverpaymentsGV").DataSource;
                Assert.Equal(1002, over.Single().InvoiceNumber);
                Assert.Equal(50m, over.Single().Excess);

                Assert.Equal("Hittade inte en obetald faktura", Row("9999").StatusText);
                Assert.Equal(2, CompanyFile.Read(company).Payments.Count);
                Assert.False(File.Exists(file));
                Assert.Single(Directory.GetFiles(Path.Combine(Path.GetDirectoryName(file), "Imported")));
            }
        }
    }
}
