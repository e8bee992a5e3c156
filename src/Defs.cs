/*
 * Holds shared constants and enums: payment sources with explicit numeric codes and display
 * descriptions, file-extension and Klarna format choices, and the application's identity, file and
 * folder names. It also builds a log-file path under the common application data folder and maps a
 * folder enum value to its folder name.
 */
using System;
using System.ComponentModel;
namespace CalvaFen
{
    public partial class Defs
    {
        /// <summary>
        /// Each member has an explicit value, stepping by 100 from 100, so reordering or inserting
        /// members does not change existing codes. The Description attribute carries the display
        /// text separately from the member name.
        /// </summary>
        public enum Transformers
        {
            [Description("Paypal")]
            Paypal = 100,
            [Description("NetAccept")]
            NetAccept = 200,
            [Description("Klarna")]
            Klarna = 300,
            [Description("BGMax")]
            BGMax = 400,
            [Description("Payex")]
            Payex = 500,
            [Description("SEB")]
            SEB = 600,
            [Description("Swedbank")]
            Swedbank = 700,
            [Description("CDON")]
            CDON = 800,
            [Description("Amazon")]
            Amazon = 900,
            [Description("DIBS")]
            DIBS = 1000,
            [Description("Svea")]
            Svea = 1100,
            [Description("Walley")]
            Walley = 1200,
            [Description("Adyen")]
            Adyen=1300
        }

        public enum FileExtensionType
        {
            xml,
            xmlAmex,
            csv
        }
        public enum KlarnaFormats
        {
            CommaSeparated,
            TabSeparated
        }

        public const string AppID = "se.belnolio.calvafen";
        public const string AppName = "CalvaFen";
        public const string LicenseFileName = "license.xml";
        public const string SettingsFilename = "CalvaFen.config";
        public const string FolderName = @"\DraraLix\CalvaFen";
        public const string DefaultFilenameLog = "log.txt";
        public const string AppFolderLogs = "Logs";
        /// <summary>
        /// Accepts four spellings and casings of the same header name, so a match does not depend
        /// on how the header is written.
        /// </summary>
        public static string[] TypeHeader = new string[] { "type", "Type", "Typ", "typ" };
        public const string AppFolderName = "CalvaFen";
        public const string ImportedFilesSubFolderName = "Imported";

        public static string LogFile
        {
            get
            {
                // Recomputed on every get. It joins the common application data folder with the
                // same subpath as FolderName and the file name "Log.txt", which differs in case
                // from DefaultFilenameLog.
                return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\DraraLix\CalvaFen\Log.txt";
            }
        }
       
        public enum ApplicationFolders
        {
            /// <summary>
            /// The explicit value 2 is the stored number for this member, independent of its
            /// position.
            /// </summary>
            Logs = 2
        }

        public static string GetApplicationFile(ApplicationFiles file)
        {
            throw new NotImplementedException("Not implemented for: " + file.ToString());
        }

        public static string GetFolderName(ApplicationFolders folder)
        {
            // Only Logs maps to a name, and it returns AppFolderLogs ("Logs"). Any other value
            // leaves the switch and throws NotImplementedException.
            switch (folder)
            {
                case ApplicationFolders.Logs:
                    return AppFolderLogs;
                default:
                    break;
            }

            throw new NotImplementedException("GetFolderName not implemented for " + folder.ToString());
        }
    }
}
