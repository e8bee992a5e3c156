/*
 * Resolves a payment to an order by testing candidate references against four caches: order number
 * and three text fields, each enabled by a setting read when the resolver is constructed. Handle
 * appends the payment's own reference to the candidates, walks them in order while reporting
 * progress, and resolves the first candidate found in an enabled cache. The matched row supplies
 * the order and invoice numbers. When the order has no invoice and a setting allows it, an invoice
 * is created from the order, and its currency rate, date and printed flag are updated. The new
 * number is then written back to both the cache row and the payment.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using BELNOLIO.Adk.Models;
using BELNOLIO.Logging;
using CalvaFen.Resolver;

namespace CalvaFen.Resolvers
{
    /// <summary>
    /// Each value is the group of cache rows that share one reference key.
    /// </summary>
    public class OrderCaches : ILVMCache
    {
        public Dictionary<string, IGrouping<string, Models.LMCacheModel>> OrderNoCache { get; set; }
        public Dictionary<string, IGrouping<string, Models.LMCacheModel>> Text1Cache { get; set; }
        public Dictionary<string, IGrouping<string, Models.LMCacheModel>> Text2Cache { get; set; }
        public Dictionary<string, IGrouping<string, Models.LMCacheModel>> Text3Cache { get; set; }
    }

    public class OrderPaymentReferenceResolver : IPaymentResolver
    {
        public bool Applicable() => SearchRefOnOrder || SearchText1 || SearchText2 || SearchText3;

        public bool HitsExists(ILVMCache caches, string theref)
        {
            if (!(caches is OrderCaches oc))
                return false;

            // The last term uses &, which evaluates both operands, so OrderNoCache is queried even
            // when SearchRefOnOrder is off and must therefore always be set.
            return (SearchText1 && oc.Text1Cache.ContainsKey(theref) ||
                   (SearchText2 && oc.Text2Cache.ContainsKey(theref)) ||
                   (SearchText3 && oc.Text3Cache.ContainsKey(theref)) ||
                   (SearchRefOnOrder & oc.OrderNoCache.ContainsKey(theref)));
        }
        public Models.Payment Handle(Models.Payment payment, ILVMCache caches, List<string> possiblerefs, string reference)
        {
            if (!(caches is OrderCaches oc))
                return null;

            var resultpayment = payment;

            // When no search is enabled, the method returns null without looking at the
            // candidates.
            if (Applicable())
            {
                // This changes the caller's list. The payment's own reference is added only if
                // missing and goes at the end, so candidates already in the list take precedence.
                if (!possiblerefs.Contains(payment.Reference))
                    possiblerefs.Add(payment.Reference);

                int n = 0;
                // Progress advances by 20 on every 20th candidate, so a remainder is not reported.
                // For example, 45 candidates give two steps, 40 in total.
                LogController.Instance.ProgressEventBegin(possiblerefs.Count(), "Söker referenser");
                foreach (var theref in possiblerefs)
                {
                    n++;
                    if (n % 20 == 0) LogController.Instance.ProgressEventStep(20);
                    if (HitsExists(caches, theref))
                    {
                        Models.LMCacheModel hit = null;
                        // Caches are tried in a fixed priority (order number, Text1, Text2,
                        // Text3), and the first row of the first matching group is used.
                        if (SearchRefOnOrder && oc.OrderNoCache.ContainsKey(theref)) hit = oc.OrderNoCache[theref].First();
                        if (hit == null && SearchText1 && oc.Text1Cache.ContainsKey(theref)) hit = oc.Text1Cache[theref].First();
                        if (hit == null && SearchText2 && oc.Text2Cache.ContainsKey(theref)) hit = oc.Text2Cache[theref].First();
                        if (hit == null && SearchText3 && oc.Text3Cache.ContainsKey(theref)) hit = oc.Text3Cache[theref].First();
                        if (hit == null) return null;

                        // These defaults hold when no invoice gets created: the invoice number
                        // comes from the row and the order number from the row's DocumentNo.
                        resultpayment.Reference = theref;
                        resultpayment.InvoiceNo = hit.InvoiceNo;
                        resultpayment.TypeOfReference = Enums.ReferenceType.Order;
                        resultpayment.OrderNo = hit.DocumentNo;

                        // A positive InvoiceNo counts as already invoiced. Zero or a negative
                        // number leads to the invoice-creation path, which also requires a nonzero
                        // DocumentNo and the setting.
                        if (hit.InvoiceNo > 0)
                        {
                            resultpayment.InvoiceNo = hit.InvoiceNo;
                        }
                        else
                        {
                            //Faktura saknas
                            if (hit.DocumentNo != 0 && Globals.Instance.Settings.CreateInvoicesForStandaloneOrders)
                            {
                                //Skapa faktura
                                using (var order = new BELNOLIO.Adk.Models.Order())
                                {
                                    // The order is looked up by its document number as a text key.
                                    // Failing to find it throws, which ends Handle with an
                                    // exception instead of returning null.
                                    if (!order.MatchOnKeyField(hit.DocumentNo.ToString()))
                                        throw new Exception(string.Format("Misslyckades att hitta order {0} när den skulle faktureras", hit.DocumentNo));

                                    bool ok = true;
                                    // Both checks always run, so a cancelled and undelivered order
                                    // logs two errors. Either one stops invoice creation, yet the
                                    // payment is still returned with type Order.
                                    if (order.Document_cancelled)
                                    {
                                        LogController.Instance.ItemError(string.Format("Order {0} är makulerad, faktura kan inte skapas.", hit.DocumentNo));
                                        ok = false;
                                    }

                                    if (!order.Order_delivered)
                                    {
                                        LogController.Instance.ItemError(string.Format("Order {0} är inte levererad, faktura kan inte skapas.", hit.DocumentNo));
                                        ok = false;
                                    }

                                    if (ok)
                                    {
                                        using (var invoice = new BELNOLIO.Adk.Models.Invoice())
                                        {
                                            // OrderNo was set from the row's DocumentNo above and
                                            // is nonzero here. AddRecord creates the invoice
                                            // before any later field updates are saved.
                                            invoice.Order_number = resultpayment.OrderNo.Value;
                                            invoice.AddRecord();

                                            //Valutakurs
                                            if (Globals.Instance.Settings.UpdateCurrencyRateOnInvoiceBeforeCreatingPayments.GetValueOrDefault(true) && BELNOLIO.Adk.AdkUtils.CurrencyClientActive)
                                                if (payment.CurrencyRate.HasValue)
                                                {
                                                    // The rate is applied only when the setting is on
                                                    // (true when unset), the currency client is active
                                                    // and the payment carries a rate.
                                                    invoice.Currency_rate = Convert.ToDouble(payment.CurrencyRate.Value);
                                                    invoice.UpdateRecord();
                                                }

                                            // The new invoice number is written back to the cache
                                            // row, so later matches on this row see the invoice
                                            // instead of an empty number.
                                            hit.InvoiceNo = invoice.Document_number;
                                            resultpayment.OrderDate = order.OrderDate;
                                            resultpayment.InvoiceNo = Convert.ToInt64(invoice.Document_number);
                                            resultpayment.TypeOfReference = Enums.ReferenceType.OrderWithInvoice;

                                            LogController.Instance.ItemInfo(string.Format("Order {0} är ofakturerad, faktura {1} skapad.", resultpayment.OrderNo, resultpayment.InvoiceNo));

                                            // The invoice date is set to the order's date, and
                                            // this change and the printed flag are each saved with
                                            // their own UpdateRecord call.
                                            invoice.Document_date1 = resultpayment.OrderDate.Value;
                                            invoice.UpdateRecord();

                                            invoice.Document_printed = true;
                                            invoice.UpdateRecord();
                                        }
                                    }
                                }
                            }
                        }

                        // Returns after the first candidate that hits, and any remaining
                        // candidates are not examined.
                        return resultpayment;
                    }
                }
            }

            // Reached when no search is enabled or no candidate is found in any enabled cache.
            return null;
        }

        /// <summary>
        /// All four settings are read once, when the resolver is constructed, and an unset value
        /// counts as false.
        /// </summary>
        bool SearchRefOnOrder { get; } = Globals.Instance.Settings.SearchRefOnOrder.GetValueOrDefault(false);
        bool SearchText1 { get; } = Globals.Instance.Settings.SearchRefOnOrderText1.GetValueOrDefault(false);
        bool SearchText2 { get; } = Globals.Instance.Settings.SearchRefOnOrderText2.GetValueOrDefault(false);
        bool SearchText3 { get; } = Globals.Instance.Settings.SearchRefOnOrderText3.GetValueOrDefault(false);
    }
}
