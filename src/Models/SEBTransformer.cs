using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using BELNOLIO.Logging;
using CalvaFen.Enums;

namespace CalvaFen.Models
{
    /// <summary>
    /// Reads SEB's files: the xml notification of incoming payments (ISO 20022 camt.054), whose
    /// amounts are already in kronor, and any other file with the base reader's comma-space lines.
    /// </summary>
    public class SEBTransformer : Transformer
    {
        public const string Origin = "SEB";

        public override Payment[] CreatePaymentsFromFile(string aFile)
        {
            if (".xml" == Path.GetExtension(aFile).ToLower())
            {
                return CreatePaymentsFromXml(aFile);
            }

            // The line payments are marked csv, so AppForm divides their amounts as set for SEB.
            var payments = base.CreatePaymentsFromFile(aFile);
            foreach (var payment in payments)
            {
                payment.Origin = Origin;
                payment.FileExtensionType = Defs.FileExtensionType.csv;
            }
            return payments;
        }

        /// <summary>
        /// One payment per transaction of each entry (Ntfctn/Ntry/NtryDtls/TxDtls): its amount, the
        /// entry's booking date and the payer's reference (the structured creditor reference, else
        /// the unstructured text). Elements are matched by local name, so every camt.054 version
        /// reads alike. Debit entries are marked Credit.
        /// </summary>
        public Payment[] CreatePaymentsFromXml(string aFile)
        {
            try
            {
                List<Payment> payments = new List<Payment>();
                XElement root = XDocument.Load(aFile).Root;

                foreach (XElement entry in Descendants(root, "Ntry"))
                {
                    string bookingDate = (Child(entry, "BookgDt", "Dt") ?? Child(entry, "BookgDt", "DtTm")).Value;
                    bool debit = Child(entry, "CdtDbtInd")?.Value == "DBIT";

                    foreach (XElement transaction in Descendants(entry, "TxDtls"))
                    {
                        // Newer versions hold the amount in TxDtls/Amt, version 2 in
                        // TxDtls/AmtDtls/TxAmt/Amt; an entry with one transaction may hold it only
                        // on the entry.
                        XElement amount = Child(transaction, "Amt") ?? Child(transaction, "AmtDtls", "TxAmt", "Amt") ?? Child(entry, "Amt");
                        XElement remittance = Child(transaction, "RmtInf");
                        string reference = (Child(remittance, "Strd", "CdtrRefInf", "Ref") ?? Child(remittance, "Ustrd"))?.Value.Trim();

                        payments.Add(new Payment
                        {
                            Origin = Origin,
                            FileExtensionType = Defs.FileExtensionType.xml,
                            PaymentDate = DateTime.Parse(bookingDate, CultureInfo.InvariantCulture).Date,
                            Amount = decimal.Parse(amount.Value, NumberStyles.Number, CultureInfo.InvariantCulture),
                            Currency = (string)amount.Attribute("Ccy") ?? Globals.Instance.Settings.CurrencyCode,
                            OriginalReference = reference,
                            TypeOfReference = debit ? ReferenceType.Credit : ReferenceType.Unknown
                        });
                    }
                }

                return payments.ToArray();
            }
            catch (Exception exc)
            {
                string error = $"SEBTransformer.CreatePaymentsFromXml({aFile}): {exc.Message}";
                LogController.Instance.ItemError(error, exc);
                throw new Exception(error);
            }
        }

        private static IEnumerable<XElement> Descendants(XElement element, string name)
        {
            return element.Descendants().Where(e => e.Name.LocalName == name);
        }

        /// <summary>
        /// Follows the path of child names from element; null when a step is missing.
        /// </summary>
        private static XElement Child(XElement element, params string[] path)
        {
            foreach (string name in path)
            {
                element = element?.Elements().FirstOrDefault(e => e.Name.LocalName == name);
            }
            return element;
        }
    }
}
