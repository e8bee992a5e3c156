/*
 * Parses a Svea settlement file by reading the first line as the column header; each later row
 * becomes a Payment whose fields are found by header name through the base class helpers. Rows
 * with no digits in the paid-amount column are skipped. Any other row that fails stops the whole
 * file with an exception naming its line. The paid amount is grossed up by the fee and its VAT,
 * and the sign of the result decides between an invoice and a credit.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using CalvaFen.Enums;
using CalvaFen.Helpers;

namespace CalvaFen.Models
{
   public class SveaTransformer : Transformer
    {
        private const string origin = "SVEA";

        /// <summary>
        /// Header names are compared after the file's header is trimmed and upper-cased, so these
        /// constants must stay in upper case.
        /// </summary>
        private const string Customernr = "SVEA KUNDNR.";
        private const string Name = "NAMN";
        private const string Invoicenr = "FAKTURANR";

        private const string TransactionDate = "AVSTÄMNINGSDATUM";
        private const string OrderDate = "ORDERDATUM";
        private const string Referensnr = "EXTERNT ORDERNR.";

        private const string PayedAmount = "UTBETALT BELOPP"; 
        private const string TotalAmount = "NOMINELLT BELOPP"; 
        private const string Fee = "AVGIFT. EX.MOMS"; 
        private const string Fee_Vat = "AVGIFT MOMS"; 
        private const string Currency = "VALUTA";
        
        public enum FeeType
        {
            Admin,
            ClosingBalanceDebt,
            Collection,
            Correction,
            Credit,
            Deposit,
            Deviation,
            Unknown,
        }

        private FeeType Fee_Type = FeeType.Credit;

        /// <summary>
        /// Reads the file as UTF-8 and is called directly with a path; it is separate from the
        /// inherited CreatePaymentsFromFile.
        /// </summary>
        public List<Payment> CreatePayments(string filename)
        {
            var ci = new CultureInfo("sv-SE");

            List<Payment> payments = new List<Payment>();

            int lineIndex = 0;
            string[] lines = System.IO.File.ReadAllLines(filename, Encoding.UTF8);
            string[] colNames = null;
            string comma = ";";
            // The loop body runs at most once: it reads only the first line as the header and
            // breaks, leaving lineIndex at 0.
            foreach (string aLine in lines)
            {
                // Tabs are dropped and, in a file without semicolons, commas become semicolons, so
                // both delimiters split alike; a semicolon file keeps the commas in its fields. The
                // same rewrite is applied to every data row.
                comma = lines[lineIndex].Contains(";") ? "," : ";";
                colNames = lines[lineIndex].Replace("\t", "").Replace(",", comma).Split(new[] { ";" }, StringSplitOptions.None);
                for (int i = 0; i < colNames.Length; i++)
                {
                    colNames[i] = colNames[i].Trim().ToUpper();
                }
                break;
            }

            // lineIndex is still 0 here, so this is true only for an empty file, which is logged
            // and yields an empty list.
            if (lineIndex == lines.Count())
            {
                BELNOLIO.Logging.LogController.Instance.ItemError("Går inte att tolka betalfilen.");
                return payments;
            }

            lineIndex++;

            foreach (string aLine in lines.Skip(lineIndex))
            {
                lineIndex++;
                try
                {
                    if (string.IsNullOrWhiteSpace(aLine))
                    {
                        continue;
                    }

                    var rowValues = aLine.Replace("\t", "").Replace(",", comma).Split(new[] { ";" }, StringSplitOptions.None);

                    var transactionDate = ValueFromCol(colName: TransactionDate, colNames: colNames, values: rowValues);
                    DateTime pmtDate = DateFromDateString(transactionDate);


                    var reference = ValueFromCol(Referensnr, colNames, rowValues);
                    // Only the part before the first hyphen is kept: "00123-2" gives 123, used as
                    // the reference without leading zeros, while a non-numeric part leaves orderno
                    // at 0 and is used upper-cased.
                    reference = reference.Split('-').FirstOrDefault();

                    long.TryParse(reference, out var orderno);

                    var amount = ValueFromCol(PayedAmount, colNames, rowValues);
                    // A missing column or a value without any digit skips the row instead of
                    // failing the file.
                    if (amount.NumbersOnly() == string.Empty) { continue; }

                    // Periods become commas so that sv-SE parsing reads them as the decimal mark:
                    // "1250.50" parses as 1250.50.
                    amount = amount.Replace(".", ",");

                    decimal pmtAmount = decimal.Parse(amount, NumberStyles.Any, ci);

                    var cur = ValueFromCol(Currency, colNames, rowValues);
                    // A missing or unparsable fee or VAT value is left at 0 and does not fail the
                    // row.
                    decimal.TryParse(ValueFromCol(Fee, colNames, rowValues).Replace(".", ","), NumberStyles.Any, ci, out var feeAmount);
                    decimal.TryParse(ValueFromCol(Fee_Vat, colNames, rowValues).Replace(".", ","), NumberStyles.Any, ci, out var vatAmount);

                    // Example: paid 950.00 with fee 40.00 and VAT 10.00 gives 1000.00; a negative
                    // total becomes a credit entry, and Amount keeps only its magnitude.
                    pmtAmount += feeAmount + vatAmount;
                    
                    var pmt = new Payment
                    {
                        Origin = origin,
                        PaymentDate = pmtDate,
                        OriginalReference = orderno == 0 ? reference.ToUpper() : orderno.ToString(),
                        TypeOfReference = pmtAmount > 0 ? ReferenceType.Invoice : ReferenceType.CreditAndJournalAccount,
                        Amount = Math.Abs(pmtAmount),
                        Currency = cur,
                        FeeAmount = feeAmount,
                        TaxAmount = vatAmount,
                        OrderNo = orderno,
                    };

                    payments.Add(pmt);


                }
                catch (Exception e)
                {
                    BELNOLIO.Logging.LogController.Instance.ItemError(e.Message, e);
                    // The error is logged and rethrown with the line number, which ends the parse,
                    // and the payments gathered so far are not returned.
                    throw new Exception(string.Format("Error occurred on line {0}", lineIndex), e);
                }
            }

            return payments;
        }
    }
}
