using System;
using System.IO;

namespace CalvaFen.Helpers
{
    internal class EnvironmentHelper
    {
        private static EnvironmentHelper instance;
        /// <summary>
        /// Created on first access and reused afterwards. The helpers below are static and never
        /// use it.
        /// </summary>
        public static EnvironmentHelper Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new EnvironmentHelper();
                }
                return instance;
            }
        }

        /// <summary>
        /// The primary Data directory for the system (as determined by the Settings override)
        /// </summary>
        public static string GetCommonDataDir()
        {
            //User configurable (via Settings.settings)
            if (Properties.Settings.Default.DataPath == string.Empty)
            {
                // An empty setting falls back to the machine-wide application data folder with a
                // fixed subfolder.
                return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData)
                       + @"\DraraLix\CalvaFen";
            }
            // A non-empty override is returned as stored, with no check that it exists.
            return Properties.Settings.Default.DataPath;
        }
        
        /// <summary>
        /// gets related paths
        /// </summary>
        /// <param name="folder">name constant for expected folder location</param>
        /// <returns></returns>
        public static string GetApplicationFolder(Defs.ApplicationFolders folder)
        {
            var path = string.Empty;
            // Only Logs is mapped; any other value throws NotImplementedException.
            if (folder == Defs.ApplicationFolders.Logs)
            {
                // Logs sit under the data directory, so they follow the DataPath override.
                path = Path.Combine(GetCommonDataDir(), Defs.AppFolderLogs);
            }
            else
            {
                throw new NotImplementedException("GetApplicationFolder::" + folder.ToString());
            }
            return path;
        }

        /// <summary>
        /// the default log location for primary system messages
        /// </summary>
        public static string GetDefaultLogFilename()
        {
            string logDir = GetApplicationFolder(Defs.ApplicationFolders.Logs);
            string pathFile = Path.Combine(logDir, Defs.DefaultFilenameLog);
            return pathFile;
        }

        public static string GetApplicationPath()
        {
            return Path.GetDirectoryName(Environment.GetCommandLineArgs()[0]);
        }

        public static string GetProfileFolder()
        {
            return GetCommonDataDir();
        }

        /// <summary>
        /// Returns a random directory path as a temp path
        /// </summary>
        public static string GetTempDirectory()
        {
            // A random name keeps callers from sharing a folder.
            string path = Path.GetRandomFileName();
            path = Path.Combine(Path.GetTempPath(), path);
            // The folder is not removed here; cleanup is left to the caller.
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>
        /// A little off-topic helper to return a full file path but file lives in the Common App data folder
        /// </summary>
        static string GetCommonDataFile(string filename)
        {
            // If filename is rooted, Path.Combine returns it unchanged and the data directory is
            // ignored.
            return Path.Combine(GetCommonDataDir(), filename);
        }
    }
}
