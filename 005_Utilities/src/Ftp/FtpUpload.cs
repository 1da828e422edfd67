/*
 * Uploads groups of local files to an FTP server, one remote directory per group, and reports
 * progress on three ProgressInfo levels starting at ProgressInfoStartLevel. Execute connects once,
 * then walks Directories: for each group it creates or enters the remote directory, and for each
 * file it checks the remote copy, may ask the user whether to overwrite, and then streams the
 * bytes. Every server step runs through TryWithReconnect, which replaces the shared client
 * reference after a failure and repeats the step. FileUploaded and FileSkipped report the result
 * for each file. An optional encrypter transforms the file contents before both the size
 * comparison and the upload.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Diagnostics;
using System.Globalization;
using System.Resources;
using Utilities.Threading;
using Utilities.IO;
using log4net;
using Utilities.Optional;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using FluentFTP.Exceptions;
using FluentFTP;


namespace Utilities.Ftp
{
    /// <summary>
    /// Set the connection properties and fill Directories before calling Execute, which reads them
    /// when it connects.
    /// </summary>
    public class FtpUpload : IExecuteable
    {
        public delegate void FileUploadedEventHandler(object sender, FileUploadedEventArgs e);

        /// <summary>
        /// Raised after each transferred file, carrying the Created or Overwritten status that the
        /// remote check produced.
        /// </summary>
        public event FileUploadedEventHandler FileUploaded;
        protected virtual void OnFileUploaded(object sender, FileUploadedEventArgs e) { FileUploaded?.Invoke(sender, e); }

        /// <summary>
        /// Raised when a file is not transferred: it is missing locally, unchanged on the server,
        /// declined by the user, or the user chose Cancel. Its args always carry status None.
        /// </summary>
        public event FileUploadedEventHandler FileSkipped;
        protected virtual void OnFileSkipped(object sender, FileUploadedEventArgs e) { FileSkipped?.Invoke(sender, e); }

        public int MaxUploadAttemptsPerFile { get; set; } = 5;

        /// <summary>
        /// User-facing progress and prompt texts. Their placeholders are filled with string.Format
        /// under the current culture, mostly through ProgressInfo.
        /// </summary>
        readonly string MsgStart = "Starte Upload";
        readonly string MsgErrorNoFiles = "Keine Dateien zum Hochladen vorhanden";
        readonly string MsgErrorCannotConnect = "Konnte keine Verbindung zum FTP-Server {0} mit dem Benutzer {1} aufbauen: {2}";
        readonly string MsgStartingDirectory = "Starte Upload von Verzeichnis {0} nach {1}";
        readonly string MsgSkippingDirectory = "Lokales Verzeichnis {0} existiert nicht. Überspringe {1} Dateien";
        readonly string MsgCreatedDirectory = "Verzeichnis {0} am Server erzeugt";
        readonly string MsgSuccessDirectory = "Upload von Verzeichnis {0} nach {1} abgeschlossen";
        readonly string MsgStartingFile = "Starte Upload von Datei {0} nach {1}";
        readonly string MsgSkippingFileNotFound = "Lokale Datei {0} existiert nicht. Überspringe Datei.";
        readonly string MsgSkippingFileNotNewerSameSize = "Lokale Datei {0} ist gleich groß und älter/gleich alt wie Datei am Server. Überspringe Datei.";
        readonly string MsgSkippingFileNotNewerDifferentSize = "Lokale Datei {0} älter/gleich alt wie Datei am Server, hat aber andere Größe. Überspringe Datei nach Rückfrage.";
        readonly string MsgSuccessFile = "Upload von Datei {0} nach {1} abgeschlossen";
        readonly string TextOverwriteTitle = "Datei am Server überschreiben?";
        /// <summary>
        /// Placeholder 2 receives " größer " or " kleiner " from CheckRemoteFile, depending on
        /// whether the local size exceeds the remote size. Placeholders 1 and 4 are the local and
        /// remote modification times.
        /// </summary>
        readonly string TextOverwriteQuestion = "Die lokale Datei {0} vom {1:dd.MM.yyyy hhhh:mm:ss} ist {2} als die Datei {3} vom {4:dd.MM.yyyy hhhh:mm:ss} am Server.\n\nSoll die Datei am Server überschrieben werden?";

        /// <summary>
        /// Set at the start of Execute and checked for cancellation before each directory.
        /// </summary>
        private IBackgroundWorker Worker;
        /// <summary>
        /// Chunk size in bytes for each read and write in UploadFile; the constructor sets 2048.
        /// </summary>
        public int BufferSize { get; set; }
        public string FtpHost { get; set; }
        public string FtpUser { get; set; }
        public string FtpPassword { get; set; }
        public string LogFile { get; set; }
        public bool WriteLog { get; set; }
        /// <summary>
        /// Like Port, a null value is passed unchanged to FtpClientFactory.
        /// </summary>
        public FtpDataConnectionType? Mode { get; set; } = default;
        public int? Port { get; set; } = default;
        /// <summary>
        /// Created once with enough levels for the start level plus ProgressInfoDepth. Execute
        /// initialises the directory level, each directory initialises the file level, and each
        /// upload initialises the byte level.
        /// </summary>
        public ProgressInfo ProgressInfo { get; }
        public int ProgressInfoStartLevel { get; set;}
        /// <summary>
        /// Number of progress levels used: directory, file and upload bytes.
        /// </summary>
        public int ProgressInfoDepth { get { return 3; } }
        private int LL_DIR { get { return ProgressInfoStartLevel; } } // level of the progresslevel with directories
        private int LL_FILE { get { return ProgressInfoStartLevel + 1; } } // level of the progresslevel with files
        private int LL_UPLOAD { get { return ProgressInfoStartLevel + 2; } } // level of the progresslevel with uploading

        /// <summary>
        /// Asked whether to overwrite a remote file that is not older than the local one. The
        /// constructor falls back to UserQueryUtils.StdUserQueryYesNoCancel when none is given.
        /// </summary>
        protected UserQueryCallback GetYesNoCancel { get; init; }
        /// <summary>
        /// Receives the file entry and its raw bytes and returns the bytes to send. When null,
        /// files are streamed from disk and their sizes come from the file system.
        /// </summary>
        protected Func<IFtpUploadFileInfo, byte[], byte[]>? FileEncrypter { get; init; }

        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public FtpClientType ClientType { get; set; }
        public FtpEncryptionMode EncryptionMode { get; set; }
        public SslProtocols SslProtocols { get; set; }
        public Option<IEnumerable<string>> ValidCertificates { get; set; }
        public Option<IEnumerable<X509Certificate2>> ClientCertificates { get; set; }

        public List<FtpUploadDirectoryInfo> Directories { get; }

        /// <summary>
        /// progressInfoStartLevel lets this upload report below an outer progress display.
        /// ProgressInfo is sized to cover the three levels that follow it.
        /// </summary>
        public FtpUpload(int progressInfoStartLevel = default, UserQueryCallback? getYesNoCancel = default,
            Func<IFtpUploadFileInfo, byte[], byte[]>? fileEncrypter = default) {
            GetYesNoCancel = getYesNoCancel ?? UserQueryUtils.StdUserQueryYesNoCancel;
            FileEncrypter = fileEncrypter;
            FtpHost = string.Empty;
            FtpUser = string.Empty;
            FtpPassword = string.Empty;
            ClientType = FtpClientType.Ftp;
            SslProtocols = SslProtocols.None;
            ValidCertificates = None.Value;
            ClientCertificates = None.Value;
            WriteLog = false;
            LogFile = string.Empty;
            Directories = [];
            BufferSize = 2048;
            ProgressInfoStartLevel = progressInfoStartLevel;
            ProgressInfo = new ProgressInfo(progressInfoStartLevel + ProgressInfoDepth);
        }

        /// <summary>
        /// Builds a client from the current properties, connects it and returns the server's
        /// working directory as the root against which every remote directory is resolved. On any
        /// failure it reports the error at directory level, logs it and any inner exception, and
        /// returns null with rootDirectory left as "/".
        /// </summary>
        private IBasicFtpClient? Connect(IBackgroundWorker worker, out string rootDirectory) {
            rootDirectory = "/"; // default

            // The Option values are converted to OptionalValueStruct, with None mapped to the
            // struct's default value.
            IBasicFtpClient ftpClient = FtpClientFactory.Instance.GetClient(ClientType, FtpHost, FtpUser,
                FtpPassword, Port, Mode, EncryptionMode, SslProtocols,
                ValidCertificates.MapAndReduce<IEnumerable<string>, OptionalValueStruct<IEnumerable<string>>>(
                    value => new OptionalValueStruct<IEnumerable<string>>(value), () => default),
                ClientCertificates.MapAndReduce<IEnumerable<X509Certificate2>, OptionalValueStruct<IEnumerable<X509Certificate2>>>(
                    value => new OptionalValueStruct<IEnumerable<X509Certificate2>>(value), () => default));
            try {
                ftpClient.Connect();
                rootDirectory = ftpClient.GetWorkingDirectory();
                return ftpClient;
            } catch (Exception ex) {
                ProgressInfo.SetFormattedMessage(LL_DIR, MsgErrorCannotConnect, FtpHost, FtpUser, ex.Message);
                ProgressInfo.UpdateProgress(worker, LL_DIR, true);
                log.Error(ex.Message, ex);
                if (ex.InnerException != null)
                    log.Error(ex.InnerException.Message, ex.InnerException);
                return null;
            }
        }

        /// <summary>
        /// Disposes the current client and replaces the caller's reference with a fresh connection,
        /// then returns to currentDir when it is not blank. A failure is reported at directory
        /// level and returned as Failure instead of thrown, and ftpClient stays null if Connect
        /// failed.
        /// </summary>
        private ExecutionOutcome Reconnect(IBackgroundWorker worker, ref IBasicFtpClient? ftpClient, string currentDir) {
            try {
                ftpClient?.Dispose();
                ftpClient = Connect(worker, out string _);
                if (ftpClient == null) {
                    throw new FtpException("could not connect to ftp server");
                }
                if (!String.IsNullOrWhiteSpace(currentDir))
                    ftpClient.SetWorkingDirectory(currentDir);
                return ExecutionOutcome.Success;
            } catch (Exception ex) {
                ProgressInfo.SetFormattedMessage(LL_DIR, MsgErrorCannotConnect, FtpHost, FtpUser, ex.Message);
                ProgressInfo.UpdateProgress(worker, LL_DIR, true);
                return ExecutionOutcome.Failure;
            }
        }

        /// <summary>
        /// Runs tryThis with the current client and, on any exception, reconnects and tries again,
        /// up to retries attempts in total. With the default of 5, attempts 1 to 4 are each
        /// followed by a reconnect, and attempt 5 rethrows its exception. A null client, for
        /// example after Connect or Reconnect failed, throws inside the try and so also counts as a
        /// failed attempt. ftpClient is passed by ref so the caller keeps the reconnected client.
        /// </summary>
        private TResult TryWithReconnect<TResult>(IBackgroundWorker worker, ref IBasicFtpClient? ftpClient, string currentDir,
            Func<IBackgroundWorker, IBasicFtpClient?, TResult> tryThis, int retries = 5) {
            for (int i = 0; i < retries; i++) {
                try {
                    if (ftpClient == null) {
                        throw new InvalidOperationException($"{nameof(ftpClient)} is currently null");
                    }
                    return tryThis(worker, ftpClient);
                } catch (Exception ex) {
                    log.Error(ex.Message, ex);
                    if (i < retries - 1) {
                        log.Info($"reconnecting (attempt {(i + 1).ToString(CultureInfo.CurrentCulture)})");
                        // The Reconnect outcome is not checked; if it failed, the next attempt
                        // fails on the null client or the broken connection.
                        Reconnect(worker, ref ftpClient, currentDir);
                        log.Info($"reconnected");
                        continue;
                    } else {
                        throw;
                    }
                }
            }
            // Reached only when retries is zero or negative, because the last attempt either
            // returns or rethrows.
            throw new InvalidOperationException("Konnte die Funktion nicht ausführen");
        }

        /// <summary>
        /// Returns Skipped when the local directory is missing, counting the whole directory as one
        /// directory step. Otherwise it returns to rootDirectory so that RemoteDirectory is
        /// resolved from the root, creates the directory if it is absent, and leaves the client
        /// inside it.
        /// </summary>
        private ExecutionOutcome CreateDirectory(IBackgroundWorker worker, IBasicFtpClient ftpClient, FtpUploadDirectoryInfo info, string rootDirectory) {
            if (!Directory.Exists(info.LocalDirectory)) {
                ProgressInfo.StepBy(LL_DIR, 1, string.Format(CultureInfo.CurrentCulture, MsgSkippingDirectory, info.LocalDirectory, info.FileInfos.Count));
                ProgressInfo.UpdateProgress(worker, LL_DIR, true);
                return ExecutionOutcome.Skipped;
            }

            ProgressInfo.SetFormattedMessage(LL_DIR, MsgStartingDirectory, info.LocalDirectory, info.RemoteDirectory);
            ProgressInfo.UpdateProgress(worker, LL_DIR, true);
            ftpClient.SetWorkingDirectory(rootDirectory);
            if (!ftpClient.DirectoryExists(info.RemoteDirectory)) {
                ftpClient.CreateDirectory(info.RemoteDirectory);
                ProgressInfo.SetFormattedMessage(LL_DIR, MsgCreatedDirectory, info.RemoteDirectory);
                ProgressInfo.UpdateProgress(worker, LL_DIR, true);
            }

            ftpClient.SetWorkingDirectory(info.RemoteDirectory);
            return ExecutionOutcome.Success;
        }

        /// <summary>
        /// Decides whether localFile is sent. A missing remote file gives Success with Created. If
        /// the remote file exists, the status becomes Overwritten and sizes and times are compared.
        /// The same size with a remote file that is not older skips silently. A different size with
        /// a remote file that is not older asks the user, unless overwriteAll is already set. A
        /// local file newer than the remote one returns Success without asking. overwriteAll is
        /// shared by all files of one Execute call, so Yes to all or No to all is asked only once.
        /// </summary>
        public (ExecutionOutcome outcome, FtpFileStatus status) CheckRemoteFile(IBackgroundWorker worker, IBasicFtpClient ftpClient, string localFile,
            string remoteFile, byte[]? encodedFileContent, FileUploadedEventArgs skippedArgs, ref bool? overwriteAll) {
            if (worker == null) {
                throw new ArgumentNullException(nameof(worker));
            }
            if (ftpClient == null) {
                throw new ArgumentNullException(nameof(ftpClient));
            }
            if (string.IsNullOrEmpty(localFile)) {
                throw new ArgumentException($"'{nameof(localFile)}' cannot be null or empty", nameof(localFile));
            }
            if (string.IsNullOrEmpty(remoteFile)) {
                throw new ArgumentException($"'{nameof(remoteFile)}' cannot be null or empty", nameof(remoteFile));
            }
            if (skippedArgs == null) {
                throw new ArgumentNullException(nameof(skippedArgs));
            }

            var status = FtpFileStatus.Created;
            if (ftpClient.FileExists(remoteFile)) {
                status = FtpFileStatus.Overwritten;
                var localLastWriteTime = File.GetLastWriteTime(localFile);
                var remoteLastWriteTime = ftpClient.GetModifiedTime(remoteFile);
                // The compared size is that of the bytes actually sent: the encrypted buffer when
                // an encrypter produced one, otherwise the file on disk.
                var localSize = encodedFileContent != null ? encodedFileContent.Length : new FileInfo(localFile).Length;
                var remoteSize = ftpClient.GetFileSize(remoteFile);

                // Example: a local file of 100 bytes written at 10:00 and a remote file of 100
                // bytes modified at 10:05 give a silent skip. A remote size of 90 with the same
                // times leads to the question instead.
                if (localSize == remoteSize && remoteLastWriteTime >= localLastWriteTime) {
                    ProgressInfo.StepBy(LL_FILE, 1, string.Format(CultureInfo.CurrentCulture, MsgSkippingFileNotNewerSameSize, localFile, remoteFile));
                    ProgressInfo.UpdateProgress(worker, LL_FILE, true);
                    OnFileSkipped(this, skippedArgs);
                    return (ExecutionOutcome.Skipped, status);
                } else if (remoteLastWriteTime >= localLastWriteTime) {
                    UserQueryResult answer;
                    // A remembered choice replaces the question: true acts as YesToAll, false as
                    // NoToAll.
                    if (overwriteAll != null)
                        answer = overwriteAll.Value ? UserQueryResult.YesToAll : UserQueryResult.NoToAll;
                    else
                        answer = GetYesNoCancel(new UserQueryInfos(string.Format(CultureInfo.CurrentCulture, TextOverwriteQuestion, localFile, localLastWriteTime,
                        localSize > remoteSize ? " größer " : " kleiner ", remoteFile, remoteLastWriteTime), ForceParameterNames.Value, TextOverwriteTitle,
                        UserQueryKind.Question, UserQueryResponse.YesNoCancel, true, true));

                    // A plain No skips only this file; NoToAll also remembers false for later
                    // files.
                    if (answer == UserQueryResult.No || answer == UserQueryResult.NoToAll) {
                        if (answer == UserQueryResult.NoToAll)
                            overwriteAll = false;
                        ProgressInfo.StepBy(LL_FILE, 1, string.Format(CultureInfo.CurrentCulture, MsgSkippingFileNotNewerDifferentSize, localFile, remoteFile));
                        ProgressInfo.UpdateProgress(worker, LL_FILE, true);
                        OnFileSkipped(this, skippedArgs);
                        return (ExecutionOutcome.Skipped, status);
                    } else if (answer == UserQueryResult.Cancel) {
                        OnFileSkipped(this, skippedArgs);
                        return (ExecutionOutcome.Cancelled, status);
                    } else if (answer == UserQueryResult.YesToAll) {
                        overwriteAll = true;
                    }
                }
            }
            return (ExecutionOutcome.Success, status);
        }

        /// <summary>
        /// Returns Success when every file was uploaded or skipped. It returns Cancelled when the
        /// worker requests cancellation or the user cancels. Any exception that survives
        /// TryWithReconnect is logged and rethrown. overwriteAll starts unset for each call, and
        /// the finally block releases the client and the trace listener on every path once the try
        /// has been entered.
        /// </summary>
        public ExecutionOutcome Execute(IBackgroundWorker worker) {
            bool? overwriteAll = null;

            Worker = worker;
            ProgressInfo.Init(LL_DIR, Directories.Count, null, MsgStart);
            ProgressInfo.UpdateProgress(worker, LL_DIR, true);

            int filesCount = 0;
            foreach (var directory in Directories)
                filesCount += directory.FileInfos.Count;

            // An empty upload counts as success, and no connection to the server is made.
            if (filesCount == 0) {
                ProgressInfo.SetMessage(LL_DIR, MsgErrorNoFiles);
                ProgressInfo.UpdateProgress(worker, LL_DIR, true);
                return ExecutionOutcome.Success;
            }

            TextWriterTraceListener? traceListener = null;

            // With WriteLog set, a blank LogFile is replaced by a fixed file name before the
            // listener opens it.
            if (WriteLog) {
                if (string.IsNullOrWhiteSpace(LogFile))
                    LogFile = "contweb_ftptrace.log";
                traceListener = new(LogFile);
            }

            IBasicFtpClient? ftpClient = null;
            try {
                // Connect may return null; the first TryWithReconnect call then fails on the null
                // client and reconnects. In that case rootDirectory stays "/", because Reconnect
                // discards the root it reads.
                ftpClient = Connect(worker, out string rootDirectory);
                foreach (var info in Directories) {
                    if (Worker != null && Worker.CancellationPending) {
                        log.Info("Worker.CancellationPending => returning ExecutionOutcome.Cancelled");
                        return ExecutionOutcome.Cancelled;
                    }

                    // An empty currentDir stops Reconnect from changing directory, since
                    // CreateDirectory sets the root itself on each attempt.
                    var createOutcome = TryWithReconnect(worker, ref ftpClient, string.Empty, (worker1, ftpClient1) => CreateDirectory(worker1, ftpClient1, info, rootDirectory));
                    if (createOutcome.IsSkipped())
                        continue;
                    // The file level is reset for each directory to that directory's file count.
                    ProgressInfo.Init(LL_FILE, info.FileInfos.Count, null, string.Empty);
                    ProgressInfo.UpdateProgress(worker, LL_DIR, false);
                    int iFile = 0;
                    // iFile advances exactly once per file, on a skip or after a successful
                    // upload. An exception leaves the loop through the outer catch.
                    while (iFile < info.FileInfos.Count) {
                        byte[]? encodedFileContent;
                        if (ftpClient == null) {
                            throw new InvalidOperationException($"{nameof(ftpClient)} is currently null");
                        }
                        // Going through the root each time puts the client in the directory's
                        // folder, whatever directory the previous call left it in.
                        ftpClient.SetWorkingDirectory(rootDirectory);
                        ftpClient.SetWorkingDirectory(info.RemoteDirectory);

                        if (worker != null && worker.CancellationPending) {
                            log.Info("Worker.CancellationPending => returning ExecutionOutcome.Cancelled");
                            return ExecutionOutcome.Cancelled;
                        }

                        string localFile = Path.Combine(info.LocalDirectory, info.FileInfos[iFile].LocalFileName);
                        // An empty RemoteFileName means the file keeps its local name on the
                        // server.
                        string remoteFile = String.IsNullOrEmpty(info.FileInfos[iFile].RemoteFileName) ?
                            info.FileInfos[iFile].LocalFileName : info.FileInfos[iFile].RemoteFileName;
                        // Built before any check with status None and passed to FileSkipped on
                        // every skip path, including the skips inside CheckRemoteFile. The
                        // per-file Context falls back to the directory's Context.
                        var skippedArgs = new FileUploadedEventArgs(new FtpUploadFileInfo(info.LocalDirectory, info.FileInfos[iFile].LocalFileName,
                            info.RemoteDirectory, remoteFile, info.FileInfos[iFile].Context ?? info.Context, FtpFileStatus.None));
                        if (!File.Exists(localFile)) {
                            ProgressInfo.StepBy(LL_FILE, 1, string.Format(CultureInfo.CurrentCulture, MsgSkippingFileNotFound, localFile, remoteFile));
                            ProgressInfo.UpdateProgress(worker, LL_FILE, true);
                            OnFileSkipped(this, skippedArgs);
                            iFile += 1;
                            continue;
                        } else {
                            ProgressInfo.SetFormattedMessage(LL_FILE, MsgStartingFile, localFile, remoteFile);
                            ProgressInfo.UpdateProgress(worker, LL_FILE, true);
                        }

                        // Encrypted once per file outside the retries, so every retry of the check
                        // and the upload reuses the same bytes. The whole file is read into memory
                        // for this.
                        encodedFileContent = FileEncrypter != null ?
                            FileEncrypter(info.FileInfos[iFile], File.ReadAllBytes(localFile)) : null;

                        // überprüft, ob Datei lokal jünger ist als am Server
                        // falls Datei am Server jünger ist, wird nachgefragt
                        var (checkRemoteFileOutcome, checkRemoteFileStatus) = TryWithReconnect(worker, ref ftpClient, info.RemoteDirectory,
                            (worker1, ftpClient1) => CheckRemoteFile(worker1, ftpClient1, localFile, remoteFile, encodedFileContent, skippedArgs, ref overwriteAll));
                        if (log.IsDebugEnabled) {
                            log.Debug("CheckRemoteFile outcome = " + checkRemoteFileOutcome.ToString());
                            log.Debug("CheckRemoteFile status = " + checkRemoteFileStatus.ToString());
                        }
                        // Cancelled here comes only from a Cancel answer. Skipped moves on without
                        // a success step, because CheckRemoteFile has already stepped the file
                        // level.
                        if (checkRemoteFileOutcome.IsCancelled()) {
                            log.Info("checkRemoteFileOutcome.IsCancelled() => returning ExecutionOutcome.Cancelled");
                            return ExecutionOutcome.Cancelled;
                        } else if (checkRemoteFileOutcome.IsSkipped()) {
                            log.Info("checkRemoteFileOutcome.IsSkipped() => skipping file");
                            iFile += 1;
                            continue;
                        }

                        // Upload file
                        var uploadOutcome = TryWithReconnect(worker, ref ftpClient, info.RemoteDirectory,
                            (worker1, ftpClient1) => UploadFile(worker1, ftpClient1, localFile, remoteFile, encodedFileContent));
                        // Cancelled means the worker asked to stop mid-transfer; no FileUploaded
                        // event is raised for that file.
                        if (uploadOutcome.IsCancelled()) {
                            log.Info("uploadOutcome.IsCancelled() => returning ExecutionOutcome.Cancelled");
                            return ExecutionOutcome.Cancelled;
                        }
                        // The event carries Created or Overwritten from the remote check, not the
                        // None of the skip args.
                        OnFileUploaded(this, new FileUploadedEventArgs(new FtpUploadFileInfo(info.LocalDirectory, info.FileInfos[iFile].LocalFileName,
                            info.RemoteDirectory, remoteFile, info.FileInfos[iFile].Context ?? info.Context, checkRemoteFileStatus)));
                        if (uploadOutcome.IsFailureOrCancelled()) {
                            log.Info("uploadOutcome.IsFailureOrCancelled() => returning " + uploadOutcome.ToString());
                            return uploadOutcome;
                        }
                        ProgressInfo.StepBy(LL_FILE, 1, string.Format(CultureInfo.CurrentCulture, MsgSuccessFile, localFile, remoteFile));
                        ProgressInfo.UpdateProgress(worker, LL_FILE, true);
                        iFile += 1;
                    }
                    ProgressInfo.StepBy(LL_DIR, 1, string.Format(CultureInfo.CurrentCulture, MsgSuccessDirectory, info.LocalDirectory, info.RemoteDirectory));
                    ProgressInfo.UpdateProgress(worker, LL_DIR, true);
                }
            } catch (Exception ex) {
                log.Error(ex.GetType().Name + ": " + ex.Message, ex);
                throw;
            } finally {
                // Disposes whichever client TryWithReconnect left in place, which may differ from
                // the one Connect created.
                ftpClient?.Dispose();
                ftpClient = null;
                if (traceListener != null) {
                    traceListener.Flush();
                    traceListener.Dispose();
                }
            }

            return ExecutionOutcome.Success;
        }

        /// <summary>
        /// Streams either the file on disk or the encrypted buffer to remoteFile in the current
        /// working directory, BufferSize bytes at a time, and steps the upload level by each chunk.
        /// Example: 5000 bytes with a BufferSize of 2048 are read as 2048, 2048 and 904 bytes, and
        /// the next read returns 0 and ends the loop.
        /// </summary>
        private ExecutionOutcome UploadFile(IBackgroundWorker worker, IBasicFtpClient ftpClient, string localFile, string remoteFile, byte[]? encodedFileContent) {
            using (Stream src = (encodedFileContent == null) ? File.OpenRead(localFile) : new MemoryStream(encodedFileContent)) {
                // ProgressInfo takes an int total, hence the cast of the stream length.
                int totalLength = (int)src.Length;
                ProgressInfo.Init(LL_UPLOAD, totalLength, null, string.Empty);
                ProgressInfo.UpdateProgress(worker, LL_UPLOAD, false);
                int totalRead = 0;
                int totalWritten = 0;
                using (Stream dst = ftpClient.OpenWrite(remoteFile)) {
                    var buffer = new byte[BufferSize];
                    int read = 0;
                    do {
                        // Cancellation is checked before each chunk. Returning here still disposes
                        // both streams through the using blocks, and whatever was already written
                        // stays on the server.
                        if (worker != null && worker.CancellationPending) {
                            return ExecutionOutcome.Cancelled;
                        }
                        read = src.Read(buffer, 0, buffer.Length);
                        totalRead += read;
                        if (read > 0) {
                            dst.Write(buffer, 0, read);
                            totalWritten += read;
                            ProgressInfo.StepBy(LL_UPLOAD, read);
                            ProgressInfo.UpdateProgress(worker, LL_UPLOAD, false);
                        }
                    }
                    while (read > 0);
                }
                log.Info($"totalLengh = {totalLength}, davon {totalRead} gelesen und {totalWritten} geschrieben nach {remoteFile}");
                // The server reply is read after the write stream is closed and is only logged; it
                // does not change the returned outcome.
                var reply = ftpClient.GetReply();
                log.Info($"reply = {reply.Code}; success = {reply.Success} msg = {reply.Message} errorMsg = {reply.ErrorMessage}");
            }

            return ExecutionOutcome.Success;
        }
    }
}
