/*
 * Holds one row of a CSV payment export. CsvHelper matches each property to the header named in
 * its Name attribute rather than to the property name.
 */
using CsvHelper.Configuration.Attributes;
using System;

namespace CalvaFen.Models
{
    /// <summary>
    /// Model for CSV file
    /// </summary>
    public class NetsCsvModel
    {

        /// <summary>
        /// The text in this column must convert to DateTime, or CsvHelper cannot fill the row.
        /// </summary>
        [Name("Timestamp")]
        public DateTime Timestamp { get; set; }

        [Name("Issuer")]
        public string Issuer { get; set; }
        [Name("Operation")]
        public string Operation { get; set; }
        /// <summary>
        /// Amounts are read as double, not decimal.
        /// </summary>
        [Name("Amount")]
        public double Amount { get; set; }
        [Name("Currency")]
        public string Currency { get; set; }
        [Name("Batch Number")]
        public string BatchNumber { get; set; }
        [Name("Transaction ID")]
        public string TransactionId { get; set; }
        [Name("Order Number")]
        public string OrderNumber { get; set; }

    }
}
