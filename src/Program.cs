/*
 * Starts the application by first registering where assemblies are found and initialising
 * encryption. It then dispatches on command-line flags: /setup runs setup, /uninstall runs
 * uninstall, and both discard any exception. Otherwise it starts logging, loads global settings,
 * sets the work folder, records environment info and opens the main form. A helper reads an
 * optional override directory from a config file beside the executable, and an assembly-load
 * handler records loaded assemblies by full name.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using BELNOLIO.Adk;
using BELNOLIO.Logging;
using BELNOLIO.Utils;
using BELNOLIOCommonClasses.Helpers;
using BELNOLIOCommonViews.Utility;
using CalvaFen.Controllers;
using CalvaFen.Helpers;

namespace CalvaFen
{
    public class Program
    {
        /// <summary>
        /// Keyed by assembly full name. It is filled by CurrentDomain_AssemblyLoad, which keeps one
        /// entry per name.
        /// </summary>
        private static Dictionary<string, Assembly> items = new Dictionary<string, Assembly>();

        [STAThread]
        public static void Main()
        {
            // Three candidate paths are passed in: the config-file override, the settings' program
            // path and the registered program path. The null-conditional yields null when Settings
            // is not yet set, since Globals.Instance.Load runs only later on the normal start
            // path.
            AssemblyLocator.Init(HardWiredAdkDllPath(), Globals.Instance.Settings?.ProgramPath, AdkRegInfo.GetProgramPath());
            Encryption.Init("ENCRYPTION_KEY_PLACEHOLDER");
            // /setup is tested first, so if both flags are given only setup runs.
            if (Environment.GetCommandLineArgs().Contains("/setup"))
                try
                {
                    SetupController.Setup();
                }
                catch (Exception)
                {
                }
            else if (Environment.GetCommandLineArgs().Contains("/uninstall"))
                try
                {
                    SetupController.Uninstall();
                }
                catch (Exception)
                {
                }
            else
            {
                // Logging is initialised before anything else on the normal path, so the following
                // steps can write to the log.
                LogController.Init();
                LogController.Log.Debug("Start");
                Globals.Instance.Load();
                FilesystemHelper.SetWorkFolder(Globals.GetProfileFolder());
                EnvInfo.Add("App Exe File Folder", FilesystemHelper.GetExecutingFolder());
                EnvInfo.Add("App Exe File Name", AssemblyInfo.ExeName);
                MainForm.Main();
            }
        }

        private static void CurrentDomain_AssemblyLoad(object sender, System.AssemblyLoadEventArgs args)
        {
            // A second load under the same full name is ignored, so the first assembly recorded
            // for a name is kept and Add never throws on a duplicate key.
            if (items.ContainsKey(args.LoadedAssembly.FullName)) return;
            items.Add(args.LoadedAssembly.FullName, args.LoadedAssembly);
        }

        private static string HardWiredAdkDllPath()
        {
            // Returns the file's full text as a directory path. It returns empty when the file is
            // absent or when the text names a directory that does not exist. Text that is empty or
            // whitespace only is returned unchanged, because the existence test is skipped for it.
            var result = string.Empty;
            var path = System.IO.Path.Combine(AssemblyInfo.ExeDirectory, "AdkDll.config");
            if (File.Exists(path))
            {
                result = File.ReadAllText(path);
                if (!string.IsNullOrWhiteSpace(result) && !System.IO.Directory.Exists(result)) result = string.Empty;
            }

            return result;
        }
    }
}
