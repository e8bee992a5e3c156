using System.IO;

namespace CalvaFen.Controllers
{
    /// <summary>
    /// Prepares and removes the machine-wide data folder (CalvaFen.exe /setup and /uninstall).
    /// </summary>
    public static class SetupController
    {
        public static void Setup()
        {
            Directory.CreateDirectory(Path.Combine(Globals.Instance.GetCommonDataDir(), Defs.AppFolderLogs));
        }

        public static void Uninstall()
        {
            var folder = Globals.Instance.GetCommonDataDir();
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
        }
    }
}
