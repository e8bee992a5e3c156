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
            BELNOLIO.Logging.LogController.Init();
            Globals.Instance.Load();

            using (var main = new MainForm())
            {
                main.Show();
                Assert.Contains(main.Controls.OfType<Dialogs.AppForm>(), f => f.Visible);
            }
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
                var klarna = grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[0].Value == "Klarna");
                klarna.Cells["DivideAmountWith"].Value = 100m;
                dialog.AcceptButton.PerformClick();
            }

            Globals.Instance.Load();

            var settings = Globals.Instance.Settings;
            Assert.True(settings.SearchRefOnOrder);
            Assert.Equal("BG", settings.CustomerPaymentPaymentCode);
            Assert.Equal(100m, settings.Get(Defs.Transformers.Klarna).DivideAmountWith);
            Assert.Single(settings.PaymentTypes, p => p.PaymentType == PaymentTypes.KlarnaTransaction);
        }

        [Fact]
        public void SetupCreatesDataFolderAndUninstallRemovesIt()
        {
            TestSupport.ResetData();
            Directory.Delete(TestSupport.DataDir, true);

            SetupController.Setup();
            Assert.True(Directory.Exists(Path.Combine(TestSupport.DataDir, "Logs")));

            SetupController.Uninstall();
            Assert.False(Directory.Exists(TestSupport.DataDir));
        }
    }
}
