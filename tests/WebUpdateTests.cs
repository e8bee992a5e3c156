/*
 * Exercises the web update in two stages. SearchFromMenu starts an update service process and
 * routes the program's HTTP requests to it through http_proxy, then clicks the update menu item
 * and returns the message box texts. In the first test the service offers a zip built here and an
 * extra notes file. Its unpacked program, a tiny executable compiled on the spot, records the
 * arguments it is started with. Those arguments are then passed to MainForm.SpreadUpdate to check
 * how files are copied into the installed folder and backed up. Prepare gives every test a fresh
 * data folder and a copy of the unpacker.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using BELNOLIO.WebUpdating;
using BELNOLIO.WebUpdating.Modelsw;
using Xunit;

namespace CalvaFen.Tests
{
    /// <summary>
    /// The web update against the stand-in update service (stubs/UpdateService), reached through
    /// http_proxy, and the stand-in unpacker (stubs/Unpacker, served as innounp.exe).
    /// </summary>
    public class WebUpdateTests
    {
        /// <summary>
        /// Goes four folders up from the test build output to reach the stubs folder, so it relies
        /// on that build layout.
        /// </summary>
        static readonly string Stubs = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs"));

        [Fact]
        public void NewerVersionIsFoundFetchedUnpackedStartedAndSpread()
        {
            var update = Prepare();
            var args = Path.Combine(update, "args.txt");
            // The update's program records the arguments it is started with (whole: written aside, then moved).
            var program = Path.Combine(update, "CalvaFen.exe");
            // Writing the arguments to a .part file and then moving it makes args.txt appear only
            // once it is complete, so the polling loop below never reads a half-written file.
            var built = new Microsoft.CSharp.CSharpCodeProvider().CompileAssemblyFromSource(new CompilerParameters { GenerateExecutable = true, OutputAssembly = program },
                "class P { static void Main(string[] a) { System.IO.File.WriteAllLines(@\"" + args + ".part\", a); System.IO.File.Move(@\"" + args + ".part\", @\"" + args + "\"); } }");
            Assert.Empty(built.Errors);
            // The package holds "new" while the installed copy holds "mine". NeverOverwrites must
            // keep "mine".
            File.WriteAllText(Path.Combine(update, "keep.config"), "new");
            using (var zip = ZipFile.Open(Path.Combine(update, "setup.zip"), ZipArchiveMode.Create))
            {
                zip.CreateEntryFromFile(program, "{app}/CalvaFen.exe");
                zip.CreateEntryFromFile(Path.Combine(update, "keep.config"), "{app}/keep.config");
                using (var stream = zip.CreateEntry(UnpackerHelper.INSTRUCTIONS_FILENAME).Open())
                    new System.Xml.Serialization.XmlSerializer(typeof(UpdateInstructionModel)).Serialize(stream,
                        new UpdateInstructionModel { NeverOverwrites = { Path.Combine("{app}", "keep.config").Replace(@"\", @"\\") } });
            }
            File.WriteAllText(Path.Combine(update, "notes.txt"), "notes");
            // The installed program, in a folder whose name has a space.
            var installed = TestSupport.NewFolder("Program Files");
            File.WriteAllText(Path.Combine(installed, "CalvaFen.exe"), "old");
            File.WriteAllText(Path.Combine(installed, "keep.config"), "mine");
            UpdateController.Instance.AppFolder = installed;

            var messages = SearchFromMenu("3.1.0.0", update, "setup.zip", "notes.txt");

            Assert.Equal(new[] { "Version 3.1.0.0 finns. Uppdatera nu?" }, messages);
            // Waits up to 200 × 100 ms = 20 s for the started program to write its arguments.
            for (int i = 0; i < 200 && !File.Exists(args); i++)
                Thread.Sleep(100);
            var work = UpdateController.Instance.GetWorkFolder(Defs.AppID, false);
            Assert.Equal("notes", File.ReadAllText(Path.Combine(work, "notes.txt")));
            Assert.Equal("notes.txt", File.ReadAllText(Path.Combine(work, UpdateController.ADDITIONAL_FILES_FILENAME)).Trim());
            var started = File.ReadAllLines(args);
            // Index 6, the app data folder value, is not checked. Index 7 must be the
            // /commondocsfolder switch.
            Assert.Equal(new[] { "/webupdate", "/workfolder", work, "/appfolder", installed, "/appdatafolder" }, started.Take(6));
            Assert.Equal("/commondocsfolder", started[7]);

            // Stage 2: the started program spreads the unpacked files, then starts as usual.
            MainForm.SpreadUpdate(new[] { "CalvaFen.exe" }.Concat(started).ToArray());

            Assert.Equal(File.ReadAllBytes(program), File.ReadAllBytes(Path.Combine(installed, "CalvaFen.exe")));
            Assert.Equal("mine", File.ReadAllText(Path.Combine(installed, "keep.config")));
            // Only the file that was overwritten is backed up. keep.config was left in place, so
            // it has no backup copy.
            var backup = Directory.GetDirectories(Path.Combine(TestSupport.DataDir, "Backup")).Single();
            Assert.Equal("old", File.ReadAllText(Path.Combine(backup, "{app}", "CalvaFen.exe")));
            Assert.False(File.Exists(Path.Combine(backup, "{app}", "keep.config")));
        }

        [Fact]
        public void SameOrOlderVersionIsNoUpdate()
        {
            var update = Prepare();
            foreach (var version in new[] { "3.0.0.0", "2.9.0.0" })
                Assert.Equal("Ingen nyare version hittad.", SearchFromMenu(version, update, "setup.zip").Single());
            var log = File.ReadAllText(Path.Combine(TestSupport.DataDir, "Logs", "log.txt"));
            // The log is not reset between the two searches, so each one must add exactly one line
            // with the message.
            Assert.Equal(2, log.Split('\n').Count(l => l.Contains("Ingen nyare version hittad.")));
        }

        /// <summary>A fresh data folder and a folder of the update's files holding the unpacker.</summary>
        static string Prepare()
        {
            TestSupport.ResetData();
            BELNOLIO.Logging.LogController.Init();
            var update = TestSupport.NewFolder("update");
            File.Copy(Path.Combine(Stubs, "Unpacker/bin/Debug/net48/innounp.exe"), Path.Combine(update, "innounp.exe"));
            return update;
        }

        /// <summary>
        /// Runs the main window's "Sök uppdatering" against the stand-in service offering version
        /// and files (http_proxy points the code's fixed URLs at it); returns the message boxes'
        /// texts (the first button answers each).
        /// </summary>
        static string[] SearchFromMenu(string version, string folder, params string[] files)
        {
            // Binding to port 0 makes the system pick a free port. The listener is stopped so that
            // the service can take that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            // The folder is quoted, but the file names are joined by spaces without quotes, so
            // they must not contain spaces.
            var service = Process.Start(new ProcessStartInfo("mono", string.Format("\"{0}\" {1} {2} \"{3}\" {4}",
                Path.Combine(Stubs, "UpdateService/bin/Debug/net48/UpdateService.exe"), port, version, folder, string.Join(" ", files)))
                { UseShellExecute = false, RedirectStandardOutput = true });
            var proxy = WebRequest.DefaultWebProxy;
            try
            {
                // Blocks until the service prints its first line, so no request is sent before it
                // is running.
                service.StandardOutput.ReadLine();
                Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + port);
                // The default proxy is rebuilt after http_proxy is set so that it picks up the new
                // value. The saved proxy is restored in finally.
                WebRequest.DefaultWebProxy = WebRequest.GetSystemWebProxy();
                using (var main = new MainForm())
                using (var answerer = new TestSupport.DialogAnswerer(null))
                {
                    main.Show();
                    // Single throws if the menu has no item with this text, or more than one.
                    main.MainMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == "Sök uppdatering").PerformClick();
                    // The messages are copied before the answerer is disposed.
                    return answerer.Messages.ToArray();
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("http_proxy", null);
                WebRequest.DefaultWebProxy = proxy;
                // The service is killed and awaited even when the search fails, so it never
                // outlives the test.
                service.Kill();
                service.WaitForExit();
            }
        }
    }
}
