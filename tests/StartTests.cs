/*
 * Covers start-up and the main window's menus: the import screen and default settings after
 * loading, saving and discarding in the settings dialog, choosing a folder without a company, and
 * creating and removing the data folder. Dialogs opened by menu clicks are handled in
 * TestSupport.DialogAnswerer callbacks. Each test resets the data first, and settings are read
 * back with Globals.Instance.Load, so only values that were written out survive.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CalvaFen.Controllers;
using CalvaFen.DataTypes;
using Xunit;

namespace CalvaFen.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainWindowShowsImportScreenWithDefaultsAndLogs()
        {
            TestSupport.ResetData();
            // Logging starts before Load so the load writes to Logs/log.txt, which the last
            // assertion reads.
            BELNOLIO.Logging.LogController.Init();
            Globals.Instance.Load();

            using (var main = new MainForm())
            {
                main.Show();
                Assert.Contains(main.Controls.OfType<Dialogs.AppForm>(), f => f.Visible);
            }
            // Defaults after reset data: SEK, 13 payment types and Adyen transformer settings.
            Assert.Equal("SEK", Globals.Instance.Settings.CurrencyCode);
            Assert.Equal(13, Globals.Instance.Settings.PaymentTypes.Count);
            Assert.NotNull(Globals.Instance.Settings.Get(Defs.Transformers.Adyen));
            Assert.Contains("Inläsningsfel", File.ReadAllText(Path.Combine(TestSupport.DataDir, "Logs", "log.txt")));
        }

        [Fact]
        public void SettingsDialogOkSavesAndTheValuesComeBack()
        {
            TestSupport.ResetData();
            using (var dialog = MainForm.CreateSettingsDialog())
            {
                dialog.Show();
                var control = dialog.Controls.OfType<UserControls.MiscSettingsControl>().Single();
                TestSupport.Field<CheckBox>(control, "cbSearchOrder").Checked = true;
                var code = TestSupport.Field<TextBox>(control, "CustPaymCodeTB");
                code.Focus();
                code.Text = "BG";
                var grid = TestSupport.Field<DataGridView>(control, "dataGridView1");
                // The Klarna row of the transformer grid is found by its first cell.
                var klarna = grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[0].Value == "Klarna");
                klarna.Cells["DivideAmountWith"].Value = 100m;
                dialog.AcceptButton.PerformClick();
            }

            // Reloading shows the values that OK stored, not the ones still held in memory.
            Globals.Instance.Load();

            var settings = Globals.Instance.Settings;
            Assert.True(settings.SearchRefOnOrder);
            Assert.Equal("BG", settings.CustomerPaymentPaymentCode);
            Assert.Equal(100m, settings.Get(Defs.Transformers.Klarna).DivideAmountWith);
            // Saving must leave one KlarnaTransaction payment type, not add a second.
            Assert.Single(settings.PaymentTypes, p => p.PaymentType == PaymentTypes.KlarnaTransaction);
        }

        [Fact]
        public void SettingsDialogClosedWithoutOkDropsTheChangesAndAvbrytClosesWhateverTheFieldsHold()
        {
            TestSupport.ResetData();
            var closedByAvbryt = false;
            using (new TestSupport.DialogAnswerer(dialog =>
            {
                var control = dialog.Controls.OfType<UserControls.MiscSettingsControl>().Single();
                TestSupport.Field<CheckBox>(control, "cbSearchOrder").Checked = true;
                // Text that is not a number, which Avbryt must still get past.
                var threshold = TestSupport.Field<TextBox>(control, "textBox2");
                threshold.Focus();
                threshold.Text = "abc";
                // A click of the mouse on Avbryt: moved onto it, button down, then up.
                var avbryt = (Button)dialog.CancelButton;
                // On the button-down message wParam 1 marks the left button, and lParam packs the
                // point 5,5 inside the button.
                foreach (var msg in new[] { 0x200, 0x201, 0x202 })
                    TestSupport.Call(avbryt, "WndProc", Message.Create(avbryt.Handle, msg, (IntPtr)(msg == 0x201 ? 1 : 0), (IntPtr)0x00050005));
                // Records whether Avbryt set Cancel, which the assertion below the menu click
                // needs.
                return closedByAvbryt = dialog.DialogResult == DialogResult.Cancel;
            }))
            using (var main = new MainForm())
                main.MainMenuStrip.Items[1].PerformClick();
            Assert.True(closedByAvbryt);
            // The checkbox ticked before Avbryt was not saved.
            Assert.False(Globals.Instance.Settings.SearchRefOnOrder);

            using (new TestSupport.DialogAnswerer(dialog =>
            {
                TestSupport.Field<CheckBox>(dialog.Controls.OfType<UserControls.MiscSettingsControl>().Single(), "cbSearchOrder").Checked = true;
                // Closing the window without any button also drops the change.
                dialog.Close();
                return true;
            }))
            using (var main = new MainForm())
                main.MainMenuStrip.Items[1].PerformClick();
            Assert.False(Globals.Instance.Settings.SearchRefOnOrder);
        }

        [Fact]
        public void ChoosingAFolderWithoutCompanyTellsTheUserAndKeepsTheEarlierCompany()
        {
            TestSupport.ResetData();
            var company = CompanyFile.Create("Testbolaget AB", new[] { CompanyFile.Invoice(1001, 500) });
            var empty = TestSupport.NewFolder("empty");
            using (var main = new MainForm())
            using (var answers = new TestSupport.DialogAnswerer(dialog =>
            {
                // The folder browser is answered through the dialog's owner field with the empty
                // folder and OK.
                TestSupport.Field<FolderBrowserDialog>(dialog, "owner").SelectedPath = empty;
                dialog.DialogResult = DialogResult.OK;
                return true;
            }))
            {
                main.MainMenuStrip.Items[0].PerformClick();
                Assert.StartsWith("Kunde inte öppna företaget i \"" + empty, answers.Messages.Single());
                // The earlier company remains the last one opened and stays in the window title.
                Assert.Equal(company, Properties.Settings.Default.LastCompany);
                Assert.EndsWith(" - Testbolaget AB", main.Text);
            }
        }

        [Fact]
        public void SetupCreatesDataFolderAndUninstallRemovesIt()
        {
            TestSupport.ResetData();
            // With the data folder removed, Setup must create it from nothing.
            Directory.Delete(TestSupport.DataDir, true);

            SetupController.Setup();
            Assert.True(Directory.Exists(Path.Combine(TestSupport.DataDir, "Logs")));

            // Uninstall removes the whole data folder, logs included.
            SetupController.Uninstall();
            Assert.False(Directory.Exists(TestSupport.DataDir));
        }
    }
}
