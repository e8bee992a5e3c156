namespace CalvaFen.Models
{
    /// <summary>
    /// A cached invoice or order row of the accounting company, as the resolvers match on it.
    /// </summary>
    public class LMCacheModel
    {
        /// <summary>The invoice's or order's own number.</summary>
        public long DocumentNo { get; set; }

        /// <summary>"F" for an invoice, "K" for a credit invoice.</summary>
        public string InvoiceType { get; set; }

        public long? InvoiceNo { get; set; }
        public long? OrderNo { get; set; }

        /// <summary>The credit invoice made for this invoice, if any.</summary>
        public long? CreditDocument { get; set; }

        public double Balance { get; set; }
        public string YourReference { get; set; }
    }
}
