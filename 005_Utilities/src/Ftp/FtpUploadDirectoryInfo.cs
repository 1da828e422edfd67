/*
 * Describes what to upload: a pair of directories with a shared context and an immutable list of
 * file entries. The nested entries read their directories and fallback context live from the
 * owning FtpUploadDirectoryInfo. The top-level FtpUploadFileInfo instead holds its own copies of
 * every value, and FtpUpload passes it to its events.
 */
using System.IO;
using Utilities.IO;
using System.Collections.Immutable;


namespace Utilities.Ftp
{
    /// <summary>
    /// Standalone entry in which a null, empty or whitespace remote name falls back to the local
    /// name.
    /// </summary>
    public class FtpUploadFileInfo : IFtpUploadFileInfo {
        private readonly string mRemoteFileName;

        public string LocalDirectory { get; }
        public string LocalFileName { get; }
        public string RemoteDirectory { get; }
        public string RemoteFileName {
            get {
                if (!string.IsNullOrWhiteSpace(mRemoteFileName))
                    return mRemoteFileName;
                return LocalFileName;
            }
        }
        public string FullLocalPath => Path.Combine(LocalDirectory, LocalFileName);
        public string FullRemotePath => FileUtils.AddTrailingSlash(RemoteDirectory) + RemoteFileName;
        public object Context { get; }
        public FtpFileStatus Status { get; }
        public FtpUploadFileInfo(string localDirectory, string localFileName, string remoteDirectory,
            string remoteFileName, object context, FtpFileStatus status) {
            LocalDirectory = localDirectory;
            LocalFileName = localFileName;
            RemoteDirectory = remoteDirectory;
            mRemoteFileName = remoteFileName;
            Context = context;
            Status = status;
        }
    }

    public class FtpUploadDirectoryInfo {
        /// <summary>
        /// Entry owned by a directory. Unlike the public class, only a null or empty remote name
        /// falls back to the local name, and a null context falls back to the parent's context each
        /// time it is read.
        /// </summary>
        private sealed class FtpUploadFileInfo : IFtpUploadFileInfo {
            private readonly FtpUploadDirectoryInfo mParent;
            private readonly string mRemoteFileName;
            private readonly object mContext;

            public string LocalDirectory => mParent.LocalDirectory;
            public string LocalFileName { get; }
            public string RemoteDirectory => mParent.RemoteDirectory;
            public string RemoteFileName {
                get {
                    if (!string.IsNullOrEmpty(mRemoteFileName))
                        return mRemoteFileName;
                    return LocalFileName;
                }
            }
            public string FullLocalPath => Path.Combine(LocalDirectory, LocalFileName);
            public string FullRemotePath => FileUtils.AddTrailingSlash(RemoteDirectory) + RemoteFileName;
            public object Context => mContext ?? mParent.Context;
            public FtpFileStatus Status { get; }
            public FtpUploadFileInfo(FtpUploadDirectoryInfo parent, string localFileName, string remoteFileName, object context, FtpFileStatus status) {
                mParent = parent;
                LocalFileName = localFileName;
                mRemoteFileName = remoteFileName;
                mContext = context;
                Status = status;
            }
        }

        private readonly string mLocalDirectory;
        private readonly string mRemoteDirectory;
        private readonly object mContext;

        #region Add files

        /// <summary>
        /// Each call replaces the list with a new one, so a FileInfos list obtained earlier does
        /// not see later additions. Duplicate entries are not rejected.
        /// </summary>
        public void AddFile(
            string lfile,
            string rfile,
            object context,
            FtpFileStatus status = FtpFileStatus.None)
        {
            mFileInfos = mFileInfos.Add(new FtpUploadFileInfo(this, lfile, rfile, context, status));
        }
        #endregion

        public string LocalDirectory => mLocalDirectory;
        public string RemoteDirectory => mRemoteDirectory;
        public object Context => mContext;

        private ImmutableList<IFtpUploadFileInfo> mFileInfos;
        public ImmutableList<IFtpUploadFileInfo> FileInfos => mFileInfos;

        public FtpUploadDirectoryInfo(string ldir, string rdir, object context) {
            mLocalDirectory = ldir;
            mRemoteDirectory = rdir;
            mContext = context;
            mFileInfos = [];
        }
    }
}
