/*
 * Base class for payment-file parsers, holding descriptive settings and a default reader for
 * comma-separated lines. It also provides protected helpers that subclasses use to pick values by
 * header name and to parse numbers and dates. CreatePaymentsFromFile reads the file in Latin-1 and
 * hands the lines to the virtual line parser, so a subclass can override either step.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace CalvaFen.Models
{
    public class Transformer 
    {
        public string Name { get; set; }

        public string Author { get; set; }

        public string Version { get; set; }

        public string Description { get; set; }

        public DateTime Created { get; set; }

        public string InputFolder { get; set; }

        public string OutputFolder { get; set; }

        public string Library { get; set; }

        public string HandOverTo { get; set; }

        public Transformer() : base()
        {

        }

        public virtual Payment[] CreatePaymentsFromFile(string aFile)
        {
            try
            {
                var lines = File.ReadAllLines(aFile, Encoding.GetEncoding("iso-8859-1"));
                return CreatePaymentsFromLinesComma(lines);
            }
            catch(Exception ex)
            {
                BELNOLIO.Logging.LogController.Instance.ItemError(ex.Message, ex);
                throw;
            }
        }

        /// <summary>
        /// Each non-blank line is split on a comma followed by a space; only lines with exactly
        /// four parts become payments, and other lines are skipped silently.
        /// </summary>
        public virtual Payment[] CreatePaymentsFromLinesComma(String[] aLines)
        {
            var ci = new CultureInfo("sv-SE");

            List<Payment> payments = new List<Payment>();
            foreach (string aLine in aLines)
            {
                if (string.IsNullOrWhiteSpace(aLine)) continue;
                var columns = aLine.Split(new[] { ", " }, StringSplitOptions.None);
                if (columns.Count() == 4)
                {
                    // The first part is the date as yyyy-MM-dd, the third is both the integer
                    // order number and the reference, and the fourth is the amount read with
                    // Swedish rules such as "125,50"; the second part is unused, and a bad value
                    // throws.
                    var payment = new Payment()
                    {
                        PaymentDate = DateTime.ParseExact(columns[0], "yyyy-MM-dd", CultureInfo.InvariantCulture),
                        OrderNo = Int32.Parse(columns[2]),
                        Amount = decimal.Parse(columns[3], NumberStyles.Any, ci),
                        OriginalReference = columns[2],
                    };

                    payments.Add(payment);
                }
            }

            return payments.ToArray();

        }
        /// <summary>
        /// Looks the column up by exact, case-sensitive name; a missing column gives an empty
        /// string, while a row shorter than the header throws.
        /// </summary>
        protected String ValueFromCol(String colName, String[] colNames, String[] values)
        {
            try
            {
                String returnValue = string.Empty;
                int pos = Array.IndexOf(colNames, colName);
                if (pos == -1) { return string.Empty; }
                returnValue = values[pos];
                return returnValue.Trim();
            }
            catch (Exception ex)
            {
                string msg = string.Format("ValueFromCol({0}): {1}", colName, ex.Message);
                BELNOLIO.Logging.LogController.Instance.ItemError(msg, ex);
                // The new exception carries only the message; the original exception is logged
                // here but not attached as the inner exception.
                throw new Exception(msg);
            }
        }
        /// <summary>
        /// Uses the first candidate name found in the header; all commas are removed and periods
        /// become the current culture's decimal mark, so "1,234.50" reads as 1234.50, and a missing
        /// column or failed parse gives null.
        /// </summary>
        protected decimal? DecimalFromCol(string[] possibleColNames, string[] colNames, String[] values)
        {
            decimal? amount = null;
            decimal value;
            if (decimal.TryParse(ValueFromCol(possibleColNames, colNames, values)
                .Replace(",", "")
                .Replace(".", System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator), out value))
            {
                amount = value;
            }
            return amount;
        }
        protected decimal? DecimalFromCol(string colName, string[] colNames, String[] values)
        {
            decimal? amount = null;
            decimal value;
            if (decimal.TryParse(ValueFromCol(colName, colNames, values)
                .Replace(",", "")
                .Replace(".", System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator), out value))
            {
                // Rounded to three decimals with the default to-even midpoint rule: 12.34567
                // becomes 12.346.
                amount = Math.Round(value * 1000) / 1000;
            }
            return amount;
        }
        protected string ValueFromCol(String[] possibleColNames, String[] colNames, String[] values)
        {
            try
            {
                string returnValue = string.Empty;

                // Candidates are tried in the order given, not in header order; when none matches,
                // tmpName is null and the lookup below returns an empty string.
                var tmpPossibleColNames = possibleColNames.Where(w => (colNames.Contains(w))).ToArray();
                string tmpName = tmpPossibleColNames.FirstOrDefault();

                int pos = Array.IndexOf(colNames, tmpName);
                if (pos == -1) { return string.Empty; }
                returnValue = values[pos];
                return returnValue.Trim();
            }
            catch (Exception ex)
            {
                string msg = string.Format("ValueFromCol({0}): {1}", string.Join(", ", possibleColNames), ex.Message);
                BELNOLIO.Logging.LogController.Instance.ItemError(msg, ex);
                throw new Exception(msg);
            }
        }
        /// <summary>
        /// Periods, slashes and spaces become hyphens; the formats are then tried in order and the
        /// first match wins, with yyMMdd matching only six digits and no separators.
        /// </summary>
        protected DateTime DateFromDateString(string value)
        {
            try
            {
                string temp = value.Replace('/', '-').Replace('.', '-').Replace(' ', '-');
                DateTime tempDate;

                bool isDate = false;
                if (DateTime.TryParseExact(temp, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.NoCurrentDateDefault, out tempDate))
                {
                    isDate = true;
                }
                else if (DateTime.TryParseExact(temp, "yyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.NoCurrentDateDefault, out tempDate))
                {
                    isDate = true;
                }
                else if (DateTime.TryParseExact(temp, "dd-MM-yyyy", CultureInfo.InvariantCulture, DateTimeStyles.NoCurrentDateDefault, out tempDate))
                {
                    isDate = true;
                }
                else if (DateTime.TryParseExact(temp, "d-M-yyyy", CultureInfo.InvariantCulture, DateTimeStyles.NoCurrentDateDefault, out tempDate))
                {
                    isDate = true;
                }
                else if (DateTime.TryParseExact(temp, "MM-dd-yyyy", CultureInfo.InvariantCulture, DateTimeStyles.NoCurrentDateDefault, out tempDate))
                {
                    // Reached only when the day-first formats failed, for example when the second
                    // number is over 12, as in 04/25 followed by a four-digit year; "03/04" with a
                    // year is read day-first as 3 April.
                    isDate = true;
                }

                if (isDate)
                {
                    return tempDate;
                }
                else
                {
                    throw new ArgumentException("felaktigt parametervärde.");
                }
            }
            catch (Exception ex)
            {
                // A failed match, or a null value failing at Replace, is logged and rethrown as a
                // plain exception whose message includes the input.
                string msg = string.Format("DateFromPayPalString({0}): {1}", value, ex.Message);
                BELNOLIO.Logging.LogController.Instance.ItemError(msg, ex);
                throw new Exception(msg);
            }
        }
    }
}
