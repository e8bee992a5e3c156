using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;
using CalvaFen.Controllers;
using CalvaFen.Dialogs;
using CalvaFen.Enums;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CalvaFen.Tests
{
    /// <summary>
    /// Shared steps: a fresh data folder with the default settings, and AppForm's own import path
    /// behind the licence (the file dialog's name is set instead of showing the dialog).
    /// </summary>
    public static class TestSupport
    {
        /// <summary>
        /// Mono reads application settings from the entry program's config (the test runner's), not
        /// the test assembly's, so the data folder is set here: beside the test assembly.
        /// </summary>
        static TestSupport()
        {
            Properties.Settings.Default["DataPath"] = Path.Combine(Path.GetDirectoryName(typeof(TestSupport).Assembly.Location), "TestData");
        }

        public static string DataDir => Globals.Instance.GetCommonDataDir();

        /// <summary>Empties the data folder and loads the default settings.</summary>
        public static void ResetData()
        {
            if (Directory.Exists(DataDir))
                Directory.Delete(DataDir, true);
            Directory.CreateDirectory(DataDir);
            Globals.Instance.Load();
        }

        /// <summary>A new folder under the data folder for a test's files.</summary>
        public static string NewFolder(string name)
        {
            var dir = Path.Combine(DataDir, name);
            Directory.CreateDirectory(dir);
            return dir;
        }

        public static object Call(object target, string method, params object[] args)
        {
            var m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException ex)
            {
                throw ex.InnerException;
            }
        }

        public static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
        }

        /// <summary>A shown import screen, as the main window embeds it.</summary>
        public static AppForm NewAppForm()
        {
            var form = new AppForm();
            form.Show();
            return form;
        }

        /// <summary>
        /// Runs one import the way ImportFileButton_Click does after the file dialog.
        /// </summary>
        public static void Import(AppForm form, InputFileType type, string file)
        {
            Field<System.Windows.Forms.OpenFileDialog>(form, "OpenFileDialog").FileName = file;
            ApplicationController.ClearHistory();
            Call(form, "ClearSummary");
            Call(form, "StartImportingPayments", type, null);
        }
    
        /// <summary>
        /// Answers the modal windows the code opens (message boxes, dialogs) while it runs: each
        /// open window is handed to answer once; a window it leaves open is closed with Cancel
        /// (message boxes with their first button). The texts of message boxes are kept in
        /// Messages.
        /// </summary>
        public sealed class DialogAnswerer : IDisposable
        {
            private readonly Timer timer = new Timer { Interval = 100 };
            private readonly HashSet<Form> seen = new HashSet<Form>();
            public List<string> Messages { get; } = new List<string>();

            public DialogAnswerer(Func<Form, bool> answer)
            {
                timer.Tick += (s, e) =>
                {
                    foreach (var form in Application.OpenForms.Cast<Form>().ToList())
                    {
                        if (!form.Modal || !seen.Add(form))
                            continue;
                        if (form.GetType().FullName.Contains("MessageBox"))
                        {
                            Messages.Add(Field<string>(form, "msgbox_text"));
                            Call(Field<Button[]>(form, "buttons").First(b => b != null), "OnClick", EventArgs.Empty);
                        }
                        else if (answer == null || !answer(form))
                        {
                            form.DialogResult = DialogResult.Cancel;
                        }
                    }
                };
                timer.Start();
            }

            public void Dispose()
            {
                timer.Stop();
                timer.Dispose();
            }
        }
    }
}
