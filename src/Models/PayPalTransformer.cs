/*
 * Converts PayPal activity exports into Payments. A file with a quoted "CH" line goes to the Ver3
 * parser, which keys columns by uppercase English or Swedish header names and reads only "SB"
 * rows. Other files use the older layout, with Swedish or English headers found by the first
 * column, a status filter, fee parsing and settings for date culture, reference column, prefix and
 * regex. Both paths search for the header row first, then number the following lines so errors
 * name a line.
 */
using BELNOLIO;
using BELNOLIO.Logging;
using CalvaFen.Enums;
using CalvaFen.Helpers;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using SysEnc = System.Text.Encoding;
using SysFile = System.IO.File;

namespace CalvaFen.Models {
  public class PayPalTransformer : Transformer {
    private const string V2_TRANSDATE = "Datum";
    private const string V2_TRANSDATE_EN = "Date";
    private const string V2_TRANSSTATUS = "Status";
    private const string V2_TRANSSTATUS_EN = "Status";
    private const string V2_TRANSSTATUS_COMPLETE = "Slutförd";
    private const string V2_TRANSSTATUS_COMPLETE_EN = "Completed";
    private const string V2_FEE = "Avgift";
    private const string V2_FEE_EN = "Fee";
    private const string V2_VAT = "Moms";
    private const string V2_VAT_EN = "Sales Tax";
    private const string V2_CURRENCY = "Valuta";
    private const string V2_CURRENCY_EN = "Currency";
    private const string V2_GROSS = "Brutto";
    private const string V2_GROSS_EN = "Gross";
    private const string V2_OBJECTTITLE = "Objektstitel";
    private const string V2_TRANSID = "Transaktions-id";
    private const string V2_TRANSID_EN = "TransactionID";
    /// <summary>
    /// Number cells can contain this character instead of an ASCII hyphen; each amount is passed
    /// through Replace(TRUEMINUS, '-') before parsing.
    /// </summary>
    private const Char TRUEMINUS = (char)8722;

    /// <summary>
    /// Each array lists the English header first and the Swedish one second.
    /// GetValueFromLocalizedColumn tries them in that order.
    /// </summary>
    private readonly string[] invoiceId = { "Invoice ID", "Faktura-id" };
    private readonly string[] transactionDate = { "Transaction Completion Date", "Transaktionens genomförandedatum" };
    private readonly string[] cardOrCreditForTransaction = { "Transaction Debit or Credit", "Betalkort eller kredit för transaktion" };
    private readonly string[] grossTransactionAmount = { "Gross Transaction Amount", "Bruttotransaktionsbelopp" };
    private readonly string[] grossTransactionCurrency = { "Gross Transaction Currency", "Bruttotransaktionsvaluta" };
    private readonly string[] feeAmount = { "Fee Amount", "Avgiftsbelopp" };


    public PayPalTransformer() : base() { }

    public override Payment[] CreatePaymentsFromFile(string aFile) {
      try {
        // The file is read as UTF-8, and all format detection happens in
        // CreatePaymentsFromLinesComma.
        string[] lines = SysFile.ReadAllLines(aFile, SysEnc.UTF8);

        return CreatePaymentsFromLinesComma(lines);
      } catch(Exception exc) {
        LogController.Instance.ItemError(exc.Message, exc);
        throw;
      }
    }


    public override Payment[] CreatePaymentsFromLinesComma(string[] aLines) {
      try {
        // Any line starting with a quoted "CH" (any case) switches the whole file to the Ver3
        // parser before any settings are logged.
        if(aLines.Any(l => l.ToUpper().StartsWith("\"CH\""))) {
          return CreatePaymentsFromLinesCommaVer3(aLines);
        }

        LogController.Instance.ItemInfo("Inläsning sker med följande inställningar:");
        LogController.Instance.ItemInfo($"Use US dates in Swedish files: {Globals.Instance.Settings.PayPalUseUsCultureForDatesInSwedishFile}");
        LogController.Instance.ItemInfo("Search with prefix: " + Globals.Instance.Settings.SearchWithPrefix);
        LogController.Instance.ItemInfo("Custom coumn for reference: " + Globals.Instance.Settings.CustomPayPalReferenceColumn);
        LogController.Instance.ItemInfo("RegEx for Reference: " + Globals.Instance.Settings.CustomPayPalReferenceRegEx);

        List<Payment> rv = new List<Payment>();

        #region find titles

        int i = 0;
        string[] titles = null;
        bool useEnTitles = false;
        foreach(var item in aLines) {
          // Header cells are split on `,"`, unquoted, and stripped of all spaces, so a title such
          // as "Transaction ID" is stored as "TransactionID". That is why the custom reference
          // column name is stripped of spaces below.
          titles = aLines[i].Replace(",\"", "\t\"").Replace("\"", "").Replace(" ", "").Split('\t');
          if(titles[0] == V2_TRANSDATE) {
            //found it
            break;
          } else if(titles[0] == V2_TRANSDATE_EN) {
            useEnTitles = true;
            break;
          }

          i++;
        }

        LogController.Instance.ItemInfo($"Use English titles: {useEnTitles}");

        // Reaching the end without a header logs an error and returns an empty array instead of
        // throwing.
        if(i == aLines.Count()) {
          LogController.Instance.ItemError("Går inte att tolka betalfilen.");
          return rv.ToArray<Payment>(); // Error
        }

        i++;

        #endregion find titles

        #region parse lines

        // i is incremented first, so in error messages it is the 1-based number of the current
        // line.
        foreach(var item in aLines.Skip(i)) {
          i++;

          // Lines starting with a semicolon and lines made of just `""` are treated as filler and
          // skipped.
          if(item.StartsWith(";") || item == "\"\"") {
            continue;
          }

          Payment payment = new Payment();
          payment.Origin = "PayPal";
          payment.PaymentDate = DateTime.Today;

          // Data lines are split only where a field starts with a quote, so commas inside an
          // unquoted run stay in one part. Unlike the header, spaces are kept.
          var parts = item.Replace(",\"", "\t\"").Replace("\"", "").Split('\t');

          var value = ValueFromCol(useEnTitles ? V2_TRANSDATE_EN : V2_TRANSDATE, titles, parts);
          // The setting forces US date parsing (month first) even for Swedish-titled files;
          // otherwise DateFromDateString decides the format.
          if(Globals.Instance.Settings.PayPalUseUsCultureForDatesInSwedishFile) {
            payment.PaymentDate = DateTime.Parse(value, new System.Globalization.CultureInfo("en-US"));
          } else {
            payment.PaymentDate = DateFromDateString(value);
          }

          value = ValueFromCol(useEnTitles ? V2_TRANSSTATUS_EN : V2_TRANSSTATUS, titles, parts);
          // An empty status passes; only a non-empty status other than the completed word for the
          // file's language skips the row.
          if(value != (useEnTitles ? V2_TRANSSTATUS_COMPLETE_EN : V2_TRANSSTATUS_COMPLETE) && !string.IsNullOrEmpty(value)) {
            continue;
          }

          value = ValueFromCol(useEnTitles ? V2_CURRENCY_EN : V2_CURRENCY, titles, parts);
          payment.Currency = value;

          value = ValueFromCol(useEnTitles ? V2_GROSS_EN : V2_GROSS, titles, parts).Replace(TRUEMINUS, '-');
          double? payPalAmount;
          // English titles mean the English format: "1,234.50" gives 1234.50. Otherwise a comma
          // means the Swedish format, so dots are treated as thousands separators and removed:
          // "1.234,50" gives 1234.50.
          if(useEnTitles) {
            payPalAmount = Double.TryParse(value, System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out double enAmount) ? enAmount : (double?)null;
          } else if(value.Contains(',')) {
            payPalAmount = Double.Parse(value.Replace(".", ""), System.Globalization.CultureInfo.GetCultureInfo("sv-SE"));
          } else {
            payPalAmount = DoubleHelper.ToDouble(value);
          }
          if(payPalAmount.HasValue == false) {
            LogController.Instance.ItemError($"Rad {i}: Inget giltigt belopp gick att utläsa från \"{value}\".");
            continue;
          }

          // The stored amount is unsigned; the sign is checked again at the end to choose the
          // reference type.
          payment.Amount = Math.Abs(Convert.ToDecimal(payPalAmount.Value));

          value = ValueFromCol(useEnTitles ? V2_FEE_EN : V2_FEE, titles, parts).Replace(TRUEMINUS, '-');
          // A fee that cannot be read skips the whole row with a logged error, even when the
          // amount was valid.
          double? payPalFee = DoubleHelper.ToDouble(value);
          if(payPalFee.HasValue == false) {
            LogController.Instance.ItemError($"Rad {i}: Inget giltigt belopp gick att utläsa från \"{value}\".");
            continue;
          }
          payment.FeeAmount = Math.Abs(Convert.ToDecimal(payPalFee.Value));

          var transactionKey = useEnTitles ? V2_TRANSID_EN : V2_TRANSID;
          if(!string.IsNullOrEmpty(Globals.Instance.Settings.CustomPayPalReferenceColumn)) {
            // The custom column name has its spaces removed so it matches the space-stripped
            // titles.
            transactionKey = Globals.Instance.Settings.CustomPayPalReferenceColumn.Replace(" ", "");
          }
          value = ValueFromCol(transactionKey, titles, parts);
          if(!string.IsNullOrEmpty(Globals.Instance.Settings.SearchWithPrefix)) {
            // With prefix "ab" and id "X123", OriginalReference becomes "ABX123".
            value = Globals.Instance.Settings.SearchWithPrefix.ToUpper() + value;
          }
          // Setting OriginalReference also overwrites Reference, so Reference must be assigned
          // after this line for the regex result to stay.
          payment.OriginalReference = value;

          // Only the first regex match is kept, and only in Reference: with pattern \d+, "ABX123"
          // gives Reference "123" while OriginalReference stays "ABX123". With no match, Reference
          // keeps the full value.
          if(!string.IsNullOrEmpty(Globals.Instance.Settings.CustomPayPalReferenceRegEx)) {
            System.Text.RegularExpressions.MatchCollection matches = System.Text.RegularExpressions.Regex.Matches(value, Globals.Instance.Settings.CustomPayPalReferenceRegEx);
            if(matches.Count > 0) {
              value = matches[0].Value;
            }
          }

          payment.Reference = value;

          // Both branches add the payment. A positive amount keeps the constructor's Unknown type,
          // and zero or negative is marked Credit.
          if(Convert.ToDecimal(payPalAmount.Value) > 0.0M) {
            rv.Add(payment);
          } else {
            payment.TypeOfReference = ReferenceType.Credit;
            rv.Add(payment);
          }
        }

        #endregion parse lines

        return rv.ToArray<Payment>();
      } catch(Exception exc) {
        LogController.Instance.ItemError(exc.Message, exc);
        throw;
      }
    }

    /// <summary>
    /// Parses the export whose header row starts with "CH" and whose data rows start with "SB".
    /// Columns are found by uppercased English or Swedish header names, and no prefix or regex from
    /// settings is applied.
    /// </summary>
    private Payment[] CreatePaymentsFromLinesCommaVer3(string[] aLines) {
      try {
        List<Payment> rv = new List<Payment>();

        #region find titles
        int i = 0;
        string[] titles = null;
        foreach(var item in aLines) {
          // Unlike the older layout, header spaces are kept and only `,"` splits cells, so each
          // header name in the CH row must be quoted to become its own column.
          titles = aLines[i].Replace(",\"", "\t\"").Replace("\"", "").Split('\t');
          if(titles[0].ToUpper() == "CH") {
            //found it
            for(int k = 0; k < titles.Length; k++) {
              titles[k] = titles[k].ToUpper();
            }

            break;
          }

          i++;
        }

        // No CH row means an error is logged and an empty array returned.
        if(i == aLines.Count()) {
          LogController.Instance.ItemError("Går inte att tolka betalfilen.");
          return rv.ToArray<Payment>(); // Error
        }

        i++;
        #endregion find titles

        #region parse lines

        foreach(var item in aLines.Skip(i)) {
          i++;
          // Only SB rows become payments; every other row type after the header is skipped.
          if(!item.ToUpper().StartsWith("\"SB\"")) {
            continue;
          }

          Payment payment = new Payment();
          payment.Origin = "PayPal";
          payment.PaymentDate = DateTime.Today;

          // Quoted boundaries on either side become tabs, then every remaining comma also becomes
          // a tab, so both quoted and unquoted fields are split before the quotes are removed.
          var parts = item.Replace(",\"", "\t\"")
            .Replace("\",", "\t\"")
            .Replace(",", "\t")
            .Replace("\"", "")
            .Split('\t');

          #region date
          var value = GetValueFromLocalizedColumn(transactionDate, titles, parts);
          // DateTimeOffset.Parse reads the offset in the text, and .Date keeps the calendar date
          // as written, dropping the time and offset.
          payment.PaymentDate = DateTimeOffset.Parse(value).Date;
          #endregion

          #region currency
          value = GetValueFromLocalizedColumn(grossTransactionCurrency, titles, parts);
          payment.Currency = value;
          #endregion

          #region gross amount
          value = GetValueFromLocalizedColumn(grossTransactionAmount, titles, parts).Replace(TRUEMINUS, '-');
          double? payPalAmount = DoubleHelper.ToDouble(value);
          if(payPalAmount.HasValue == false) {
            LogController.Instance.ItemError($"Rad {i}: Inget giltigt brutto transaktionsbelopp gick att utläsa från \"{value}\".");
            continue;
          }

          decimal amount = Convert.ToDecimal(payPalAmount.Value);

          payment.Amount = Math.Abs(amount);

          // The value "DR" marks a Credit; any other value, including an empty one, gives
          // Reference.
          bool isDebit = GetValueFromLocalizedColumn(cardOrCreditForTransaction, titles, parts) == "DR";
          payment.TypeOfReference = isDebit ? ReferenceType.Credit : ReferenceType.Reference;

          value = GetValueFromLocalizedColumn(feeAmount, titles, parts).Replace(TRUEMINUS, '-');
          double? payPalFee = DoubleHelper.ToDouble(value);

          // Credits without a readable fee are kept with FeeAmount left at zero, while other rows
          // without a fee are skipped with an error.
          if(!payPalFee.HasValue && payment.TypeOfReference == ReferenceType.Credit) {
            LogController.Instance.ItemInfo($"Rad {i}: Inget giltigt avgiftsbelopp. Läser bara beloppet.");
          } else if(!payPalFee.HasValue && payment.TypeOfReference != ReferenceType.Credit) {
            LogController.Instance.ItemError($"Rad {i}: Inget giltigt avgiftsbelopp gick att utläsa från \"{value}\". Hoppar vidare till nästa.");
            continue;
          } else {
            amount = Convert.ToDecimal(payPalFee.Value);
            payment.FeeAmount = Math.Abs(amount);
          }
          #endregion

          // The invoice id goes into OriginalReference, which also sets Reference.
          value = GetValueFromLocalizedColumn(invoiceId, titles, parts);
          payment.OriginalReference = value;

          rv.Add(payment);
        }

        #endregion parse lines

        return rv.ToArray<Payment>();
      } catch(Exception exc) {
        LogController.Instance.ItemError(exc.Message, exc);
        throw;
      }
    }

    /// <summary>
    /// Tries each localized header name, uppercased to match the uppercased titles. The last one
    /// with a non-empty value wins, and an empty string is returned when none has a value.
    /// </summary>
    private string GetValueFromLocalizedColumn(string[] localizedColumnList, string[] titles, string[] parts) {
      string rv = string.Empty;
      foreach(var key in localizedColumnList) {
        var t = ValueFromCol(key.ToUpper(), titles, parts);
        if(!string.IsNullOrEmpty(t)) {
          rv = t;
        }
      }
      return rv;
    }
  }
}
