/*
 * Holds the application's shared state in a single lazily created object: the licence, the loaded
 * settings, the bindable profile list, the current profile and cached connection strings. Load
 * reads the settings file into settings, refills Profiles sorted by name and adds a default entry
 * for each payment transformer that the file lacks. Save writes the same settings object back to
 * the same file. Settings stays null until Load runs, and CurrentProfile stays null until
 * SetCurrentProfile is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection.Emit;
using CalvaFen.DataTypes;

using System.IO;
using System.Drawing.Printing;
using System.Globalization;
using System.ComponentModel;
using BELNOLIO.License;
using BELNOLIO.Logging;
using BELNOLIOCommonClasses.Helpers;
using System.Diagnostics.CodeAnalysis;

namespace CalvaFen
{
    public partial class Globals
    {
        public delegate void OnAddProfileHandler(Profile profile);
        public delegate void OnRemoveProfileHandler(Profile profile);

        /// <summary>
        /// Backing field for Instance, created on the first read of that property.
        /// </summary>
        private static Globals instance;
        /// <summary>
        /// Cached culture, filled on the first GetCulture call.
        /// </summary>
        private static CultureInfo chosenculture;

        public Dictionary<Connections, string> ConnectionStrings { get; set; }

        private BELNOLIOLicence license;

        private Profile prof;
        private StdAppSettings settings;

        public Globals()
        {
            // Profiles starts empty and is filled only by Load.
            Profiles = new BindingList<Profile>();
            // The licence file is read from the common data directory, so DataPath decides which
            // licence is used.
            license = new BELNOLIOLicence(this.GetCommonDataFile("license.xml"));
            license.App.appname = "CalvaFen";
            license.App.version = AssemblyInfo.Version;
        }

        /// <summary>
        /// A BindingList, so bound controls are notified as Load clears and refills it.
        /// </summary>
        public BindingList<Profile> Profiles { get; set; }
        public event OnAddProfileHandler OnAddProfile;
        public event OnRemoveProfileHandler OnRemoveProfile;

        public static Globals Instance
        {
            get
            {
                if (instance == null)
                    instance = new Globals();

                return instance;
            }
        }

        public Profile CurrentProfile
        {
            get { return prof; }
        }

        public BELNOLIOLicence License
        {
            get { return license; }
        }

        public StdAppSettings Settings
        {
            get { return settings; }
        }

        public static string GetProfileFolder()
        {
            // Reads the instance field directly rather than through Instance, so Instance must
            // have been accessed first.
            return instance.GetCommonDataDir();
        }

        public static string GetDateTimeFormat()
        {
            // Day, month, then a two-digit year, all separated by dashes.
            return "dd-MM-yy";
        }

        public static CultureInfo GetCulture()
        {
            if (chosenculture == null)
                chosenculture = CultureInfo.GetCultureInfo("NL-BE");

            return chosenculture;
        }

        public static void ValidateLicense()
        {
            try
            {
                // GetLicense builds a new licence object with its own fixed app fields; it does
                // not use the license field set in the constructor.
                if (!GetLicense().Validate())
                {
                    LogController.Instance.ItemError("Ogiltlig licens");
                    // This throw is caught by the catch below, so an invalid licence logs both
                    // messages before the final exception.
                    throw new Exception("Invalid license");
                }
            }
            catch (Exception exc)
            {
                LogController.Instance.ItemError("Licensuppdatering misslyckades", exc);

                // Both a failed check and an exception from Validate end in the same exception
                // message.
                throw new Exception("Invalid license");
            }
        }

        public string GetCommonDataDir()
        {
            // An empty DataPath means no custom location, so the shared per-machine application
            // data folder plus a fixed subfolder is used.
            if (Properties.Settings.Default.DataPath == String.Empty)
            {
                return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) +
                    @"\DraraLix\CalvaFen";
            }
            else
            {
                return Properties.Settings.Default.DataPath;
            }
        }

        public void Save()
        {
            SaveSettings();
        }

        public void Load()
        {
            // This replaces settings, so any profiles or payment types held from an earlier Load
            // are dropped.
            LoadSettings();

            // Clearing first makes repeated Load calls refill the list rather than add duplicates.
            this.Profiles.Clear();

            foreach (Profile profil in this.settings.Profiles.OrderBy(x => x.Name))
            {
                this.Profiles.Add(profil);
            }

            // Each missing payment type gets a default entry. Because each add happens only when
            // Get returns null, repeated loads never duplicate an entry. The new entries reach
            // disk only when Save is called.
            if (Settings.Get(Defs.Transformers.BGMax) == null)
            {
                Settings.PaymentTypes.Add(new PaymentTypeSettings() { PaymentType = PaymentTypes.BGMaxTransaction });
            }

            if (Settings.Get(Defs.Transformers.Klarna) == null)
            {
                Settings.PaymentTypes.Add(new PaymentTypeSettings() { PaymentType = PaymentTypes.KlarnaTransaction });
            }

            if (Settings.Get(Defs.Transformers.NetAccept) == null)
            {
                Settings.PaymentTypes.Add(new PaymentTypeSettings() { PaymentType = PaymentTypes.NetAcceptTransaction });
            }

            if (Settings.Get(Defs.Transformers.Payex) == null)
            {
                Settings.PaymentTypes.Add(new PaymentTypeSettings() { PaymentType = PaymentTypes.PayExTransaction });
            }

            if (Settings.Get(Defs.Transformers.Paypal) == null)
            {
                Settings.PaymentTypes.Add(new PaymentTypeSettings() { PaymentType = PaymentTypes.PayPalTransaction });
            }

            if (Settings.Get(Defs.Transformers.SEB) == null)
            {
                Settings.PaymentTypes.Add(new PaymentTypeSettings() { PaymentType = PaymentTypes.SEBTransaction });
            }

            if (Settings.Get(Defs.Transformers.Swedbank) == null)
            {
                Settings.PaymentTypes.Add(new PaymentTypeSettings() { PaymentType = PaymentTypes.SwedbankTransaction });
            }

            if (Settings.Get(Defs.Transformers.CDON) == null)
            {
                Settings.PaymentTypes.Add(new PaymentTypeSettings() { PaymentType = PaymentTypes.CDONTransaction });
            }

            if (Settings.Get(Defs.Transformers.Amazon) == null)
            {
                Settings.PaymentTypes.Add(new PaymentTypeSettings() { PaymentType = PaymentTypes.AmazonTransaction });
            }

            if (Settings.Get(Defs.Transformers.DIBS) == null)
            {
                Settings.PaymentTypes.Add(new PaymentTypeSettings() { PaymentType = PaymentTypes.DIBSTransaction });
            }

            if (Settings.Get(Defs.Transformers.Svea) == null)
            {
                Settings.PaymentTypes.Add(new PaymentTypeSettings() { PaymentType = PaymentTypes.SveaTransaction });
            }

            if (Settings.Get(Defs.Transformers.Walley) == null)
            {
                Settings.PaymentTypes.Add(new PaymentTypeSettings() { PaymentType = PaymentTypes.WalleyTransaction });
            }

            if (Settings.Get(Defs.Transformers.Adyen) == null)
            {
                Settings.PaymentTypes.Add(new PaymentTypeSettings() { PaymentType = PaymentTypes.AdyenTransaction });
            }
        }

        public string GetConnectionString(Connections conn)
        {
            // The dictionary is created on first use, and GenerateConnStrings runs only then.
            if (ConnectionStrings == null)
            {
                ConnectionStrings = new Dictionary<Connections, string>();
                GenerateConnStrings();
            }

            // The indexer throws KeyNotFoundException when conn has no entry.
            return ConnectionStrings[conn];
        }

        public void GenerateConnStrings()
        {
        }

        #region Profiler

        internal void AddProfile(Profile profile)
        {
            // The stored settings are changed before subscribers are told, so handlers see the
            // updated settings. The Profiles list itself is not changed here.
            settings.AddProfile(profile);

            OnAddProfile(profile);
        }

        internal void RemoveProfile(Profile profile)
        {
            settings.RemoveProfile(profile);

            OnRemoveProfile(profile);
        }

        internal void SetCurrentProfile(Profile prof)
        {
            // Only stores the reference; nothing is saved and no event is raised.
            this.prof = prof;
        }

        #endregion Profiler

        /// <summary>
        ///  Get common license information.
        /// </summary>
        private static BELNOLIOLicence GetLicense()
        {
            return new BELNOLIOLicence(Instance.GetCommonDataDir())
            {
                App = { appname = "StandardAdministration", users = "1", version = "3.0" }
            };
        }

        private void SaveSettings()
        {
            // The same path LoadSettings reads, built from the current DataPath.
            string file = GetCommonDataFile(Defs.SettingsFilename);
            string folder = Path.GetDirectoryName(file);

            if (!Directory.Exists(folder))
            {
                try
                {
                    // A failure to create the folder is ignored here; the write below then fails
                    // if the folder is still missing.
                    Directory.CreateDirectory(folder);
                }
                catch
                { }
            }

            // The settings are wrapped in a one-element list because LoadSettings reads the file
            // back as a list and takes element 0.
            List<StdAppSettings> list = new List<StdAppSettings> { Settings };
            StdAppSettings.SerializeToXML(list, file);
        }

        private void LoadSettings()
        {
            var pref_file = this.GetCommonDataFile(Defs.SettingsFilename);
            // Cleared first so that any failure below falls through to the default settings.
            settings = null;

            try
            {
                List<StdAppSettings> list = StdAppSettings.DeserializeFromXML(pref_file);
                // An empty list throws here and is handled like a missing or unreadable file.
                settings = list[0];
                // The file path is recorded only after a successful read.
                EnvInfo.Add("Prefs File", pref_file);
            }
            catch (Exception e)
            {
                LogController.Instance.NewMessage("Inläsningsfel: " + e.Message);
            }

            if (settings == null)
            {
                // With no readable file, the program starts from new default settings, and Load
                // then adds every payment type.
                settings = new StdAppSettings();
            }
        }

        private string GetCommonDataFile(string filename)
        {
            // Path.Combine handles the separator, so the file sits directly in the directory
            // chosen by GetCommonDataDir.
            return Path.Combine(GetCommonDataDir(), filename);
        }
    }
}
