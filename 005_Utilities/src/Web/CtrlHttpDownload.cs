using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Net;
using System.Windows.Forms;

using Utilities.IO;
using Utilities.IO.Logging;
using Utilities.Threading;

namespace Utilities.Web;

/// <summary>
///     eine UI Komponente, die auch im Hintergrund ausgebildet werden kann
///     und die wenigstens kontrolliert herunterlädt und ablegt.
/// </summary>
public partial class CtrlHttpDownload : UserControl
{
    #region Properties

    /// <summary>
    ///     die Liste der abzuholenden Dateien
    /// </summary>
    [Browsable(false)]
    public List<RemoteFileInfo> RemoteFiles { get; }

    /// <summary>
    ///     lädt auch im Moment ein?
    /// </summary>
    [Browsable(false)]
    public bool IsBusy => worker is { IsBusy: true };

    /// <summary>
    ///     warum ist etwas gescheitert?
    /// </summary>
    public Exception LastError { get; protected set; }

    /// <summary>
    ///     wurde nicht abgebrochen, sondern erfolgreich abgeschlossen?
    /// </summary>
    public bool Success { get; protected set; }

    /// <summary>
    ///     ist die Verbindung abgebrochen worden?
    /// </summary>
    public bool TimedOut { get; protected set; }

    /// <summary>
    ///     gab es Probleme mit dem Zugriff auf das Ziellaufwerk
    /// </summary>
    public bool IncompleteDownload { get; protected set; }

    #endregion

    #region Events

    /// <summary>
    ///     was zu tun ist, wenn das Herunterladen gestartet wird
    /// </summary>
    public event EventHandler DownloadsStarted;

    /// <summary>
    ///     was zu tun ist, wenn das Herunterladen beendet wird
    /// </summary>
    public event EventHandler DownloadsFinished;

    /// <summary>
    ///     was zu tun ist, wenn das Herunterladen abgebrochen wird
    /// </summary>
    public event EventHandler DownloadsCancelled;

    /// <summary>
    ///     Was ist zu tun, wenn etwas gestartet wird
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="args"></param>
    protected virtual void OnDownloadsStarted(object sender, EventArgs args) =>
        DownloadsStarted?.Invoke(sender, args);

    /// <summary>
    ///     Was ist zu tun, wenn etwas abgeschlossen wird?
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="args"></param>
    protected virtual void OnDownloadsFinished(object sender, EventArgs args) =>
        DownloadsFinished?.Invoke(sender, args);

    /// <summary>
    ///     Was ist zu tun, wenn etwas abgebrochen wird?
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="args"></param>
    protected virtual void OnDownloadsCancelled(object sender, EventArgs args) => DownloadsCancelled?.Invoke(sender, args);

    #endregion

    #region Fields

    /// <summary>
    /// Cancellation and progress reports go through this worker; its ProgressChanged handler is
    /// what starts the next file, so downloads run strictly one after another.
    /// </summary>
    private readonly AbortableBackgroundWorker worker;
    /// <summary>
    /// Filled from RemoteFiles on each Start; its remaining count is used to derive how many files
    /// are done, e.g. 5 files with 2 left gives 3.
    /// </summary>
    private readonly Queue<RemoteFileInfo> ToDo = new();

    private WebClient client;
    private bool isDisposed;
    /// <summary>
    /// Refreshed on every download start and progress update; the wait loop in DownloadsStarting
    /// treats 30 seconds without a refresh as a timeout.
    /// </summary>
    private DateTime idleStart;

    #endregion

    #region Init

    /// <summary>
    ///     ein neuer Downlader
    /// </summary>
    public CtrlHttpDownload()
    {
        InitializeComponent();

        RemoteFiles = [];

        worker = new AbortableBackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
        worker.DoWork += DownloadsStarting;
        worker.ProgressChanged += DownloadsProgressChanged;
        worker.RunWorkerCompleted += DownloadsCompleted;

        Success = false;
        LastError = null;
    }

    #endregion

    #region Overrides

    /// <summary>
    ///     Der Worker räumt auf, die Files sollten noch da sein
    /// </summary>
    /// <param name="disposing"></param>
    protected override void Dispose(bool disposing)
    {
        try
        {
            if (!disposing || isDisposed)
            {
                return;
            }

            components?.Dispose();
            worker?.Dispose();
            client?.Dispose();
            client = null;
        }
        finally
        {
            isDisposed = true;
            base.Dispose(disposing);
        }
    }

    #endregion

    #region Public Members

    /// <summary>
    ///     alle Events vorher entfernen und alles neu setzen
    /// </summary>
    [MemberNotNull(nameof(client))]
    public void ResetClient()
    {
        // Handlers are detached before disposing so a late event from the old client cannot reach
        // this control again.
        if (client != null)
        {
            // alle Handler rausschmeissen
            client.DownloadProgressChanged -= CurrentFileProgressChanged;
            client.DownloadFileCompleted -= CurrentFileCompleted;
            client.Dispose();
            client = null;
        }


        // A fresh client per file, because one client cannot run a second async download while the
        // first is still active.
        client = new WebClient();
        client.DownloadProgressChanged += CurrentFileProgressChanged;
        client.DownloadFileCompleted += CurrentFileCompleted;
    }

    /// <summary>
    ///     starte das Downloading im Background
    /// </summary>
    public void Start()
    {
        // Cleared here so that a stale true from an earlier run is not read while the new run is
        // going.
        Success = false;
        OnDownloadsStarted(this, EventArgs.Empty);

        progressBarTotal.Minimum = 0;
        // One step per file, so after the last file the bar reaches RemoteFiles.Count.
        progressBarTotal.Maximum = RemoteFiles.Count;
        progressBarTotal.Value = 0;

        // Cleared first so that leftovers from an earlier cancelled or failed run do not get
        // downloaded twice.
        ToDo.Clear();

        foreach (var i in RemoteFiles)
        {
            ToDo.Enqueue(i);
        }

        // Throws if the worker is still busy, so Start must not be called again while IsBusy is
        // true.
        worker.RunWorkerAsync();
    }

    /// <summary>
    ///     bricht ggf. die Downloads alle ab
    /// </summary>
    public void Cancel()
    {
        // Stops the worker and the file download running on the client; Start begins anew with a
        // new client.
        worker?.CancelAsync();
        client?.CancelAsync();
        OnDownloadsCancelled(this, EventArgs.Empty);
    }

    #endregion

    #region Privates

    private bool DownloadNextFile()
    {
        // Reset here so the time spent between two files is not counted against the idle limit.
        idleStart = DateTime.Now;

        // An empty queue means all files went through; success then depends only on no earlier
        // failure or timeout.
        if (ToDo.Count == 0)
        {
            Success = !IncompleteDownload && !TimedOut;
            return false;
        }

        // Files already taken from the queue; with 10 files and 7 left this is 3, shown as "file 4
        // of 10".
        var filecount = RemoteFiles.Count - ToDo.Count;
        var info = ToDo.Dequeue();
        var totalProgressMsg =
            string.Format(CultureInfo.CurrentCulture, "Lade Datei {0} von {1} herunter.", filecount + 1,
                          RemoteFiles.Count);
        var fileProgressMsg = info.Name + " => " + info.LocalFileName;
        // Size is -1 when unknown, so the size is shown only when it was given.
        if (info.Size > 0)
        {
            fileProgressMsg += string.Format(CultureInfo.CurrentCulture, " ({0})", info.Size);
        }

        UpdateProgress(totalProgressMsg, filecount, fileProgressMsg, 0);

        // The download goes into a temp file first, so an existing target file is replaced only
        // after a complete, size-checked download.
        info.LocalTempFile = Path.GetTempFileName();
        try
        {
            ResetClient();
            client.DownloadFileAsync(new Uri(info.Url), info.LocalTempFile, info);
        }
        catch (Exception e) when (e is ArgumentNullException or InvalidOperationException or WebException
                                      or UriFormatException)
        {
            // Makes the wait loop in DownloadsStarting end without a timeout.
            IncompleteDownload = true;
            return false;
        }

        return true;
    }

    private delegate void UpdateProgressCallback(string totalProgressMsg, int? totalProgress, string fileProgressMsg,
                                                 int? fileProgress);

    private void UpdateProgress(string totalProgressMsg, int? totalProgress, string fileProgressMsg, int? fileProgress)
    {
        idleStart = DateTime.Now;

        // Client events and the worker thread may arrive here off the UI thread; controls may only
        // be changed on the thread that created them.
        if (InvokeRequired)
        {
            UpdateProgressCallback d = UpdateProgress;
            Invoke(d, totalProgressMsg, totalProgress, fileProgressMsg, fileProgress);
            return;
        }

        // A null argument means leave that part of the display unchanged.
        if (totalProgressMsg != null)
        {
            labelProgressTotal.Text = totalProgressMsg;
        }

        if (totalProgress != null)
        {
            // Must stay within Minimum and Maximum set in Start, otherwise the progress bar
            // throws.
            progressBarTotal.Value = (int)totalProgress;
        }

        if (fileProgressMsg != null)
        {
            labelProgressFile.Text = fileProgressMsg;
        }

        if (fileProgress != null)
        {
            progressBarFile.Value = (int)fileProgress;
        }
    }

    #endregion

    #region Event Handlers

    private void DownloadsStarting(object sender, DoWorkEventArgs e)
    {
        // These flags are reset before the first download is started, so a result that
        // DownloadNextFile records synchronously is kept.
        TimedOut = false;
        IncompleteDownload = false;
        Success = false;
        // starte den ersten Download
        DownloadNextFile();

        // Idle status
        idleStart = DateTime.Now;

        // warte, bis alles runter geladen wurde
        while (!TimedOut && !IncompleteDownload && !Success)
        {
            if (worker.CancellationPending)
            {
                e.Cancel = true;
                return;
            }

            // Thirty seconds without any progress update counts as a timeout, not the total run
            // time.
            if (DateTime.Now - idleStart > new TimeSpan(0, 0, 30))
            {
                TimedOut = true;
                return;
            }
        }
    }

    private void DownloadsProgressChanged(object sender, ProgressChangedEventArgs e)
    {
        // Runs on the UI thread through the worker's progress event, so each file's completion
        // starts the next download, unless the run is being cancelled.
        if (!worker.CancellationPending)
        {
            DownloadNextFile();
        }
    }

    private void DownloadsCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
        // Sets both bars to full whether the run succeeded or not.
        UpdateProgress(null, RemoteFiles.Count, null, 100);

        // Cancellation is reported through e.Cancelled only; the flags alone do not show it.
        if (!TimedOut && !e.Cancelled && !IncompleteDownload)
        {
            Success = true;
        }

        OnDownloadsFinished(this, EventArgs.Empty);
    }

    private void CurrentFileProgressChanged(object sender, DownloadProgressChangedEventArgs e)
    {
        UpdateProgress(null, null, null, e.ProgressPercentage);
    }

    private void CurrentFileCompleted(object sender, AsyncCompletedEventArgs e)
    {
        // Set to full first, also on error, so the file bar never stays half filled.
        UpdateProgress(null, null, null, 100);

        if (e.Error != null)
        {
            IncompleteDownload = true;
            LastError = e.Error;
        }

        var info = e.UserState as RemoteFileInfo;
        if (info == null)
        {
            // keine Datei? dann weiter
            worker.ReportProgress(RemoteFiles.Count - ToDo.Count);
            return;
        }

        if (!string.IsNullOrEmpty(info.LocalTempFile))
        {
            if (!File.Exists(info.LocalTempFile))
            {
                // Returns without reporting progress, so no further files are started; the set
                // flag ends the wait loop.
                IncompleteDownload = true;
                return;
            }

            var ld = new FileInfo(info.LocalTempFile);
            // Size -1 means unknown and skips the length check; any other mismatch, an error or a
            // cancel discards the temp file.
            if ((info.Size >= 0 && info.Size != ld.Length) || e.Error != null || e.Cancelled)
            {
                FileUtils.SafeDelete(info.LocalTempFile, LogSeverity.Warning);
                IncompleteDownload = true;
                return;
            }

            // ok, es ist alles fertig, die Zieldatei löschen
            if (File.Exists(info.LocalFileName))
            {
                FileUtils.SafeDelete(info.LocalFileName, LogSeverity.Warning);
            }

            File.Move(info.LocalTempFile, info.LocalFileName);
        }

        // MinValue means no modification time was given; otherwise the remote time is kept so
        // GetDownloadList can compare it later.
        if (info.LastModification != DateTime.MinValue)
        {
            File.SetLastWriteTime(info.LocalFileName, info.LastModification);
        }

        // Drives the next download through DownloadsProgressChanged; a cancelled or ended worker
        // takes no more reports.
        if (worker.IsBusy && !worker.CancellationPending)
        {
            worker.ReportProgress(RemoteFiles.Count - ToDo.Count);
        }
    }

    #endregion
}
