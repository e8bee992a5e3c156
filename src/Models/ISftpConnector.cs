/*
 * Declares SFTP work: downloading files as pairs of paths, cleaning up from such a pair list, and
 * building WinSCP session options.
 */
using System.Collections.Generic;
using WinSCP;

namespace CalvaFen.Models
{
    public interface ISftpConnector
    {
        List<(string payexpath, string levpath)> DownloadFiles();
        void CleanUpDownloadedFiles(List<(string payexpath, string levpath)> filePaths);
        SessionOptions GetSftpConfig();
    }
}
