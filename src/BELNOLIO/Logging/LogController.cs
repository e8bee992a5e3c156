using System;
using System.IO;
using CalvaFen.Helpers;

namespace BELNOLIO.Logging
{
    /// <summary>
    /// The program's log: timestamped lines in Logs\log.txt of the data folder.
    /// </summary>
    public class LogController
    {
        private static readonly object sync = new object();

        public static LogController Instance { get; } = new LogController();

        /// <summary>
        /// The plain debug and info log; it writes to the same file.
        /// </summary>
        public static LogController Log => Instance;

        /// <summary>
        /// Creates the log folder and marks the start of a run.
        /// </summary>
        public static void Init()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilesystemHelper.GetDefaultLogFilename()));
            Instance.Write("INFO", "---- " + DateTime.Now.ToString("yyyy-MM-dd") + " ----");
        }

        public void Debug(string message) => Write("DEBUG", message);
        public void Debug(string message, Exception ex) => Write("DEBUG", message, ex);
        public void Info(string message) => Write("INFO", message);

        public void ItemError(string message) => Write("ERROR", message);
        public void ItemError(string message, Exception ex) => Write("ERROR", message, ex);
        public void ItemWarning(string message) => Write("WARN", message);
        public void ItemInfo(string message) => Write("INFO", message);
        public void ItemDebug(string message) => Write("DEBUG", message);
        public void ItemDebug(string message, Exception ex) => Write("DEBUG", message, ex);
        public void NewMessage(string message) => Write("INFO", message);
        public void AddEventDebug(string eventName, string message) => Write("DEBUG", eventName + ": " + message);
        public void ProgressEventBegin(int count, string message) => Write("INFO", $"{message} ({count})");
        public void ProgressEventStep(int count) => Write("DEBUG", $"+{count}");
        public void ProgressEventStop() => Write("DEBUG", "Progress done");

        private void Write(string level, string message, Exception ex = null)
        {
            var line = $"{DateTime.Now:yyyy-MM-dd HH:mm:ss} {level} {message}";
            if (ex != null)
                line += Environment.NewLine + ex;
            try
            {
                lock (sync)
                {
                    var file = FilesystemHelper.GetDefaultLogFilename();
                    Directory.CreateDirectory(Path.GetDirectoryName(file));
                    File.AppendAllText(file, line + Environment.NewLine);
                }
            }
            catch (Exception)
            {
                // A log that cannot be written must not stop the program.
            }
        }
    }
}
