/*
 * Holds one payment as read from a provider file, with amount, fee, currency, dates and
 * references. The constructor fills defaults (the settings currency, Unknown reference type and
 * empty references), and setting OriginalReference also copies it into Reference.
 */
using BELNOLIO;
using CalvaFen.Enums;
using System;
using System.Collections.Generic;
using static CalvaFen.Defs;

namespace CalvaFen.Models {
  public class Payment {
    public Payment() {
      _originalref = "";
      Reference = "";
      // A parser that never sets Currency leaves the payment in the configured currency.
      Currency = Globals.Instance.Settings.CurrencyCode;
      CurrencyRate = null;
      InvoiceNo = null;
      TypeOfReference = ReferenceType.Unknown;
      Information = new List<string>();
    }

    public decimal Amount { get; set; }

    public decimal TaxAmount { get; set; }

    public string Currency { get; set; }

    public decimal? CurrencyRate { get; set; }

    /// <summary>
    /// Set when the object is constructed, not when the payment was made.
    /// </summary>
    public DateTime Created { get; set; } = DateTime.Now;

    public string CountryCode { get; set; }

    public List<string> Information { get; set; }

    public long? InvoiceNo { get; set; }

    public DateTime? OrderDate { get; set; }

    public long? OrderNo { get; set; }

    public string Origin { get; set; }

    public FileExtensionType FileExtensionType { get; set; }

    private string _originalref;
    /// <summary>
    /// Both fields change together on assignment, so a different Reference must be set after
    /// OriginalReference or it is overwritten.
    /// </summary>
    public string OriginalReference {
      get { return _originalref; }
      set {
        _originalref = value;
        Reference = value;
      }
    }

    public DateTime PaymentDate { get; set; }

    public string Reference { get; set; }

    public ReferenceType TypeOfReference { get; set; }

    public decimal FeeAmount { get; set; }
  }
}
