/*
 * Runs the Walley SFTP import end to end. Each test empties the server root on local disk, writes
 * CSV files into it, adds an SFTP profile and clicks the Walley button through ClickWalley, which
 * collects the message box texts. The assertions then check what is left on the server, the local
 * Walley folder, the payments booked in the company file and the log. Setup must run before
 * PutOnServer, because it deletes every file under the server root.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CalvaFen.Controllers;
using CalvaFen.DataTypes;
using CalvaFen.Dialogs;
using CalvaFen.Models;
using Xunit;

namespace CalvaFen.Tests
{
    /// <summary>
    /// Walley payments fetched over SFTP (AppForm.ImportWalleyFiles_Click) from the local OpenSSH
    /// server that tests/start-sftp-server.sh starts: account calvafen-sftp, SFTP root /srv/calvafen-sftp.
    /// </summary>
    public class WalleySftpTests
    {
        /// <summary>
        /// The tests reach the SFTP server's files directly through this local path, both to put
        /// files there and to check what remains.
        /// </summary>
        const string ServerRoot = "/srv/calvafen-sftp";
        /// <summary>
        /// PutOnServer writes this header as the first line of every file, so each test only passes
        /// data rows.
        /// </summary>
        const string Header = "Customer Number;First Name;Last Name;Amount;Purchase Date;Transaction Date;Order Number;Invoice Number;Type;Settlement Date";
        const string NothingLeft = "Finns inga fler filer att läsa in just nu från Walley";

        static string LocalWalley => Path.Combine(TestSupport.DataDir, "Walley");
        static string Log => File.ReadAllText(Path.Combine(TestSupport.DataDir, "Logs", "log.txt"));

        /// <summary>Fresh data folder, emptied server folders, and the Walley profile with the given password.</summary>
        static void Setup(string password)
        {
            TestSupport.ResetData();
            BELNOLIO.Logging.LogController.Init();
            // Only files are deleted and subfolders such as SEK and EUR are kept, which
            // PutOnServer depends on.
            foreach (var file in Directory.GetFiles(ServerRoot, "*", SearchOption.AllDirectories))
                File.Delete(file);
            Globals.Instance.Settings.SftpProfiles.Add(new SftpProfile { Vendor = "Walley", Hostname = "localhost", Username = "calvafen-sftp", Password = password });
        }

        /// <summary>
        /// The path is relative to the server root. File.WriteAllLines creates no folders, so a
        /// currency folder must already exist there.
        /// </summary>
        static void PutOnServer(string path, params string[] rows)
        {
            File.WriteAllLines(Path.Combine(ServerRoot, path), new[] { Header }.Concat(rows));
        }

        /// <summary>
        /// Calls the form's click handler with the WalleyButton as sender and returns the texts of
        /// every message box it raised.
        /// </summary>
        static List<string> ClickWalley(AppForm form)
        {
            using (var a = new TestSupport.DialogAnswerer(null))
            {
                TestSupport.Call(form, "ImportWalleyFiles_Click", TestSupport.Field<Button>(form, "WalleyButton"), System.EventArgs.Empty);
                return a.Messages;
            }
        }

        /// <summary>
        /// Not recursive, so files in subfolders of the given folder are not counted.
        /// </summary>
        static string[] ServerFiles(string folder) => Directory.GetFiles(Path.Combine(ServerRoot, folder));

        [Fact]
        public void EachClickImportsOneCurrencyFolderDownloadedFromTheServer()
        {
            Setup("walley-test");
            // Invoice 5001 is for 200 and invoice 5002 is for 50. The rows below name them in the
            // Order Number column.
            var company = CompanyFile.Create("Testbolaget AB", new[] { CompanyFile.Invoice(5001, 200), CompanyFile.Invoice(5002, 50) });
            PutOnServer("SEK/walley (1).csv", "C1;Anna;Ek;150.50;2024-03-01;2024-03-02;5001;W1;Purchase;2024-03-05");
            PutOnServer("EUR/walley (2).csv", "C2;Bo;Al;20.00;2024-03-01;2024-03-02;5002;W2;Purchase;2024-03-05");
            // A file in the server root, outside any currency folder. It is copied down but stays
            // on the server and is never booked.
            PutOnServer("report.csv", "C3;Cid;Ek;1.00;2024-03-01;2024-03-02;5001;W3;Purchase;2024-03-05");
            // A payment code per currency shows which currency each booked payment got.
            foreach (var currency in new[] { "SEK", "EUR" })
                Globals.Instance.Settings.Get(Defs.Transformers.Walley).PaymentCodeCurrencyCode.Add(new PaymentCodeCurrencyCodeSettings { CurrencyCode = currency, PaymentCode = "W" + currency });

            using (var form = TestSupport.NewAppForm())
            {
                var messages = ClickWalley(form);
                // The folders are taken in the order the code reads them.
                var folders = Directory.GetDirectories(LocalWalley).Select(Path.GetFileName).ToArray();
                // A single click downloads both currency folders but imports only one of them. The
                // message names that folder and the folder the next click will import.
                Assert.Equal(new[] { "Läste in " + folders[0] + ", nästa gång du trycker på Walley knappen kommer " + folders[1] + " att läsas in" }, messages);
                Assert.Empty(ServerFiles("SEK"));
                Assert.Empty(ServerFiles("EUR"));
                Assert.True(File.Exists(Path.Combine(ServerRoot, "report.csv")));
                Assert.True(File.Exists(Path.Combine(LocalWalley, "report.csv")));
                // Exactly one result item shows that only the first folder's file was processed.
                Assert.Equal("Betalning skapad", ApplicationController.Result.Items.Single().StatusText);
                Assert.Equal("W" + folders[0], CompanyFile.Read(company).Payments.Single().Payment_code);
                // The imported file moves into the folder's Imported subfolder, while the other
                // folder still holds its file untouched.
                Assert.Empty(Directory.GetFiles(Path.Combine(LocalWalley, folders[0])));
                Assert.Single(Directory.GetFiles(Path.Combine(LocalWalley, folders[0], "Imported")));
                Assert.Single(Directory.GetFiles(Path.Combine(LocalWalley, folders[1])));

                // The second click imports the remaining folder but still shows NothingLeft,
                // because no further folder is waiting.
                Assert.Equal(new[] { NothingLeft }, ClickWalley(form));
                Assert.Equal("Betalning skapad", ApplicationController.Result.Items.Single().StatusText);
                Assert.Equal("W" + folders[1], CompanyFile.Read(company).Payments.Last().Payment_code);
                Assert.Single(Directory.GetFiles(Path.Combine(LocalWalley, folders[1], "Imported")));

                Assert.Equal(new[] { NothingLeft }, ClickWalley(form));
            }

            Assert.Equal(2, CompanyFile.Read(company).Payments.Count);
            // 200 - 150.50 = 49.5. The 1.00 row in report.csv was never booked, otherwise the
            // balance would be 48.5.
            Assert.Equal(49.5, CompanyFile.Balance(company, 5001));
            Assert.Equal(30, CompanyFile.Balance(company, 5002));
        }

        [Fact]
        public void WrongPasswordIsLoggedAndNothingIsImportedOrRemoved()
        {
            // This password does not match the server account, so the SFTP login fails.
            Setup("fel-lösenord");
            PutOnServer("SEK/walley.csv", "C1;Anna;Ek;150.50;2024-03-01;2024-03-02;1001;5001;Purchase;2024-03-05");

            using (var form = TestSupport.NewAppForm())
            {
                // A failed login shows the same message as an empty server.
                Assert.Equal(new[] { NothingLeft }, ClickWalley(form));
            }

            Assert.Contains("ERROR Fel: Renci.SshNet.Common.SshAuthenticationException", Log);
            Assert.Contains("ERROR Gick ej att städa bort filerna.", Log);
            // Nothing was downloaded, and the file on the server is kept.
            Assert.Empty(Directory.GetFileSystemEntries(LocalWalley));
            Assert.True(File.Exists(Path.Combine(ServerRoot, "SEK", "walley.csv")));
        }
    }
}
