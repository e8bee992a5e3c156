/*
 * Runs whole imports against a test company file and checks both the result rows and the records
 * written. Each test resets data and settings with TestSupport.ResetData, builds the company with
 * CompanyFile, writes an input file and runs it through a new AppForm. It then reads
 * ApplicationController.Result and the company file back. DialogAnswerer collects the texts of any
 * message boxes, so an empty Messages list means no dialog was shown.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using BELNOLIO.Adk.Models;
using CalvaFen.Controllers;
using CalvaFen.DataTypes;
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
            // One header line, then one 80-character record per payment: the reference padded to
            // 25 characters and the amount in hundredths as 18 digits. Example: 350m becomes
            // 35000, written as 000000000000035000.
            var lines = new[] { "01BGMAX               0120240315101010123456TEST".PadRight(80) }
                .Concat(payments.Select(p => ("200000012345" + p.Item1.PadRight(25) + ((long)(p.Item2 * 100)).ToString("D18")).PadRight(80)));
            var file = Path.Combine(folder, "bg.txt");
            // The file is written as ISO-8859-1.
            File.WriteAllLines(file, lines, Encoding.GetEncoding("iso-8859-1"));
            return file;
        }

        private static Tuple<string, decimal> P(string reference, decimal amount) => Tuple.Create(reference, amount);

        /// <summary>
        /// Single throws unless exactly one row has the reference, so each test keeps its
        /// references distinct; Row(null) finds the row whose Reference is null.
        /// </summary>
        private static ImportResult Row(string reference) => ApplicationController.Result.Items.Single(r => r.Reference == reference);

        [Fact]
        public void BgMaxPaymentsAreBookedOnInvoicesAndOverpaymentsAndUnknownReferencesShown()
        {
            // Invoice 1001 (500) gets 200 and keeps 300 open. Invoice 1002 (300) gets 350, so 300
            // is booked and 50 is reported as overpaid. Reference 9999 hits nothing, and no
            // payment is written for it.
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
                // Only two payments are written, because 9999 was never matched.
                Assert.Equal(2, CompanyFile.Read(company).Payments.Count);
                // After a successful import, the input file is moved into an Imported folder next
                // to it.
                Assert.False(File.Exists(file));
                Assert.Single(Directory.GetFiles(Path.Combine(Path.GetDirectoryName(file), "Imported")));
            }
        }

        [Fact]
        public void OrderTextContractCustomerOrderAndYourReferenceSearchesFindTheirInvoicesAndAStandaloneOrderGetsOne()
        {
            TestSupport.ResetData();
            var settings = Globals.Instance.Settings;
            settings.SearchRefOnOrder = settings.SearchRefOnOrderText1 = settings.SearchContractNo = settings.SearchCustomerOrderNo = true;
            settings.SearchYourRef = settings.CreateInvoicesForStandaloneOrders = true;
            var contract = CompanyFile.Invoice(1013, 300);
            contract.Contract_number = "K-9";
            var customerOrder = CompanyFile.Invoice(1014, 400);
            customerOrder.Customer_order_number = "CO-4";
            var yourRef = CompanyFile.Invoice(1015, 500);
            // The your-reference is 25 characters long, the full width of the reference field
            // BgMax writes, so it matches uncut.
            yourRef.Your_reference = "4455667788990011223344556";
            var company = CompanyFile.Create("Testbolaget AB", new[] { CompanyFile.Invoice(1011, 100), CompanyFile.Invoice(1012, 200), contract, customerOrder, yourRef }, new[]
            {
                new Order { Document_number = 5001, OrderDate = DateTime.Today, Invoice_number = 1011 },
                new Order { Document_number = 5002, OrderDate = DateTime.Today, Text1 = "WEB77", Invoice_number = 1012 },
                new Order { Document_number = 5003, OrderDate = DateTime.Today.AddDays(-2), Order_delivered = true, Customer_name = "Kund Tre", Total_amount = 600 }
            });
            var file = BgMax(TestSupport.NewFolder("in"), P("5001", 100m), P("WEB77", 200m), P("K-9", 300m), P("CO-4", 400m), P("4455667788990011223344556", 500m), P("5003", 600m));

            using (var form = TestSupport.NewAppForm())
            using (var answers = new TestSupport.DialogAnswerer(null))
                TestSupport.Import(form, InputFileType.BGMAX, file);

            Assert.All(ApplicationController.Result.Items, r => Assert.Equal("Betalning skapad", r.StatusText));
            // Result rows follow the order of the payments in the file.
            Assert.Equal(new long?[] { 1011, 1012, 1013, 1014, 1015, 1016 }, ApplicationController.Result.Items.Select(r => r.InvoiceNr));
            Assert.Equal(5003, Row("5003").OrderNr);
            Assert.Equal("Kund Tre", Row("5003").CustomerName);
            var read = CompanyFile.Read(company);
            Assert.All(read.Invoices, i => Assert.Equal(0, i.Balance));
            var made = read.Invoices.Single(i => i.Document_number == 1016);
            Assert.Equal(5003, made.Order_number);
            // The invoice made for the order is dated with the order's date.
            Assert.Equal(DateTime.Today.AddDays(-2), made.Document_date1);
            Assert.True(made.Document_printed);
            Assert.Equal(1016, read.Orders.Single(o => o.Document_number == 5003).Invoice_number);
        }

        [Fact]
        public void WriteOffCreditsAgeCodesAndASecondRunFollowTheRules()
        {
            TestSupport.ResetData();
            var settings = Globals.Instance.Settings;
            settings.MaxInvoiceAge = 30;
            settings.CustomerPaymentPaymentCode = "BG";
            settings.CustomerPaymentPaymentCodeTax = "MOMS";
            settings.CustomerPaymentAdjustmentCode = "ORE";
            // The test expects the reset settings to already hold a BGMax row.
            var prefs = settings.Get(Defs.Transformers.BGMax);
            prefs.Threshold = 5;
            prefs.AdjustmentCode = "AVR";
            prefs.PaymentCodeCurrencyCode.Add(new PaymentCodeCurrencyCodeSettings { CurrencyCode = "SEK", PaymentCode = "BGSEK" });
            var credit = CompanyFile.Invoice(1022, -200);
            credit.Type_of_invoice = "K";
            var old = CompanyFile.Invoice(1023, 100);
            old.Document_date1 = DateTime.Today.AddDays(-60);
            var company = CompanyFile.Create("Testbolaget AB", new[] { CompanyFile.Invoice(1021, 1000), credit, old });

            using (var form = TestSupport.NewAppForm())
            using (var answers = new TestSupport.DialogAnswerer(null))
            {
                TestSupport.Import(form, InputFileType.BGMAX, BgMax(TestSupport.NewFolder("in"), P("1021", 998m), P("1022", 200m), P("1023", 100m)));

                Assert.Equal("Betalning skapad", Row("1021").StatusText);
                Assert.Equal(2, Row("1021").WriteOffAmount);
                Assert.Equal("Kreditering inte tillåten", Row("1022").StatusText);
                Assert.Equal("Hittade inte en obetald faktura", Row("1023").StatusText);
                var booked = CompanyFile.Read(company).Payments.Single();
                Assert.Equal(new object[] { 998d, 2d, "BGSEK", "MOMS", "AVR" }, new object[] { booked.Amount, booked.Write_off_amount, booked.Payment_code, booked.Tax_code, booked.Write_off_code });
                Assert.Equal(-200, CompanyFile.Balance(company, 1022));

                settings.AllowCredits = true;
                // In the second run, 1021 has no balance left and is marked already paid, while
                // the credit on 1022 is now allowed and booked as -200, bringing the balance from
                // -200 to 0.
                TestSupport.Import(form, InputFileType.BGMAX, BgMax(TestSupport.NewFolder("in2"), P("1021", 998m), P("1022", 200m)));

                Assert.Equal("Redan betald", Row("1021").StatusText);
                Assert.Equal("Betalning skapad", Row("1022").StatusText);
                Assert.Equal(0, CompanyFile.Balance(company, 1022));
                Assert.Equal(0, CompanyFile.Balance(company, 1021));
                Assert.Empty(answers.Messages);
            }
        }

        [Theory]
        [InlineData(InputFileType.Svea, "svea.csv", "Avstämningsdatum;Externt ordernr.;Utbetalt belopp;Avgift. ex.moms;Avgift moms;Valuta\n2024-03-05;1001;-200.00;0;0;SEK\n")]
        [InlineData(InputFileType.Amazon, "amazon.xlsx", "xlsx:Sheet1\n" + ProviderImportTests.AmazonTitles + "\n05 Mar 2024;Refund;'1001;X;-50.00;0;0;0;-50")]
        [InlineData(InputFileType.Adyen, "adyen.csv", "Merchant Reference,Creation Date,Type,Gross Currency,Gross Debit (GC)\n1001,2024-03-05 10:00:00,Chargeback,SEK,250.00\n")]
        public void MoneyPaidBackIsACreditAndIsRefusedWhenCreditsAreNotAllowed(InputFileType type, string name, string content)
        {
            TestSupport.ResetData();
            var company = CompanyFile.Create("Testbolaget AB", new[] { CompanyFile.Invoice(1001, 1250) });
            using (var form = TestSupport.NewAppForm())
                Assert.Empty(ProviderImportTests.Run(form, type, ProviderImportTests.Write(TestSupport.NewFolder("in"), name, content)));

            Assert.Equal("Kreditering inte tillåten", Row("1001").StatusText);
            Assert.Equal(1250, CompanyFile.Balance(company, 1001));
        }

        [Fact]
        public void ACreditFoundByCustomerOrderNumberIsBookedOnItsCreditInvoice()
        {
            // A capture of -40 is found through the customer order number CO-7 on a type "K"
            // invoice, so it counts as a credit by the invoice type and brings the -40 balance to
            // 0.
            TestSupport.ResetData();
            Globals.Instance.Settings.SearchCustomerOrderNo = Globals.Instance.Settings.AllowCredits = true;
            var credit = CompanyFile.Invoice(1022, -40);
            credit.Type_of_invoice = "K";
            credit.Customer_order_number = "CO-7";
            var company = CompanyFile.Create("Testbolaget AB", new[] { CompanyFile.Invoice(1021, 1000), credit });
            var file = ProviderImportTests.Write(TestSupport.NewFolder("in"), "nets.csv", "Timestamp;Issuer;Operation;Amount;Currency;Batch Number;Transaction ID;Order Number\n2024-03-05 11:00:00;Visa;capture;-40,00;SEK;B1;T2;CO-7\n");
            using (var form = TestSupport.NewAppForm())
                Assert.Empty(ProviderImportTests.Run(form, InputFileType.NetAccept, file));

            Assert.Equal("Betalning skapad", Row("CO-7").StatusText);
            Assert.Equal(1022, Row("CO-7").InvoiceNr);
            Assert.Equal(0, CompanyFile.Balance(company, 1022));
        }

        [Fact]
        public void APaymentWithoutReferenceIsNotFoundAndTheFilesOtherPaymentsAreBooked()
        {
            // SearchRefOnOrder is on, but the payment with a null reference still skips the order
            // search and is not found. The file's other payment is booked anyway: 250 paid on 500
            // leaves 250.
            TestSupport.ResetData();
            Globals.Instance.Settings.SearchRefOnOrder = true;
            var company = CompanyFile.Create("Testbolaget AB", new[] { CompanyFile.Invoice(1001, 500) });
            var file = ProviderImportTests.Write(TestSupport.NewFolder("in"), "nets.txt", "TRANSACTION INFORMATION;\nDate;Transaction reference;Amount;Currency\n05.03.2024;WEB-5521;100,00;SEK\n05.03.2024;1001;250,00;SEK\n");
            using (var form = TestSupport.NewAppForm())
                Assert.Empty(ProviderImportTests.Run(form, InputFileType.NetAccept, file));

            Assert.Equal("Hittade inte en obetald faktura", Row(null).StatusText);
            Assert.Equal("Betalning skapad", Row("1001").StatusText);
            Assert.Equal(250, CompanyFile.Balance(company, 1001));
        }

        [Fact]
        public void AmazonsReferenceWashingEndsWithItsImport()
        {
            // Each InputFileType.Amazon import, including the one that fails on the amount "abc",
            // must leave no washing in place for the InputFileType.Adyen file that follows, whose
            // WEB-20931 is matched by your-reference. The two payments of 150 bring invoice 1002
            // from 300 to 0.
            TestSupport.ResetData();
            Globals.Instance.Settings.SearchYourRef = true;
            var web = CompanyFile.Invoice(1002, 300);
            web.Your_reference = "WEB-20931";
            var company = CompanyFile.Create("Testbolaget AB", new[] { CompanyFile.Invoice(1001, 500), web });
            var folder = TestSupport.NewFolder("in");
            using (var form = TestSupport.NewAppForm())
            {
                // An Amazon file that cannot be read, then one that is imported; each is followed by an Adyen file.
                foreach (var amount in new[] { "abc", "100" })
                {
                    ProviderImportTests.Run(form, InputFileType.Amazon, ProviderImportTests.Write(folder, "amazon.xlsx", "xlsx:Sheet1\n" + ProviderImportTests.AmazonTitles + "\n05 Mar 2024;Order Payment;'1001;X;" + amount + ";0;0;0;100"));
                    ProviderImportTests.Run(form, InputFileType.Adyen, ProviderImportTests.Write(folder, "adyen.csv", "Merchant Reference,Creation Date,Type,Gross Currency,Gross Credit (GC)\nWEB-20931,2024-03-05 10:00:00,Settled,SEK,150.00\n"));
                    Assert.Equal("Betalning skapad", Row("WEB-20931").StatusText);
                }
            }
            Assert.Equal(0, CompanyFile.Balance(company, 1002));
        }

        [Fact]
        public void ChosenCompanyNameIsInTheTitleAndImportWithoutCompanyEndsInTheErrorMessage()
        {
            TestSupport.ResetData();
            CompanyFile.Create("Testbolaget AB", new[] { CompanyFile.Invoice(1001, 500) });
            // With the company created, the main window's title ends with the company name.
            using (var main = new MainForm())
                Assert.EndsWith(" - Testbolaget AB", main.Text);

            // An empty folder makes ConnectToAdk throw before anything is read, so the import
            // shows only the general error message.
            Properties.Settings.Default.LastCompany = "";
            var file = BgMax(TestSupport.NewFolder("in"), P("1001", 200m));
            using (var form = TestSupport.NewAppForm())
            using (var answers = new TestSupport.DialogAnswerer(null))
            {
                TestSupport.Import(form, InputFileType.BGMAX, file);
                Assert.Equal(new[] { "Ett fel inträffade, se loggen för mer info" }, answers.Messages);
            }
            // The failed import leaves the input file where it was, and the exception's text ends
            // up in the log.
            Assert.True(File.Exists(file));
            Assert.Contains("Inget företag är valt", File.ReadAllText(Path.Combine(TestSupport.DataDir, "Logs", "log.txt")));
        }
    }
}
