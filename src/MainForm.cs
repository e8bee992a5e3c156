/*
 * Starts the program and builds the main window: a menu strip above an AppForm embedded as a child
 * control. Main first looks for the web-update flag on the command line and, when it is there,
 * copies the unpacked update files before the window opens. The menu lets the user choose a
 * company folder, which is only kept if ConnectToAdk can open it. It also edits the shared
 * settings in a dialog and searches for and starts an update. The title shows the product and,
 * when the company opens, its name.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BELNOLIO.Adk;
using BELNOLIO.Logging;
using BELNOLIO.WebUpdating;
using BELNOLIOCommonClasses.Helpers;
using CalvaFen.Controllers;
using CalvaFen.Dialogs;
using CalvaFen.UserControls;

namespace CalvaFen
{
    /// <summary>
    /// The main window: a menu above the import screen.
    /// </summary>
    public class MainForm : Form
    {
        public MainForm()
        {
            // TopLevel must be false for a Form to be placed inside another form as a control.
            var import = new AppForm { TopLevel = false, FormBorderStyle = FormBorderStyle.None, Dock = DockStyle.Fill };
            var menu = new MenuStrip();
            menu.Items.Add("Välj företag...", null, (s, e) => ChooseCompany());
            menu.Items.Add("Inställningar", null, (s, e) => ShowSettings(this));
            menu.Items.Add("Sök uppdatering", null, (s, e) => SearchForUpdate());
            Controls.Add(import);
            // The menu is added after the filling form, so it docks first and takes the top edge;
            // the import form fills the rest.
            Controls.Add(menu);
            MainMenuStrip = menu;
            Size = new System.Drawing.Size(1060, 720);
            import.Show();
            ShowCompanyName();
        }

        [STAThread]
        public static void Main()
        {
            var args = Environment.GetCommandLineArgs();
            // The update stage runs before the message loop, and the window still opens after it,
            // whether it succeeded or not.
            if (args.Contains(UpdateController.CMDPARAM_WEBUPDATE))
                SpreadUpdate(args);

            Application.EnableVisualStyles();
            Application.Run(new MainForm());
        }

        /// <summary>
        /// Stage 2 of a web update: the unpacked program copies its files over the installed ones.
        /// </summary>
        internal static void SpreadUpdate(string[] args)
        {
            // Returns the argument that follows the named flag. For example, the flag followed by
            // a folder path gives that path; when the flag is missing or last, it gives null.
            string Arg(string name) => args.SkipWhile(a => a != name).Skip(1).FirstOrDefault();
            var updater = UpdateController.Instance;
            updater.AppFolder = Arg(UpdateController.CMDPARAM_APPFOLDER);
            updater.AppDataFolder = Arg(UpdateController.CMDPARAM_APPDATAFOLDER);
            updater.CommonDocsFolder = Arg(UpdateController.CMDPARAM_COMMONDOCSFOLDER);
            try
            {
                updater.SpreadUnPackedFiles(Arg(UpdateController.CMDPARAM_WORKFOLDER), System.IO.Path.Combine(Globals.Instance.GetCommonDataDir(), "Backup"));
            }
            catch (Exception ex)
            {
                // A failed update is only reported, and Main goes on to open the window.
                MessageBox.Show("Uppdateringen misslyckades: " + ex.Message, "Fel", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The settings dialog; OK saves the settings to CalvaFen.config, any other close reads them back.
        /// </summary>
        internal static Form CreateSettingsDialog()
        {
            var dialog = new Form { Text = "Inställningar", Size = new System.Drawing.Size(680, 800), StartPosition = FormStartPosition.CenterParent };
            var control = new MiscSettingsControl { Dock = DockStyle.Fill };
            // The control edits the live settings object, so changes are visible at once and must
            // be read back from disk when the dialog is not confirmed.
            control.bindingsource.DataSource = Globals.Instance.Settings;
            dialog.Controls.Add(control);
            // ValidateChildren pushes pending edits through the binding before Save writes the
            // settings.
            DialogButtons.Add(dialog).Click += (s, e) => { dialog.ValidateChildren(); Globals.Instance.Save(); };
            // Any close other than OK reloads the file, which undoes unsaved edits in the shared
            // object.
            dialog.FormClosed += (s, e) => { if (dialog.DialogResult != DialogResult.OK) Globals.Instance.Load(); };
            return dialog;
        }

        private static void ShowSettings(IWin32Window owner)
        {
            using (var dialog = CreateSettingsDialog())
                dialog.ShowDialog(owner);
        }

        private void ChooseCompany()
        {
            using (var dialog = new FolderBrowserDialog { Description = "Välj företagets mapp", SelectedPath = Properties.Settings.Default.LastCompany })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                // The earlier folder is kept so that a folder that cannot be opened is neither
                // left in place nor saved.
                var earlier = Properties.Settings.Default.LastCompany;
                Properties.Settings.Default.LastCompany = dialog.SelectedPath;
                try
                {
                    using (var adk = new AdkUtils())
                        AdminController.ConnectToAdk(adk);
                }
                catch (Exception ex)
                {
                    Properties.Settings.Default.LastCompany = earlier;
                    LogController.Instance.ItemError(ex.Message, ex);
                    MessageBox.Show(ex.Message, "Fel", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // The choice is persisted only after the company opened.
                Properties.Settings.Default.Save();
            }
            ShowCompanyName();
        }

        /// <summary>
        /// Shows the chosen company's name in the title.
        /// </summary>
        internal void ShowCompanyName()
        {
            // The title is rebuilt from the product name each time, so a company name is never
            // appended twice.
            Text = AssemblyInfo.Product;
            if (string.IsNullOrEmpty(Properties.Settings.Default.LastCompany))
                return;
            try
            {
                using (var adk = new AdkUtils())
                {
                    AdminController.ConnectToAdk(adk);
                    // The company name is read while this AdkUtils is still open.
                    Text += " - " + new PrmController().GetCompanyName();
                }
            }
            catch (Exception ex)
            {
                // A failure is only logged, and the title keeps just the product name.
                LogController.Instance.ItemError(ex.Message, ex);
            }
        }

        private void SearchForUpdate()
        {
            var updater = UpdateController.Instance;
            // The data and documents folders must be set before the search.
            updater.AppDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            updater.CommonDocsFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments);
            if (!updater.SearchForUpdate(Defs.AppID, Assembly.GetExecutingAssembly().Location))
            {
                MessageBox.Show("Ingen nyare version hittad.");
                return;
            }
            if (MessageBox.Show($"Version {updater.FoundVersion} finns. Uppdatera nu?", "Uppdatering", MessageBoxButtons.YesNo) != DialogResult.Yes)
                return;
            try
            {
                updater.UpdateStage1(Defs.AppID);
                // Closing ends the program after stage 1; stage 2 runs in SpreadUpdate when the
                // program starts with the web-update flag.
                Close();
            }
            catch (Exception ex)
            {
                LogController.Instance.ItemError(ex.Message, ex);
                MessageBox.Show("Uppdateringen misslyckades: " + ex.Message, "Fel", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
