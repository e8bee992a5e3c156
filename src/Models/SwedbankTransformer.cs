/*
 * Reads a fixed-width Swedbank payment file in Latin-1 and turns each record line starting with
 * "01" into a SEK Payment. The first line is always skipped as a header, other record types are
 * ignored, and negative amounts are logged instead of kept.
 */
using CalvaFen.Enums;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace CalvaFen.Models
{
    public class SwedbankTransformer : Transformer
    {
        public SwedbankTransformer() : base()
        {

        }

        /// <summary>
        /// Errors from reading the file or from CreatePayments are logged and rethrown unchanged.
        /// </summary>
        public override Payment[] CreatePaymentsFromFile(string aFile)
        {
            try
            {
                var lines = File.ReadAllLines(aFile, Encoding.GetEncoding("iso-8859-1"));
                return CreatePayments(lines);
            }
            catch (Exception ex)
            {
                BELNOLIO.Logging.LogController.Instance.ItemError(ex.Message, ex);
                throw;
            }
        }

        public Payment[] CreatePayments(String[] aLines)
        {
            var ci = new CultureInfo("sv-SE");

            List<Payment> payments = new List<Payment>();
            // Header 
            if (aLines == null || aLines.Count() < 2)
            {
                // With no lines, or only the header, an empty array is returned.
                return payments.ToArray();
            }


            foreach (string aLine in aLines.Skip(1))
            {
                if (string.IsNullOrWhiteSpace(aLine)) continue;
                if (aLine.StartsWith("01")) //Meddelandetyp 01 - Betalning – Postgironummer 
                {
                    // Fixed positions: zero-based columns 28 to 33 hold the reference, 22 to 27
                    // the date as yyMMdd, and 53 to 64 the amount; a line shorter than 65
                    // characters makes Substring throw.
                    var ocrNumber = aLine.Substring(28, 6).TrimEnd();
                    var paymentDate = DateTime.ParseExact(aLine.Substring(22, 6), "yyMMdd", CultureInfo.InvariantCulture);
                    // The amount is in hundredths: "000000012550" becomes 125.50.
                    var paidAmount = Convert.ToDecimal(aLine.Substring(53, 12))/100;
                    var payment = new Payment
                    {
                        PaymentDate = paymentDate,
                        Amount = paidAmount,
                        OriginalReference = ocrNumber,
                        Currency = "SEK"
                    };
                    
                    if (payment.Amount < 0.0m)
                    {
                        BELNOLIO.Logging.LogController.Instance.ItemInfo($"Negativt belopp för {payment.OriginalReference}");
                    }
                    else
                    {
                        payments.Add(payment);
                    }



                }
            }

            return payments.ToArray();
        }
    }
}
