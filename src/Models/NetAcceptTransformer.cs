/*
 * Reads a payment export in one of several formats and turns each transaction into a Payment.
 * CreatePaymentsFromFile picks the parser: SpreadsheetML XML by file extension, then a CsvHelper
 * read into NetsCsvModel, then the Excel sheet named Transactions, and last a plain-text read that
 * chooses between a header-searching semicolon parser and the base class's
 * CreatePaymentsFromLinesComma. The CSV and Excel readers return their exception instead of
 * throwing, so a failing format only lets the next one run. The line and XML parsers find columns
 * by header name through ValueFromCol, and Globals settings can supply a reference prefix.
 */
using CsvHelper;
using BELNOLIO;
using BELNOLIO.Logging;
using CalvaFen.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace CalvaFen.Models
{
    public class NetAcceptTransformer : Transformer
    {
        public NetAcceptTransformer() : base()
        {

        }

        #region Column Names
        /// <summary>
        /// These names are lowercase because CreatePaymentsFromXml lowercases the title row before
        /// looking columns up, and OPERATION_PAYMENT is compared with the lowercased operation
        /// cell.
        /// </summary>
        public const string TIMESTAMP = "timestamp";
        public const string ISSUER = "issuer";
        public const string OPERATION = "operation";
        public const string OPERATION_PAYMENT = "capture";
        public const string AMOUNT = "amount";
        public const string CURRENCY = "currency";
        public const string BATCHNUMBER = "batch number";
        public const string TRANSACTIONID = "transaction id";
        public const string ORDERNUMBER = "order number";
        #endregion


        /// <summary>
        /// Tries the formats in a fixed order and returns the first one that gives any records. An
        /// empty result from CSV or Excel counts the same as a failure, so a valid file with no
        /// rows also falls through to the text parsers.
        /// </summary>
        public override Payment[] CreatePaymentsFromFile(string aFile)
        {
            try
            {
                // ToLower makes the test case-insensitive, so "Export.XML" also goes to the XML
                // parser and never reaches the other formats.
                string ext = Path.GetExtension(aFile).ToLower();
                if (".xml" == ext)
                {
                    return CreatePaymentsFromXml(aFile);
                }

                // The CSV exception is kept rather than logged here. It is only logged if the
                // Excel attempt also gives no records.
                var (netsRecords, exc) = TryGetModelsFromCsv(aFile);
                IList<NetsCsvModel> netsRecordsList = netsRecords.ToList();
                if (netsRecordsList.Any())
                {
                    return CreatePayments(netsRecordsList);
                }

                var (netsRecordsxls, excXLS) = TryGetModelsFromExcel(aFile);
                netsRecordsList = netsRecordsxls.ToList();
                if (netsRecordsList.Any())
                {
                    return CreatePayments(netsRecordsList);
                }

                // Both stored exceptions are logged, but parsing still goes on with the plain-text
                // fallback below. A file that CsvHelper rejected can still be read line by line.
                if (exc != null || excXLS != null)
                {
                    if (exc != null)
                    {
                        LogController.Instance.ItemError(exc.Message, exc);
                    }
                    if (excXLS != null)
                    {
                        LogController.Instance.ItemError(excXLS.Message, excXLS);
                    }
                }


                // The fallback reads the file as ISO-8859-1, unlike the UTF-8 CSV attempt, so
                // single-byte characters such as å, ä and ö in such exports decode correctly.
                string[] lines = File.ReadAllLines(aFile, System.Text.Encoding.GetEncoding("iso-8859-1"));
                // A marker line starting with TRANSACTION INFORMATION; (quoted or not, any case)
                // selects the header-searching parser. Every other file goes to the base comma
                // parser.
                if (lines.Any(l => l.ToUpper().StartsWith("TRANSACTION INFORMATION;") ||
                    l.ToUpper().StartsWith("\"TRANSACTION INFORMATION\";")))
                {
                    return CreatePaymentsFromLinesCommaSpecificNetsVersion(lines);
                }
                else
                {
                    return CreatePaymentsFromLinesComma(lines);
                }
            }
            catch (Exception exc)
            {
                // The error is logged and then rethrown with `throw;`, which keeps the original
                // stack trace. Errors the line parsers already logged are logged a second time
                // here.
                LogController.Instance.ItemError(exc.Message, exc);
                throw;
            }
        }


        /// <summary>
        /// Reads the whole file as CSV records with Swedish culture for type conversion, so a value
        /// such as "12,50" binds as 12.5. On any exception it returns an empty list together with
        /// that exception.
        /// </summary>
        private static (IEnumerable<NetsCsvModel> Records, Exception Exc) TryGetModelsFromCsv(string file)
        {
            IList<NetsCsvModel> netsRecords = new List<NetsCsvModel>();
            try
            {
                using (StreamReader sr = new StreamReader(file, System.Text.Encoding.UTF8))
                using (CsvReader csv = new CsvReader(sr, new CultureInfo("sv-SE"), false))
                {
                    // ToList must run inside the using blocks: GetRecords is lazy and would
                    // otherwise read from a disposed reader.
                    netsRecords = csv.GetRecords<NetsCsvModel>().ToList();
                }

                return (netsRecords, null);
            }
            catch (Exception exc)
            {
                // netsRecords is only assigned after ToList finishes, so a failure partway through
                // the file still returns the empty list created above.
                return (netsRecords, exc);
            }
        }

        /// <summary>
        /// Maps each row of the Transactions sheet to a NetsCsvModel by column position (0 to 7),
        /// not by header name.
        /// </summary>
        private static (IEnumerable<NetsCsvModel> Records, Exception Exc) TryGetModelsFromExcel(string file)
        {
            IList<NetsCsvModel> netsRecords = new List<NetsCsvModel>();
            try
            {
                DataTable excelTable = ExcelController.LoadSheetIntoTable(file, "Transactions", "A1", false);

                foreach (DataRow row in excelTable.Rows)
                {
                    // Each cast needs the cell to hold exactly that type: a numeric Amount must
                    // arrive as a double, and the timestamp as a string for DateTime.Parse in the
                    // current culture. Any mismatch throws and ends the loop.
                    NetsCsvModel elem = new NetsCsvModel
                    {
                        Timestamp = DateTime.Parse((string)row[0]),
                        Issuer = (string)row[1],
                        Operation = (string)row[2],
                        Amount = (double)row[3],
                        Currency = (string)row[4],
                        BatchNumber = (string)row[5],
                        TransactionId = (string)row[6],
                        OrderNumber = (string)row[7]
                    };

                    // Issuer and BatchNumber not used
                    netsRecords.Add(elem);
                }
                return (netsRecords, null);
            }
            catch (Exception exc)
            {
                // Unlike the CSV reader, rows added before the failing row are returned along with
                // the exception, and the caller builds payments from them if there are any.
                return (netsRecords, exc);
            }
        }

        /// <summary>
        /// Turns the parsed records into Payments with origin "Nets". The sign of the amount picks
        /// the reference type, and the stored amount is always non-negative.
        /// </summary>
        private Payment[] CreatePayments(IList<NetsCsvModel> records)
        {
            List<Payment> retVal = new List<Payment>();

            foreach (var record in records)
            {
                string originalReference = record.OrderNumber;
                if (!string.IsNullOrEmpty(Globals.Instance.Settings.SearchWithPrefix))
                {
                    // The prefix is uppercased but the order number is left as it is: with prefix
                    // "ab" and order number "x12", the reference becomes "ABx12".
                    originalReference = Globals.Instance.Settings.SearchWithPrefix.ToUpper() + originalReference;
                }

                // Only amounts above zero are Reference, so zero also becomes Credit. For example,
                // -25.5 gives a Credit of 25.5 and 40 gives a Reference of 40.
                Payment payment = new Payment
                {
                    Origin = "Nets",
                    PaymentDate = record.Timestamp,
                    OriginalReference = originalReference,
                    TypeOfReference = (record.Amount > 0) ? Enums.ReferenceType.Reference : Enums.ReferenceType.Credit,
                    Amount = Math.Abs((decimal)record.Amount),
                    Currency = record.Currency
                };
                retVal.Add(payment);
            }

            return retVal.ToArray<Payment>();
        }


        /// <summary>
        /// Finds the header row by content, then reads each later line by header name. Amounts use
        /// Swedish number format, and non-numeric lines are skipped.
        /// </summary>
        private Payment[] CreatePaymentsFromLinesCommaSpecificNetsVersion(string[] lines)
        {
            CultureInfo swedishCulture = new CultureInfo("sv-SE");

            List<Payment> retVal = new List<Payment>();
            int linerow = 0;
            string[] titles = null;
            foreach (var item in lines)
            {
                // Quotes are removed and ", " is turned into a semicolon before splitting, so
                // quoted and comma-space separated fields split the same way. Data lines below are
                // split in the same way, so the positions line up.
                titles = lines[linerow].Replace("\"", "").Replace(", ", ";").Split(new string[] { ";" }, StringSplitOptions.None);
                // A row counts as the header only when exactly four cells match the required
                // names. A header that repeats one of them gives a count of five and is not
                // accepted.
                if (titles.Where(t => { var t2 = t.Trim().ToUpper(); return t2 == "DATE" || t2 == "TRANSACTION REFERENCE" || t2 == "AMOUNT" || t2 == "CURRENCY"; }).Count() == 4)
                {
                    for (int i = 0; i < titles.Length; i++)
                    {
                        titles[i] = titles[i].Trim().ToUpper();
                    }
                    // The break leaves linerow at the header's index. The normalized titles let
                    // ValueFromCol match the uppercase names used below.
                    break; // found
                }
                linerow += 1;
            }

            // If the loop never breaks, linerow equals the line count. An error is logged and an
            // empty array is returned instead of throwing.
            if (linerow == lines.Count())
            {
                LogController.Instance.ItemError("Går inte att tolka betalfilen.");
                return retVal.ToArray<Payment>(); // Error
            }

            linerow++;

            foreach (var line in lines.Skip(linerow))
            {
                linerow++;
                try
                {
                    if (string.IsNullOrWhiteSpace(line))
                    {
                        continue;
                    }

                    string[] parts = line.Replace("\"", "").Replace(", ", ";").Split(new string[] { ";" }, StringSplitOptions.None);


                    string dateString = ValueFromCol("DATE", titles, parts);
                    DateTime paymentDate = DateFromDateString(dateString);

                    // A reference that is not a whole number leaves orderNo at 0, which becomes a
                    // null OriginalReference below.
                    _ = long.TryParse(ValueFromCol("TRANSACTION REFERENCE", titles, parts), out long orderNo);

                    string amountString = ValueFromCol("AMOUNT", titles, parts);

                    // Lines whose amount has no digits, such as totals or section text, are
                    // skipped instead of failing decimal.Parse.
                    if (amountString.NumbersOnly() == string.Empty) { continue; }

                    // With Swedish culture and NumberStyles.Any, "-125,50" parses to -125.50,
                    // which becomes a Credit of 125.50 below.
                    decimal amount = decimal.Parse(amountString, NumberStyles.Any, swedishCulture);


                    string currency = ValueFromCol("CURRENCY", titles, parts);

                    Payment payment = new Payment
                    {
                        Origin = "Nets",
                        PaymentDate = paymentDate,
                        OriginalReference = (orderNo == 0) ? null : orderNo.ToString(),
                        TypeOfReference = (amount > 0) ? Enums.ReferenceType.Reference : Enums.ReferenceType.Credit,
                        Amount = Math.Abs(amount),
                        Currency = currency
                    };

                    retVal.Add(payment);
                }
                catch (Exception ex)
                {
                    LogController.Instance.ItemError(ex.Message, ex);
                    // One bad line stops the whole file. The rethrown exception carries the line
                    // number and keeps the original as inner exception.
                    throw new Exception($"Error occurred on line {linerow}", ex);
                }
            }

            return retVal.ToArray();
        }

        /// <summary>
        /// Looks up a value by exact header text. A missing header, or a row shorter than the
        /// header, is logged and raised as a new exception whose message names the column.
        /// </summary>
        private string ValueFromCol(string colName, List<string> colNames, List<string> values)
        {
            try
            {
                int index = colNames.IndexOf(colName);
                if (index == -1)
                {
                    throw new Exception($"Värdet \"{colName}\" finns inte i arrayen.");
                }

                // If the row has fewer cells than the header, the index is out of range. That is
                // caught below like a missing column.
                return values[index].Trim();

            }
            catch (Exception exc)
            {
                string errMessage = $"ValueFromCol({colName}): {exc.Message}";
                LogController.Instance.ItemError(errMessage, exc);
                // Only the message is carried over; the original exception goes to the log but is
                // not attached as inner exception.
                throw new Exception(errMessage);
            }
        }


        /// <summary>
        /// Parses an XML Spreadsheet (SpreadsheetML) file. Only the worksheet named "transactions"
        /// is read, and within it only rows whose operation is "capture" and whose amount is above
        /// zero become payments.
        /// </summary>
        public Payment[] CreatePaymentsFromXml(string aFile)
        {
            try
            {
                List<Payment> payments = new List<Payment>();

                XElement xe = XDocument.Load(aFile).Root;
                // SpreadsheetML puts every element and attribute in this namespace, so each lookup
                // below must be qualified with it to match.
                XNamespace w = XNamespace.Get("urn:schemas-microsoft-com:office:spreadsheet");
                IEnumerable<XElement> sheets = xe.Elements(w + "Worksheet");

                if (sheets == null || sheets.Any() == false) { throw new Exception("Det finns inga kalkylblad i filen."); }

                foreach (XElement sheet in sheets)
                {
                    // The sheet name is compared case-insensitively. A worksheet without a Name
                    // attribute makes Value throw, which ends the whole parse.
                    string name = sheet.Attribute(w + "Name").Value.ToLower();

                    if ("transactions" != name) { continue; }

                    XElement table = sheet.Element(w + "Table");
                    if (table == null) { throw new Exception("Det finns ingen tabell på kalkylbladet."); }

                    IEnumerable<XElement> rows = table.Elements(w + "Row");
                    if (rows == null) { throw new Exception("Det finns inga rader i tabellen på kalkylbladet."); }

                    List<string> titles = new List<string>();
                    bool firstrow = true;
                    // The first row supplies the lowercased titles that the lowercase constants
                    // are matched against. Every later row is a data row.
                    foreach (XElement row in rows)
                    {
                        List<string> values = new List<string>();

                        if (firstrow == true)
                        {
                            foreach (XElement cell in row.Elements(w + "Cell"))
                            {
                                // A cell without a Data element still adds an empty title, so the
                                // title list keeps the same positions as the data cells.
                                var title = (cell.Element(w + "Data")?.Value ?? string.Empty).ToLower();
                                titles.Add(title);
                            }

                            firstrow = false;
                            continue;
                        }


                        // Values are collected by position and must line up with the titles. Rows
                        // whose operation column is not "capture" (any case) are then dropped
                        // before any other column is read.
                        foreach (XElement cell in row.Elements(w + "Cell"))
                        {
                            var value = cell.Element(w + "Data")?.Value ?? string.Empty;
                            values.Add(value);
                        }

                        // Kolla operation

                        if (ValueFromCol(OPERATION, titles, values).ToLower() != OPERATION_PAYMENT) { continue; }

                        var payment = new Payment();

                        payment.Origin = "NetAccept";

                        string ts = ValueFromCol(TIMESTAMP, titles, values);
                        // DateTime.Parse uses the current culture, so the timestamp text must
                        // match the format of the machine running the import.
                        payment.PaymentDate = DateTime.Parse(ts);

                        string amountS = ValueFromCol(AMOUNT, titles, values);
                        double? dblAmount = DoubleHelper.ToDouble(amountS);
                        // An unreadable amount throws instead of skipping the row, so one bad
                        // amount aborts the whole file.
                        if (dblAmount.HasValue == false) { throw new Exception($"Det gick inte att utläsa något belopp från \"{amountS}\"."); }
                        payment.Amount = Convert.ToDecimal(dblAmount);

                        payment.Currency = ValueFromCol(CURRENCY, titles, values);

                        // The order number is stored as read: no search prefix is added here,
                        // unlike CreatePayments. TypeOfReference keeps the constructor's Unknown.
                        string order = ValueFromCol(ORDERNUMBER, titles, values);
                        payment.OriginalReference = order;

                        // Only positive captures are kept. Zero or negative amounts are dropped
                        // rather than recorded as credits.
                        if (payment.Amount > 0.0M)
                        {
                            payments.Add(payment);
                        }

                    }

                }

                return payments.ToArray();

            }
            catch (Exception exc)
            {
                // The file name and message are logged and rethrown as a new exception; the
                // original goes to the log only.
                string error = $"KlarnaTransformer.CreatePaymentsFromXml({aFile}): {exc.Message}";
                LogController.Instance.ItemError(error, exc);
                throw new Exception(error);
            }
        }

    }
}
