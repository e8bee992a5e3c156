/*
 * Builds Payments from two layouts: an Excel workbook read with EPPlus, row by row from a fixed
 * start row, and a semicolon-separated .skv text file whose columns are read by fixed position.
 * The Excel path drops small and non-positive amounts unless a setting allows card checks. The SKV
 * path keeps every 17-field line and marks credits from a text column.
 */
using BELNOLIO;
using BELNOLIO.Logging;
using CalvaFen.Enums;
using OfficeOpenXml;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using SysEnc = System.Text.Encoding;

namespace CalvaFen.Models {
  public class PayExTransformer : Transformer {
    public PayExTransformer() {
      // Defaults for the Excel layout: data starts on row 9 of the worksheet at index 1. Both are
      // public properties, so callers can change them before parsing.
      DataStartRow = 9;
      SheetIndex = 1;
    }

    public Int32 DataStartRow { get; set; }

    public Int32 SheetIndex { get; set; }

    public override Payment[] CreatePaymentsFromFile(string aFile) {
      try {
        List<Payment> rv = new List<Payment>();
        string ext = Path.GetExtension(aFile).ToLower();
        // ".skv" is matched case-insensitively; every other extension is opened as an Excel
        // workbook.
        if(".skv" == ext) {
          return CreatePaymentsFromSKVFile(aFile);
        }

        using(ExcelPackage excelPackage = new ExcelPackage(new FileInfo(aFile))) {
         
          ExcelWorksheet worksheet = excelPackage.Workbook.Worksheets[SheetIndex];
          int emptyRowCount = 0;
          int rowNo = DataStartRow;

          // Reading stops after two consecutive rows with an empty column 1.
          while(emptyRowCount < 2) {
            // Only the batch number column decides whether a row counts as empty. EPPlus cell
            // coordinates are 1-based, and the PayExDataColumn values are used as column numbers.
            object val = worksheet.Cells[rowNo, (int)PayExDataColumn.PayExBatchNo].Value;

            // A single empty row is skipped; two in a row end the loop. With data on rows 9 to 20
            // and row 15 empty, reading goes on to row 22.
            if(val == null) {
              emptyRowCount += 1;
              rowNo++;
              continue;
            } else {
              emptyRowCount = 0;
            }

            try {
              Payment payment = new Payment();
              payment.Origin = "PayEx";
              payment.PaymentDate = Convert.ToDateTime(worksheet.Cells[rowNo, (int)PayExDataColumn.DateCreated].Value);
              payment.OriginalReference = Convert.ToString(worksheet.Cells[rowNo, (int)PayExDataColumn.OrderId].Value);
              payment.Amount = Convert.ToDecimal(worksheet.Cells[rowNo, (int)PayExDataColumn.Amount].Value);
              payment.Currency = Convert.ToString(worksheet.Cells[rowNo, (int)PayExDataColumn.Currency].Value);

              // Amounts of 1.00 or less in absolute value are dropped unless
              // IncludeCardCheckTransactions is set, and negative or zero amounts are never added.
              // For example, 0.50 is kept only with the setting on, and -50 is always dropped.
              if((Math.Abs(payment.Amount) > 1.0M) || Globals.Instance.Settings.IncludeCardCheckTransactions) {
                if(payment.Amount > 0.0M) {
                  rv.Add(payment);
                }
              }
            } catch(Exception exc) {
              // The row number goes into the message; the outer catch logs it and rethrows.
              throw new Exception($"Error when creating payment from row {rowNo}: {exc.Message}");
            }

            rowNo++;
          }
        }
        return rv.ToArray<Payment>();
      } catch(Exception exc) {
        LogController.Instance.ItemError(exc.Message, exc);
        throw;
      }
    }

    /// <summary>
    /// Reads semicolon-separated lines in ISO-8859-1 by fixed position. Lines that do not have
    /// exactly 17 fields, such as headers or totals, are skipped silently.
    /// </summary>
    private Payment[] CreatePaymentsFromSKVFile(string aFile) {
      List<Payment> rv = new List<Payment>();

      string[] allLines = File.ReadAllLines(aFile, SysEnc.GetEncoding("iso-8859-1"));
      int lineRow = 0;
      foreach(var line in allLines) {
        lineRow++;
        try {
          if(string.IsNullOrWhiteSpace(line)) { continue; }

          string[] lineParts = line.Split(new string[] { ";" }, StringSplitOptions.None);

          if(lineParts.Count() != 17) { continue; }

          string dateString = lineParts[8];
          DateTime paymentDate = DateFromDateString(dateString);

          string amountString = lineParts[2];
          // The invariant culture expects a dot decimal separator, so "1234.50" parses but
          // "1234,50" is not read as 1234.50.
          decimal amount = decimal.Parse(amountString, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture);

          long? orderNo = null;
          // A non-numeric order number only logs a warning; the row is kept with OrderNo null and
          // the raw text as OriginalReference.
          if(!long.TryParse(lineParts[7], out long tempOrderNo)) {
            LogController.Instance.ItemWarning("Kan inte översätta 8:e kolumnen '" + lineParts[7] + "' till ordernummer");
          } else {
            orderNo = tempOrderNo;
          }

          Enums.ReferenceType type = Enums.ReferenceType.Unknown;
          var col7 = lineParts[6];
          // Only "KREDIT" (any case) in the seventh field marks a credit, and its amount is made
          // positive. Every other row keeps Unknown and the amount's own sign.
          if(!string.IsNullOrWhiteSpace(col7) && col7.ToUpper() == "KREDIT") { type = Enums.ReferenceType.Credit; amount = Math.Abs(amount); }

          // No currency is set here, so Currency stays the settings default given by the Payment
          // constructor.
          Payment payment = new Payment {
            PaymentDate = paymentDate,
            OrderNo = orderNo,
            OriginalReference = lineParts[7],
            Origin = "PayEx",
            TypeOfReference = type,
            Amount = amount
          };

          rv.Add(payment);
        } catch(Exception exc) {
          LogController.Instance.ItemError(exc.Message, exc);
          throw new Exception($"Error occurred on line {lineRow}", exc);
        }
      }

      return rv.ToArray<Payment>();
    }
  }
}
