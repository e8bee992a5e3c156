/*
 * Turns Klarna settlement exports into arrays of Payment: XML files are read element by element,
 * and any other file is read as UTF-8 text lines. Text files come in two layouts. The older one
 * has four fields per row with a signed amount. The other has named columns and is chosen when the
 * first line containing a Defs.TypeHeader entry splits into more than four fields. In that named
 * layout, rows sharing an order reference are folded into one payment: sale amounts are summed,
 * fee rows feed FeeAmount, and returns stay separate Credit payments, while errors in any row are
 * logged and rethrown with the 1-based line number.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using BELNOLIO.Logging;
using CalvaFen.Enums;
using CalvaFen.Helpers;

namespace CalvaFen.Models
{
    /// <summary>
    /// Creates a list of Payment from the Excel/XML-files supplied by Klarna.
    /// </summary>
    public class KlarnaTransformer : Transformer
    {
        public KlarnaTransformer()
        {
        }

        /// <summary>
        /// Dispatches on the lower-cased extension, so ".XML" also takes the XML path; failures are
        /// logged and rethrown with "throw;" so the caller still gets the original exception and
        /// stack.
        /// </summary>
        public override Payment[] CreatePaymentsFromFile(string aFile)
        {
            try
            {
                string fileExtension = Path.GetExtension(aFile).ToLower();

                if (".xml" == fileExtension)
                {
                    return CreatePaymentsFromXml(aFile);
                }

                string[] arr = File.ReadAllLines(aFile, Encoding.UTF8);

                return CreatePaymentsFromLinesComma(arr);
            }
            catch (Exception err)
            {
                LogController.Instance.ItemError(err.Message, err);
                throw;
            }
        }

        public override Payment[] CreatePaymentsFromLinesComma(string[] aLines)
        {
            // Pairs every line with every Defs.TypeHeader string and keeps the first line that
            // contains any of them; null when no line does.
            string types = aLines.SelectMany(x => Defs.TypeHeader, (x, y) => new { x = x, y = y }).Where(e => e.x.Contains(e.y)).Select(e => e.x).FirstOrDefault();
            // A type line splitting into more than four fields (tabs removed, ", " treated as a
            // separator) marks the named-column layout; otherwise the fixed four-column parser
            // below runs.
            if (types != null && types.Replace(", ", ";").Replace("\t", "").Split(new string[] { ";" }, StringSplitOptions.None).Count() > 4)
            {
                return CreatePaymentsFromLinesCommaVer3(aLines);
            }

            CultureInfo ci = new CultureInfo("sv-SE");
            List<Payment> Payments = new List<Payment>();
            int lineNo = 0;
            foreach (string line in aLines)
            {
                lineNo++;
                try
                {
                    if (String.IsNullOrWhiteSpace(line))
                    {
                        continue;
                    }

                    // Only ";" and comma-plus-space separate fields, so a bare comma stays inside
                    // the value as a Swedish decimal mark, e.g. "2021-03-01;x;1001;-150,00" gives
                    // four fields.
                    string[] cols = line.Replace(", ", ";").Split(new string[] { ";" }, StringSplitOptions.None);

                    // Rows with any other field count, such as headers or totals, are skipped
                    // silently.
                    if (cols.Count() != 4)
                    {
                        continue;
                    }

                    // Some Klarna files has some funny data...non-breaking space, Character.WhiteSpace, I(¤) etc.
                    if (cols[3].NumbersOnly() == string.Empty)
                    {
                        continue;
                    }

                    // sv-SE with NumberStyles.Any reads a comma decimal and a leading sign, so
                    // "-150,00" becomes -150.00.
                    Decimal value = Decimal.Parse(cols[3], NumberStyles.Any, ci);

                    long? orderNumber = null;
                    long orderNo = 0;

                    // A non-numeric third field only logs a warning: OrderNo stays null, but the
                    // raw text is still kept as OriginalReference.
                    if (Int64.TryParse(cols[2], out orderNo) == false)
                    {
                        LogController.Instance.ItemWarning("Kan inte översätta 3:e kolumnen '" + cols[2] + "' till ordernummer");
                    }
                    else
                    {
                        orderNumber = orderNo;
                    }

                    // The first field must be exactly yyyy-MM-dd or a FormatException is raised;
                    // positive amounts become Debet and zero or negative ones Credit, always
                    // stored as absolute values (-150.00 gives Credit 150.00).
                    Payment payment = new Payment
                    {
                        PaymentDate = DateTime.ParseExact(cols[0], "yyyy-MM-dd", CultureInfo.InvariantCulture),
                        OrderNo = orderNumber,
                        OriginalReference = cols[2],
                        Origin = "Klarna",
                        TypeOfReference = (value > 0 ? ReferenceType.Debet : ReferenceType.Credit),
                        Amount = Math.Abs(value)
                    };

                    Payments.Add(payment);
                }
                catch (Exception err)
                {
                    LogController.Instance.ItemError(err.Message, err);
                    // lineNo counts every line including skipped ones, so it is the 1-based line
                    // in the file; the original exception is kept as the inner exception.
                    throw new Exception(String.Format("Error occurred on line {0}", lineNo), err);
                }
            }

            return Payments.ToArray();
        }

        /// <summary>
        /// Parses the named-column layout: it locates a header row, then maps each data row by
        /// column name, merging rows per order reference.
        /// </summary>
        private Payment[] CreatePaymentsFromLinesCommaVer3(string[] aLines)
        {
            CultureInfo ci = new CultureInfo("sv-SE");
            List<Payment> Payments = new List<Payment>();
            int lineNo = 0;
            // Just find the first row that can be used to map column names.
            string[] header = null;
            foreach (string line in aLines)
            {
                // lineNo doubles as the index here, so header always holds the row currently being
                // tested, not the foreach variable.
                header = aLines[lineNo].Replace("\t", "").Split(new string[] { ";" }, StringSplitOptions.None);

                // Min 4 olika för att identifiera raden
                if (header.Where(t => (t.ToLower() == "type" || t == "Typ" || t.ToLower() == "sale_date" || t == "Försäljningsdatum" || t.ToLower() == "payout_date" || t.ToLower() == "merchant_reference1" || t == "Ordernummer" || t.ToLower() == "amount" || t == "Belopp" || t == "Butikens moms" || t.ToLower() == "tax_amount")).Count() >= 4)
                {
                    for (int j = 0; j < header.Length; j++)
                    {
                        // Lower-casing the header lets every later lookup use lower-case names
                        // such as "försäljningsdatum" or "butikens moms".
                        header[j] = header[j].ToLower();
                    }
                    break;
                }
                lineNo++;
            }

            // If we didnt found a header row, we cannot go on.
            if (lineNo == aLines.Count())
            {
                LogController.Instance.ItemError("Går inte att tolka betalfilen.");
                return Payments.ToArray();
            }

            // Skip(lineNo) now starts at the first row after the header; the increment inside the
            // loop keeps lineNo the 1-based line number of the row being handled.
            lineNo++;

            // Skip lines until header.
            foreach (string line in aLines.Skip(lineNo))
            {
                lineNo++;
                try
                {
                    if (String.IsNullOrWhiteSpace(line))
                    {
                        continue;
                    }

                    // Unlike the four-column format, only ";" separates fields here, after quotes
                    // and tabs are stripped.
                    string[] cols = line.Replace("\"", "").Replace("\t", "").Split(new string[] { ";" }, StringSplitOptions.None);

                    if (cols.Count() < 5)
                    {
                        continue;
                    }

                    // Date preference is payout_date, then sale_date, then försäljningsdatum; the
                    // error is logged once for each row that lacks a payout date.
                    string colDate = ValueFromCol("payout_date", header, cols);

                    if (string.IsNullOrEmpty(colDate))
                    {
                        LogController.Instance.ItemError("Det saknas information om utbetalningsdag i filen från Klarna. Detta bör korrigeras i inställningarna hos Klarna. Använder försäljningsdatum istället.");
                        colDate = ValueFromCol("sale_date", header, cols);
                        if (string.IsNullOrEmpty(colDate))
                        {
                            colDate = ValueFromCol("försäljningsdatum", header, cols);
                        }
                    }

                    DateTime colDate2 = DateTime.ParseExact(colDate, "yyyy-MM-dd", CultureInfo.InvariantCulture);
                    // Dots become commas so the sv-SE parse treats them as decimals: "123.45"
                    // becomes "123,45", which reads as 123.45.
                    string colAmount = ValueFromCol("amount", header, cols).Replace(".", ",");
                    if (string.IsNullOrEmpty(colAmount))
                    {
                        colAmount = ValueFromCol("belopp", header, cols).Replace(".", ",");
                    }
                    // Some Klarna files has some funny data...non-breaking space, Character.WhiteSpace, I(¤) etc.
                    if (colAmount.NumbersOnly() == string.Empty)
                    {
                        continue;
                    }

                    Decimal decAmount = Decimal.Parse(colAmount, NumberStyles.Any, ci);
                    Decimal decTax = 0;

                    // Tax is read only from rows with more than five fields; any failure here is
                    // swallowed and leaves decTax at 0.
                    if (cols.Count() > 5)
                    {
                        try
                        {
                            colAmount = ValueFromCol("tax_amount", header, cols).Replace(".", ",");
                            if (string.IsNullOrEmpty(colAmount))
                            {
                                colAmount = ValueFromCol("butikens moms", header, cols).Replace(".", ",");
                            }
                            // Some Klarna files has some funny data...non-breaking space, Character.WhiteSpace, I(¤) etc.
                            if (colAmount.NumbersOnly() != string.Empty)
                            {
                                decTax = Decimal.Parse(colAmount, NumberStyles.Any, ci);
                            }
                        }
                        catch
                        {
                        }
                    }


                    string colCur = string.Empty;
                    // Currency and country are looked up by direct index and stay empty when the
                    // header lacks the column.
                    int colCurNr = Array.IndexOf(header, "posting_currency");
                    if (colCurNr > -1)
                    {
                        colCur = cols[colCurNr].Trim();
                    }

                    string colCountry = string.Empty;
                    colCurNr = Array.IndexOf(header, "purchase_country");
                    if (colCurNr > -1)
                    {
                        colCountry = cols[colCurNr].Trim();
                    }

                    long? colOrderNumber = null;
                    string colOrder = ValueFromCol("merchant_reference1", header, cols);
                    if (string.IsNullOrEmpty(colOrder))
                    {
                        colOrder = ValueFromCol("ordernummer", header, cols);
                    }
                    long colOrderNumber2 = 0;
                    if (Int64.TryParse(colOrder, out colOrderNumber2) == false)
                    {
                        LogController.Instance.ItemWarning("Kan inte översätta kolumn MERCHANT_REFERENCE1 '" + colOrder + "' till ordernummer");
                    }
                    else
                    {
                        colOrderNumber = colOrderNumber2;
                    }

                    // This first lookup matches any payment with the same reference, Credit ones
                    // included, and is used only for fee rows.
                    Payment currentPayment = Payments.FirstOrDefault(x => x.OriginalReference == colOrder);
                    string colType = ValueFromCol("type", header, cols).ToUpper();
                    if(string.IsNullOrEmpty(colType))
                    {
                        colType = ValueFromCol("typ", header, cols).ToUpper();
                    }
                    // A fee row with an existing payment adds its absolute amount and tax to that
                    // payment; without one it falls through and creates its own payment.
                    if (colType == "FEE" || colType == "FACTORINGAVGIFT")  // Fee/avgift
                    {
                        if (currentPayment != null)
                        {
                            currentPayment.FeeAmount += Math.Abs(decAmount);
                            currentPayment.TaxAmount += Math.Abs(decTax);
                            continue;
                        }
                    }
                    else
                    {
                        // Return rows never merge, so each return becomes its own Credit payment.
                        // Rows of any other type are added to the first payment with the same
                        // reference that is not a return.
                        currentPayment = Payments.FirstOrDefault(x => x.OriginalReference == colOrder && x.TypeOfReference != ReferenceType.Credit);
                        // Merging uses absolute values, so sale rows of 100 and -50 for reference
                        // "1001" give one Debet payment of 150. A fee row seen before its sale
                        // creates a Debet payment, and the later sale merges into it, so the
                        // result does not depend on row order.
                        if (colType != "RETURN" && colType != "RETUR/RABATT" && currentPayment != null)  // Two lines with same ordernumber
                        {
                            currentPayment.Amount += Math.Abs(decAmount);
                            currentPayment.TaxAmount += Math.Abs(decTax);
                            continue;
                        }
                    }

                    // Here the type column alone decides Credit or Debet; the sign of the amount
                    // is not used, unlike in the four-column format.
                    Payment payment = new Payment
                    {
                        PaymentDate = colDate2,
                        OrderNo = colOrderNumber,
                        OriginalReference = colOrder,
                        Origin = "Klarna",
                        TypeOfReference = (colType == "RETURN" || colType == "RETUR/RABATT" ? ReferenceType.Credit : ReferenceType.Debet),
                        Currency = colCur,
                        CountryCode = colCountry
                    };

                    // A new fee-only payment carries its value in FeeAmount and leaves Amount at
                    // its default.
                    if (colType == "FEE" || colType == "FACTORINGAVGIFT") // Fee/avgift
                    {
                        payment.FeeAmount = Math.Abs(decAmount);
                    }
                    else
                    {
                        payment.Amount = Math.Abs(decAmount);
                    }
                    payment.TaxAmount = Math.Abs(decTax);

                    Payments.Add(payment);
                }
                catch (Exception err)
                {
                    LogController.Instance.ItemError(err.Message, err);
                    throw new Exception(String.Format("Error occurred on line {0}", lineNo), err);
                }
            }

            return Payments.ToArray();
        }

        /// <summary>
        /// Expects root/transactions/transaction elements; a missing element raises a
        /// NullReferenceException, which is caught and wrapped below.
        /// </summary>
        public Payment[] CreatePaymentsFromXml(string aFile)
        {
            try
            {
                List<Payment> payments = new List<Payment>();
                XDocument doc = XDocument.Load(aFile);

                foreach (XElement transaction in doc.Root.Element("transactions").Elements("transaction"))
                {
                    Payment payment = new Payment
                    {
                        Origin = "Klarna"
                    };

                    string transactionDate = transaction.Element("transaction_date").Value;
                    // DateTime.Parse uses the current culture, unlike the exact yyyy-MM-dd parsing
                    // of the text formats.
                    payment.PaymentDate = DateTime.Parse(transactionDate);

                    string invoiceNumber = transaction.Element("invoice_number").Value;
                    string orderNumber = transaction.Element("orderid1").Value;

                    // The reference joins order and invoice, e.g. "1001 / 5002"; OrderNo is not
                    // set on this path.
                    payment.OriginalReference = String.Format("{0} / {1}", orderNumber, invoiceNumber);

                    string amount = transaction.Element("amount").Value;
                    double? d = DoubleHelper.ToDouble(amount);
                    if (d == null)
                    {
                        throw new Exception(String.Format("Det gick inte att utläsa något belopp från \"{0}\".", amount));
                    }
                    payment.Amount = Convert.ToDecimal(d.Value);

                    // Positive amounts keep the Payment default TypeOfReference; zero or negative
                    // ones become Credit and are stored as absolute values.
                    if (payment.Amount > 0.0m)
                    {
                        payments.Add(payment);
                    }
                    else
                    {
                        payment.TypeOfReference = ReferenceType.Credit;
                        payment.Amount = Math.Abs(payment.Amount);
                        payments.Add(payment);
                    }
                }

                return payments.ToArray();
            }
            catch (Exception err)
            {
                // The wrapped exception carries only the message and file path; the original
                // exception is passed only to the log.
                string errorMessage = String.Format("KlarnaTransformer.CreatePaymentsFromXml({0}): {1}", aFile, err.Message);
                LogController.Instance.ItemError(errorMessage, err);
                throw new Exception(errorMessage);
            }
        }
    }
}
