using System;
using System.IO;
using System.Net;
using System.Text;
using FluentFTP;

namespace Utilities.Ftp
{
    /// <summary>
    /// The file operations FtpUpload needs, served over FTP/FTPS (FtpClientWrapper, FluentFTP) or
    /// SFTP (SFtpClientWrapper, SSH.NET).
    /// </summary>
    public interface IBasicFtpClient : IDisposable
    {
        string Host { get; }
        int Port { get; }
        NetworkCredential Credentials { get; }
        bool IsConnected { get; }
        Encoding Encoding { get; }
        TimeSpan ConnectTimeout { get; }
        bool IsDisposed { get; }

        void Connect();
        void Disconnect();
        Stream OpenRead(string path);
        Stream OpenWrite(string path);
        FtpReply GetReply();
        string[] GetNameListing();
        string[] GetNameListing(string path);
        void SetWorkingDirectory(string path);
        string GetWorkingDirectory();
        long GetFileSize(string path);
        DateTime GetModifiedTime(string path);
        void DeleteFile(string path);
        void DeleteDirectory(string path);
        bool DirectoryExists(string path);
        bool FileExists(string path);
        void CreateDirectory(string path);
        void Rename(string path, string dest);
    }

    /// <summary>
    /// The kinds of client FtpClientFactory creates.
    /// </summary>
    public enum FtpClientType
    {
        Ftp,
        FtpS,
        SFtp,
    }

    /// <summary>
    /// What an upload did to the file on the server.
    /// </summary>
    public enum FtpFileStatus
    {
        None,
        Created,
        Overwritten,
    }

    /// <summary>
    /// One file of an upload: where it comes from, where it goes, and what happened to it.
    /// </summary>
    public interface IFtpUploadFileInfo
    {
        string LocalDirectory { get; }
        string LocalFileName { get; }
        string RemoteDirectory { get; }
        string RemoteFileName { get; }
        string FullLocalPath { get; }
        string FullRemotePath { get; }
        object Context { get; }
        FtpFileStatus Status { get; }
    }
}
