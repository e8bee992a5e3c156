using System;
using System.Collections.Generic;
using System.ComponentModel;
using CalvaFen.Enums;

namespace CalvaFen.Models
{
    /// <summary>
    /// The rows of one import and the file's totals.
    /// </summary>
    public class ImportResults
    {
        public List<ImportResult> Items { get; } = new List<ImportResult>();
        public double FileDebit { get; set; }
        public double FileCredit { get; set; }
        public double FileAmount { get; set; }
        public int FileItemCount { get; set; }
        public string Filename { get; set; }
    }

    /// <summary>
    /// One payment's row in the result list.
    /// </summary>
    public class ImportResult
    {
        public ImportStatus Status { get; set; }

        public string StatusText
        {
            get
            {
                var info = typeof(ImportStatus).GetField(Status.ToString());
                var att = info == null ? null : (DescriptionAttribute)Attribute.GetCustomAttribute(info, typeof(DescriptionAttribute));
                return att == null ? Status.ToString() : att.Description;
            }
        }

        public long? InvoiceNr { get; set; }
        public string TypeOfInvoice { get; set; }
        public long? OrderNr { get; set; }
        public string CustomerName { get; set; }
        public string Reference { get; set; }
        public DateTime PaymentDate { get; set; }
        public DateTime? DueDate { get; set; }
        public string Currency { get; set; }

        /// <summary>The amount booked on the invoice.</summary>
        public double Amount { get; set; }

        public double? Saldo { get; set; }
        public double WriteOffAmount { get; set; }

        /// <summary>The amount the file holds for the payment.</summary>
        public double FileAmount { get; set; }

        /// <summary>What of the file's amount was not booked.</summary>
        public double Diff => Math.Round(FileAmount - Amount, 2);

        public double? InvoiceTotal { get; set; }
    }
}
