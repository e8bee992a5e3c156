/*
 * Reads a UTF-8 comma-separated settlement file, treats its first line as the header and turns
 * each later row whose record type is Settled, Chargeback or Received into a Payment.
 * CreatePaymentsFromFile reads the lines and passes them to CreatePaymentsFromLinesComma. That
 * method looks up each value by header name through ValueFromCol and DecimalFromCol, which are
 * given one or more alternative column names. Any error is logged and rethrown, so one bad row
 * stops the whole file instead of being skipped.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text; 
using BELNOLIO.Logging;
using CalvaFen.Enums;

namespace CalvaFen.Models
{
    /// <summary>
    /// Transforms the contents of the file from Adyen
    /// </summary>
    public class AdyenTransformer : Transformer
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public AdyenTransformer() : base()
        {
        }

        /// <summary>
        /// Creates payments from given file
        /// </summary>
        /// <param name="aFile">Adyen file</param>
        /// <returns>Array of payments</returns>
        public override Payment[] CreatePaymentsFromFile(string aFile)
        {
            // The exception is logged and then rethrown with a bare throw, so the caller still
            // gets the original exception and stack trace.
            try
            {
                var lines = File.ReadAllLines(aFile, Encoding.UTF8);
                return CreatePaymentsFromLinesComma(lines);
            }
            catch (Exception e)
            {
                LogController.Instance.ItemError(e.Message, e);
                throw;
            }
        }

        /// <summary>
        /// Creates payments from the given lines (1 payment or 1 chargeback per line)
        /// </summary>
        /// <param name="aLines">Lines storing the values</param>
        /// <returns>Array of payments</returns>
        private Payment[] CreatePaymentsFromLinesComma(string[] aLines)
        {
            // Payments are collected in file order, and the array returned at the end keeps that
            // order.
            var paymentsToCreate = new List<Payment>();

            // Possible Record Types
            var recordTypes = new[] { "Settled", "Chargeback", "Received" };

            // Get the column names from the header
            var firstLine = aLines.FirstOrDefault();
            // An empty file gives a null first line, which becomes an empty column array. The
            // check below then logs an error and returns no payments instead of throwing.
            var headerCols = firstLine?.Split(new[] { "," }, StringSplitOptions.None) ?? new string[0];
            if (!headerCols.Any())
            {
                LogController.Instance.ItemError("Betalfilen verkar vara tom.");
                return paymentsToCreate.ToArray();
            }

            // Iterate lines (begin from 1 to skip the header)
                for (var i = 1; i < aLines.Length; i++)
                {
                    var line = aLines[i];
                    // Each row has its own try block so that any failure can be rethrown with the
                    // row index i, where the header is row 0.
                    try
                    {
                        if (String.IsNullOrWhiteSpace(line))
                        {
                            // Blank rows, such as a trailing newline, are skipped without logging.
                            continue;
                        }
                        // Remove " and split in packs by ,
                        var lineValues = line.Replace("\"", "").Replace("\t", "")
                            .Split(new[] { "," }, StringSplitOptions.None);

                        // Record Type indicates the type of record we are reading. Possible values are: Received, Sent for Settlement, Settled, Chargeback, Refused Settlement.
                        var recordType = ValueFromCol(new[] { "Record Type", "Type" }, headerCols, lineValues);
                        // Rows of any other type are dropped silently. The match is exact and
                        // case-sensitive.
                        if (!recordTypes.Contains(recordType))
                        {
                            continue;
                        }

                        var bookingDateStr = ValueFromCol(new[] { "Booking Date", "Creation Date" }, headerCols, lineValues);
                        // A kept row without a booking date aborts the whole file. The message is
                        // logged here and again by the row catch below.
                        if (String.IsNullOrEmpty(bookingDateStr))
                        {
                            var msg =
                                string.Format(
                                    "Det saknas information om utbetalningsdag i filen på rad {0}.",
                                    i);
                            LogController.Instance.ItemError(msg);
                            throw new Exception(msg);
                        }
                        
                        // The text must match the pattern exactly: four-digit year, month, day,
                        // then 24-hour time with seconds. Any other form makes ParseExact throw,
                        // and the row catch then wraps that error with the row index.
                        var bookingDate = DateTime.ParseExact(bookingDateStr, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                        // A missing amount counts as zero, and its sign is removed later by
                        // Math.Abs.
                        var amount =
                            DecimalFromCol(new[] { "Received (PC)", "Gross Credit (GC)", "Gross Debit (GC)" }, headerCols, lineValues) ??
                            decimal.Zero;

                        // The processing fee is the fallback fee. It stays null if nothing is
                        // found.
                        var feeValue = DecimalFromCol(new[] { "Processing Fee (FC)" }, headerCols, lineValues);
                        var commission = DecimalFromCol("Commission (NC)", headerCols, lineValues) ?? decimal.Zero;
                        var markUp = DecimalFromCol("Markup (NC)", headerCols, lineValues) ?? decimal.Zero;
                        var schemeFee = DecimalFromCol("Scheme Fees (NC)", headerCols, lineValues) ?? decimal.Zero;
                        var interchange = DecimalFromCol("Interchange (NC)", headerCols, lineValues) ?? decimal.Zero;
                        // Example: commission 0.10, markup 0.05, scheme fees 0.02 and interchange
                        // -0.20 sum to -0.03, so the fee becomes 0.03 and replaces the processing
                        // fee. If the four parts are absent or sum to exactly zero, the processing
                        // fee is kept.
                        var feeTmp = commission + markUp + schemeFee + interchange;
                        if (feeTmp != decimal.Zero)
                        {
                            feeValue = Math.Abs(feeTmp);
                        }

                        var currencyValue = DecimalFromCol("Exchange Rate", headerCols, lineValues);
                        var currency = ValueFromCol(new[] { "Payment Currency", "Gross Currency" }, headerCols, lineValues);
                        var orderRef =
                            ValueFromCol("Merchant Reference", headerCols, lineValues);
                        long? orderNo = null;
                        // A non-numeric reference leaves OrderNo null with only a warning. The raw
                        // text is still stored as OriginalReference, so the row is not lost.
                        if (!long.TryParse(orderRef, out var orNo))
                        {
                            LogController.Instance.ItemWarning("Kan inte översätta kolumn \"Merchant Reference\" '" + orderRef + "' till ordernummer");
                        }
                        else
                        {
                            orderNo = orNo;
                        }

                        // Only chargebacks get their own reference type; Settled and Received rows
                        // are both marked Nets.
                        var typeOfReferenceVal = recordType == "Chargeback"
                            ? ReferenceType.Chargeback
                            : ReferenceType.Nets;
                        var toAdd = new Payment()
                        {
                            FileExtensionType = Defs.FileExtensionType.csv,
                            PaymentDate = bookingDate,
                            OrderNo = orderNo,
                            OriginalReference = orderRef,
                            Origin = "Adyen",
                            TypeOfReference = typeOfReferenceVal,
                            Currency = currency
                        };

                        // Amount, fee and rate are stored as absolute values, so direction is
                        // carried only by TypeOfReference.
                        toAdd.Amount = Math.Abs(amount);
                        // FeeAmount and CurrencyRate keep the Payment defaults when no value was
                        // found.
                        if (feeValue != null)
                        {
                            toAdd.FeeAmount = Math.Abs((decimal) feeValue);
                        }

                        if (currencyValue != null)
                        {
                            toAdd.CurrencyRate = Math.Abs((decimal) currencyValue);
                        }

                        paymentsToCreate.Add(toAdd);
                    }
                    catch (Exception e)
                    {
                        LogController.Instance.ItemError(e.Message, e);
                        // The wrapper adds the row index and keeps the original exception as the
                        // inner exception.
                        throw new Exception(String.Format("Error occurred on line {0}", i), e);
                    }
                }
            
            
            return paymentsToCreate.ToArray();
        }

    }
}
