/*
 * Finds, for each imported payment, the invoice or order its reference points at, then books the
 * matched payments as customer payments on their invoices. ResolveReferences opens the company
 * chosen in the menu and reads every invoice and order inside the age limits into in-memory
 * caches, keyed by the texts a reference may be compared with. It returns only the payments that
 * hit something, with the reference cut down to the part that matched. CreatePayments opens no
 * company itself and takes those matched payments. It writes a CustomerPayment record per payment,
 * fills the payment's result row from ApplicationController.PaymentResults, and returns the
 * amounts paid above the open balances.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BELNOLIO.Adk;
using BELNOLIO.Adk.Models;
using BELNOLIO.Logging;
using CalvaFen.DataTypes;
using CalvaFen.Enums;
using CalvaFen.Models;
using CalvaFen.Resolvers;

namespace CalvaFen.Controllers
{
    /// <summary>
    /// Matches payments to the open company's invoices and orders and books them as customer
    /// payments in Visma Administration.
    /// </summary>
    public class AdminController
    {
        /// <summary>
        /// One shared instance, so a WashYourRefHandler subscription stays on it until the next
        /// ResolveReferences runs and clears it.
        /// </summary>
        public static AdminController Instance { get; } = new AdminController();

        /// <summary>
        /// Lets an import rewrite the your-reference cache before it is searched (Amazon).
        /// </summary>
        public event WashYourRefDelegate WashYourRefHandler;

        /// <summary>
        /// Opens the company chosen in the menu (Properties.Settings.Default.LastCompany).
        /// </summary>
        public static void ConnectToAdk(AdkUtils adk)
        {
            // The company is identified by its folder path; a null or empty path stops here,
            // before any company access.
            var folder = Properties.Settings.Default.LastCompany;
            if (string.IsNullOrEmpty(folder))
                throw new Exception("Inget företag är valt. Välj företag i menyn först.");
            try
            {
                // A failure is rethrown with the folder in the message and the original exception
                // kept as inner exception, so the user sees which folder failed.
                adk.OpenCompany(folder);
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("Kunde inte öppna företaget i \"{0}\": {1}", folder, ex.Message), ex);
            }
        }

        /// <summary>
        /// Returns the payments whose reference (or one of its space separated references) hits an
        /// invoice or order by the enabled searches, with InvoiceNo, OrderNo and Reference set.
        /// </summary>
        public Payment[] ResolveReferences(AdkUtils adk, Payment[] payments)
        {
            // The company is reopened on every call, so a folder chosen since the last import is
            // used; with no folder chosen the "Inget företag är valt" exception leaves this method
            // before any payment is looked at.
            ConnectToAdk(adk);
            var settings = Globals.Instance.Settings;

            // Each cached row with the texts its record is searched by.
            var invoices = new List<Tuple<LMCacheModel, string, string>>();
            using (var invoice = new Invoice())
            {
                // A positive MaxInvoiceAge is a number of days back from today: with 30, an
                // invoice dated 60 days ago is skipped and can never be matched. With 0 or less
                // the cutoff is DateTime.MinValue, so no invoice is skipped.
                var oldest = settings.MaxInvoiceAge > 0 ? DateTime.Today.AddDays(-settings.MaxInvoiceAge) : DateTime.MinValue;
                // AdkNavFirst and AdkNavNext return false past the last record, so every invoice
                // is visited once.
                for (var ok = invoice.AdkNavFirst(); ok; ok = invoice.AdkNavNext())
                {
                    if (invoice.Document_date1 < oldest)
                        continue;
                    // For an invoice, DocumentNo and InvoiceNo are both its number, while an order
                    // or credit number of 0 is stored as null. Item2 holds the contract number and
                    // Item3 the customer order number, and these are grouped into the invoice
                    // caches below.
                    invoices.Add(Tuple.Create(new LMCacheModel
                    {
                        DocumentNo = invoice.Document_number,
                        InvoiceType = invoice.Type_of_invoice,
                        InvoiceNo = invoice.Document_number,
                        OrderNo = invoice.Order_number > 0 ? invoice.Order_number : (long?)null,
                        CreditDocument = invoice.Credit_document > 0 ? invoice.Credit_document : (long?)null,
                        Balance = invoice.Balance,
                        YourReference = invoice.Your_reference ?? ""
                    }, invoice.Contract_number, invoice.Customer_order_number));
                }
            }

            var orders = new List<Tuple<LMCacheModel, string, string, string>>();
            using (var order = new Order())
            {
                // Same cutoff rule as for invoices, counted with MaxOrderAge.
                var oldest = settings.MaxOrderAge > 0 ? DateTime.Today.AddDays(-settings.MaxOrderAge) : DateTime.MinValue;
                for (var ok = order.AdkNavFirst(); ok; ok = order.AdkNavNext())
                {
                    // An order without an OrderDate is never skipped by age.
                    if (order.OrderDate.HasValue && order.OrderDate.Value < oldest)
                        continue;
                    // InvoiceNo stays null while the order has no invoice, which CreatePayments
                    // later leaves unbooked. Item2 to Item4 are Text1 to Text3.
                    orders.Add(Tuple.Create(new LMCacheModel
                    {
                        DocumentNo = order.Document_number,
                        InvoiceNo = order.Invoice_number > 0 ? order.Invoice_number : (long?)null,
                        OrderNo = order.Document_number,
                        YourReference = order.Your_reference ?? ""
                    }, order.Text1, order.Text2, order.Text3));
                }
            }

            // Keyed by the invoice number as text with the default comparer, so a reference part
            // must equal it exactly: "1001" hits and "01001" does not.
            var invoiceNoCache = invoices.ToDictionary(i => i.Item1.DocumentNo.ToString(), i => i.Item1);
            // Invoices with an empty your-reference are left out, and several invoices may share
            // one, so each key holds an array.
            var yourRefCache = invoices.Where(i => i.Item1.YourReference != "")
                .GroupBy(i => i.Item1.YourReference, i => i.Item1)
                .ToDictionary(g => g.Key, g => g.ToArray());
            // The handler gets the dictionary by ref and may replace it, even with null; the
            // lookup below checks for null before use.
            WashYourRefHandler?.Invoke(ref yourRefCache);
            // The washing is hooked for one import only.
            WashYourRefHandler = null;

            // The contract-number and customer-order-number caches go through Group, so they skip
            // empty texts and ignore case, unlike the two caches above.
            var invoiceCaches = new InvoiceCaches
            {
                InvoiceContractNoCache = Group(invoices.Select(i => Tuple.Create(i.Item2, i.Item1))),
                InvoiceRefCache = Group(invoices.Select(i => Tuple.Create(i.Item3, i.Item1)))
            };
            // OrderNoCache is keyed by the order number; the three text caches let an order be
            // found by its Text1, Text2 or Text3.
            var orderCaches = new OrderCaches
            {
                OrderNoCache = Group(orders.Select(o => Tuple.Create(o.Item1.DocumentNo.ToString(), o.Item1))),
                Text1Cache = Group(orders.Select(o => Tuple.Create(o.Item2, o.Item1))),
                Text2Cache = Group(orders.Select(o => Tuple.Create(o.Item3, o.Item1))),
                Text3Cache = Group(orders.Select(o => Tuple.Create(o.Item4, o.Item1)))
            };
            var invoiceResolver = new InvoicePaymentReferenceResolver();
            var orderResolver = new OrderPaymentReferenceResolver();

            // Only payments that hit are collected; a payment with no hit is logged and left out
            // of the returned array.
            var matched = new List<Payment>();
            foreach (var payment in payments)
            {
                // The type is saved before a match can overwrite TypeOfReference with Invoice, so
                // a credit type can be restored further down.
                var type = payment.TypeOfReference;
                // BGMax adds extra references after a space; each one is tried in turn.
                var possiblerefs = (payment.Reference ?? "").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Distinct().ToList();
                // Example: the reference "1001 1001 WEB77" gives the parts ["1001", "WEB77"]. A
                // null reference gives an empty list, so the loop below does not run.
                Payment hit = null;
                // Each part is tried first as an invoice number, then as a your-reference, then
                // through the invoice resolver, and the first part that hits ends the loop. Only
                // when no part hits is the order resolver tried, with all parts and the whole
                // reference as it came in.
                foreach (var theref in possiblerefs)
                {
                    LMCacheModel doc = null;
                    LMCacheModel[] docs;
                    if (settings.SearchRefOnInvoice)
                        invoiceNoCache.TryGetValue(theref, out doc);
                    // When several invoices share the your-reference, the first one with a balance
                    // other than zero wins, otherwise the first one. Example: balances 0 and 300
                    // pick the second invoice.
                    if (doc == null && settings.SearchYourRef && yourRefCache != null && yourRefCache.TryGetValue(theref, out docs))
                        doc = docs.FirstOrDefault(d => d.Balance != 0) ?? docs.First();

                    if (doc != null)
                    {
                        // The reference is cut down to the matching part; result rows are later
                        // found by this shorter text.
                        payment.Reference = theref;
                        payment.InvoiceNo = doc.InvoiceNo;
                        payment.OrderNo = doc.OrderNo;
                        payment.TypeOfReference = ReferenceType.Invoice;
                        hit = payment;
                    }
                    else if (invoiceResolver.Applicable() && invoiceResolver.HitsExists(invoiceCaches, theref))
                    {
                        // Handle returns the payment to keep or null, and a null lets the next
                        // reference part be tried.
                        hit = invoiceResolver.Handle(payment, invoiceCaches, possiblerefs, theref);
                    }
                    if (hit != null)
                        break;
                }

                // A payment without a reference is not looked for among the orders.
                if (hit == null && payment.Reference != null && orderResolver.Applicable())
                    hit = orderResolver.Handle(payment, orderCaches, possiblerefs, payment.Reference);

                // A credit, chargeback, refund or negative payout gets its original type back
                // whatever matched it, so CreatePayments books it as a credit.
                if (hit != null)
                {
                    // Money paid back keeps its type whatever matched it, so it is booked as a credit.
                    if (IsCredit(type))
                        hit.TypeOfReference = type;
                    matched.Add(hit);
                }
                else
                    LogController.Instance.ItemWarning(string.Format("Hittade ingen faktura eller order för referens \"{0}\"", payment.Reference));
            }
            return matched.ToArray();
        }

        /// <summary>
        /// Books each matched payment on its invoice and fills its result row. Returns what was paid
        /// above the invoices' balances.
        /// </summary>
        public Overpayment[] CreatePayments(AdkUtils adk, Payment[] matched, PaymentTypeSettings prefs)
        {
            // The adk argument is not read here: every Invoice and CustomerPayment works on the
            // company already opened by ResolveReferences.
            var settings = Globals.Instance.Settings;
            var overpayments = new List<Overpayment>();
            foreach (var payment in matched)
            {
                // Each payment's result row is looked up by the payment object itself, so the
                // object has to be the one the import registered.
                var res = ApplicationController.PaymentResults[payment].Item2;
                try
                {
                    // An order without an invoice stays "Referens hittad".
                    if (!payment.InvoiceNo.HasValue || payment.InvoiceNo.Value <= 0)
                        continue;

                    using (var invoice = new Invoice())
                    {
                        // A matched number that cannot be found now is marked ERR_UNKNOWN, and
                        // nothing is booked for it.
                        if (!invoice.AdkNavFind(payment.InvoiceNo.Value.ToString(), true, true))
                        {
                            LogController.Instance.ItemError(string.Format("Hittade inte faktura {0}", payment.InvoiceNo.Value));
                            res.Status = ImportStatus.ERR_UNKNOWN;
                            continue;
                        }

                        // A payment counts as a credit when its type is one of the paid-back kinds
                        // or when the invoice itself has type "K". Example: a capture of -40 on
                        // credit invoice 1022.
                        var credit = IsCredit(payment.TypeOfReference) || invoice.Type_of_invoice == "K";
                        // While AllowCredits is off, a credit is refused with its own status and
                        // the invoice is left unchanged.
                        if (credit && !settings.AllowCredits)
                        {
                            LogController.Instance.ItemWarning(string.Format("Kreditering av faktura {0} är inte tillåten.", invoice.Document_number));
                            res.Status = ImportStatus.ERR_CREDIT_NOT_ALLOWED;
                            continue;
                        }

                        // Credits are paid out, so amounts and the open balance are counted with
                        // the credit invoice's sign turned.
                        var sign = credit ? -1m : 1m;
                        // Example: a credit invoice with balance -200 gives sign -1 and open 200;
                        // an ordinary invoice with balance 1000 gives open 1000.
                        var open = Convert.ToDecimal(invoice.Balance) * sign;
                        // Nothing is left to pay (or the balance has the wrong sign), so the
                        // payment is marked ALREADY_PAYED and not booked, for example when a file
                        // is imported a second time.
                        if (open <= 0)
                        {
                            res.Status = ImportStatus.ALREADY_PAYED;
                            continue;
                        }

                        // Abs lets a negative refund amount be compared with the positive open
                        // balance.
                        var amount = Math.Abs(payment.Amount);
                        // Example: 350 paid on an open 300 books 300 and reports an overpayment of
                        // 50.
                        var booked = Math.Min(amount, open);
                        if (amount > open)
                            overpayments.Add(new Overpayment { InvoiceNumber = invoice.Document_number, Excess = amount - open });

                        var writeOff = 0m;
                        // The provider's Threshold wins over the global one. Any remainder at or
                        // below it is written off, so 998 paid on 1000 with threshold 5 leaves 2
                        // and writes it off. When the full balance is paid, the remainder is 0 and
                        // the write-off is 0.
                        var threshold = Convert.ToDecimal(prefs?.Threshold ?? settings.CustomerPaymentThreshold);
                        if (open - booked <= threshold)
                            writeOff = open - booked;

                        // The currency row is matched on Currency and CountryCode joined together;
                        // a null CountryCode adds nothing, so Currency "SEK" matches the row
                        // "SEK".
                        var byCurrency = prefs?.PaymentCodeCurrencyCode.FirstOrDefault(c => c.CurrencyCode == payment.Currency + payment.CountryCode);
                        using (var cp = new CustomerPayment())
                        {
                            // Amount and write-off carry the sign again, so a credit of 200 is
                            // written as -200 and brings the credit invoice's balance to 0.
                            cp.Invoice_number = invoice.Document_number;
                            cp.Payment_date = payment.PaymentDate;
                            cp.Amount = Convert.ToDouble(booked * sign);
                            // Each code is taken from the currency row, then the provider row,
                            // then the global setting. The write-off code has no currency level.
                            cp.Payment_code = Code(byCurrency?.PaymentCode, prefs?.PaymentCode, settings.CustomerPaymentPaymentCode);
                            cp.Fee_amount = Convert.ToDouble(payment.FeeAmount);
                            cp.Fee_code = Code(byCurrency?.AdjustmentCodeFee, prefs?.AdjustmentCodeFee, settings.CustomerPaymentAdjustmentCodeFee);
                            cp.Tax_amount = Convert.ToDouble(payment.TaxAmount);
                            cp.Tax_code = Code(byCurrency?.PaymentCodeTax, prefs?.PaymentCodeTax, settings.CustomerPaymentPaymentCodeTax);
                            cp.Write_off_amount = Convert.ToDouble(writeOff * sign);
                            cp.Write_off_code = Code(null, prefs?.AdjustmentCode, settings.CustomerPaymentAdjustmentCode);
                            cp.AddRecord();
                        }

                        LogController.Instance.ItemInfo(string.Format("Betalning {0} skapad på faktura {1}", booked * sign, invoice.Document_number));
                        res.Status = ImportStatus.PAYMENT_CREATED;
                        // The result row holds the unsigned booked and written-off amounts, not
                        // the signed ones written to the record.
                        res.Amount = Convert.ToDouble(booked);
                        res.WriteOffAmount = Convert.ToDouble(writeOff);
                    }
                }
                catch (Exception ex)
                {
                    // A failure on one payment marks only that row ERR_UNKNOWN; the loop goes on
                    // with the next payment.
                    LogController.Instance.ItemError(string.Format("Kunde inte skapa betalning på faktura {0}: {1}", payment.InvoiceNo, ex.Message), ex);
                    res.Status = ImportStatus.ERR_UNKNOWN;
                }
            }
            return overpayments.ToArray();
        }

        /// <summary>
        /// Money paid back to the customer: a credit, a chargeback, a refund or a negative payout.
        /// </summary>
        private static bool IsCredit(ReferenceType type) => type == ReferenceType.Credit || type == ReferenceType.Chargeback
            || type == ReferenceType.Refund || type == ReferenceType.CreditAndJournalAccount;

        /// <summary>
        /// Returns the first non-empty code of the first two; otherwise the global one, even when
        /// it is empty. Example: (null, "AVR", "ORE") gives "AVR".
        /// </summary>
        private static string Code(string byCurrency, string byType, string global)
        {
            if (!string.IsNullOrEmpty(byCurrency))
                return byCurrency;
            return string.IsNullOrEmpty(byType) ? global : byType;
        }

        /// <summary>
        /// Groups the cached rows by a text of their record; empty texts are left out, and the
        /// texts are compared without regard to case (prefixed references are upper-cased).
        /// </summary>
        private static Dictionary<string, IGrouping<string, LMCacheModel>> Group(IEnumerable<Tuple<string, LMCacheModel>> rows)
        {
            // Rows whose text is null or empty are dropped. Texts that differ only in case fall
            // into one group, keyed by the first spelling seen, and a lookup for "k-9" finds the
            // group "K-9".
            return rows.Where(r => !string.IsNullOrEmpty(r.Item1))
                .GroupBy(r => r.Item1, r => r.Item2, StringComparer.OrdinalIgnoreCase)
                .ToDictionary(g => g.Key, StringComparer.OrdinalIgnoreCase);
        }
    }
}
