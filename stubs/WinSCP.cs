// Stand-in for WinSCP's .NET assembly (WinSCPnet.dll), which drives the Windows program WinSCP and
// is not served. It holds only the members that src/Models/TransformerServices.cs calls and does
// the SFTP work for real through the package SSH.NET, on SSH's default port 22 (the profile holds
// only a host name).
// The host key is NOT checked: SessionOptions.SshHostKeyFingerprint is kept but not held against
// the server, because the code's fixed fingerprint belongs to the payment provider's server and
// cannot match a server of this machine; any host key is accepted.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Renci.SshNet;

namespace WinSCP
{
    public enum Protocol { Sftp }

    [Flags]
    public enum EnumerationOptions { None = 0, AllDirectories = 1, MatchDirectories = 2, EnumerateDirectories = 4 }

    public class SessionOptions
    {
        public Protocol Protocol { get; set; }
        public string HostName { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string SshHostKeyFingerprint { get; set; }
    }

    public class RemoteFileInfo
    {
        public string FullName { get; set; }
        public bool IsDirectory { get; set; }
    }

    public class SessionRemoteException : Exception
    {
        public SessionRemoteException(string message) : base(message) { }
    }

    public class TransferOperationResult
    {
        public bool IsSuccess => Failures.Count == 0;
        public List<SessionRemoteException> Failures { get; } = new List<SessionRemoteException>();
    }

    public static class RemotePath
    {
        /// <summary>
        /// The part of remotePath below remoteRoot, put under localRoot with this system's
        /// directory separator: ("/SEK/a.csv", "/", localRoot) gives localRoot/SEK/a.csv.
        /// </summary>
        public static string TranslateRemotePathToLocal(string remotePath, string remoteRoot, string localRoot)
        {
            if (!remoteRoot.EndsWith("/"))
                remoteRoot += "/";
            string relative = remotePath.Substring(remoteRoot.Length).Replace('/', Path.DirectorySeparatorChar);
            return Path.Combine(localRoot, relative);
        }

        /// <summary>Wraps the mask characters * ? [ in brackets so the path names exactly one file.</summary>
        public static string EscapeFileMask(string fileMask)
        {
            return Regex.Replace(fileMask, @"[*?\[]", "[$0]");
        }

        internal static string Unescape(string fileMask)
        {
            return Regex.Replace(fileMask, @"\[([*?\[])\]", "$1");
        }
    }

    /// <summary>
    /// One SFTP connection. GetFiles and RemoveFiles take one file's path (escaped with
    /// EscapeFileMask); wildcard masks are not matched.
    /// </summary>
    public class Session : IDisposable
    {
        private SftpClient client;

        public void Open(SessionOptions options)
        {
            client = new SftpClient(options.HostName, 22, options.UserName, options.Password);
            client.Connect();
        }

        /// <summary>
        /// The entries below path (without "." and ".."): with AllDirectories also those of every
        /// subfolder, a folder coming before its content; folders themselves only with
        /// EnumerateDirectories. mask must be null (all files).
        /// </summary>
        public IEnumerable<RemoteFileInfo> EnumerateRemoteFiles(string path, string mask, EnumerationOptions options)
        {
            if (mask != null)
                throw new NotSupportedException("File masks are not supported by this stand-in.");

            foreach (var entry in client.ListDirectory(path).Where(f => f.Name != "." && f.Name != "..").ToList())
            {
                if (!entry.IsDirectory)
                {
                    yield return new RemoteFileInfo { FullName = entry.FullName, IsDirectory = false };
                    continue;
                }
                if (options.HasFlag(EnumerationOptions.EnumerateDirectories))
                    yield return new RemoteFileInfo { FullName = entry.FullName, IsDirectory = true };
                if (options.HasFlag(EnumerationOptions.AllDirectories))
                {
                    foreach (var inner in EnumerateRemoteFiles(entry.FullName, mask, options))
                        yield return inner;
                }
            }
        }

        /// <summary>Downloads one remote file to the local file localPath; a failure is kept in the result.</summary>
        public TransferOperationResult GetFiles(string remotePath, string localPath)
        {
            var result = new TransferOperationResult();
            try
            {
                using (var remote = client.OpenRead(RemotePath.Unescape(remotePath)))
                using (var local = File.Create(localPath))
                {
                    remote.CopyTo(local);
                }
            }
            catch (Exception ex)
            {
                result.Failures.Add(new SessionRemoteException(ex.Message));
            }
            return result;
        }

        /// <summary>Removes one remote file; throws when it cannot.</summary>
        public void RemoveFiles(string path)
        {
            client.DeleteFile(RemotePath.Unescape(path));
        }

        public void Dispose()
        {
            client?.Dispose();
        }
    }
}
