/*
 * Holds an invoice number together with a decimal excess amount.
 */
namespace CalvaFen.Models {
  public class Overpayment {
    public long InvoiceNumber { get; set; }
    public decimal Excess { get; set; }
  }
}
