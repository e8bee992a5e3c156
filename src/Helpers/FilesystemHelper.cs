/*
 * Builds and manages the folder layout under a work folder, where import and export files move
 * between status subfolders, plus a few application-level paths. The work folder is static state
 * shared by every caller: SetWorkFolder must run before the folder getters and the move and copy
 * methods, because each of them builds its paths from GetWorkFolder. CreateProfileFileStructure
 * pre-creates the import tree. The move and copy methods create their target folder on demand,
 * replace any file of the same name there, and log and then rethrow any failure.
 */
using BELNOLIO.Logging;
using System;
using System.IO;
using System.Reflection;

namespace CalvaFen.Helpers
{
    public class FilesystemHelper
    {
        /// <summary>
        /// Process-wide current work folder; every status path is built from it, so changing it
        /// redirects all later moves.
        /// </summary>
        private static string workfolder = string.Empty;
        
        /// <summary>
        /// Import status subfolders; GetImportFolder maps each one to a directory under "import",
        /// with Aborted stored as "avbrutna".
        /// </summary>
        public enum ImportWorkFolders
        {
            Behandlade,
            Felaktiga,
            Hamtas,
            Obehandlade,
            Omvandlade,
            Aborted
        }

        /// <summary>
        /// Export status subfolders; GetExportFolder maps each one under "export", with EjSkickat
        /// stored as "ej_skickade".
        /// </summary>
        public enum ExportWorkFolders
        {
            Skickat,
            Felaktiga,
            Skickas,
            Omvandlas,
            Omvandlade,
            EjSkickat,
            Obehandlade
        }

        /// <summary>
        /// Joins the log directory from GetApplicationFolder with the default log file name from
        /// Defs.
        /// </summary>
        public static string GetDefaultLogFilename()
        {

            string logpath = GetApplicationFolder(Defs.ApplicationFolders.Logs);
            string filename = Defs.DefaultFilenameLog;

            return System.IO.Path.Combine(logpath, filename);
        }
        /// <summary>
        /// Turns the assembly's CodeBase URI into a local path and returns its directory, the
        /// folder the executing assembly was loaded from.
        /// </summary>
        public static string GetExecutingFolder()
        {
            Uri u = new Uri(Assembly.GetExecutingAssembly().CodeBase);
            return System.IO.Path.GetDirectoryName(u.LocalPath);
        }

        /// <summary>
        /// Appends the profile name to the profile root from Globals with a backslash, without
        /// checking that the folder exists.
        /// </summary>
        public static string GetProfileFolder(string profile)
        {
            return Globals.GetProfileFolder() + "\\" + profile;
        }


        public static string GetWorkFolder()
        {
            return workfolder;
        }

        /// <summary>
        /// Only logs and stores the value; no folder is created or checked until a later call uses
        /// it.
        /// </summary>
        public static void SetWorkFolder(string folder)
        {
            LogController.Instance.AddEventDebug("SetWorkFolder", "Changes workfolder to: " + folder);
            workfolder = folder;
        }

        /// <summary>
        /// Maps a status to its path by plain string concatenation, so the result uses backslashes
        /// and is rooted wherever the work folder is.
        /// </summary>
        public static string GetExportFolder(ExportWorkFolders wf)
        {
            string workFolder = GetWorkFolder();

            switch (wf)
            {

                case ExportWorkFolders.Felaktiga: return workFolder + @"\export\felaktiga";
                case ExportWorkFolders.Obehandlade: return workFolder + @"\export\obehandlade";
                case ExportWorkFolders.Omvandlade: return workFolder + @"\export\omvandlade";
                case ExportWorkFolders.Omvandlas: return workFolder + @"\export\omvandlas";
                case ExportWorkFolders.Skickas: return workFolder + @"\export\skickas";
                case ExportWorkFolders.Skickat: return workFolder + @"\export\skickat";
                case ExportWorkFolders.EjSkickat: return workFolder + @"\export\ej_skickade";
                // Every defined member has a case, so this fires only for an out-of-range value
                // cast to the enum.
                default: throw new Exception("Not yet implemented folder:  " + wf.ToString());
            }
        }

        public static string GetImportFolder(ImportWorkFolders wf)
        {
            string workFolder = GetWorkFolder();

            switch (wf)
            {
                case ImportWorkFolders.Behandlade: return workFolder + @"\import\behandlade";
                case ImportWorkFolders.Felaktiga: return workFolder + @"\import\felaktiga";
                case ImportWorkFolders.Hamtas: return workFolder + @"\import\hamtas";
                case ImportWorkFolders.Obehandlade: return workFolder + @"\import\obehandlade";
                case ImportWorkFolders.Omvandlade: return workFolder + @"\import\omvandlade";
                case ImportWorkFolders.Aborted: return workFolder + @"\import\avbrutna";
                // Reached only by an out-of-range value, since all six members have a case.
                default: throw new Exception("Not yet implemented folder:  " + wf.ToString());
            }
        }

        /// <summary>
        /// Export folders are not in this list; the move and copy methods create them on first use.
        /// </summary>
        public static void CreateProfileFileStructure()
        {
            string workFolder = GetWorkFolder();
            // Create missing import folders
            string[] mkDirTests = {
                workFolder + @"\import",
                GetImportFolder(ImportWorkFolders.Behandlade),
                GetImportFolder(ImportWorkFolders.Felaktiga),
                GetImportFolder(ImportWorkFolders.Hamtas),
                GetImportFolder(ImportWorkFolders.Obehandlade),
                GetImportFolder(ImportWorkFolders.Omvandlade),
                GetImportFolder(ImportWorkFolders.Aborted),
            };
            // Only missing directories are created, so repeated calls leave existing ones
            // untouched.
            foreach (string dir in mkDirTests)
            {
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
            }
        }

        /// <summary>
        /// Moves a file into an export status folder under its own file name, creating the folder
        /// if it is missing.
        /// </summary>
        public static void MoveToFolder(string filetosend, ExportWorkFolders topath)
        {

            try
            {
                string newFolder = GetExportFolder(topath);
                if (!Directory.Exists(newFolder))
                {
                    Directory.CreateDirectory(newFolder);
                }
                string newPath = System.IO.Path.Combine(newFolder, System.IO.Path.GetFileName(filetosend));

                // File.Move fails when the destination exists, so an older file of the same name
                // is deleted first and the incoming file replaces it.
                if (File.Exists(newPath))
                {
                    File.Delete(newPath);
                }
                LogController.Log.Debug("-- Moving --");
                LogController.Log.Debug(filetosend);
                LogController.Log.Debug(newPath);
                File.Move(filetosend, newPath);
            }
            catch (Exception ex)
            {
                // The failure is logged at debug level and rethrown unchanged, so callers still
                // see the original exception.
                LogController.Log.Debug("MoveToFolder", ex);
                throw;
            }
        }
        /// <summary>
        /// Import-side counterpart of the export overload; it builds the target path by
        /// concatenation and logs the move and any replaced file.
        /// </summary>
        public static void MoveToFolder(string filetosend, ImportWorkFolders topath)
        {

            try
            {
                string newFolder = GetImportFolder(topath);
                if (!Directory.Exists(newFolder))
                {
                    Directory.CreateDirectory(newFolder);
                }

                string newPath = newFolder + @"\" + System.IO.Path.GetFileName(filetosend);
                LogController.Log.Debug(string.Format("Flyttar fil {0:s} till {1:s}", filetosend, newPath));
                if (File.Exists(newPath))
                {
                    LogController.Log.Debug(string.Format("Tar bort fil {0:s}", newPath));
                    File.Delete(newPath);
                }


                LogController.Log.Debug("-- Moving --");
                LogController.Log.Debug(filetosend);
                LogController.Log.Debug(newPath);
                File.Move(filetosend, newPath);
            }
            catch (Exception ex)
            {
                LogController.Log.Debug("MoveToFolder", ex);
                throw;
            }
        }

        /// <summary>
        /// Copies a file into an export folder under a new name and leaves the source in place; an
        /// existing target is deleted first.
        /// </summary>
        public static void CopyTempFileToFolder(string filetosend,
                                               string newname,
                                               ExportWorkFolders topath)
        {

            try
            {
                string newpathfolder = GetExportFolder(topath);
                // CreateDirectory does nothing when the folder already exists, so no existence
                // check is needed.
                Directory.CreateDirectory(newpathfolder);
                string newpath;

                newpath = newpathfolder + @"\" + newname;
                if (File.Exists(newpath)) File.Delete(newpath);

                LogController.Log.Debug("-- Copying --");
                LogController.Log.Debug(filetosend);
                LogController.Log.Debug(newpath);
                File.Copy(filetosend, newpath);
            }
            catch (Exception ex)
            {
                LogController.Log.Debug("CopyTempFileToFolder", ex);
                throw;
            }
        }

        /// <summary>
        /// Works like CopyTempFileToFolder but moves the file, so the source is gone afterwards and
        /// appears as newname in the target folder.
        /// </summary>
        public static void MoveTempFileToFolder(string filetosend,
                                                string newname,
                                                ExportWorkFolders topath)
        {

            try
            {
                string newpathfolder = GetExportFolder(topath);
                Directory.CreateDirectory(newpathfolder);
                string newpath;


                newpath = newpathfolder + @"\" + newname;
                if (File.Exists(newpath)) File.Delete(newpath);
                LogController.Log.Debug("-- Moving --");
                LogController.Log.Debug(filetosend);
                LogController.Log.Debug(newpath);
                File.Move(filetosend, newpath);
            }
            catch (Exception ex)
            {
                LogController.Log.Debug("MoveTempFileToFolder", ex);
                throw;
            }
        }

        /// <summary>
        /// Only the Logs folder is supported: it resolves to a subfolder of the common data
        /// directory named by Defs, and any other value throws NotImplementedException.
        /// </summary>
        internal static string GetApplicationFolder(Defs.ApplicationFolders folder)
        {
            string result = string.Empty;
            string folderName = string.Empty;
            if (folder == Defs.ApplicationFolders.Logs)
            {
                folderName = Defs.GetFolderName(folder);
                return Path.Combine(Globals.Instance.GetCommonDataDir(), folderName);
            }
            else
            {
                throw new NotImplementedException("GetApplicationFolder is not implemented for " + folder);
            }
        }
    }
}
