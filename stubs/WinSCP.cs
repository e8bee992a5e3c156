// SKELETON (to be filled for issue 5): stand-in for WinSCP's .NET assembly.
using System;
using System.Collections.Generic;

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
        public static string TranslateRemotePathToLocal(string remotePath, string remoteRoot, string localRoot) => throw new NotImplementedException();
        public static string EscapeFileMask(string fileMask) => throw new NotImplementedException();
    }

    public class Session : IDisposable
    {
        public void Open(SessionOptions options) => throw new NotImplementedException();
        public IEnumerable<RemoteFileInfo> EnumerateRemoteFiles(string path, string mask, EnumerationOptions options) => throw new NotImplementedException();
        public TransferOperationResult GetFiles(string remotePath, string localPath) => throw new NotImplementedException();
        public void RemoveFiles(string path) => throw new NotImplementedException();
        public void Dispose() { }
    }
}
