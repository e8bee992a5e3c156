/*
 * Resolves a payment to an invoice through a reference looked up in two caches keyed by contract
 * number and by customer order number. Two settings, read once per resolver instance, decide which
 * cache is consulted. HitsExists tells whether a reference is present. Handle picks one cached
 * row, adjusts that row's Balance so later payments in the same run see the remaining amount, and
 * fills the invoice number and reference type on the payment. Handle returns the same payment
 * object, changed, or null when the cache object is of another type or no suitable document is
 * found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BELNOLIO.Logging;
using CalvaFen.Resolver;

namespace CalvaFen.Resolvers
{
    /// <summary>
    /// Each value is the group of cache rows that share one reference key.
    /// </summary>
    public class InvoiceCaches : ILVMCache
    {
        public Dictionary<string, IGrouping<string, Models.LMCacheModel>> InvoiceRefCache { get; set; }
        public Dictionary<string, IGrouping<string, Models.LMCacheModel>> InvoiceContractNoCache { get; set; }
    }
    public class InvoicePaymentReferenceResolver : IPaymentResolver
    {
        /// <summary>
        /// True when at least one of the two searches is enabled.
        /// </summary>
        public bool Applicable() => SearchContractNo || SearchCustomerOrderNo;

        public bool HitsExists(ILVMCache invoiceCaches, string theref)
        {
            if (!(invoiceCaches is InvoiceCaches ic))
                return false;

            // Because && binds tighter than ||, each setting guards only its own cache. A cache
            // must be set whenever its setting is on, or ContainsKey is called on null.
            return (SearchContractNo && ic.InvoiceContractNoCache.ContainsKey(theref) ||
                  (SearchCustomerOrderNo && ic.InvoiceRefCache.ContainsKey(theref)));
        }
                
        public Models.Payment Handle(Models.Payment payment, ILVMCache invoiceCaches, List<string> possiblerefs, string theref)
        {
            if (!(invoiceCaches is InvoiceCaches ic))
                return null;

            // This is the same object as payment, so every change below is made to the caller's
            // payment.
            Models.Payment resultpayment = payment;
            IGrouping< string, Models.LMCacheModel> hits = null;

            //Heuristics to be able to handle
            //* Customer mistakes in reference (wrong digits length)
            //* The vendor mistakes concerning credit/invoices/multiple invoices/wrong sign
            if (SearchContractNo && ic.InvoiceContractNoCache.ContainsKey(theref)) hits = ic.InvoiceContractNoCache[theref];
            // When both caches contain the reference, the customer-order-number group replaces the
            // contract-number group. Handle expects the reference to be present, as HitsExists
            // checks; otherwise hits stays null and the LINQ calls below throw.
            if (SearchCustomerOrderNo && ic.InvoiceRefCache.ContainsKey(theref)) hits = ic.InvoiceRefCache[theref];

            // Credit payments try three options in turn: a credit invoice ("K") whose absolute
            // balance equals the absolute amount, then any credit invoice with a nonzero balance,
            // and finally the credit document linked to the first row of the group.
            if (payment.TypeOfReference == Enums.ReferenceType.Credit)
            {
                // Get a crediting invoice of the same amount
                var hit = hits.Where(w => w.InvoiceType == "K" && Math.Abs(w.Balance) == Math.Abs(Convert.ToDouble(resultpayment.Amount))).FirstOrDefault();
                if (hit != null)
                {
                    // Adds the absolute amount to the balance. For example, a balance of -250 and
                    // an amount of -250 gives 0, so the same credit no longer matches a later
                    // credit exactly or through the nonzero fallback.
                    hit.Balance += Convert.ToDouble(Math.Abs(resultpayment.Amount));
                    resultpayment.InvoiceNo = hit.DocumentNo;
                    resultpayment.TypeOfReference = Enums.ReferenceType.Credit;
                }
                else
                {
                    // Get any crediting invoice with a balance
                   hit = hits.Where(w => w.InvoiceType == "K" && Math.Abs(w.Balance) != 0).FirstOrDefault();
                    // This fallback accepts a credit invoice of any amount, so the balance may
                    // overshoot past zero, and it logs a warning.
                    if (hit != null)
                    {
                        hit.Balance += Convert.ToDouble(Math.Abs(resultpayment.Amount));
                        resultpayment.InvoiceNo = hit.DocumentNo;
                        resultpayment.TypeOfReference = Enums.ReferenceType.Credit;
                        LogController.Instance.ItemWarning("Valde kreditfaktura som inte matchar belopp exakt.");
                    }
                    else
                    {
                        //Getting it wrong, try crediting too (make it in to a credit)
                        var document = hits.First();

                        // Uses the linked credit document number without changing any cached
                        // Balance. When there is no link, the payment is skipped and null is
                        // returned.
                        if (document.CreditDocument != null && document.CreditDocument.HasValue)
                        {
                            resultpayment.InvoiceNo = document.CreditDocument.Value;
                            resultpayment.TypeOfReference = Enums.ReferenceType.Credit;

                            LogController.Instance.ItemInfo($"Valde kredit {document.CreditDocument.Value} för matchande faktura {document.DocumentNo}");
                        }
                        else
                        {
                            LogController.Instance.ItemWarning($"Hittade faktura {document.DocumentNo}, men ingen kreditfaktura, hoppar över. Referens: {theref}");
                            return null;
                        }
                    }
                }
                return resultpayment;
            }
            else
            {
                // With several rows, only debit invoices ("F") are considered. An exact match on
                // balance and amount is preferred, then the first row with a positive balance is
                // taken as a partial payment. If neither exists, the method logs an error and
                // returns null. The comparisons are exact double comparisons.
                if (hits.Count() > 1)
                {
                    //Get the invoice first that match the amount exactly
                    var hit = hits.Where(w => w.InvoiceType == "F" && w.Balance == Convert.ToDouble(resultpayment.Amount)).FirstOrDefault();
                    if (hit == null)
                    {
                        //Get first invoice with an balance
                        hit = hits.Where(w => w.InvoiceType=="F" && w.Balance >0).FirstOrDefault();
                        if (hit == null)
                        {
                            LogController.Instance.ItemError("Finns ingen debet-faktura med saldo större än noll för referens " + theref + ".");
                            return null;
                        }
                        LogController.Instance.ItemWarning("Delbetalning på faktura som inte matchar beloppet exakt.");
                    }

                    // For example, a balance of 1000 and a payment of 400 leave 600, so a later
                    // payment of 600 on the same reference matches that invoice exactly.
                    hit.Balance -= Convert.ToDouble(resultpayment.Amount);
                    resultpayment.Reference = theref;
                    resultpayment.InvoiceNo = hit.InvoiceNo;
                    resultpayment.TypeOfReference = Enums.ReferenceType.Invoice;
                    resultpayment.OrderNo = hit.OrderNo;
                    return resultpayment;
                }
                else
                {
                    // With a single row, that row is taken without checking InvoiceType or
                    // Balance. The descending sort only matters when several rows are present.
                    var hit = hits.OrderByDescending(w => w.DocumentNo).First();
                    hit.Balance -= Convert.ToDouble(resultpayment.Amount);
                    resultpayment.Reference = theref;
                    resultpayment.InvoiceNo = hit.InvoiceNo;
                    resultpayment.TypeOfReference = Enums.ReferenceType.Invoice;
                    resultpayment.OrderNo = hit.OrderNo;
                    return resultpayment;
                }
            }
        }

        /// <summary>
        /// Both settings are read once, when the resolver is constructed, and an unset value counts
        /// as false. Globals.Instance.Settings must already be loaded at that point.
        /// </summary>
        bool SearchContractNo { get; } = Globals.Instance.Settings.SearchContractNo.GetValueOrDefault(false);
        bool SearchCustomerOrderNo { get; } = Globals.Instance.Settings.SearchCustomerOrderNo.GetValueOrDefault(false);
    }
}
