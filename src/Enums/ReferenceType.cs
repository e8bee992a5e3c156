/*
 * Kinds of reference, each with a fixed int value from 0 to 12.
 */
namespace CalvaFen.Enums
{
    public enum ReferenceType : int
    {
        /// <summary>
        /// Because its value is zero, Unknown is the default of any unset field of this type.
        /// </summary>
        Unknown = 0,
        Invoice = 1,
        Order = 2,
        OrderWithInvoice = 3,
        Customer = 4,
        Credit = 5,
        OCR = 6,
        Debet = 7,
        Reference = 8,
        Nets = 9,
        Chargeback = 10,
        Refund = 11,
        CreditAndJournalAccount = 12
    }
}
