/*
 * Holds the user settings that decide how references are searched, how old an invoice or order may
 * be, which codes and threshold a booking uses, and how provider files are read. The constructor
 * sets the defaults, and a list of these objects is written to and read from one XML file.
 * PaymentTypes holds the per-provider overrides that Get finds by the provider's transformer
 * value.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using CalvaFen.Models;

namespace CalvaFen.DataTypes
{
    /// <summary>
    /// The program's settings, kept in CalvaFen.config in the data folder.
    /// </summary>
    public class StdAppSettings
    {
        /// <summary>
        /// XmlSerializer calls this constructor before it sets the values in the file, so a value
        /// missing from the file keeps the default set here. Only the invoice-number search starts
        /// on, both age limits start at 365 days, and the lists start empty instead of null.
        /// </summary>
        public StdAppSettings()
        {
            CurrencyCode = "SEK";
            SearchRefOnInvoice = true;
            SearchRefOnOrder = false;
            SearchRefOnOrderText1 = false;
            SearchRefOnOrderText2 = false;
            SearchRefOnOrderText3 = false;
            SearchContractNo = false;
            SearchCustomerOrderNo = false;
            MaxInvoiceAge = 365;
            MaxOrderAge = 365;
            PaymentTypes = new List<PaymentTypeSettings>();
            Transformers = new List<string>();
            SftpProfiles = new List<SftpProfile>();
            Profiles = new List<Profile>();
        }

        #region Search options

        public bool SearchRefOnInvoice { get; set; }
        public bool? SearchRefOnOrder { get; set; }
        public bool? SearchRefOnOrderText1 { get; set; }
        public bool? SearchRefOnOrderText2 { get; set; }
        public bool? SearchRefOnOrderText3 { get; set; }
        public bool? SearchContractNo { get; set; }
        public bool? SearchCustomerOrderNo { get; set; }
        public bool SearchYourRef { get; set; }
        public string SearchWithPrefix { get; set; }
        /// <summary>
        /// Both ages are days back from today; 0 or less means no age limit when invoices and
        /// orders are read.
        /// </summary>
        public int MaxInvoiceAge { get; set; }
        public int MaxOrderAge { get; set; }

        #endregion

        #region Payments

        public string CurrencyCode { get; set; }
        public string CustomerPaymentPaymentCode { get; set; }
        public string CustomerPaymentPaymentCodeTax { get; set; }
        public string CustomerPaymentAdjustmentCode { get; set; }
        public string CustomerPaymentAdjustmentCodeFee { get; set; }
        /// <summary>
        /// A remaining balance at or below this amount is written off; a provider's own Threshold
        /// takes its place when set.
        /// </summary>
        public double CustomerPaymentThreshold { get; set; }
        /// <summary>
        /// Defaults to false, since the constructor leaves it unset, so paid-back money is refused
        /// until this is turned on.
        /// </summary>
        public bool AllowCredits { get; set; }
        public bool CreateInvoicesForStandaloneOrders { get; set; }
        public bool? UpdateCurrencyRateOnInvoiceBeforeCreatingPayments { get; set; }
        public List<PaymentTypeSettings> PaymentTypes { get; set; }

        #endregion

        #region Providers

        public bool PayPalUseUsCultureForDatesInSwedishFile { get; set; }
        public string CustomPayPalReferenceColumn { get; set; }
        public string CustomPayPalReferenceRegEx { get; set; }
        public bool IncludeCardCheckTransactions { get; set; }
        public List<string> Transformers { get; set; }
        public List<SftpProfile> SftpProfiles { get; set; }

        #endregion

        public string ProgramPath { get; set; }

        public List<Profile> Profiles { get; set; }

        /// <summary>
        /// The settings row of a provider, or null when there is none.
        /// </summary>
        public PaymentTypeSettings Get(Defs.Transformers transformer)
        {
            // The enum value is compared as an int; when there are several rows for one provider,
            // the first one wins.
            return PaymentTypes.FirstOrDefault(p => p.PaymentType == (int)transformer);
        }

        public void AddProfile(Profile profile)
        {
            Profiles.Add(profile);
        }

        public void RemoveProfile(Profile profile)
        {
            // Profile does not override Equals, so only the same instance is removed.
            Profiles.Remove(profile);
        }

        public static void SerializeToXML(List<StdAppSettings> settings, string file)
        {
            // StreamWriter replaces any existing file content.
            using (var writer = new StreamWriter(file))
            {
                new XmlSerializer(typeof(List<StdAppSettings>)).Serialize(writer, settings);
            }
        }

        public static List<StdAppSettings> DeserializeFromXML(string file)
        {
            using (var reader = new StreamReader(file))
            {
                // Throws when the file is missing or is not a serialized list of settings.
                return (List<StdAppSettings>)new XmlSerializer(typeof(List<StdAppSettings>)).Deserialize(reader);
            }
        }
    }
}
