/*
 * Runs each provider's import through AppForm the way a user does, then checks the rows shown, the
 * file's own count and sum, the payments booked in the company and the messages raised. Files
 * yields one case per format branch. The theory writes the content with Write and builds a company
 * whose invoices 1001-1004 each owe 1000. Run drives the import while a DialogAnswerer uses Answer
 * to confirm the file, date and sheet dialogs. Booked reads the company back into one string, so a
 * single assertion compares everything booked. The result-list tests also use Run and Write.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CalvaFen.Controllers;
using CalvaFen.Dialogs;
using CalvaFen.Enums;
using OfficeOpenXml;
using Xunit;

namespace CalvaFen.Tests
{
    /// <summary>
    /// Each provider's import through AppForm's own path, with a small file per format branch,
    /// booked into a company of the accounting stand-in with invoices 1001-1004 of 1000 kr.
    /// </summary>
    public class ProviderImportTests
    {
        /// <summary>
        /// Every DatesDialog is answered with this date, so each imported Amazon row must carry it
        /// whatever the file's own date column holds.
        /// </summary>
        private static readonly DateTime AmazonDate = new DateTime(2024, 4, 1);

        /// <summary>
        /// Puts every cell in quotes and joins them with commas, giving one line of the PayPal
        /// CSVs; the quotes let a cell such as 1,000.00 keep its comma.
        /// </summary>
        private static string Q(params string[] cells) => string.Join(",", cells.Select(c => "\"" + c + "\""));

        /// <summary>
        /// A fixed-width BGMAX payment record: the reference padded to 25 characters, then the
        /// amount in hundredths zero-padded to 18 digits, so Bg("1001", 25000) is booked as 250.
        /// </summary>
        private static string Bg(string reference, int ore) => "20" + "0000012345" + reference.PadRight(25) + ore.ToString("D18");

        /// <summary>
        /// A fixed-width Swedbank record: the reference padded to 6 characters, then the amount in
        /// hundredths zero-padded to 12 digits, so Swed("1004", 4990) is booked as 49.9.
        /// </summary>
        private static string Swed(string reference, int ore) => "01" + new string(' ', 20) + "240305" + reference.PadRight(6) + new string(' ', 19) + ore.ToString("D12");

        /// <summary>
        /// One sheet in Write's xlsx notation: the sheet name on the first line, then one line per
        /// row; several sheets are joined with '#'.
        /// </summary>
        private static string Sheet(string name, params string[] rows) => name + "\n" + string.Join("\n", rows);

        /// <summary>
        /// An XML Spreadsheet 2003 workbook with one Transactions sheet. Cells are split on ';',
        /// and an empty cell is still written as a styled Cell element so that later cells keep
        /// their column.
        /// </summary>
        private static string Xml2003(params string[] rows) =>
            "<?xml version=\"1.0\"?><Workbook xmlns=\"urn:schemas-microsoft-com:office:spreadsheet\" xmlns:ss=\"urn:schemas-microsoft-com:office:spreadsheet\"><Worksheet ss:Name=\"Transactions\"><Table>"
            + string.Concat(rows.Select(r => "<Row>" + string.Concat(r.Split(';').Select(c => c == "" ? "<Cell ss:StyleID=\"s21\"/>" : "<Cell><Data ss:Type=\"String\">" + c + "</Data></Cell>")) + "</Row>"))
            + "</Table></Worksheet></Workbook>";

        /// <summary>
        /// One camt transaction detail with its SEK amount and the given remittance information,
        /// which may be structured or unstructured.
        /// </summary>
        private static string Tx(string amount, string reference) =>
            $"<TxDtls><AmtDtls><TxAmt><Amt Ccy=\"SEK\">{amount}</Amt></TxAmt></AmtDtls><RmtInf>{reference}</RmtInf></TxDtls>";

        /// <summary>
        /// The Nets header row, shared by the XML, CSV and xlsx cases.
        /// </summary>
        private const string NetsTitles = "Timestamp;Issuer;Operation;Amount;Currency;Batch Number;Transaction ID;Order Number";
        internal const string AmazonTitles = "Date;Transaction type;Order ID;Product Details;Total product charges;Total promotional rebates;Amazon fees;Other;Total";
        /// <summary>
        /// Rows of 250, -100 and 75.50: the negative row is shown and summed (225.5) but not
        /// booked. The same text is also fed to the BGMAX import as a wrong file.
        /// </summary>
        private const string Klarna4 = "2024-03-05;K1;1001;250,00\n2024-03-05;K2;1002;-100,00\n2024-03-05;K3;1003;75,50\n";

        /// <summary>
        /// Type, file name, content ("xlsx:" then sheets split by '#': name, then rows of
        /// ';'-separated cells, a leading ' keeps a cell text), rows shown, the file's sum, what is
        /// booked ("invoice:amount/fee;..."), and the message shown (none when null).
        /// </summary>
        public static IEnumerable<object[]> Files()
        {
            // Reference 9999 has no invoice, so it is shown and counted in the sum 360.5 but books
            // nothing.
            yield return new object[] { InputFileType.BGMAX, "bg.txt", string.Join("\n", "01BGMAX               0120240305", Bg("1001", 25000), Bg("1002", 10050), Bg("9999", 1000)), 3, 360.5, "1001:250;1002:100.5", null };
            yield return new object[] { InputFileType.Klarna, "klarna.csv", Klarna4, 3, 225.5, "1001:250;1003:75.5", null };
            // The FEE row is folded into 1001's payment as a fee of 12.5 and is not a row of its
            // own. The RETURN of -50 is a row, so the sum is 300 + 200 - 50 + 80 = 530, and only
            // the 80 sale is booked on 1003.
            yield return new object[] { InputFileType.Klarna, "klarna3.csv", "type;sale_date;payout_date;merchant_reference1;amount;tax_amount;posting_currency;purchase_country\n"
                + "SALE;2024-03-01;2024-03-05;1001;300.00;60.00;SEK;SE\nFEE;2024-03-01;2024-03-05;1001;-12.50;-2.50;SEK;SE\nSALE;2024-03-02;2024-03-05;1002;200.00;40.00;SEK;SE\nRETURN;2024-03-02;2024-03-05;1003;-50.00;-10.00;SEK;SE\nSALE;2024-03-03;2024-03-05;1003;80.00;16.00;SEK;SE", 4, 530.0, "1001:300/12.5;1002:200;1003:80", null };
            // In the XML report the orderid1 value, not invoice_number, picks the invoice.
            yield return new object[] { InputFileType.Klarna, "klarna.xml", "<report><transactions>"
                + "<transaction><transaction_date>2024-03-05</transaction_date><invoice_number>K-1</invoice_number><orderid1>1001</orderid1><amount>250.00</amount></transaction>"
                + "<transaction><transaction_date>2024-03-05</transaction_date><invoice_number>K-2</invoice_number><orderid1>1002</orderid1><amount>120.75</amount></transaction></transactions></report>", 2, 370.75, "1001:250;1002:120.75", null };
            // The authorize row is dropped, leaving captures of 250 and 99.90. The first capture's
            // empty Batch Number cell must not shift its Order Number.
            yield return new object[] { InputFileType.NetAccept, "nets.xml", Xml2003(NetsTitles, "2024-03-05 10:00:00;Visa;capture;250.00;SEK;;T1;1001", "2024-03-05 10:05:00;Visa;authorize;99.00;SEK;B1;T2;1002", "2024-03-05 11:00:00;Visa;capture;99.90;SEK;B1;T3;1002"), 2, 349.9, "1001:250;1002:99.9", null };
            // The -40 capture is shown and lowers the sum to 210, but it is not booked.
            yield return new object[] { InputFileType.NetAccept, "nets.csv", NetsTitles + "\n2024-03-05 10:00:00;Visa;capture;250,00;SEK;B1;T1;1001\n2024-03-05 11:00:00;Visa;capture;-40,00;SEK;B1;T2;1002\n", 2, 210.0, "1001:250", null };
            // A leading ' keeps Order Number as text in the workbook, while the amounts are stored
            // as numbers.
            yield return new object[] { InputFileType.NetAccept, "nets.xlsx", "xlsx:" + Sheet("Transactions", NetsTitles, "2024-03-05 10:00:00;Visa;capture;250.5;SEK;B1;T1;'1001", "2024-03-05 11:00:00;Visa;capture;99;SEK;B1;T2;'1002"), 2, 349.5, "1001:250.5;1002:99", null };
            // A second text layout with a title line and dd.MM.yyyy dates; the 1000 for 1003 pays
            // that invoice in full.
            yield return new object[] { InputFileType.NetAccept, "nets.txt", "TRANSACTION INFORMATION;\nDate;Transaction reference;Amount;Currency\n05.03.2024;1001;250,00;SEK\n05.03.2024;1003;1000,00;SEK\n", 2, 1250.0, "1001:250;1003:1000", null };
            // Data starts after eight blank rows. The 0.5 row is neither shown nor summed, and the
            // blank row before 1003 does not end the reading, giving 250 + 75.25.
            yield return new object[] { InputFileType.PayEx, "payex.xlsx", "xlsx:" + Sheet("Transaktioner", "", "", "", "", "", "", "", "", "1;T1;'1001;2024-03-05;;;;250;SEK", "2;T2;'1002;2024-03-05;;;;0.5;SEK", "", "3;T3;'1003;2024-03-05;;;;75.25;SEK"), 2, 325.25, "1001:250;1003:75.25", null };
            // The KREDIT row of -30 is shown and summed (220) but not booked.
            yield return new object[] { InputFileType.PayEx, "payex.skv", "1;T1;250.00;x;x;x;BETALNING;1001;2024-03-05;x;x;x;x;x;x;x;x\n2;T2;-30.00;x;x;x;KREDIT;1002;2024-03-05;x;x;x;x;x;x;x;x\n", 2, 220.0, "1001:250", null };
            // Swedish headers with comma decimals. The pending row for 1002 is dropped and only
            // the completed 120.50 is booked, with each fee stored as a positive amount.
            yield return new object[] { InputFileType.PayPal, "paypal-sv.csv", string.Join("\n", Q("Datum", "Tid", "Namn", "Status", "Valuta", "Brutto", "Avgift", "Transaktions-id"),
                Q("2024-03-05", "10:00", "A", "Slutförd", "SEK", "250,00", "-7.50", "1001"), Q("2024-03-05", "11:00", "B", "Väntande", "SEK", "99,00", "0", "1002"), Q("2024-03-05", "12:00", "B", "Slutförd", "SEK", "120,50", "-3.00", "1002")), 2, 370.5, "1001:250/7.5;1002:120.5/3", null };
            // English headers: 1,000.00 must read as 1000, and the -20 row counts in 250 - 20 +
            // 1000 = 1230 without being booked.
            yield return new object[] { InputFileType.PayPal, "paypal-en.csv", string.Join("\n", Q("Date", "Time", "Name", "Status", "Currency", "Gross", "Fee", "Transaction ID"),
                Q("2024-03-05", "10:00", "A", "Completed", "SEK", "250.00", "-8.00", "1001"), Q("2024-03-05", "11:00", "B", "Completed", "SEK", "-20.00", "0.00", "1002"), Q("2024-03-05", "12:00", "C", "Completed", "SEK", "1,000.00", "0.00", "1003")), 3, 1230.0, "1001:250/8;1003:1000", null };
            // Settlement layout with RH and CH lines before the SB rows. The DR row of 30 is
            // subtracted (250 - 30 = 220), and the invoice comes from Invoice ID.
            yield return new object[] { InputFileType.PayPal, "paypal-stl.csv", string.Join("\n", Q("RH", "2024/03/05"), Q("CH", "Transaction ID", "Invoice ID", "Transaction Completion Date", "Transaction Debit or Credit", "Gross Transaction Currency", "Gross Transaction Amount", "Fee Amount"),
                Q("SB", "T1", "1001", "2024/03/05 10:00:00 +0100", "CR", "SEK", "250.00", "-6.00"), Q("SB", "T2", "1002", "2024/03/05 11:00:00 +0100", "DR", "SEK", "30.00", "")), 2, 220.0, "1001:250/6", null };
            // camt.054: one entry of 350.50 split into two transaction details, one with a
            // structured reference and one unstructured, each becoming its own row.
            yield return new object[] { InputFileType.SEB, "seb.xml", "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Document xmlns=\"urn:iso:std:iso:20022:tech:xsd:camt.054.001.02\"><BkToCstmrDbtCdtNtfctn><GrpHdr><MsgId>1</MsgId></GrpHdr><Ntfctn><Id>1</Id>"
                + "<Ntry><Amt Ccy=\"SEK\">350.50</Amt><CdtDbtInd>CRDT</CdtDbtInd><BookgDt><Dt>2024-03-05</Dt></BookgDt><NtryDtls>" + Tx("250.00", "<Strd><CdtrRefInf><Ref>1001</Ref></CdtrRefInf></Strd>") + Tx("100.50", "<Ustrd>1002</Ustrd>")
                + "</NtryDtls></Ntry></Ntfctn></BkToCstmrDbtCdtNtfctn></Document>", 2, 350.5, "1001:250;1002:100.5", null };
            // Amounts in hundredths, turned into 250 and 75.5 by the SEB divisor of 100 that the
            // theory sets.
            yield return new object[] { InputFileType.SEB, "seb.txt", "2024-03-05, 1, 1001, 25000\n2024-03-05, 2, 1003, 7550\n", 2, 325.5, "1001:250;1003:75.5", null };
            yield return new object[] { InputFileType.Swedbank, "swedbank.txt", string.Join("\n", "00SWEDBANK", Swed("1001", 25000), Swed("1004", 4990)), 2, 299.9, "1001:250;1004:49.9", null };
            yield return new object[] { InputFileType.CDON, "cdon.txt", "2024-03-05, x, 1001, 250,00\n2024-03-05, x, 1002, 99,50\n", 2, 349.5, "1001:250;1002:99.5", null };
            // Rows on different dates are both read, and the 1000 pays 1004 in full.
            yield return new object[] { InputFileType.DIBS, "dibs.txt", "2024-03-05, x, 1003, 10,00\n2024-03-06, x, 1004, 1000,00\n", 2, 1010.0, "1003:10;1004:1000", null };
            // The Service Fee row is dropped. 1001 books 250 although its Total is 220, and 1002
            // books 120 although its Total is 110. The differing date in the last row is
            // overridden by the answered date.
            yield return new object[] { InputFileType.Amazon, "amazon.xlsx", "xlsx:" + Sheet("Sheet1", AmazonTitles, "05 Mar 2024;Order Payment;'1001;X;250.00;0;-30;0;220", "05 Mar 2024;Service Fee;'1002;X;0;0;-5;0;-5", "2024-03-06;Order Payment;'1002;X;100.00;0;-10;20;110"), 2, 370.0, "1001:250;1002:120", null };
            // Answer picks the last sheet, so only Feb is read, and its two 1003 rows become one
            // row of 100.
            yield return new object[] { InputFileType.Amazon, "amazon2.xlsx", "xlsx:" + Sheet("Jan", AmazonTitles, "05 Jan 2024;Order Payment;'1001;X;250.00;0;-30;0;220") + "#" + Sheet("Feb", AmazonTitles, "05 Feb 2024;Order Payment;'1003;X;80;0;0;0;80", "06 Feb 2024;Order Payment;'1003;X;20;0;0;0;20"), 1, 100.0, "1003:100", null };
            // The 245 paid plus fees of 4 and 1 books 250 on 1001 with a fee of 4. Reference
            // 1001-1 still finds invoice 1001, a name cell holds a comma, and the second row uses
            // a point decimal.
            yield return new object[] { InputFileType.Svea, "svea.csv", "Avstämningsdatum;Namn;Externt ordernr.;Utbetalt belopp;Avgift. ex.moms;Avgift moms;Valuta\n2024-03-05;Berg, Anna;1001-1;245,00;4,00;1,00;SEK\n2024-03-05;Ek AB;1002;120.00;0;0;SEK\n", 2, 370.0, "1001:250/4;1002:120", null };
            // The service fee row of -5 joins 1001's purchase as its fee instead of becoming a
            // row.
            yield return new object[] { InputFileType.Walley, "walley.csv", "Customer Number;First Name;Last Name;Amount;Purchase Date;Transaction Date;Order Number;Invoice Number;Type;Settlement Date\n"
                + "C1;A;B;250.00;2024-03-05;2024-03-05;1001;W1;Purchase;2024-03-06\nC1;A;B;-5.00;2024-03-05;2024-03-05;1001;W1;Service fee, subject to VAT;2024-03-06\nC2;A;B;120.00;2024-03-05;2024-03-05;1002;W2;Purchase;2024-03-06\n", 2, 370.0, "1001:250/5;1002:120", null };
            // Settled and Received rows are read but Sent for Settlement is not; the commission of
            // -2.50 becomes a fee of 2.5.
            yield return new object[] { InputFileType.Adyen, "adyen.csv", "Merchant Reference,Creation Date,Type,Gross Currency,Gross Credit (GC),Commission (NC)\n"
                + "1001,2024-03-05 10:00:00,Settled,SEK,250.00,-2.50\n1002,2024-03-05 11:00:00,Received,SEK,120.00,\n1003,2024-03-05 12:00:00,Sent for Settlement,SEK,99.00,\n", 2, 370.0, "1001:250/2.5;1002:120", null };
            // Another provider's file and an empty file: nothing is booked.
            yield return new object[] { InputFileType.BGMAX, "klarna.csv", Klarna4, 0, 0.0, "", "Ett fel inträffade, se loggen för mer info" };
            // A BGMAX file given as Klarna reads nothing and shows no message.
            yield return new object[] { InputFileType.Klarna, "bg.txt", string.Join("\n", "01BGMAX               0120240305", Bg("1001", 25000)), 0, 0.0, "", null };
            yield return new object[] { InputFileType.Adyen, "empty.csv", "", 0, 0.0, "", null };
            yield return new object[] { InputFileType.Svea, "empty.csv", "", 0, 0.0, "", null };
        }

        [Theory]
        [MemberData(nameof(Files))]
        public void ImportShowsTheFilesRowsAndSumAndBooksThePayments(InputFileType type, string name, string content, int rows, double fileAmount, string booked, string message)
        {
            TestSupport.ResetData();
            // seb.txt holds amounts in hundredths; dividing by 100 gives 250 and 75.5.
            Globals.Instance.Settings.Get(Defs.Transformers.SEB).DivideAmountWith = 100;
            // Payments on numbers other than 1001-1004 find no invoice.
            var company = CompanyFile.Create("Test AB", new[] { 1001L, 1002, 1003, 1004 }.Select(n => CompanyFile.Invoice(n, 1000)).ToArray());
            var file = Write(TestSupport.NewFolder("in"), name, content);

            List<string> messages;
            using (var form = TestSupport.NewAppForm())
            {
                messages = Run(form, type, file);
            }

            // Exactly the expected message or none at all; any extra dialog text fails the case.
            Assert.Equal(message == null ? new string[0] : new[] { message }, messages);
            var result = ApplicationController.Result;
            Assert.Equal(rows, result.Items.Count);
            // The rows shown and the file's own item count must agree.
            Assert.Equal(rows, result.FileItemCount);
            Assert.Equal(fileAmount, result.FileAmount, 2);
            Assert.Equal(booked, Booked(company));
            // After a run without a message the file is gone, even if it was empty or read
            // nothing. When the error is shown, the file stays.
            Assert.Equal(message != null, File.Exists(file));
            if (type == InputFileType.Amazon)
                Assert.All(result.Items, r => Assert.Equal(AmazonDate, r.PaymentDate));
        }

        /// <summary>
        /// Runs the import the way its button does, answering the file, date and sheet dialogs
        /// (the file dialog with Open, Amazon's date with AmazonDate and its last sheet); returns
        /// the messages shown.
        /// </summary>
        internal static List<string> Run(AppForm form, InputFileType type, string file)
        {
            using (var answerer = new TestSupport.DialogAnswerer(Answer))
            {
                // Svea and Walley have their own buttons, so their click handler is called
                // directly after the file name is put in the form's OpenFileDialog. The other
                // types go through TestSupport.Import.
                if (type == InputFileType.Svea || type == InputFileType.Walley)
                {
                    TestSupport.Field<OpenFileDialog>(form, "OpenFileDialog").FileName = file;
                    var button = TestSupport.Field<Button>(form, type == InputFileType.Svea ? "SveaBtn" : "WalleyButton");
                    TestSupport.Call(form, type == InputFileType.Svea ? "SveaBtn_Click" : "ImportWalleyFiles_Click", button, EventArgs.Empty);
                }
                else
                {
                    TestSupport.Import(form, type, file);
                }
                return answerer.Messages;
            }
        }

        private static bool Answer(Form dialog)
        {
            // One method answers every dialog. It first sets a date or sheet choice when the
            // dialog asks for one, then clicks the first OK, Open or Save button found anywhere
            // inside the dialog.
            var dates = dialog as DatesDialog;
            var sheets = dialog as SelectExcelSheetDialog;
            if (dates != null)
                dates.SelectedDate = AmazonDate;
            // Picks the last sheet listed, which for amazon2.xlsx is Feb.
            if (sheets != null)
                sheets.Controls.OfType<ListBox>().Single().SelectedIndex = sheets.DataSource.Length - 1;
            // The file dialogs (a form of their own under Mono) take the name set beforehand. The
            // click is raised directly, as PerformClick does nothing before the dialog is visible.
            TestSupport.Call(All(dialog).OfType<Button>().First(b => new[] { "OK", "Open", "Save" }.Contains(b.Text)), "OnClick", EventArgs.Empty);
            return true;
        }

        /// <summary>
        /// Every descendant control, depth first with each parent before its children, so buttons
        /// nested in panels are also found.
        /// </summary>
        private static IEnumerable<Control> All(Control control) => control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));

        /// <summary>
        /// Plain content is written as text. Content starting with "xlsx:" is built into a workbook
        /// with OfficeOpenXml and saved under the same name.
        /// </summary>
        internal static string Write(string folder, string name, string content)
        {
            var file = Path.Combine(folder, name);
            if (!content.StartsWith("xlsx:"))
            {
                File.WriteAllText(file, content);
                return file;
            }
            using (var package = new ExcelPackage())
            {
                // Substring(5) drops the "xlsx:" prefix, and each '#'-separated part becomes one
                // sheet.
                foreach (var sheet in content.Substring(5).Split('#'))
                {
                    var lines = sheet.Split('\n');
                    var ws = package.Workbook.Worksheets.Add(lines[0]);
                    for (int r = 1; r < lines.Length; r++)
                    {
                        var cells = lines[r].Split(';');
                        for (int c = 0; c < cells.Length; c++)
                        {
                            double number;
                            // A leading ' stores the rest as text, so '1001 becomes the string
                            // "1001". Otherwise an invariant-culture number is stored as a double,
                            // other text as a string, and an empty cell is left unset.
                            if (cells[c].StartsWith("'"))
                                ws.Cells[r, c + 1].Value = cells[c].Substring(1);
                            else if (double.TryParse(cells[c], NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                                ws.Cells[r, c + 1].Value = number;
                            else if (cells[c] != "")
                                ws.Cells[r, c + 1].Value = cells[c];
                        }
                    }
                }
                package.SaveAs(new FileInfo(file));
            }
            return file;
        }

        /// <summary>The customer payments booked in the company: "invoice:amount/fee;..." by invoice.</summary>
        internal static string Booked(string company)
        {
            // Sorted by invoice number, with the amount and a non-zero fee written invariantly
            // with up to two decimals. For example, 250 with fee 12.5 and 100.5 with no fee give
            // "1001:250/12.5;1002:100.5".
            return string.Join(";", CompanyFile.Read(company).Payments.OrderBy(p => p.Invoice_number).Select(p =>
                string.Format(CultureInfo.InvariantCulture, "{0}:{1:0.##}", p.Invoice_number, p.Amount) + (p.Fee_amount != 0 ? string.Format(CultureInfo.InvariantCulture, "/{0:0.##}", p.Fee_amount) : "")));
        }

        [Fact]
        public void ExportToExcelWritesTheRowsShown()
        {
            TestSupport.ResetData();
            CompanyFile.Create("Test AB", new[] { CompanyFile.Invoice(1001, 1000) });
            var folder = TestSupport.NewFolder("in");
            var target = Path.Combine(folder, "resultat.xlsx");
            using (var form = TestSupport.NewAppForm())
            {
                // 2002 has no invoice, so its row is shown but not booked.
                Run(form, InputFileType.CDON, Write(folder, "cdon.txt", "2024-03-05, x, 1001, 250,00\n2024-03-05, x, 2002, 99,50\n"));
                // The save dialog takes this name, and Answer clicks its Save button.
                TestSupport.Field<SaveFileDialog>(form, "saveFileDialog1").FileName = target;
                using (new TestSupport.DialogAnswerer(Answer))
                    TestSupport.Call(form, "BtnExportExcel_Click", null, EventArgs.Empty);
            }

            using (var package = new ExcelPackage(new FileInfo(target)))
            {
                var sheet = package.Workbook.Worksheets[1];
                // A header row plus the two rows shown.
                Assert.Equal(3, sheet.Dimension.End.Row);
                Assert.Equal("Referens", sheet.Cells[1, 6].Value);
                // Row 2: invoice 1001 as a number, its status, the reference as text, 250 booked
                // and 750 left of the invoice's 1000.
                Assert.Equal(new object[] { 1001.0, "Betalning skapad", "1001", 250.0, 750.0 }, new[] { 1, 5, 6, 10, 11 }.Select(c => sheet.Cells[2, c].Value));
                // Row 3 books 0 and keeps the file's 99.5 in column 13.
                Assert.Equal(new object[] { "Hittade inte en obetald faktura", "2002", 0.0, 99.5 }, new[] { 5, 6, 10, 13 }.Select(c => sheet.Cells[3, c].Value));
                // The payment date is stored as an OLE Automation date number.
                Assert.Equal(new DateTime(2024, 3, 5), DateTime.FromOADate((double)sheet.Cells[2, 7].Value));
            }
        }
    }
}
