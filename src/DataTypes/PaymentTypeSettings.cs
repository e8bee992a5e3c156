using System.Collections.Generic;
using System.Xml.Serialization;

namespace CalvaFen.DataTypes
{
    /// <summary>
    /// The payment types, one per provider; each value is the provider's Defs.Transformers value.
    /// </summary>
    public static class PaymentTypes
    {
        public const int PayPalTransaction = (int)Defs.Transformers.Paypal;
        public const int NetAcceptTransaction = (int)Defs.Transformers.NetAccept;
        public const int KlarnaTransaction = (int)Defs.Transformers.Klarna;
        public const int BGMaxTransaction = (int)Defs.Transformers.BGMax;
        public const int PayExTransaction = (int)Defs.Transformers.Payex;
        public const int SEBTransaction = (int)Defs.Transformers.SEB;
        public const int SEB = SEBTransaction;
        public const int SwedbankTransaction = (int)Defs.Transformers.Swedbank;
        public const int CDONTransaction = (int)Defs.Transformers.CDON;
        public const int AmazonTransaction = (int)Defs.Transformers.Amazon;
        public const int DIBSTransaction = (int)Defs.Transformers.DIBS;
        public const int SveaTransaction = (int)Defs.Transformers.Svea;
        public const int WalleyTransaction = (int)Defs.Transformers.Walley;
        public const int AdyenTransaction = (int)Defs.Transformers.Adyen;
    }

    /// <summary>
    /// Codes and amount handling for one payment type; empty codes fall back to the global
    /// customer payment settings.
    /// </summary>
    public class PaymentTypeSettings
    {
        public int PaymentType { get; set; }

        [XmlIgnore]
        public string PaymentTypeName => ((Defs.Transformers)PaymentType).ToString();

        public string PaymentCode { get; set; }
        public string PaymentCodeTax { get; set; }
        public string AdjustmentCode { get; set; }
        public string AdjustmentCodeFee { get; set; }
        public double? Threshold { get; set; }
        public decimal? DivideAmountWith { get; set; }
        public List<PaymentCodeCurrencyCodeSettings> PaymentCodeCurrencyCode { get; set; } = new List<PaymentCodeCurrencyCodeSettings>();
    }

    /// <summary>
    /// Codes for one currency and country code (e.g. "EURDE") of a payment type.
    /// </summary>
    public class PaymentCodeCurrencyCodeSettings
    {
        public string CurrencyCode { get; set; }
        public string PaymentCode { get; set; }
        public string PaymentCodeTax { get; set; }
        public string AdjustmentCodeFee { get; set; }
    }
}
