/*
 * Adapts an SSH.NET SftpClient to the IBasicFtpClient interface, using password authentication.
 * The constructor only builds the connection settings. Connect has to run before the file
 * operations, and Disconnect or Dispose end the session. CombinePath resolves the paths given to
 * the operations against the client's current working directory, and absolute paths pass through
 * unchanged. SetWorkingDirectory therefore changes how later relative paths resolve.
 */
using Renci.SshNet;
using Renci.SshNet.Sftp;
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

namespace Utilities.Ftp
{
    public class SFtpClientWrapper : IBasicFtpClient, IDisposable
    {
        private readonly SftpClient client;
        private bool isDisposed;

        /// <summary>
        /// An absolute second path wins; otherwise one slash joins the two. For example, "/home/u"
        /// and "a.txt" give "/home/u/a.txt", "/home/u/" and "a" give "/home/u/a", and "/tmp" with
        /// "/x" gives "/x".
        /// </summary>
        private static string CombinePath(string path1, string path2)
        {
            if (path2.StartsWith("/", StringComparison.Ordinal))
            {
                return path2;
            }

            if (path1.EndsWith("/", StringComparison.Ordinal))
            {
                return path1 + path2;
            }

            return path1 + "/" + path2;
        }

        public string Host => client.ConnectionInfo.Host;
        public int Port => client.ConnectionInfo.Port;
        /// <summary>
        /// Built from the constructor arguments for the interface. The SSH connection authenticates
        /// from its own ConnectionInfo.
        /// </summary>
        public NetworkCredential Credentials { get; }
        public bool IsConnected => client.IsConnected;
        public Encoding Encoding => client.ConnectionInfo.Encoding;
        public TimeSpan ConnectTimeout => client.ConnectionInfo.Timeout;

        public SFtpClientWrapper(string host, string user, string pwd, int? port = null)
        {
            Credentials = new NetworkCredential(user, pwd);

            // Without a port, the library's default SSH port is used.
            ConnectionInfo sftpClientInfo = port.HasValue switch
            {
                false => new ConnectionInfo(host, user, new PasswordAuthenticationMethod(user, pwd)),
                _ => new ConnectionInfo(host, port.Value, user, new PasswordAuthenticationMethod(user, pwd))
            };

            client = new SftpClient(sftpClientInfo);
        }

        /// <summary>
        /// On an already connected client this does nothing, so repeated calls open no second
        /// session.
        /// </summary>
        public void Connect()
        {
            /*
             * Connect to SFTP server
             */
            if (!client.IsConnected)
            {
                client.Connect();
            }
        }

        public void Disconnect()
        {
            /*
             * Disconnect from SFTP server
             */
            if (!client.IsConnected)
            {
                return;
            }

            client.Disconnect();
        }

        /*
         * Basic Reader/Writer Functions
         */
        public Stream OpenRead(string path)
        {
            if (string.IsNullOrWhiteSpace(path))
            {
                throw new ArgumentNullException(nameof(path));
            }

            return client.OpenRead(CombinePath(client.WorkingDirectory, path));
        }

        public Stream OpenWrite(string path)
        {
            if (string.IsNullOrWhiteSpace(path))
            {
                throw new ArgumentNullException(nameof(path));
            }

            return client.OpenWrite(CombinePath(client.WorkingDirectory, path));
        }

        /// <summary>
        /// SFTP has no FTP reply lines, so this returns the default FtpReply value.
        /// </summary>
        public FluentFTP.FtpReply GetReply()
        {
            return default;
        }

        public string[] GetNameListing()
        {
            return client.ListDirectory(".").Select(i => i.Name).ToArray();
        }

        public string[] GetNameListing(string path)
        {
            if (string.IsNullOrWhiteSpace(path))
            {
                throw new ArgumentNullException(nameof(path));
            }

            return client.ListDirectory(CombinePath(client.WorkingDirectory, path)).Select(i => i.Name).ToArray();
        }

        public void SetWorkingDirectory(string path)
        {
            if (string.IsNullOrWhiteSpace(path))
            {
                throw new ArgumentNullException(nameof(path));
            }

            // The path is passed as given, not through CombinePath. The server resolves a relative
            // path against the current directory, and later calls use the new WorkingDirectory.
            client.ChangeDirectory(path);
        }

        public string GetWorkingDirectory()
        {
            return client.WorkingDirectory;
        }

        public long GetFileSize(string path)
        {
            if (string.IsNullOrWhiteSpace(path))
            {
                throw new ArgumentNullException(nameof(path));
            }

            return client.Get(CombinePath(client.WorkingDirectory, path)).Length;
        }

        public DateTime GetModifiedTime(string path)
        {
            if (string.IsNullOrWhiteSpace(path))
            {
                throw new ArgumentNullException(nameof(path));
            }

            return client.GetLastWriteTime(CombinePath(client.WorkingDirectory, path));
        }

        public void DeleteFile(string path)
        {
            if (string.IsNullOrWhiteSpace(path))
            {
                throw new ArgumentNullException(nameof(path));
            }

            client.DeleteFile(CombinePath(client.WorkingDirectory, path));
        }

        public void DeleteDirectory(string path)
        {
            if (string.IsNullOrWhiteSpace(path))
            {
                throw new ArgumentNullException(nameof(path));
            }

            client.DeleteDirectory(CombinePath(client.WorkingDirectory, path));
        }

        public bool DirectoryExists(string path)
        {
            if (string.IsNullOrWhiteSpace(path))
            {
                throw new ArgumentNullException(nameof(path));
            }

            path = CombinePath(client.WorkingDirectory, path);
            // Exists is checked first, so Get is never called for a missing path. A regular file
            // at this path gives false.
            return client.Exists(path) && client.Get(path).IsDirectory;
        }

        public bool FileExists(string path)
        {
            if (string.IsNullOrWhiteSpace(path))
            {
                throw new ArgumentNullException(nameof(path));
            }

            path = CombinePath(client.WorkingDirectory, path);
            return client.Exists(path) && client.Get(path).IsRegularFile;
        }

        public void CreateDirectory(string path)
        {
            if (string.IsNullOrWhiteSpace(path))
            {
                throw new ArgumentNullException(nameof(path));
            }

            path = CombinePath(client.WorkingDirectory, path);
            // Walks the combined path one segment at a time and creates each prefix that does not
            // exist yet. Missing parent directories are made before their children, and existing
            // ones are left as they are.
            string[] parts = path.Split('/');
            string current = "";
            foreach (string part in parts)
            {
                current = current + "/" + part;
                if (!client.Exists(current))
                {
                    client.CreateDirectory(current);
                }
            }
        }

        public void Rename(string path, string dest)
        {
            if (string.IsNullOrWhiteSpace(path))
            {
                throw new ArgumentNullException(nameof(path));
            }

            if (string.IsNullOrWhiteSpace(dest))
            {
                throw new ArgumentNullException(nameof(dest));
            }

            // Both names resolve against the working directory, so a relative dest lands in the
            // current directory, not in the source's folder.
            client.Get(CombinePath(client.WorkingDirectory, path)).MoveTo(CombinePath(client.WorkingDirectory, dest));
        }

        public bool IsDisposed => isDisposed;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The flag makes repeated Dispose calls no-ops. The client is disposed only on the
            // explicit path, where disposing is true.
            if (isDisposed || !disposing)
            {
                return;
            }

            client?.Dispose();
            isDisposed = true;
        }
    }
}
