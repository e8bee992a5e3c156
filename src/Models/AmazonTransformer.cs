/*
 * Reads Amazon payment rows from one Excel worksheet and turns them into Payment records.
 * CreatePaymentsFromFile opens the workbook, and LoadPayments walks its rows from DataStartRow
 * until the Date column is blank, keeping only REFUND and ORDER PAYMENT rows and parsing their
 * date and money cells. The loaded rows are then grouped by order ID plus normalised transaction
 * type, and each group becomes one EUR payment. A row that fails to convert aborts the whole file
 * with a logged exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BELNOLIO.Logging;
using OfficeOpenXml;
using CalvaFen.Helpers;

namespace CalvaFen.Models
{
    public class AmazonTransformer : Transformer
    {
        /// <summary>
        /// Maps each field to its sheet column letter, so a change in the file layout is made here.
        /// </summary>
        internal class AmazonExcelPaymentColumns
        {
            public const string Date = "A";
            public const string TransactionType = "B";
            public const string OrderID = "C";
            public const string ProductDetails = "D";
            public const string TotalProductCharges = "E";
            public const string TotalPromotionalRebates = "F";
            public const string AmazonFees = "G";
            public const string Other = "H";
            public const string Total = "I";
        }

        /// <summary>
        /// One parsed sheet row; Date keeps its default value when neither accepted date format
        /// matches.
        /// </summary>
        internal class AmazonPayment
        {
            public DateTime Date { get; internal set; }
            public string TransactionType { get; internal set; }
            public string OrderID { get; internal set; }
            public string ProductDetails { get; internal set; }
            public decimal TotalProductCharges { get; internal set; }
            public decimal TotalPromotionalRebates { get; internal set; }
            public decimal AmazonFees { get; internal set; }
            public decimal Other { get; internal set; }
            public decimal Total { get; internal set; }
        }

        public const string origin = "AMAZON";
        /// <summary>
        /// One-based sheet row where data begins; the default of 2 skips a header row.
        /// </summary>
        public int DataStartRow { get; set; } = 2;

        public AmazonTransformer() : base()
        {
        }

        /// <summary>
        /// LoadPayments adds one to this value before indexing the workbook's Worksheets
        /// collection.
        /// </summary>
        public int SheetIndex { get; set; }

        public override Payment[] CreatePaymentsFromFile(string aFile)
        {
            return CreatePaymentsFromFile(aFile, SheetIndex);
        }

        private List<AmazonPayment> LoadPayments(ExcelPackage xlpkg, int sheetidx)
        {
            int row = DataStartRow;
            var wsheet = xlpkg.Workbook.Worksheets[sheetidx + 1];
            var paymentList = new List<AmazonPayment>();

            // Reading stops at the first row whose Date cell is blank, so an empty row in the
            // middle ends the file early.
            while (true)
            {
                // läs cell A på aktuell rad för att se om det finns någon text alls
                if (string.IsNullOrWhiteSpace(ExcelController.CellAsString(wsheet, $"{AmazonExcelPaymentColumns.Date}{row}")))
                {
                    break;
                }

                try
                {
                    AmazonPayment currentPayment = new AmazonPayment();

                    currentPayment.OrderID = ExcelController.CellAsString(wsheet, AmazonExcelPaymentColumns.OrderID, row) ?? string.Empty;
                    currentPayment.TransactionType = ExcelController.CellAsString(wsheet, AmazonExcelPaymentColumns.TransactionType, row) ?? string.Empty;

                    // The check ignores case through ToUpper. Skipped rows must advance row
                    // themselves, because continue bypasses the increment at the bottom of the
                    // loop.
                    if (currentPayment.TransactionType.ToUpper() != "REFUND" && currentPayment.TransactionType.ToUpper() != "ORDER PAYMENT")
                    {
                        LogController.Instance.ItemInfo($"Hoppar rad: {row} med order id: {currentPayment.OrderID} eftersom den inte är av typen REFUND eller ORDER PAYMENT");
                        row++;
                        continue;
                    }
                    
                    var datestring = ExcelController.CellAsString(wsheet, AmazonExcelPaymentColumns.Date, row);

                    // Tries "dd MMM yyyy" (e.g. "05 Mar 2021") first, then "yyyy-MM-dd" (e.g.
                    // "2021-03-05"). If both fail, no error is raised and Date stays
                    // DateTime.MinValue.
                    if (DateTime.TryParseExact(datestring, "dd MMM yyyy", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.NoCurrentDateDefault, out DateTime paymentDate))
                    {
                        currentPayment.Date = paymentDate;
                    }
                    else if (DateTime.TryParseExact(datestring, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.NoCurrentDateDefault, out DateTime secondPaymentDate))
                    {
                        currentPayment.Date = secondPaymentDate;
                    }

                    // Commas are removed as thousands separators, so "1,234.50" becomes "1234.50"
                    // before conversion. If ToDecimal gives no value, .Value throws and the catch
                    // below fails the whole file.
                    currentPayment.TotalProductCharges = ExcelController.CellAsString(wsheet, AmazonExcelPaymentColumns.TotalProductCharges, row).CurrencySymbolsOnly().Replace(",", string.Empty).ToDecimal().Value;
                    currentPayment.TotalPromotionalRebates = ExcelController.CellAsString(wsheet, AmazonExcelPaymentColumns.TotalPromotionalRebates, row).CurrencySymbolsOnly().Replace(",", string.Empty).ToDecimal().Value;
                    currentPayment.AmazonFees = ExcelController.CellAsString(wsheet, AmazonExcelPaymentColumns.AmazonFees, row).CurrencySymbolsOnly().Replace(",", string.Empty).ToDecimal().Value;
                    currentPayment.Other = ExcelController.CellAsString(wsheet, AmazonExcelPaymentColumns.Other, row).CurrencySymbolsOnly().Replace(",", string.Empty).ToDecimal().Value;
                    currentPayment.Total = ExcelController.CellAsString(wsheet, AmazonExcelPaymentColumns.Total, row).CurrencySymbolsOnly().Replace(",", string.Empty).ToDecimal().Value;

                    paymentList.Add(currentPayment);
                }
                catch (Exception ex)
                {
                    // The new exception carries the row number. No partial list is returned.
                    var msg = $"Error when creating payment from row {row}: {ex.Message}";

                    LogController.Instance.ItemError($"Kunde inte konvertera betalning för rad: {row}", ex);
                    throw new Exception(msg);
                }

                row++;
            }

            return paymentList;
        }

        internal Payment[] CreatePaymentsFromFile(string aFile, int? sheetidx)
        {
            // A null argument falls back to the SheetIndex property.
            sheetidx = sheetidx ?? SheetIndex;
            List<Payment> result = new List<Payment>();

            try
            {
                var fInfo = new System.IO.FileInfo(aFile);
                List<AmazonPayment> amazonPaymentList = null;

                // The package is disposed as soon as the rows are read; grouping works on the
                // in-memory list.
                using (ExcelPackage xlpkg = new ExcelPackage(fInfo, false))
                {
                    amazonPaymentList = LoadPayments(xlpkg, sheetidx.Value);
                }

                // Spaces are removed and case is raised, so order "123" with "Order Payment" gets
                // the key "123_ORDERPAYMENT". A refund and a payment for the same order therefore
                // stay separate.
                var summaryList = amazonPaymentList.GroupBy(g => g.OrderID + "_" + g.TransactionType.Replace(" ", "").Trim().ToUpper()).ToList();

                summaryList.ForEach(q =>
                {
                    // Amount adds only TotalProductCharges and Other across the group; rebates,
                    // fees and Total are ignored. Date, references and type come from the group's
                    // first row, and the currency is fixed to EUR.
                    var payment = new Payment()
                    {
                        Origin = origin,

                        Amount = q.Sum(i => i.TotalProductCharges) + q.Sum(i => i.Other), // Få ALLTID summera för att få belopp
                        Currency = "EUR",
                        OriginalReference = q.First().OrderID,
                        Reference = q.First().OrderID,
                        PaymentDate = q.First().Date,

                        TypeOfReference = ((q.First().TransactionType ?? string.Empty).ToUpper() == "ORDER PAYMENT" ? Enums.ReferenceType.Order :
                                          ((q.First().TransactionType ?? string.Empty).ToUpper() == "REFUND" ? Enums.ReferenceType.Refund : Enums.ReferenceType.Unknown))
                    };

                    result.Add(payment);
                });

                return result.ToArray();
            }
            catch (Exception ex)
            {
                LogController.Instance.ItemError(ex.Message, ex);
                // The exception is logged here and rethrown unchanged to the caller.
                throw;
            }
        }
    }
}
