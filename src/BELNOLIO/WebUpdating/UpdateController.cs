/*
 * Drives a web update in two stages. UpdateStage1 empties a temp work folder and asks the update
 * web service which files the current AppRole needs. It downloads them while raising
 * OnDownloadProgress, unpacks the first with a freshly downloaded unpacker, lists the rest in a
 * text file and starts the unpacked copy of this executable with folder arguments.
 * SpreadUnPackedFiles maps the unpacked placeholder folders to AppFolder, AppDataFolder and
 * CommonDocsFolder, backs up every existing target into a timestamped folder, then copies the new
 * files over. SearchForUpdate compares the service's version with a local file version and fills
 * FoundVersion.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text.RegularExpressions;
using BELNOLIO.Logging;
using BELNOLIO.WebUpdating.Modelsw;
using CalvaFen.UpdateWebService;


namespace BELNOLIO.WebUpdating
{
   



    /// <summary>
    /// Shared through Instance, but the public constructor also allows separate instances, each
    /// with its own role, folders and found results.
    /// </summary>
    public class UpdateController
    {
               
        /// <summary>
        /// Chooses which section of the service's version info is read: Server uses the server
        /// section, while Client and StandAlone both use the client section.
        /// </summary>
        public enum ApplicationRole
        {
            Client,
            Server,
            StandAlone
        };




        #region private records

        

        /// <summary>
        /// One file to install: its current location, where its backup copy goes, and the unpacked
        /// source that replaces it.
        /// </summary>
        private class UpdateFileRecord
        {
            public string Originalfilename = string.Empty;            
            public string Backupfilename = string.Empty;
            public string Updatefilename = string.Empty;

        }
        #endregion
        #region private classes

        /// <summary>
        /// Maps a placeholder folder name, as it appears in the work folder, to the real folder on
        /// this machine.
        /// </summary>
        class Pair
        {
            public string Folder = string.Empty;
            public string PhysicalFolder = string.Empty;
        }


        #endregion

        #region singleton pattern
        private static UpdateController instance = null;

        /// <summary>
        /// Created on first read and the same object is returned on every later read.
        /// </summary>
        public static UpdateController Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new UpdateController();
                }
                return instance;
            }
            
            
        }
        #endregion

        #region folders
        /// <summary>
        /// Target for the {app} placeholder; the constructor sets it to the executing assembly's
        /// folder, and UpdateStage1 passes it to the started process.
        /// </summary>
        public string AppFolder
        {
            get;
            set;
        }

        

        /// <summary>
        /// Target for {commonappdata}; it has no default and must be set before
        /// SpreadUnPackedFiles, since Path.Combine throws on a null path.
        /// </summary>
        public string AppDataFolder
        {
            get;
            set;
        }

      

        /// <summary>
        /// Target for {commondocs}; like AppDataFolder it has no default and must be set before
        /// SpreadUnPackedFiles runs.
        /// </summary>
        public string CommonDocsFolder
        {
            get;
            set;
        }
        #endregion
        #region roles
        public ApplicationRole AppRole
        {
            get;
            set;
        }
        #endregion

        #region latest version
        private string latestfoundversion;
        /// <summary>
        /// Version string read from the service by the last SearchForUpdate call; empty when the
        /// service returned nothing, and null before any search.
        /// </summary>
        public string FoundVersion
        {
            get
            {
                return latestfoundversion;
            }
        }

        /// <summary>
        /// Local paths where FetchUpdate will save each file, set before downloading starts, so the
        /// list holds the planned files even if a download later fails.
        /// </summary>
        public string[] FoundFiles 
        {
            get;
            set;
        }



        #endregion



        #region events

        /// <summary>
        /// Raised synchronously after every buffer read in FetchUpdate, always with the same args
        /// object, whose fields change between calls.
        /// </summary>
        public event EventHandler<DownloadProgressInfoArgs> OnDownloadProgress;

        #endregion



        /// <summary>
        /// Starts as StandAlone and points AppFolder at the folder holding the executing assembly.
        /// </summary>
        public UpdateController()
        {            
            this.AppRole = ApplicationRole.StandAlone;
            this.AppFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

        }

        public const string UPDATE_WS_URL = @"http://updates.example/updates/service.php?wsdl";
        public const string UNPACKER_URL = @"http://download.example/update/innounp.exe";
        /// <summary>
        /// Name of the text file in the work folder that lists, by file name only, every downloaded
        /// file after the first.
        /// </summary>
        public const string ADDITIONAL_FILES_FILENAME = "thesetoo.txt";

        /// <summary>
        /// Switches that UpdateStage1 joins, each with its quoted value, into the command line of
        /// the started executable.
        /// </summary>
        public const string CMDPARAM_WEBUPDATE = "/webupdate";
        public const string CMDPARAM_WORKFOLDER = "/workfolder";
        public const string CMDPARAM_APPFOLDER = "/appfolder";
        public const string CMDPARAM_APPDATAFOLDER = "/appdatafolder";
        public const string CMDPARAM_COMMONDOCSFOLDER = "/commondocsfolder";

        /// <summary>
        /// Downloads the unpacker into workDir under the last segment of its URL, replacing any
        /// file already there, and returns the full path. Failures are logged and rethrown.
        /// </summary>
        public string FetchUnPacker(string workDir)
        {
            try
            {
                string filename = Path.GetFileName(UNPACKER_URL);
                string temppath = Path.Combine(workDir, filename);
                using (WebClient client = new WebClient())
                    client.DownloadFile(new Uri(UNPACKER_URL), temppath);

                return temppath;
            }
            catch (Exception ex)
            {
                LogController.Instance.ItemError(string.Format("FetchUnPacker(): {0}", ex.Message));
                throw;


            }
        }


        /// <summary>
        /// Gets the file URL list for the current role from the service, records the planned local
        /// paths in FoundFiles, then downloads each URL into tempfolder in order and returns the
        /// saved paths. A null service answer returns an empty array and leaves FoundFiles as it
        /// was. A failed download is logged and rethrown, and files already downloaded stay on
        /// disk.
        /// </summary>
        public string[] FetchUpdate(string appId, string tempfolder)
        {
            List<string> retval = new List<string>();

            var progArgs = new DownloadProgressInfoArgs();

            

            SoftUpdateServiceServiceService service = new SoftUpdateServiceServiceService();
            service.Url = UPDATE_WS_URL;
            TVersionInfo info = service.getVersionInfo(appId);
            string[] urls = new string[0];
            if (info == null)
                return urls;

            switch (this.AppRole)
            {
                case ApplicationRole.Server:
                    urls = info.server.files;
                    break;
                case ApplicationRole.Client:
                    urls = info.client.files;
                    break;
                case ApplicationRole.StandAlone:
                    urls = info.client.files;
                    break;
                default:
                    throw new Exception(string.Format("ApplicationRole {0} is not handled in switch-statement.", AppRole.ToString()));


            }

            if (urls.Length > 0)
            {
                List<string> pendingdownloads = new List<string>();
                   // Two URLs that end in the same file name map to the same local path, so the
                   // later download overwrites the earlier one.
                   foreach (var item in urls)
                   {
                       string filename = Path.GetFileName(item);

                       filename = Path.Combine(tempfolder, filename);

                       pendingdownloads.Add(filename);
                   }

                FoundFiles = pendingdownloads.ToArray();

                // Files is shared by every event, and FileCount is never set here, so handlers see
                // its default of zero.
                progArgs.Files = this.FoundFiles;
                foreach (var url in urls)
                {                    
                    string filename = Path.GetFileName(url);
                    progArgs.CurrentFile = filename;
                    // The byte count restarts for each file, so events report the bytes of the
                    // current file, not a running total.
                    progArgs.BytesDownloaded = 0;
                    filename = Path.Combine(tempfolder, filename);
                    LogController.Instance.NewMessage(string.Format("Downloading file {0:s} to {1:s}", url, filename));
                      Stream responseStream = null;
                    Stream outfile = null;

                    WebResponse response = null;
                    System.Int64 HTTPFileSize = 0;

                    try
                    {

                        WebRequest request = WebRequest.Create(url);
                        if (request != null)
                        {
                            using (response = request.GetResponse())
                            {

                                try
                                {

                                    if (response != null)
                                    {
                                        using( responseStream = response.GetResponseStream())
                                        {
                                            using (outfile = File.Create(filename))
                                            {
                                                try
                                                {


                                                    // Copies in fixed chunks, so memory use stays flat
                                                    // however large the file is.
                                                    byte[] buf = new byte[8096];
                                                    int bytes;

                                                    // The body also runs for the end-of-stream read of 0
                                                    // bytes, which writes nothing but raises one more
                                                    // event with the unchanged total; a 10,000-byte file
                                                    // could read 8096, 1904 and then 0, giving three
                                                    // events.
                                                    do
                                                    {
                                                        // Read from stream into a fixed length buffer
                                                        bytes = responseStream.Read(buf, 0, buf.Length);

                                                       

                                                        // write to filestream
                                                        outfile.Write(buf, 0, bytes);

                                                        HTTPFileSize += bytes;

                                                        progArgs.BytesDownloaded = HTTPFileSize;

                                                        if (OnDownloadProgress != null)
                                                            OnDownloadProgress(this, progArgs);

                                                    } while (bytes > 0); // repeat until end of stream
                                                    // A path is added only after its stream has been
                                                    // copied to the end, so the returned array holds
                                                    // just the completed files.
                                                    retval.Add(filename);
                                                }
                                                finally
                                                {
                                                    outfile.Close();

                                                }
                                            }
                                        }

                                        
                                    }

                                }
                                finally
                                {
                                    response.Close();
                                }
 

                            }
                        }
                    }
                    catch (Exception e)
                    {
                        LogController.Instance.ItemDebug(@"DownLoadFile", e);
                        // Rethrowing stops the remaining downloads, and the exception reaches the
                        // caller.
                        throw e;
                    }


                }
            }
            return retval.ToArray();
        }






        /// <summary>
        /// Reads the version resource of the given file and compares it with the service's version.
        /// Any exception, including a missing file or an unreachable service, is logged and
        /// reported as false.
        /// </summary>
        public bool SearchForUpdate(string appId, string currentVersionFileName)
        {
            try
            {
                FileVersionInfo info = FileVersionInfo.GetVersionInfo(currentVersionFileName);

                bool retval = SearchForUpdate(appId,info);

                if (retval == false)
                {
                    LogController.Instance.NewMessage("Ingen nyare version hittad.");
                }

                return retval;
            }
            catch (Exception ex)
            {
                LogController.Instance.ItemError(ex.Message, ex);
                return false;
            }
            
        }


        /// <summary>
        /// Returns true only when the service's version for the current role is newer than
        /// currentversion, checking major, then minor, then the third part.
        /// </summary>
        public bool SearchForUpdate(string appId, FileVersionInfo currentversion)
        {
            LogController.Instance.NewMessage("Letar uppdateringar...");

            SoftUpdateServiceServiceService service = new SoftUpdateServiceServiceService();
                service.Url = UPDATE_WS_URL;
            TVersionInfo info = service.getVersionInfo(appId);
            // Cleared before the null check, so FoundVersion never keeps a result from an earlier
            // call when the service returns nothing.
            latestfoundversion = string.Empty;
            if (info == null)
                return false;

            

            switch (this.AppRole)
            {
                case ApplicationRole.Server:

                    latestfoundversion = info.server.version;

                    break;
                case ApplicationRole.Client:
                    latestfoundversion = info.client.version;

                    break;
                case ApplicationRole.StandAlone:
                    latestfoundversion = info.client.version;

                    break;
                default:
                    throw new Exception(string.Format("ApplicationRole {0} is not handled in switch-statement.", AppRole.ToString()));


            }



            Regex rx = new Regex(@"\.");

            string[] nummers = rx.Split(latestfoundversion);


            VersionNumber versionnumber = new VersionNumber();

            // Parsing stops at the first part that is missing or not a number, and the empty catch
            // leaves every later part at zero; "3.2" yields Major 3, Minor 2, Release 0 and Build
            // 0.
            try
            {
                versionnumber.Major = int.Parse(nummers[0]);
                versionnumber.Minor = int.Parse(nummers[1]);
                versionnumber.Release = int.Parse(nummers[2]);
                versionnumber.Build = int.Parse(nummers[3]);
            }
            catch
            {
            }

            // A local 2.x against a service 1.y returns false at once; only equal majors go on to
            // the minor check.
            if (currentversion.FileMajorPart > versionnumber.Major )

            {
                return false;
            }
            if (currentversion.FileMajorPart < versionnumber.Major)
            {
                return true;
            }
            if (currentversion.FileMinorPart > versionnumber.Minor)
            {
                return false;
            }
            if (currentversion.FileMinorPart < versionnumber.Minor)
            {
                return true;
            }

            if (currentversion.FileBuildPart < versionnumber.Release)
            {
                return true;
            }

            return false;




        }


        /// <summary>
        /// Returns a folder named after appId under the user's temp path and creates it if needed.
        /// With ensureEmpty set, any existing folder is deleted first.
        /// </summary>
        public string GetWorkFolder(string appId, bool ensureEmpty)
        {

            try
            {
                string tempfolder = System.IO.Path.GetTempPath();
                tempfolder = System.IO.Path.Combine(tempfolder, appId);



                if (ensureEmpty && Directory.Exists(tempfolder))
                {
                    try
                    {
                        // A failed delete, such as one blocked by a locked file, is only logged,
                        // so the returned folder may still hold old files.
                        Directory.Delete(tempfolder, true);

                    }
                    catch (Exception ex)
                    {
                        LogController.Instance.ItemError(string.Format("Error when trying to delete temp folder {0}: {1}", tempfolder, ex.Message), ex);
                    }
                }

                if (!Directory.Exists(tempfolder))
                {
                    Directory.CreateDirectory(tempfolder);
                }

                return tempfolder;
            }
            catch (Exception ex)
            {
                LogController.Instance.ItemError(string.Format("Error when downloading update: {0}", ex.Message), ex);
                throw;


            }



        }


        /// <summary>
        /// Runs the first stage: download into a freshly emptied work folder, unpack the first
        /// file, and start the unpacked executable with the folders it needs as arguments. It
        /// returns as soon as the process has started, without waiting for it. Both finally blocks
        /// log even when an exception escapes.
        /// </summary>
        public void UpdateStage1(string appId)
        {
            LogController.Instance.NewMessage("Start");
           

            try
            {
                string tempfolder = GetWorkFolder(appId, true);
                

                try
                {
                    LogController.Instance.NewMessage("Downloading update ...");
                    string[] files = FetchUpdate(appId, tempfolder);

                    LogController.Instance.NewMessage("Installning");

                    // With nothing downloaded there is no package to unpack, so the stage stops
                    // here.
                    if (files.Length == 0)
                        throw new Exception("No files were downloaded and therefoe no files will be updated.");

                    // The first URL in the service's list is taken as the package to unpack; the
                    // other files stay as plain files in the work folder.
                    string updatefile = files[0];
                   

                    UnPack(tempfolder, updatefile);

                    if (files.Length > 1)
                    {
                        // Written only when there are extra files; each line is a bare file name
                        // relative to the work folder.
                        using (TextWriter writer = System.IO.File.CreateText(Path.Combine(tempfolder,ADDITIONAL_FILES_FILENAME)))
                        {
                            for (int ix = 1; ix < files.Length; ix++)
                            {
                                writer.WriteLine(Path.GetFileName(files[ix]));
                            }
                        
                        }

                    }


                    // CodeBase is a file URI, so its last segment gives this executable's file
                    // name, which is then looked for under the {app} placeholder folder of the
                    // work folder.
                    string filename = Path.GetFileName(Assembly.GetExecutingAssembly().CodeBase);



                    string exec = Path.Combine(tempfolder, @"{app}");


                    exec = Path.Combine(exec, filename);

                    List<string> args = new List<string>();
                    args.Add(CMDPARAM_WEBUPDATE);
                    // Each folder value is wrapped in quotes so a path with spaces stays one
                    // argument; a null folder becomes an empty quoted value.
                    args.Add(string.Format("{0} \"{1}\"", CMDPARAM_WORKFOLDER, tempfolder));
                    args.Add(string.Format("{0} \"{1}\"", CMDPARAM_APPFOLDER, this.AppFolder));
                    args.Add(string.Format("{0} \"{1}\"", CMDPARAM_APPDATAFOLDER, this.AppDataFolder));
                    args.Add(string.Format("{0} \"{1}\"", CMDPARAM_COMMONDOCSFOLDER, this.CommonDocsFolder));



                    string all_args = string.Join(" ", args);

                    Process prc = new Process();

                    prc.StartInfo.FileName = exec;
                    prc.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
                    prc.StartInfo.Arguments = all_args;

                    // If the executable is missing, the exception passes through both finally
                    // blocks to the caller.
                    prc.Start();

                }
                finally
                {
                    
                    LogController.Instance.ItemDebug("Update finished");


                }

            }
            finally
            {

                LogController.Instance.NewMessage("Finish");
            }
            


        }

        /// <summary>
        /// Downloads a fresh unpacker into the work folder and checks that both it and the package
        /// exist. It then lets UnpackerHelper expand the package, with WorkFolder set to the same
        /// folder.
        /// </summary>
        public void UnPack(string workfolder, string filename)
        {
            LogController.Instance.ItemDebug("Unpacking data");



            string updater = FetchUnPacker(workfolder);

            // Both existence checks log and then throw, so UnpackerHelper is never reached with a
            // missing path.
            if (!File.Exists(updater))
            {
                LogController.Instance.ItemDebug("Unpacker is missing: " + updater);

                throw new Exception(string.Format("Utility {0:s} does not exist!. Unpack failed", updater));

            }

            if (!File.Exists(filename))
            {
                LogController.Instance.ItemDebug(string.Format("Filename is missing: {0:s}", filename));
                throw new Exception(string.Format("Installation file is not available {0:s}", filename));
            }
                

            LogController.Instance.NewMessage("Creating backup folder");


            UnpackerHelper helper = new UnpackerHelper();
            helper.Unpacker = updater;
            helper.WorkFolder = workfolder;

         
            

            LogController.Instance.NewMessage("Unpackning file ...");
            helper.UnPack(filename);
            LogController.Instance.NewMessage("File unpacked ...");


        }

        /// <summary>
        /// Installs an unpacked work folder: builds the list of files to copy, backs up every
        /// existing target into a new timestamped folder, then copies the new files over. All
        /// backups finish before the first target is touched, so a failed backup leaves the
        /// installed files unchanged. A failure during installation leaves a mix of old and new
        /// files, with the originals in the backup folder. Errors are logged and rethrown.
        /// </summary>
        public void SpreadUnPackedFiles(string workfolder, string backupsRoot)
        {
                
            try
            {
                string backupfolder = CreateBackupFolder(backupsRoot);


                UnpackerHelper helper = new UnpackerHelper();
                helper.WorkFolder = workfolder;
                LogController.Instance.NewMessage("Unpackning file ...");
                // Every later use of Instructions checks for null, and when it is null no file is
                // skipped.
                helper.LoadInstructions();
             

                List<UpdateFileRecord> updaterecord = new List<UpdateFileRecord>();

                List<Pair> pairs = new List<Pair>();

                // Each placeholder folder in the work folder is installed into the matching folder
                // property, read at this moment.
                Pair p = new Pair();
                p.Folder = @"{app}";
                p.PhysicalFolder = this.AppFolder;
                pairs.Add(p);

                p = new Pair();
                p.Folder = @"{commonappdata}";
                p.PhysicalFolder = this.AppDataFolder;
                pairs.Add(p);

                p = new Pair();
                p.Folder = @"{commondocs}";
                p.PhysicalFolder = this.CommonDocsFolder;
                pairs.Add(p);


                LogController.Instance.ItemDebug("NeverOverwrites == ");

                if (helper.Instructions != null)
                {
                    foreach (string str in helper.Instructions.NeverOverwrites)
                    {
                        LogController.Instance.ItemDebug(str);
                    }
                }
                
                

                // collectfilenames
                foreach (var pair in pairs)
                {
                    // Each returned name is combined with both the target folder and the
                    // placeholder folder, so it is treated as a path relative to them.
                    string[] sourcefiles = helper.GetFiles(pair.Folder);
                    foreach (var sourcefile in sourcefiles)
                    {
                        string original_filename = Path.Combine(pair.PhysicalFolder, sourcefile);
                        string update_sourcefile = Path.Combine(helper.WorkFolder, pair.Folder);
                        // For {commonappdata} the unpacked files sit one fixed subfolder deeper,
                        // while the target stays AppDataFolder itself; the comparison ignores
                        // case.
                        if( pair.Folder.ToUpper() == @"{commonappdata}".ToUpper())
                        {
                            update_sourcefile = Path.Combine(update_sourcefile, @"DraraLix\OnlineOrder");
                        }
                        update_sourcefile = Path.Combine(update_sourcefile, sourcefile);
                        
                        
                        // The short path also shapes the backup location: {app}\x.ini is backed up
                        // to backupfolder\{app}\x.ini.
                        string sourcePathShort = Path.Combine(pair.Folder, sourcefile);
                        string backup_filename = Path.Combine(Path.Combine(backupfolder, pair.Folder), sourcefile);

                        if (helper.Instructions != null)
                        {
                            LogController.Instance.NewMessage(string.Format("CheckSkip{0:s}", sourcePathShort));
                            // Backslashes are doubled before the lookup, so {app}\x.ini matches
                            // only a list entry written as {app}\\x.ini. A listed file is skipped
                            // only when its target already exists, so a missing one is still
                            // installed.
                            if (helper.Instructions.NeverOverwrites.Contains(sourcePathShort.Replace(@"\", @"\\")))
                            {
                                LogController.Instance.NewMessage(string.Format("FileExists{0:s}", original_filename));

                                if (File.Exists(original_filename))
                                {
                                    LogController.Instance.NewMessage(string.Format("Skip {0:s}", sourcefile));
                                    continue;
                                }
                            }
                        }

                        UpdateFileRecord updatefile = new UpdateFileRecord();

                        updatefile.Backupfilename = backup_filename;
                        updatefile.Originalfilename = original_filename;
                        updatefile.Updatefilename = update_sourcefile;



                        updaterecord.Add(updatefile);



                    }
                }


                LogController.Instance.NewMessage("Begin backup copy ... ");

                // create the backup copies ...

                foreach (var update in updaterecord)
                {
                    LogController.Instance.NewMessage(string.Format("Copies {0:s} to {1:s}", update.Originalfilename, update.Backupfilename));

                    string folder = Path.GetDirectoryName(update.Backupfilename);

                    if( !Directory.Exists(folder))
                    {
                        Directory.CreateDirectory(folder);
                    }

                    // Targets that do not exist yet get no backup but are still installed below.
                    // File.Copy here does not overwrite, so it depends on the backup folder being
                    // new.
                    if (File.Exists(update.Originalfilename))
                    {
                        File.Copy(update.Originalfilename, update.Backupfilename);
                    }
                }

                LogController.Instance.NewMessage("Begin installation ... ");
                foreach (var update in updaterecord)
                {


                    LogController.Instance.NewMessage(string.Format("Copies {0:s} to {1:s}", update.Updatefilename, update.Originalfilename));


                    string folder = Path.GetDirectoryName(update.Originalfilename);

                    if (!Directory.Exists(folder))
                    {
                        Directory.CreateDirectory(folder);
                    }
                    // Overwriting is allowed because an existing target has already been backed up
                    // in the loop above.
                    File.Copy(update.Updatefilename, update.Originalfilename, true);

                }


            }
            catch (Exception ex)
            {
                LogController.Instance.ItemError(ex.Message, ex);
                throw;

            }
           

        }


        #region private methods

        /// <summary>
        /// Creates a subfolder of backupsRoot named after the current local time to the second and
        /// returns its path; two runs within the same second share one folder.
        /// </summary>
        static private string CreateBackupFolder(string backupsRoot)
        {
            try
            {
                string backupfolder = DateTime.Now.ToString("yyyyMMdd_HHmmss");


                string backupPath = Path.Combine(backupsRoot, backupfolder);


                Directory.CreateDirectory(backupPath);


                return backupPath;
            }
            catch (Exception ex)
            {
                LogController.Instance.ItemDebug(@"CreateBackupFolder", ex);
                throw ex;

            }







        }



        #endregion
    }
}
