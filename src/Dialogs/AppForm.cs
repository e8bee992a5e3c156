/*
 * Lets the user pick a licensed payment source, loads that source's payments, pushes them through
 * ApplicationController and shows one ImportResult row per payment on a results tab. A button
 * click is mapped by GetPressedButton to an InputFileType. The file comes from OpenFileDialog or,
 * for SFTP sources, from downloaded files. StartImportingPayments (or the inline copy in
 * SveaBtn_Click) then calls GetPaymentsFromFile, rescales amounts, fills
 * ApplicationController.Result and PaymentResults, binds the grids, pushes payments, archives
 * files and updates invoices. OpenFileDialog.FileName is shared state that most loaders read, so
 * the dialog has to run before loading. The second partial class adds a header checkbox that
 * checks every row and keeps the count and sums of checked rows.
 */
using BELNOLIO.Logging;
using CalvaFen.Action;
using CalvaFen.Controllers;
using CalvaFen.DataTypes;
using CalvaFen.Enums;
using CalvaFen.Helpers;
using CalvaFen.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using static CalvaFen.Defs;

namespace CalvaFen.Dialogs
{
   public partial class AppForm : WeifenLuo.WinFormsUI.Docking.DockContent
   {

      /// <summary>
      /// Only builds the designer controls; license-based visibility and data bindings are set up
      /// later, in AppForm_Load.
      /// </summary>
      public AppForm()
      {
         InitializeComponent();
      }

      /// <summary>
      /// Shows a module panel only when the license has the matching feature string. A failure
      /// while reading the license is logged and shown to the user, but it does not stop the label
      /// bindings below, because they sit after the catch.
      /// </summary>
      private void InitUI()
      {
         try
         {
            // Double buffering lets both grids repaint without flicker, which matters because rows
            // are recoloured on every paint.
            BELNOLIOCommonViews.Helpers.DataGridViewHelper.DoubleBuffer(this.dgResult);
            BELNOLIOCommonViews.Helpers.DataGridViewHelper.DoubleBuffer(this.OverpaymentsGV);
            // The overpayment grid stays hidden until a file dialog is opened or LogOverPayments
            // has rows to show.
            this.OverpaymentsGV.Visible = false;
            this.bgmaxp.Visible = (Globals.Instance.License.HasFeature("BGMAX"));
            this.klarnap.Visible = (Globals.Instance.License.HasFeature("Klarna"));
            this.netsp.Visible = (Globals.Instance.License.HasFeature("NetAccept"));
            this.payexp.Visible = (Globals.Instance.License.HasFeature("PayEx"));
            this.paypalp.Visible = (Globals.Instance.License.HasFeature("PayPal"));

            this.sebp.Visible = (Globals.Instance.License.HasFeature("SEB"));
            this.swedbankp.Visible = (Globals.Instance.License.HasFeature("SWEDBANK"));
            this.cdonp.Visible = (Globals.Instance.License.HasFeature("CDON"));
            this.amazonp.Visible = (Globals.Instance.License.HasFeature("Amazon"));
            this.SveaPanel.Visible = (Globals.Instance.License.HasFeature("Svea"));
            // The Walley panel is gated by the feature name "Collector", not by its own name.
            this.WalleyPanel.Visible = (Globals.Instance.License.HasFeature("Collector"));
            this.AdyenPanel.Visible = Globals.Instance.License.HasFeature("Adyen");
            this.dibsp.Visible = Globals.Instance.License.HasFeature("DIBS");

         }
         catch (Exception ex) 
         {
            BELNOLIO.Logging.LogController.Instance.ItemError(ex.Message, ex);
            MessageBox.Show(ex.Message, "Fel", MessageBoxButtons.OK, MessageBoxIcon.Error);
         }
         // An empty ImportResults gives the four file-summary labels a source to bind to before
         // any import. StartImportingPayments later swaps DataSource to
         // ApplicationController.Result, and these bindings follow. Each binding formats the
         // value, updates on property change, shows "0" for null, and uses "0.00" as the format,
         // so a FileDebit of 1234.5 shows as "1234.50".
         this.bindingSource1.DataSource = new Models.ImportResults();
         label7.DataBindings.Add(new Binding("Text", bindingSource1, "FileDebit", true, DataSourceUpdateMode.OnPropertyChanged, "0", "0.00"));
         label8.DataBindings.Add(new Binding("Text", bindingSource1, "FileCredit", true, DataSourceUpdateMode.OnPropertyChanged, "0", "0.00"));
         label4.DataBindings.Add(new Binding("Text", bindingSource1, "FileAmount", true, DataSourceUpdateMode.OnPropertyChanged, "0", "0.00"));
         // The item count uses format "0", so it shows as a whole number with no decimals.
         label3.DataBindings.Add(new Binding("Text", bindingSource1, "FileItemCount", true, DataSourceUpdateMode.OnPropertyChanged, "0", "0"));
      }

      /// <summary>
      /// Runs once when the form loads. It registers the transformer names, builds the UI, then
      /// wires the grid handlers that drive the header checkbox and the row colours.
      /// </summary>
      private void AppForm_Load(object sender, EventArgs e)
      {
         AppTitleLabel.Text = BELNOLIOCommonClasses.Helpers.AssemblyInfo.Product;
         // The twelve names listed here are compared as plain strings with Settings.Transformers.
         // Only the missing ones are appended, so loading again adds no duplicates.
         var transformersNames = new List<string>() { nameof(BGMaxTransformer), nameof(KlarnaTransformer), nameof(NetAcceptTransformer), nameof(PayExTransformer), nameof(PayPalTransformer), nameof(SEBTransformer), nameof(SwedbankTransformer), nameof(CDONTransformer), nameof(AmazonTransformer), nameof(DIBSTransformer), nameof(SveaTransformer), nameof(WalleyTransformer) };
         transformersNames.ForEach(w =>
         {
            if (!Globals.Instance.Settings.Transformers.Any(q => q == w))
            {
               Globals.Instance.Settings.Transformers.Add(w);
            }
         });

         // InitUI has to run before the handlers below, because it sets the bindings and panel
         // visibility that the rest of the form assumes.
         InitUI();
         this.dgResult.RowPrePaint +=  DgResult_RowPrePaint;
         // The header checkbox must exist before its KeyUp and MouseClick events can be wired on
         // the next lines.
         AddHeaderCheckBox();
         HeaderCheckBox.KeyUp += HeaderCheckBox_KeyUp;
         HeaderCheckBox.MouseClick += HeaderCheckBox_MouseClick;
         this.dgResult.CellValueChanged += dgvSelectAll_CellValueChanged;
         // Committing checkbox edits as soon as the cell turns dirty makes CellValueChanged fire
         // on the click itself, instead of only when the user leaves the cell.
         this.dgResult.CurrentCellDirtyStateChanged += dgvSelectAll_CurrentCellDirtyStateChanged;
         // This handler runs next to the designer-wired CellPainting handler and keeps the header
         // checkbox placed over column 0's header.
         this.dgResult.CellPainting += dgvSelectAll_CellPainting;
      }

      /// <summary>
      /// Colours each row from its bound ImportResult: PENDING is wheat, FOUND is light blue,
      /// ALREADY_PAYED is aquamarine. Any other status is red when Diff is non-zero and white
      /// otherwise; for example, a Diff of -0.5 gives Abs 0.5 &gt; 0, which is red. Exceptions are
      /// swallowed so that one bad row cannot stop the grid from painting.
      /// </summary>
      private void DgResult_RowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e)
      {
         try
         {
            var row = this.dgResult.Rows[e.RowIndex];
            var item = row.DataBoundItem as ImportResult;
            // Rows with no ImportResult behind them keep the style they already have.
            if (item == null) return;

            if (item.Status == ImportStatus.PENDING)
            {
               row.DefaultCellStyle.BackColor = System.Drawing.Color.Wheat;
            }
            else if (item.Status == ImportStatus.FOUND)
            {
               row.DefaultCellStyle.BackColor = System.Drawing.Color.LightBlue;
            }
            else if (item.Status == ImportStatus.ALREADY_PAYED)
            {
               row.DefaultCellStyle.BackColor = System.Drawing.Color.Aquamarine;
            }
            else 
            {
               row.DefaultCellStyle.BackColor = (Math.Abs(item.Diff) > 0) ? System.Drawing.Color.IndianRed : System.Drawing.Color.White;
            }
         }
         catch
         {
         }
      }

      /// <summary>
      /// Import path for WalleyButton. When the transformer uses SFTP, it downloads the files and
      /// then walks the subfolders of CommonData/Walley in the order GetDirectories returns them.
      /// It imports only the first folder that has files and stops there if another folder follows.
      /// Each later press of the button loads the next folder. Without SFTP it imports the single
      /// file chosen in the dialog.
      /// </summary>
      private void ImportWalleyFiles_Click(object sender, EventArgs e)
      {
         try
         {
            List<string> filePaths = null;
            var ft = GetPressedButton(sender);
            // Cancelling the dialog returns before any history or summary is cleared, so the
            // previous results stay on screen.
            if (!SelectInputMethod.ShouldUseSftp(ft))
            {
               this.OverpaymentsGV.Visible = true;
               if (this.OpenFileDialog.ShowDialog() != DialogResult.OK)
               {
                  return;
               }
            }

            WalleyTransformer walleyTransformer = new WalleyTransformer();
            if(walleyTransformer.UsesSftp())
            {
               Cursor.Current = Cursors.WaitCursor;
               // The download finishes before the folders are listed, so a newly fetched folder is
               // included in this same press.
               walleyTransformer.DownloadFilesFromFtp();
               this.UseWaitCursor = false;

               //Load all files in CommonData\\Walley folder
               string[] dirs = Directory.GetDirectories(Path.Combine(Globals.Instance.GetCommonDataDir(), "Walley"));

               // Becomes true only when a folder was imported and another folder follows it; it
               // decides whether the "no more files" message is shown.
               bool loadSeveralOnNextAction = false;
               for (int i = 0; i < dirs.Length; i++)
               {
                  var files = Directory.GetFiles(dirs[i]);
                  if (files.Any())
                  {
                     // The folder's last path segment is used as its label. For a folder
                     // ".../Walley/X" the label is "X", and it appears in the log and in the
                     // message box.
                     string currentTime = dirs[i].Split(Path.DirectorySeparatorChar).Last();
                     string nextTime = string.Empty;
                     // nextTime is set whenever any folder follows, even if that folder later
                     // turns out to be empty.
                     if(i + 1 < dirs.Length)
                     {
                        nextTime = dirs[i+1].Split(Path.DirectorySeparatorChar).Last();
                     }
                     
                    
                     LogController.Instance.NewMessage("Läser in inbetalningar för " + currentTime);
                     filePaths = files.ToList();
                     // DoEvents lets the UI repaint before the long import blocks the thread.
                     Application.DoEvents();
                     // History and the selection summary are cleared for each folder, so results
                     // from an earlier import never mix into this one.
                     ApplicationController.ClearHistory();
                     this.ClearSummary();
                     // Passing the folder's files as paths makes GetPaymentsFromFile use them
                     // instead of OpenFileDialog.FileName.
                     this.StartImportingPayments(ft, filePaths);
                     // If the imported folder was the last one, this is skipped and the loop ends,
                     // so the "no more files" message also appears after importing it. Empty
                     // folders before it are skipped silently.
                     if (!string.IsNullOrEmpty(nextTime))
                     {
                        MessageBox.Show("Läste in " + currentTime + ", nästa gång du trycker på Walley knappen kommer " + nextTime + " att läsas in");
                        loadSeveralOnNextAction = true;
                        break;
                     }
                     
                  }
               }

               if(!loadSeveralOnNextAction)
                {
                  MessageBox.Show("Finns inga fler filer att läsa in just nu från Walley");
               }

            }
            else
            {
               // With no paths, GetPaymentsFromFile falls back to the single file chosen in the
               // dialog.
               ApplicationController.ClearHistory();
               this.ClearSummary();
               this.StartImportingPayments(ft);
            }
         }
         catch (Exception ex)
         {
            MessageBox.Show(ex.Message, "Fel", MessageBoxButtons.OK, MessageBoxIcon.Error);
         }
         finally
         {
            // Always resets the wait cursor, including after an early return or an exception.
            this.UseWaitCursor = false;
         }
      }

      /// <summary>
      /// Shared click handler for every module button except Svea and Walley. SFTP sources skip the
      /// dialog. Other sources must have a file chosen, and cancelling leaves the current results
      /// untouched.
      /// </summary>
      private void ImportFileButton_Click(object sender, EventArgs e)
      {
         try
         {
            var ft = GetPressedButton(sender);
            if (SelectInputMethod.ShouldUseSftp(ft))
            {
               //AP-29 delete filename
               OpenFileDialog.FileName = String.Empty;
            }
            else
            {
               // The overpayment grid is made visible as soon as a file source is used, even
               // before any overpayments are known.
               this.OverpaymentsGV.Visible = true;
               if (this.OpenFileDialog.ShowDialog() != DialogResult.OK)
               {
                  return;
               }
            }

            Cursor.Current = Cursors.WaitCursor; 
            Application.DoEvents();
            // History is cleared only after the user has confirmed a file, so a cancelled dialog
            // keeps the old results.
            ApplicationController.ClearHistory();
            this.ClearSummary();
            this.StartImportingPayments(ft);
         }
         catch (Exception ex)
         {
            MessageBox.Show(ex.Message, "Fel", MessageBoxButtons.OK, MessageBoxIcon.Error);
         }
         finally
         {
            this.UseWaitCursor = false;
         }
      }

      /// <summary>
      /// Runs one import from loaded payments through to updated invoices. The order matters:
      /// results are bound before PushPaymentsIntoAdmin so the grid rows exist for it to update,
      /// and UpdateInvoices runs only after pushing and archiving have succeeded.
      /// </summary>
      private void StartImportingPayments(InputFileType ft, List<string> paths = null)
      {
         try
         {
            DataTypes.PaymentTypeSettings prefs;
            Payment[] payments;
            // The returned result is non-null only for Walley, where it lists the files to
            // archive; every other type gives null.
            var result = GetPaymentsFromFile(ft, out prefs, out payments, paths);

            // A null payments array means the user cancelled (the Amazon date dialog), so the
            // import ends quietly with nothing stored.
            if (payments == null)
            {
               return;
            }

            decimal? differential = null;
            if (prefs != null)
            {
               // The mapping check runs only when per-currency codes are configured. Each
               // payment's key is Currency followed by CountryCode, so "SEK" and "SE" give
               // "SEKSE". Distinct keys with no matching CurrencyCode are listed for the user.
               // Missing codes fall back from the source's own setting to the global setting, and
               // answering No stops the import before anything is stored.
               if (prefs.PaymentCodeCurrencyCode.Any())
               {
                  var missingMappings = payments.Select(p => p.Currency + p.CountryCode).Distinct().Except(prefs.PaymentCodeCurrencyCode.Select(conf => conf.CurrencyCode));
                  if (missingMappings.Any())
                  {
                     string paymentCode = string.IsNullOrEmpty(prefs.PaymentCode) ? Globals.Instance.Settings.CustomerPaymentPaymentCode : prefs.PaymentCode;
                     string paymentCodeTax = string.IsNullOrEmpty(prefs.PaymentCodeTax) ? Globals.Instance.Settings.CustomerPaymentPaymentCodeTax : prefs.PaymentCodeTax;
                     string adjustmentCode = string.IsNullOrEmpty(prefs.AdjustmentCode) ? Globals.Instance.Settings.CustomerPaymentAdjustmentCode : prefs.AdjustmentCode;
                     string adjustmentCodeFee = string.IsNullOrEmpty(prefs.AdjustmentCodeFee) ? Globals.Instance.Settings.CustomerPaymentAdjustmentCodeFee : prefs.AdjustmentCodeFee;
                     string message = $"Följande Valutalandskod i betalfilen saknar mappning i Inställningar/Övrigt/Anpassade inställningar per Valutalandskod och betalsätt : " +
                        $"{string.Join(",", missingMappings)}. Kommer använda {paymentCode} som betalningskod, {paymentCodeTax} som betalningskod moms, {adjustmentCode} som bortskrivningskod och {adjustmentCodeFee} som bortskrivningskod Avgift för saknade! Fortsätt?";
                     if (DialogResult.Yes != MessageBox.Show(message, "Varning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning))
                     {
                        return;
                     }
                  }
               }

               // DivideAmountWith scales amounts only when it is above 0 and not 1. With 100, an
               // Amount of 12345 becomes 123.45, and FeeAmount is divided the same way.
               differential = prefs.DivideAmountWith;
               // If any payment in an SEB batch comes from an xml file, the whole batch skips
               // scaling, not only the xml payments.
               if (prefs.PaymentType == PaymentTypes.SEB && payments.Where(x => x.FileExtensionType == Defs.FileExtensionType.xml).Any())
               {
                  //SEB is a 1/100 currency already. No need to adjust for it here, as that is what we want for xml version
               }
               else
               {
                  if (differential.HasValue && differential > 0.0m && differential != 1m)
                  {
                     foreach (var p in payments)
                     {
                        //Adjust the payment amounts by the differential
                        p.Amount = p.Amount / differential.Value;
                        p.FeeAmount = p.FeeAmount / differential.Value;
                     }
                  }
               }
            }
 
            // Each payment gets one PENDING ImportResult, keyed by its Payment object. Amount
            // starts at 0 and is filled in later by the controller. FileAmount keeps the amount
            // after scaling.
            ApplicationController.PaymentResults = payments.Select(q =>
               new Tuple<Payment, ImportResult>(q, new ImportResult()
               {
                  Reference = q.Reference,
                  Amount = 0d,
                  PaymentDate = q.PaymentDate,
                  Status = ImportStatus.PENDING,
                  FileAmount = Convert.ToDouble(q.Amount)
               })
            ).ToDictionary(q => q.Item1);

            // Credit totals use absolute values, debit totals are signed, and FileAmount is debit
            // minus credit. For example, one debit of 500 and one credit of -200 give FileCredit
            // 200, FileDebit 500 and FileAmount 300.
            ApplicationController.Result.FileItemCount = payments.Count();
            ApplicationController.Result.FileCredit =
               Convert.ToDouble(payments.Where(w => w.TypeOfReference == ReferenceType.Credit)
                  .Sum(q => Math.Abs(q.Amount)));
            ApplicationController.Result.FileDebit =
               Convert.ToDouble(payments.Where(w => w.TypeOfReference != ReferenceType.Credit)
                  .Sum(q => q.Amount));
            ApplicationController.Result.FileAmount =
               Convert.ToDouble(
                  payments.Select(p => ((p.TypeOfReference == ReferenceType.Credit) ? Math.Abs(p.Amount) * -1 : p.Amount)).Sum(
                     q => q));

            ApplicationController.Result.Items.AddRange(
               ApplicationController.PaymentResults.Values.Select(q => q.Item2).ToArray());
            // For SFTP imports the dialog's file name was cleared before this point, so Filename
            // stays empty until archiving.
            ApplicationController.Result.Filename = OpenFileDialog.FileName;

            // Switches the tabless control to the results page.
            this.tcontrol.SelectedIndex = this.tcontrol.TabPages.IndexOf(this.tabResults);

            // The sortable list wraps Result.Items. TotalCheckBoxes is set to the same count so
            // the header checkbox logic knows how many rows can be checked.
            this.bsResult.DataSource = new BELNOLIOExtras.Generics.SortableBindingList<Models.ImportResult>(ApplicationController.Result.Items);
            this.TotalCheckBoxes = ApplicationController.Result.Items.Count;
            // Pointing bindingSource1 at Result refreshes the four file-summary labels bound in
            // InitUI.
            this.bindingSource1.DataSource = ApplicationController.Result;

            //Information Message for Overpayments
            var overpayments = ApplicationController.PushPaymentsIntoAdmin(payments, prefs);
            // The overpayments returned by PushPaymentsIntoAdmin are logged and shown in
            // OverpaymentsGV.
            LogOverPayments(overpayments);

            // A file-based import archives the chosen file and records the archived path as
            // Filename. An SFTP import archives each file listed in the result, which only a
            // Walley import provides.
            if (!SelectInputMethod.ShouldUseSftp(ft))
            {
               //Archive File
               ApplicationController.Result.Filename = ApplicationController.ArchiveFile(OpenFileDialog.FileName);
            }
            else
            {
               if (result != null && result.FilesForArchiving.Any())
               {
                  foreach (var filePath in result.FilesForArchiving)
                  {
                     ApplicationController.ArchiveFile(filePath);
                  }
               }
            }

            //Succesful handling of payments as per above, then update invoices!
            LogController.Instance.NewMessage("Inbetalningar skapade. Sammanställer resultat!");
            // Runs after the payments are pushed and the files archived.
            ApplicationController.UpdateInvoices();

            LogController.Instance.NewMessage("Klar!");
            LogController.Instance.ProgressEventStop();
            System.Media.SystemSounds.Asterisk.Play();

            // Forces a repaint so RowPrePaint recolours the rows after their statuses have
            // changed.
            this.dgResult.Invalidate();
         }
         catch (FileLoadException ex)
         {
            // A FileLoadException is only logged, with no message box. Any other error is logged
            // and the user is pointed to the log. Work done before the failure is not undone here.
            LogController.Instance.ItemError(ex.Message, ex);
         }
         catch (Exception ex)
         {
            LogController.Instance.ItemError(ex.Message, ex);
            MessageBox.Show("Ett fel inträffade, se loggen för mer info");
         }
      }

      /// <summary>
      /// Resets the three selection labels to "0" before a new import. Failures are ignored because
      /// this is display only.
      /// </summary>
      private void ClearSummary()
      {
         try
         {
            this.labelSumOfSelected.Text = "0";
            this.lCountSelected.Text = "0";
            this.lDiffOfSelected.Text = "0";
         }
         catch
         {
         }
      }

      /// <summary>
      /// Maps the file type to its settings and loader. Every loader except Walley reads
      /// OpenFileDialog.FileName, so that property must already hold the path. Unknown, Klarna2 and
      /// unlisted types throw, which the caller catches and logs. The method returns null except in
      /// the Walley case.
      /// </summary>
      private PaymentsFromFileResult GetPaymentsFromFile(InputFileType ft, out PaymentTypeSettings prefs, out Payment[] payments,  List<string> paths = null)
      {
         prefs = null;
         switch (ft)
         {
            case InputFileType.Unknown:
               throw new Exception("Unable to determine file type.");
            case InputFileType.BGMAX:
               prefs = Globals.Instance.Settings.Get(Transformers.BGMax);
               payments = ApplicationController.LoadBGMAXFile(OpenFileDialog.FileName);
               break;
            case InputFileType.PayEx:
               prefs = Globals.Instance.Settings.Get(Transformers.Payex);
               payments = ApplicationController.LoadPayExFile(OpenFileDialog.FileName);
               break;
            case InputFileType.NetAccept:
               prefs = Globals.Instance.Settings.Get(Transformers.NetAccept);
               payments = ApplicationController.LoadNetAcceptFile(OpenFileDialog.FileName);
               break;
            case InputFileType.PayPal:
               prefs = Globals.Instance.Settings.Get(Transformers.Paypal);
               payments = ApplicationController.LoadPayPalFile(OpenFileDialog.FileName);
               break;
            case InputFileType.Klarna:
               prefs = Globals.Instance.Settings.Get(Transformers.Klarna);
               payments = ApplicationController.LoadKlarnaFile(OpenFileDialog.FileName);
               break;
            case InputFileType.SEB:
               prefs = Globals.Instance.Settings.Get(Transformers.SEB);
               payments = ApplicationController.LoadSEBFile(OpenFileDialog.FileName);
               break;
            case InputFileType.Swedbank:
               prefs = Globals.Instance.Settings.Get(Transformers.Swedbank);
               payments = ApplicationController.LoadSwedbankFile(OpenFileDialog.FileName);
               break;
            case InputFileType.CDON:
               prefs = Globals.Instance.Settings.Get(Transformers.CDON);
               payments = ApplicationController.LoadCDONFile(OpenFileDialog.FileName);
               break;
            case InputFileType.Amazon:
               // Amazon asks for a date first. Cancelling sets payments to null, which the caller
               // treats as an abort. Confirming stamps the chosen date onto every loaded payment.
               // Payment is a class, so the ToList copy holds the same objects and the change
               // reaches the array.
               DatesDialog datedialog = new DatesDialog();
               if (DialogResult.OK != datedialog.ShowDialog())
               {
                  // The dialog is disposed on both the cancel path and the success path.
                  datedialog.Dispose();
                  payments = null;
                  return null;
               }

               prefs = Globals.Instance.Settings.Get(Transformers.Amazon);
               payments = ApplicationController.LoadAmazonFile(OpenFileDialog.FileName);
               payments.ToList().ForEach(x =>
               {
                  x.PaymentDate = datedialog.SelectedDate;
               });
               datedialog.Dispose();
               break;

            case InputFileType.DIBS:
               prefs = Globals.Instance.Settings.Get(Transformers.DIBS);
               payments = ApplicationController.LoadDIBSFile(OpenFileDialog.FileName);
               break;
            case InputFileType.Klarna2:
               throw new Exception("Klarna2 has not been implemented");
            case InputFileType.Svea:
               prefs = Globals.Instance.Settings.Get(Transformers.Svea);
               payments = ApplicationController.LoadSveaFile(OpenFileDialog.FileName);
               break;
            case InputFileType.Walley:
               prefs = Globals.Instance.Settings.Get(Transformers.Walley);
               // With no SFTP paths, the single file chosen in the dialog is wrapped as a one-item
               // list.
               if (paths == null)
               {
                  paths = new List<string>() { OpenFileDialog.FileName };
               }
               payments = ApplicationController.HandleWalleyPayments(paths);
               var result = new PaymentsFromFileResult();
               // The caller archives these paths one by one when the source uses SFTP.
               result.FilesForArchiving = paths;
               return result;
            case InputFileType.Adyen:
               prefs = Globals.Instance.Settings.Get(Transformers.Adyen);
               payments = ApplicationController.LoadAdyenFile(this.OpenFileDialog.FileName);
               break;
            default:
               throw new Exception($"Input file type {ft.ToString()} is not supported.");

         }

         // Every type except Walley leaves nothing extra for the caller to archive.
         return null;

      }

      /// <summary>
      /// Compares sender by reference with each module button. A sender that matches none gives
      /// Unknown, which GetPaymentsFromFile rejects with an exception.
      /// </summary>
      private InputFileType GetPressedButton(object sender)
      {
         InputFileType result = InputFileType.Unknown;
         if (sender == this.BGMaxButton)
         {
            result = InputFileType.BGMAX;
         }
         else if (sender == this.KlarnaButton)
         {
            result = InputFileType.Klarna;
         }
         else if(sender == this.NetAcceptButton)
         {
            result = InputFileType.NetAccept;
         }
         else if(sender == this.PayExButton)
         {
            result = InputFileType.PayEx;
         }
         else if(sender == this.PayPalButton)
         {
            result = InputFileType.PayPal;
         }
         else if(sender == this.SEBButton)
         {
            result = InputFileType.SEB;
         }
         else if(sender == this.SwedbankButton)
         {
            result = InputFileType.Swedbank;
         }
         else if(sender == this.CDONButton)
         {
            result = InputFileType.CDON;
         }
         else if (sender == this.AmazonButton)
         {
            result = InputFileType.Amazon;
         }
         else if (sender == this.DIBSButton)
         {
            result = InputFileType.DIBS;
         }
         else if (sender == this.SveaBtn)
         {
            result = InputFileType.Svea;
         }
         else if (sender == this.WalleyButton)
         {
            result = InputFileType.Walley;
         }
         else if (sender == this.AdyenButton)
         {
            result = InputFileType.Adyen;
         }
         return result;
      }

      private void LogOverPayments(Models.Overpayment[] ops)
      {
         if (ops != null && ops.Length > 0)
         {
            BELNOLIO.Logging.LogController.Instance.ItemInfo("Inbetalningar med överskjutande belopp:");
            foreach (var p in ops)
            {
               BELNOLIO.Logging.LogController.Instance.ItemInfo($"Faktura: {p.InvoiceNumber}, överskjutande: {p.Excess}");
            }
            this.OverpaymentsGV.DataSource = ops;
            this.OverpaymentsGV.Columns[0].HeaderText = "Fakturanr";
            this.OverpaymentsGV.Columns[0].Width = 150;
            this.OverpaymentsGV.Columns[1].HeaderText = "Överskjutande belopp";
            this.OverpaymentsGV.Columns[1].Width = 150;
            this.OverpaymentsGV.Visible = true;

         }
      }
      /// <summary>
      /// Only switches back to the import tab. The results stay bound until the next import
      /// replaces them.
      /// </summary>
      private void GoBackToImport(object sender, EventArgs e)
      {
         this.tcontrol.SelectedIndex = this.tcontrol.TabPages.IndexOf(this.tabOverview);
      }

      /// <summary>
      /// Writes the grid's current result list to a chosen .xlsx file. Before any import, the
      /// grid's source is not a SortableBindingList, so the cast yields null, the call throws, and
      /// the error is only logged.
      /// </summary>
      private void BtnExportExcel_Click(object sender, EventArgs e)
      {
         try
         {
            saveFileDialog1.Filter = "xlsx (.xlsx) | *.xlsx";
            saveFileDialog1.OverwritePrompt = true;
            if (DialogResult.OK == saveFileDialog1.ShowDialog())
            {
               string filename = saveFileDialog1.FileName;
               ApplicationController.ExportResultToExcel((this.bsResult.DataSource as BELNOLIOExtras.Generics.SortableBindingList<Models.ImportResult>).ToArray(), filename);
            }
         }
         catch (Exception ex)
         {
            LogController.Instance.ItemError("Misslyckades att exportera till Excel " + ex.Message, ex);
         }
      }


      /// <summary>
      /// Sums Amount and Diff over the highlighted rows (the grid uses full-row selection). Two
      /// rows with Amounts 100 and 50.5 show "150.50". The same labels are also written by
      /// UpdateSummation for checked rows, so whichever runs last wins. Exceptions, for example
      /// during rebinding, are ignored.
      /// </summary>
      private void DGResult_SelectionChanged(object sender, EventArgs e)
      {
         try
         {
            var selectedRows = dgResult.SelectedRows;
            double sumofSelected = 0;
            double diffofSelected = 0;
            foreach (DataGridViewRow row in selectedRows)
            {
               sumofSelected += (row.DataBoundItem as ImportResult).Amount;
               diffofSelected += (row.DataBoundItem as ImportResult).Diff;
            }
            labelSumOfSelected.Text = sumofSelected.ToString("0.00");
            this.lCountSelected.Text = selectedRows.Count.ToString();
            this.lDiffOfSelected.Text = diffofSelected.ToString("0.00");
         }
         catch
         {
         }
      }

      private void dgResult_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
      {

      }

      private void label3_Click(object sender, EventArgs e)
      {

      }

      private void lCountSelected_Click(object sender, EventArgs e)
      {

      }

      /// <summary>
      /// Svea import with its own inline copy of the StartImportingPayments steps. It always uses
      /// the file dialog, never SFTP, and always archives the chosen file. A change to the shared
      /// import steps has to be repeated here.
      /// </summary>
      private void SveaBtn_Click(object sender, EventArgs e)
      {
         try
         {
            
            this.OverpaymentsGV.Visible = true;
            if (this.OpenFileDialog.ShowDialog() != DialogResult.OK)
            {
               return;
            }           

            // Cancelling above returns before history is cleared, so the previous results stay on
            // screen.
            Cursor.Current = Cursors.WaitCursor;
            Application.DoEvents();
            ApplicationController.ClearHistory();
            this.ClearSummary();
            var ft = GetPressedButton(sender);

            try
            {
               DataTypes.PaymentTypeSettings prefs;
               Payment[] payments;

               // No paths are passed, so the Svea loader reads OpenFileDialog.FileName.
               var result = GetPaymentsFromFile(ft, out prefs, out payments);

               if (payments == null)
               {
                  return;
               }

               decimal? differential = null;
               if (prefs != null)
               {
                  if (prefs.PaymentCodeCurrencyCode.Any())
                  {
                     var missingMappings = payments.Select(p => p.Currency + p.CountryCode).Distinct().Except(prefs.PaymentCodeCurrencyCode.Select(conf => conf.CurrencyCode));
                     if (missingMappings.Any())
                     {
                        string paymentCode = string.IsNullOrEmpty(prefs.PaymentCode) ? Globals.Instance.Settings.CustomerPaymentPaymentCode : prefs.PaymentCode;
                        string paymentCodeTax = string.IsNullOrEmpty(prefs.PaymentCodeTax) ? Globals.Instance.Settings.CustomerPaymentPaymentCodeTax : prefs.PaymentCodeTax;
                        string adjustmentCode = string.IsNullOrEmpty(prefs.AdjustmentCode) ? Globals.Instance.Settings.CustomerPaymentAdjustmentCode : prefs.AdjustmentCode;
                        string adjustmentCodeFee = string.IsNullOrEmpty(prefs.AdjustmentCodeFee) ? Globals.Instance.Settings.CustomerPaymentAdjustmentCodeFee : prefs.AdjustmentCodeFee;
                        string message = $"Följande Valutalandskod i betalfilen saknar mappning i Inställningar/Övrigt/Anpassade inställningar per Valutalandskod och betalsätt : " +
                           $"{string.Join(",", missingMappings)}. Kommer använda {paymentCode} som betalningskod, {paymentCodeTax} som betalningskod moms, {adjustmentCode} som bortskrivningskod och {adjustmentCodeFee} som bortskrivningskod Avgift för saknade! Fortsätt?";
                        if (DialogResult.Yes != MessageBox.Show(message, "Varning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning))
                        {
                           return;
                        }
                     }
                  }

                  // The scaling check after this block works as in StartImportingPayments: amounts
                  // are divided only when the value is above 0 and not 1.
                  differential = prefs.DivideAmountWith;
               }
               if (prefs.PaymentType == PaymentTypes.SEB && payments.Where(x => x.FileExtensionType == Defs.FileExtensionType.xml).Any())
               {
                  //SEB is a 1/100 currency already. No need to adjust for it here, as that is what we want for xml version
               }
               else
               {
                  if (differential.HasValue && differential > 0.0m && differential != 1m)
                  {
                     foreach (var p in payments)
                     {
                        //Adjust the payment amounts by the differential
                        p.Amount = p.Amount / differential.Value;
                        p.FeeAmount = p.FeeAmount / differential.Value;
                     }
                  }
               }

               ApplicationController.PaymentResults = payments.Select(q =>
                  new Tuple<Payment, ImportResult>(q, new ImportResult()
                  {
                     Reference = q.Reference,
                     Amount = 0d,                    
                     PaymentDate = q.PaymentDate,
                     Status = ImportStatus.PENDING,
                     FileAmount = Convert.ToDouble(q.Amount)
                  })
               ).ToDictionary(q => q.Item1);

               ApplicationController.Result.FileItemCount = payments.Count();
               ApplicationController.Result.FileCredit =
                  Convert.ToDouble(payments.Where(w => w.TypeOfReference == ReferenceType.Credit)
                     .Sum(q => Math.Abs(q.Amount)));
               ApplicationController.Result.FileDebit =
                  Convert.ToDouble(payments.Where(w => w.TypeOfReference != ReferenceType.Credit)
                     .Sum(q => q.Amount));
               ApplicationController.Result.FileAmount =
                  Convert.ToDouble(
                     payments.Select(p => ((p.TypeOfReference == ReferenceType.Credit) ? Math.Abs(p.Amount) * -1 : p.Amount))
                        .Sum(q => q));

               ApplicationController.Result.Items.AddRange(
                  ApplicationController.PaymentResults.Values.Select(q => q.Item2).ToArray());
               ApplicationController.Result.Filename = this.OpenFileDialog.FileName;

               this.tcontrol.SelectedIndex = this.tcontrol.TabPages.IndexOf(this.tabResults);

               this.bsResult.DataSource = new BELNOLIOExtras.Generics.SortableBindingList<Models.ImportResult>(ApplicationController.Result.Items);
               this.TotalCheckBoxes = ApplicationController.Result.Items.Count;
               this.bindingSource1.DataSource = ApplicationController.Result;

               //Information Message for Overpayments
               var overpayments = ApplicationController.PushPaymentsIntoAdmin(payments, prefs);
               LogOverPayments(overpayments);

               //Archive File
               ApplicationController.Result.Filename = ApplicationController.ArchiveFile(this.OpenFileDialog.FileName);

               //Succesful handling of payments as per above, then update invoices!
               LogController.Instance.NewMessage("Inbetalningar skapade. Sammanställer resultat!");
               ApplicationController.UpdateInvoices();

               LogController.Instance.NewMessage("Klar!");
               LogController.Instance.ProgressEventStop();
               System.Media.SystemSounds.Asterisk.Play();

               this.dgResult.Invalidate();
            }
            catch (FileLoadException ex)
            {
               LogController.Instance.ItemError(ex.Message, ex);
               // The inner catches handle import errors. The outer catch only sees errors raised
               // before the import starts, such as from the dialog.
               return;
            }
            catch (Exception ex)
            {
               LogController.Instance.ItemError(ex.Message, ex);
               MessageBox.Show("Ett fel inträffade, se loggen för mer info");
            }
         }
         catch (Exception ex)
         {
            MessageBox.Show(ex.Message, "Fel", MessageBoxButtons.OK, MessageBoxIcon.Error);
         }
         finally
         {
            this.UseWaitCursor = false;
         }
      }
   }

   partial class AppForm
   {
      /// <summary>
      /// TotalCheckedCheckBoxes is a running count changed by click events. TotalCheckBoxes is set
      /// to the row count after each import. IsHeaderCheckBoxClicked stops the per-row handler from
      /// counting while the header sets every row.
      /// </summary>
      public int TotalCheckedCheckBoxes = 0;
      private int TotalCheckBoxes;
      private CheckBox HeaderCheckBox;
      private bool IsHeaderCheckBoxClicked = false;

      /// <summary>
      /// Skipped during a header bulk update, where HeaderCheckBoxClick sets the counter itself.
      /// Otherwise the changed cell is treated as a checkbox cell and counted.
      /// </summary>
      private void dgvSelectAll_CellValueChanged(object sender,
           DataGridViewCellEventArgs e)
      {
         if (IsHeaderCheckBoxClicked)
            return;

         RowCheckBoxClick((DataGridViewCheckBoxCell)dgResult[e.ColumnIndex, e.RowIndex]);
      }

      /// <summary>
      /// Commits a checkbox edit immediately so CellValueChanged fires on the same click.
      /// </summary>
      private void dgvSelectAll_CurrentCellDirtyStateChanged(object sender, EventArgs e)
      {
         if (dgResult.CurrentCell is DataGridViewCheckBoxCell)
            dgResult.CommitEdit(DataGridViewDataErrorContexts.Commit);
      }

      /// <summary>
      /// By the time MouseClick fires, the CheckBox has already toggled, so HeaderCheckBoxClick
      /// reads the new state.
      /// </summary>
      private void HeaderCheckBox_MouseClick(object sender, MouseEventArgs e)
      {
         HeaderCheckBoxClick((CheckBox)sender);
      }

      /// <summary>
      /// Space toggles the header checkbox, so handling it on KeyUp sends keyboard toggles down the
      /// same path as mouse clicks.
      /// </summary>
      private void HeaderCheckBox_KeyUp(object sender, KeyEventArgs e)
      {
         if (e.KeyCode == Keys.Space)
            HeaderCheckBoxClick((CheckBox)sender);
      }

      /// <summary>
      /// Only the header cell of column 0 repositions the checkbox. Doing it on every paint keeps
      /// it aligned after scrolling or column resizing.
      /// </summary>
      private void dgvSelectAll_CellPainting(object sender,
           DataGridViewCellPaintingEventArgs e)
      {
         if (e.RowIndex == -1 && e.ColumnIndex == 0)
            ResetHeaderCheckBoxLocation(e.ColumnIndex, e.RowIndex);
      }

      /// <summary>
      /// The 15×15 checkbox is added as a child of the grid so it draws on top of the header cell.
      /// </summary>
      private void AddHeaderCheckBox()
      {
         HeaderCheckBox = new CheckBox();

         HeaderCheckBox.Size = new System.Drawing.Size(15, 15);

         dgResult.Controls.Add(HeaderCheckBox);
      }

      /// <summary>
      /// Centres the checkbox in the header cell using integer division plus one pixel. For a cell
      /// at X 0 that is 20 wide, (20-15)/2 = 2, plus 1 gives X 3. A height of 24 gives (24-15)/2 =
      /// 4, plus 1 gives Y 5.
      /// </summary>
      private void ResetHeaderCheckBoxLocation(int ColumnIndex, int RowIndex)
      {
         //Get the column header cell bounds
         System.Drawing.Rectangle oRectangle =
            dgResult.GetCellDisplayRectangle(ColumnIndex, RowIndex, true);

         System.Drawing.Point oPoint = new System.Drawing.Point();

         oPoint.X = oRectangle.Location.X +
            (oRectangle.Width - HeaderCheckBox.Width) / 2 + 1;
         oPoint.Y = oRectangle.Location.Y +
            (oRectangle.Height - HeaderCheckBox.Height) / 2 + 1;

         //Change the location of the CheckBox to make it stay on the header
         HeaderCheckBox.Location = oPoint;
      }

      /// <summary>
      /// Sets column 0 of every row to the header's state while the flag blocks per-row counting.
      /// RefreshEdit makes the cell being edited show the new value. The counter jumps to all rows
      /// or to zero, and UpdateSummation then recounts from the cells and writes the labels again.
      /// </summary>
      private void HeaderCheckBoxClick(CheckBox HCheckBox)
      {
         try
         {
            IsHeaderCheckBoxClicked = true;

            foreach (DataGridViewRow Row in dgResult.Rows)
            {
               ((DataGridViewCheckBoxCell)Row.Cells[0]).Value = HCheckBox.Checked;
            }
            dgResult.RefreshEdit();

            TotalCheckedCheckBoxes = HCheckBox.Checked ? TotalCheckBoxes : 0;

            this.lCountSelected.Text = this.TotalCheckedCheckBoxes.ToString();

            IsHeaderCheckBoxClicked = false;

            UpdateSummation();
         }
         catch (Exception ex)
         {
            BELNOLIO.Logging.LogController.Instance.ItemError("Kunde inte makera alla fakturor", ex);
         }
      }

      /// <summary>
      /// Increments when the cell is now checked and the count is below the total, otherwise
      /// decrements while above zero. The header follows the count: with 3 rows and 2 checked,
      /// checking the third gives 3, which equals the total and checks the header.
      /// </summary>
      private void RowCheckBoxClick(DataGridViewCheckBoxCell RCheckBox)
      {
         if (RCheckBox != null)
         {
            //Modifiy Counter;            
            if ((bool)RCheckBox.Value && TotalCheckedCheckBoxes < TotalCheckBoxes)
               TotalCheckedCheckBoxes++;
            else if (TotalCheckedCheckBoxes > 0)
               TotalCheckedCheckBoxes--;

            //Change state of the header CheckBox.
            if (TotalCheckedCheckBoxes < TotalCheckBoxes)
               HeaderCheckBox.Checked = false;
            else if (TotalCheckedCheckBoxes == TotalCheckBoxes)
               HeaderCheckBox.Checked = true;

            this.lCountSelected.Text = this.TotalCheckedCheckBoxes.ToString();

            UpdateSummation();
         }
      }

      /// <summary>
      /// Recomputes the totals from the cell values themselves, not from the counter. Cells whose
      /// value does not parse as a bool, such as cells never touched, are skipped. Two checked rows
      /// with Amounts 10 and 5.25 and Diffs 0 and -1 show 15.25, -1.00 and 2.
      /// </summary>
      private void UpdateSummation()
      {
         double sum = 0;
         int count = 0;
         double diffsum = 0;
         foreach (DataGridViewRow Row in dgResult.Rows)
         {
            if (!bool.TryParse(((Row.Cells[0] as DataGridViewCheckBoxCell).Value?.ToString()), out bool isSelected))
            {
               continue;
            }
            if (isSelected)
            {
               sum += (Row.DataBoundItem as ImportResult).Amount;
               count++;
               diffsum += (Row.DataBoundItem as ImportResult).Diff;
            }
         }

         labelSumOfSelected.Text = sum.ToString("0.00");
         lDiffOfSelected.Text = diffsum.ToString("0.00");
         lCountSelected.Text = count.ToString("0");
      }
   }

}
