/*
 * Static entry points for importing payment files. Each loader logs, hands the file to a
 * format-specific transformer and returns its Payment array, logging and rethrowing any failure.
 * PushPaymentsIntoAdmin then resolves references and creates the matched payments through
 * AdminController inside one AdkUtils scope. It marks rows in the static Result list through the
 * static PaymentResults map. UpdateInvoices refreshes those rows from invoices, ClearHistory
 * replaces the list, and ArchiveFile moves a processed file aside with a timestamp.
 */
using BELNOLIO.Logging;
using CalvaFen.DataTypes;
using CalvaFen.Enums;
using CalvaFen.Helpers;
using CalvaFen.Models;
using CalvaFen.Properties;
using CalvaFen.UserControls;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml.XPath;
using BELNOLIO.Adk;
using CalvaFen.Dialogs;

namespace CalvaFen.Controllers
{
    public class ApplicationController
    {
        #region Archive-files --- 2014-01-22

        /// <summary>
        /// Moves the file into the imported-files subfolder beside it and returns the new path. The
        /// folder is created on first use. A local timestamp goes between the name and the
        /// extension, so "bank.txt" becomes "bank " plus yyMMdd_HHmmss plus ".txt". File.Move
        /// throws when the target already exists, as with two files of one name archived in the
        /// same second, and that lands in the catch below.
        /// </summary>
        public static string ArchiveFile(string aFile)
        {
            try
            {
                var dir = Path.GetDirectoryName(aFile);
                dir = Path.Combine(dir, Defs.ImportedFilesSubFolderName);
                
                // CreateDirectory would also succeed on an existing folder; the check only skips
                // the call.
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }   

                var targetFile = Path.Combine(dir, Path.GetFileNameWithoutExtension(aFile));
                targetFile += DateTime.Now.ToString(" yyMMdd_HHmmss");
                targetFile += Path.GetExtension(aFile);
                LogController.Log.Info("Arkiverar den inlästa filen. " + aFile + "," + targetFile);
                File.Move(aFile, targetFile);
                return targetFile;
            }
            catch (Exception ex)
            {
                var msg = String.Format("An error occured when trying to archive the file \"{0}\": {1}", aFile, ex.Message);
                LogController.Instance.ItemError(msg, ex);
                // The new Exception carries only the formatted message, so callers see neither the
                // original exception type nor its inner exception.
                throw new Exception(msg);
            }
        }

        #endregion

        #region "Importera Adyen-Excelfil"

        /// <summary>
        /// The single-file loaders below share this pattern: log the start, let a new transformer
        /// parse the whole file, and on error log it and rethrow with a bare throw so the original
        /// stack is kept.
        /// </summary>
        public static Payment[] LoadAdyenFile(string aFile)
        {
            try
            {
                LogController.Instance.ItemInfo("Läser in Adyen-fil");
                var trans = new AdyenTransformer();
                return trans.CreatePaymentsFromFile(aFile);
            }
            catch (Exception ex)
            {
                LogController.Instance.ItemError(ex.Message, ex);
                throw;
            }

        }

        #endregion

        #region "Importera BGMAX"

        public static Payment[] LoadBGMAXFile(string aFile)
        {
            try
            {
                LogController.Instance.ItemInfo("Läser in BGMAX-fil");
                var trans = new BGMaxTransformer();
                return trans.CreatePaymentsFromFile(aFile);
            }
            catch (Exception ex)
            {
                LogController.Instance.ItemError(ex.Message, ex);
                throw;
            }

        }

        #endregion

        #region "Importera CDON-fil"

        public static Payment[] LoadCDONFile(string aFile)
        {
            try
            {
                LogController.Instance.ItemInfo("Läser in CDON-fil");
                var trans = new CDONTransformer();
                return trans.CreatePaymentsFromFile(aFile);
            }
            catch (Exception ex)
            {
                LogController.Instance.ItemError(ex.Message, ex);
                throw;
            }
        }

        #endregion

        #region "Importera Amazon-fil"

        /// <summary>
        /// Resolves a sheet index first, then parses that sheet. With more than one sheet the user
        /// picks a name; cancelling raises FileLoadException and confirming with no choice raises
        /// an Exception. With one or no sheet, thesheet stays empty and normally matches no name,
        /// so index 0 is used.
        /// </summary>
        public static Payment[] LoadAmazonFile(string aFile)
        {
            try
            {
                var sheets = ExcelController.GetSheetsWithIndex(aFile);
                string thesheet = string.Empty;
                if (sheets != null && sheets.Count() > 1)
                {
                    var dialog = new CalvaFen.Dialogs.SelectExcelSheetDialog();
                    dialog.StartPosition = FormStartPosition.CenterScreen;
                    // The dialog only gets sheet names; the index is recovered below by matching
                    // the chosen name.
                    dialog.DataSource = sheets.Select(x => x.Item2).ToArray();
                    dialog.Path = aFile;
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        thesheet = dialog.Sheet;
                        if (thesheet == null)
                        {
                            MessageBox.Show("Ett blad måste väljas");
                            throw new Exception("Ett blad måste väljas");
                        }
                    }
                    else
                    {
                        throw new FileLoadException("Avbröten");
                    }
                }

                // The hook stays attached after a successful load and is removed only in the
                // catch. Each successful call adds one more subscription, because += on an event
                // does not check for duplicates.
                AdminController.Instance.WashYourRefHandler += Instance_WashYourRefHandler;

                LogController.Instance.ItemInfo("Läser in Amazon-fil");
                var trans = new AmazonTransformer();

                // The match ignores case. Given sheets (0, "Orders") and (1, "Payments") and a
                // choice of "Payments", sheet is 1; with no match, FirstOrDefault gives null and
                // the call below falls back to 0.
                var sheet = sheets
                    .Where(x => x.Item2.ToUpper() == thesheet.ToUpper()).FirstOrDefault()?.Item1;
                return trans.CreatePaymentsFromFile(aFile, sheet ?? 0);
            }
            catch (Exception ex)
            {
                // A file that could not be read is not imported, so the washing is not left hooked.
                AdminController.Instance.WashYourRefHandler -= Instance_WashYourRefHandler;
                LogController.Instance.ItemError(ex.Message, ex);
                throw;
            }
        }

        /// <summary>
        /// Replaces the cache through the ref parameter with one keyed by cleaned YourReference,
        /// dropping the original keys. Entries from all groups whose cleaned references are equal
        /// are merged into one array. For example, "Ord 123-4" and "123-4" both end up under
        /// "123-4". A null cache is left as it is.
        /// </summary>
        private static void Instance_WashYourRefHandler(ref Dictionary<string, LMCacheModel[]> model)
        {
            if (model == null)
                return;
            try
            {
                // Everything except digits and hyphens is removed, so letters, spaces and slashes
                // disappear from the reference.
                var nonDigits = new Regex("[^0-9-]");
                var tmp = model
                    .SelectMany(x => x.Value)
                    .Select(x => new { Ref = nonDigits.Replace(x.YourReference, ""), Item = x})
                    .GroupBy(x => x.Ref)
                    .ToDictionary(x => x.Key, x => x.Select(y => y.Item).ToArray());
                model = tmp;
            }
            catch (Exception ex)
            {
                LogController.Instance.ItemError("Failed to inject references", ex);
                throw;
            }
        }

        #endregion

        #region "Importera Klarna-fil"

        public static Payment[] LoadKlarnaFile(string aFile)
        {
            try
            {
                LogController.Instance.ItemInfo("Läser in Klarna-fil");
                var trans = new KlarnaTransformer();
                return trans.CreatePaymentsFromFile(aFile);
            }
            catch (Exception ex)
            {
                LogController.Instance.ItemError(ex.Message, ex);
                throw;
            }
        }

        #endregion

        #region "Importera NetAccept-fil"

        public static Payment[] LoadNetAcceptFile(string aFile)
        {
            try
            {
                LogController.Instance.ItemInfo("Läser in NetAccept-fil");
                var trans = new NetAcceptTransformer();
                return trans.CreatePaymentsFromFile(aFile);
            }
            catch (Exception ex)
            {
                LogController.Instance.ItemError(ex.Message, ex);
                throw;
            }
        }

        #endregion

        #region "Importera Payex-fil" 

        public static Payment[] LoadPayExFile(string aFile)
        {
            try
            {
                LogController.Instance.ItemInfo("Läser in PayEx-fil");
                var trans = new PayExTransformer();
                return trans.CreatePaymentsFromFile(aFile);
            }
            catch (Exception ex)
            {
                LogController.Instance.ItemError(ex.Message, ex);
                throw;
            }
        }

        #endregion

        #region "Importera PayPal-fil"

        public static Payment[] LoadPayPalFile(string aFile)
        {
            try
            {
                LogController.Instance.ItemInfo("Läser in PayPal-fil");
                var trans = new PayPalTransformer();
                return trans.CreatePaymentsFromFile(aFile);
            }
            catch (Exception ex)
            {
                LogController.Instance.ItemError(ex.Message, ex);
                throw;
            }
        }

        #endregion

        #region "Importera SEB-fil"

        public static Payment[] LoadSEBFile(string aFile)
        {
            try
            {
                LogController.Instance.ItemInfo("Läser in SEB-fil");
                var trans = new SEBTransformer();
                return trans.CreatePaymentsFromFile(aFile);
            }
            catch (Exception ex)
            {
                LogController.Instance.ItemError(ex.Message, ex);
                throw;
            }
        }

        #endregion

        #region Swedbank-fil
        public static Payment[] LoadSwedbankFile(string aFile)
        {
            try
            {
                LogController.Instance.ItemInfo("Läser in Swedbank-fil");
                var trans = new SwedbankTransformer();
                return trans.CreatePaymentsFromFile(aFile);
            }
            catch (Exception ex)
            {
                LogController.Instance.ItemError(ex.Message, ex);
                throw;
            }
        }

        #endregion 

        #region "Importera Walley-fil"

        /// <summary>
        /// Unlike the other loaders, this takes several paths at once. It returns only the first
        /// item of the transformer's result tuple and ignores the rest.
        /// </summary>
        public static Payment[] HandleWalleyPayments(List<string> filePaths)
        {    try
            {
                LogController.Instance.ItemInfo("På bearbetning av inläsning av Walley bank betalningar");
                var transformer = new WalleyTransformer();
                var tup = transformer.Execute(filePaths);

                return tup.Item1.ToArray();
            }
            catch (Exception ex)
            {
                LogController.Instance.ItemError(ex.Message, ex);
                throw;
            }
        }
        
        #endregion

        #region DIBS

        public static Payment[] LoadDIBSFile(string aFile)
        {
            try
            {
                LogController.Instance.ItemInfo("Läser in DIBS-fil");
                var trans = new DIBSTransformer();
                return trans.CreatePaymentsFromFile(aFile);
            }
            catch (Exception ex)
            {
                LogController.Instance.ItemError(ex.Message, ex);
                throw;
            }
        }

        #endregion

        #region Svea

        /// <summary>
        /// The Svea transformer returns a sequence, which is copied to an array to match the other
        /// loaders.
        /// </summary>
        internal static Payment[] LoadSveaFile(string fileName)
        {

            try
            {
                LogController.Instance.ItemInfo("Läser in Svea-fil");
                var trans = new SveaTransformer();
                var payments = trans.CreatePayments(fileName);
                return payments.ToArray();
            }
            catch (Exception ex)
            {
                LogController.Instance.ItemError(ex.Message, ex);
                throw;
            }
        }

        #endregion


        #region "Lägg upp inbetalningarna i Visma Admoninistration"

        /// <summary>
        /// Resolving and creating share one AdkUtils, which is disposed when both are done. Returns
        /// null when no payment matched, otherwise what CreatePayments reports as overpayments.
        /// Errors are logged and rethrown.
        /// </summary>
        public static Overpayment[] PushPaymentsIntoAdmin(Payment[] payments, PaymentTypeSettings prefs)
        {
            try
            {
                Overpayment[] overpayments = null;
                using (var adk = new AdkUtils())
                {
                    LogController.Instance.NewMessage("Kontrollerar referenser på betalningarna");
                    // The result is treated as the found subset; Except compares it with the input
                    // by Payment equality.
                    var matched = AdminController.Instance.ResolveReferences(adk, payments);
                    // Unmatched payments are marked here, every payment when nothing matches.
                    payments.Except(matched).ToList().ForEach(q => PaymentResults[q].Item2.Status = ImportStatus.NOT_FOUND);
                    if (matched.Any())
                    {
                        // Every matched payment must be a key in PaymentResults. Item2 is the result row,
                        // which is updated in place so the list shows the match.
                        matched.ToList().ForEach(f =>
                        {
                            var res = PaymentResults[f].Item2;
                            // The row takes the invoice, order and reference values that
                            // resolution wrote onto the matched payment.
                            res.Status    = ImportStatus.FOUND;
                            res.InvoiceNr = f.InvoiceNo;
                            res.OrderNr   = f.OrderNo;
                            res.Reference = f.Reference;
                        });
                        LogController.Instance.NewMessage("Skapar inbetalningar i Visma Administration");
                        overpayments = AdminController.Instance.CreatePayments(adk, matched, prefs);
                        LogController.Instance.NewMessage("Inbetalningar har nu skapats.");
                    }
                    else
                    {
                        LogController.Instance.NewMessage("Inga inbetalningar att skapa i Visma Administration.");
                    }
                }
                // Still null here when the else branch ran, so callers must handle a null array.
                return overpayments;
            }
            catch (Exception ex)
            {
                LogController.Instance.ItemError(ex.Message, ex);
                throw;
            }

        }

        #endregion

        #region "Uppdatera fakturor i resultatlistan"

        /// <summary>
        /// Opens its own ADK connection and reuses one Invoice object as a cursor for every row in
        /// Result. Rows without an invoice number are skipped. Rows whose invoice is not found keep
        /// their old values, and only a warning is logged for them. Exceptions are not caught here,
        /// unlike in the loaders.
        /// </summary>
        internal static void UpdateInvoices()
        {
            using (var adk = new AdkUtils())
            {
                AdminController.ConnectToAdk(adk);
                using (var faktura = new BELNOLIO.Adk.Models.Invoice())
                {
                    foreach (var res in Result.Items)
                    {
                        if (!res.InvoiceNr.HasValue)
                            continue;

                        // The invoice number is looked up as its decimal string.
                        if (!faktura.AdkNavFind(res.InvoiceNr.Value.ToString(), true, true))
                        {
                            LogController.Instance.ItemWarning(String.Format("Hittade inte faktura {0}", res.InvoiceNr.Value));
                            continue;
                        }

                        // These fields are overwritten on the shared row objects, so any view
                        // bound to Result sees the new values.
                        res.Saldo = faktura.Balance;
                        res.InvoiceTotal = faktura.Total_amount;
                        res.TypeOfInvoice = faktura.Type_of_invoice;
                        res.DueDate = faktura.DueDate;
                        res.CustomerName = faktura.Customer_name;
                        res.Currency = faktura.Currency_code;
                    }
                }
            }
        }

        #endregion

        #region "Töm historiklistan"

        /// <summary>
        /// Shared by all callers. ClearHistory assigns a new instance rather than emptying this
        /// one, so anything still holding the old reference keeps the old rows.
        /// </summary>
        public static ImportResults Result = new ImportResults();

        internal static void ClearHistory()
        {
            Result = new ImportResults();
        }

        #endregion

        #region "Initiera programmet"

        internal static void Init()
        {
            /// Make sure the work folder structure is in place...
            FilesystemHelper.SetWorkFolder(Globals.GetProfileFolder());
        }

        #endregion

        /// <summary>
        /// Failures are only logged, not rethrown, so the caller gets no sign that the export
        /// failed.
        /// </summary>
        public static void ExportResultToExcel(ImportResult[] res, string path)
        {
            try
            {
                ExcelController.ExportResults(res, path, true);
            }
            catch (Exception ex)
            {
                LogController.Instance.ItemError("Kunde inte exportera resultat till Excel: "+  ex.Message, ex);
            }
        }

        /// <summary>
        /// Maps each payment to a tuple whose Item2 is its row in the result list. This class only
        /// reads it, and PushPaymentsIntoAdmin needs an entry for every payment passed in and every
        /// matched one.
        /// </summary>
        public static Dictionary<Payment, Tuple<Payment, ImportResult>> PaymentResults;
    }
}
