using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using log4net;
using Utilities.IO.Logging;
using Utilities.Resources;
using Utilities.Threading;

namespace Utilities.Components
{
    /// <summary>
    /// Gibt an, ob der Execute-Aufruf erfolgreich war
    /// </summary>
    public class CheckSuccessEventArgs : System.EventArgs
    {
        /// <summary>
        /// Gibt an, ob der EventHandler die Prüfung vollständig durchgeführt hat und der Status demnach sicher ist
        /// Im Fall false wird die Standard-Befragung vorgenommen
        /// </summary>
        public bool Handled { get; set; }
        /// <summary>
        /// Gibt an, ob der Vorgang fehlerfrei verlaufen ist
        /// </summary>
        public bool Success { get; set; }
        /// <summary>
        /// Result-Wert des Aufrufs, null wenn nicht vorhanden.
        /// Falls CancelAsync aufgerufen wird, ist dieser Wert ebenfalls null
        /// </summary>
        public object Result { get; }
        /// <summary>
        /// Erstellt die Argumente zur Erfolgsprüfung
        /// </summary>
        /// <param name="success">Standardmäßig zu erreichender Status</param>
        /// <param name="result">Result-Wert des Aufrufs, null wenn nicht vorhanden.
        /// Falls CancelAsync aufgerufen wird, ist dieser Wert ebenfalls null</param>
        public CheckSuccessEventArgs(bool success, object result)
        {
            Success = success;
            Handled = false;
            Result = result;
        }
    }
    /// <summary>
    /// Fortschrittsanzeige mit Log
    /// </summary>
    public class FormProgress : Form
    {
        private IExecuteable mExecutionObject;
        private ExecuteableDelegate mExecutionDelegate;
        private AbortableBackgroundWorker mWorker;
        private readonly Dictionary<int, TreeNodeCollection> mNodes;
        private readonly List<NodeInfo> mNodeInfos;
        private int mLastHeight;
        private FormErrorList errorForm = null;
        private ProgressInfo info = null;
        /// <summary>
        /// Shared empty placeholders used in comparisons when a level has no entry; they are never
        /// changed here.
        /// </summary>
        private static readonly IProgressIndicators DummyProgressIndicators = new ProgressIndicators(null);
        private static readonly IProgressLogEntry DummyProgressLogEntry = new ProgressLogEntry("", LogSeverity.Info);

        private IContainer components;
        private TableLayoutPanel tlpMain;
        private TreeView tvInfo;
        private MultiProgressBar Progress;
        private Label labelInfo;
        private Button btDetails;
        private Button btCancel;

        private ILog log = LogManager.GetLogger("NULL");
        /// <summary>
        /// Ergebnis der Ausführung
        /// </summary>
        public ExecutionOutcome Outcome { get; private set; }
        /// <summary>
        /// Auszuführendes ExecutionObject (null = mExecutionDelegate)
        /// </summary>
        public IExecuteable ExecutionObject
        {
            get => mExecutionObject;
            set
            {
                // The logger follows whichever executor was assigned last, and falls back to the
                // "NULL" logger only when neither an object nor a delegate remains set.
                if (mExecutionObject != value)
                {
                    mExecutionObject = value;
                    if (mExecutionObject != null)
                    {
                        log = LogManager.GetLogger(mExecutionObject.GetType());
                    }
                    else if (ExecutionDelegate == null)
                    {
                        log = LogManager.GetLogger("NULL");
                    }
                }
            }
        }
        /// <summary>
        /// Auszuführender Delegate (null = ExecutionObject)
        /// </summary>
        public ExecuteableDelegate ExecutionDelegate
        {
            get => mExecutionDelegate;
            set
            {
                if (mExecutionDelegate != value)
                {
                    mExecutionDelegate = value;
                    if (mExecutionDelegate != null)
                    {
                        log = LogManager.GetLogger(mExecutionDelegate.GetType());
                    }
                    else if (ExecutionObject == null)
                    {
                        log = LogManager.GetLogger("NULL");
                    }
                }
            }
        }
        /// <summary>
        /// Gibt an, ob die Form bei fehlerfreier Ausführung automatisch geschlossen werden soll
        /// </summary>
        public bool CloseOnSuccess { get; set; }
        /// <summary>
        /// Gibt an, ob die Fehlerform angezeigt werden soll
        /// </summary>
        public bool ShowErrorWindow { get; set; }
        /// <summary>
        /// Anzahl der Fortschrittsbalken
        /// </summary>
        public int BarCount
        {
            get => Progress.Count;
            set
            {
                if (Progress.Count != value)
                {
                    Progress.Count = value;
                }
            }
        }
        /// <summary>
        /// Gibt an, ob die Labels der Progress-Bars angezeigt werden
        /// </summary>
        public bool ShowLabels
        {
            get => Progress.ShowLabels;
            set
            {
                if (Progress.ShowLabels != value)
                {
                    Progress.ShowLabels = value;
                }
            }
        }
        /// <summary>
        /// Label-Texte setzen
        /// </summary>
        /// <param name="labels"></param>
        public void SetLabels(params string[] labels)
        {
            // Labels beyond the current BarCount are not checked against it; pass at most BarCount
            // labels.
            for (int i = 0; i < labels.Length; i++)
            {
                Progress[i].Label = labels[i];
            }
        }
        /// <summary>
        /// Gibt an, ob die Anzahl der Progress-Bars zur Laufzeit angepasst werden sollen
        /// </summary>
        public bool AutoAdjustBarCount { get; set; }
        /// <summary>
        /// Timeout zum Cancel in ms (Standardwert 2000)
        /// </summary>
        public int CancelTimeout { get; set; }
        /// <summary>
        /// Event zur Prüfung der Abbildung des Ergebnisses auf "Success"
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args">CheckSuccessEventArgs als EventArgs, ggf type-cast anwenden</param>
        public event CheckSuccessEventHandler CheckSuccess;
        /// <summary>
        /// Event zur Prüfung der Abbildung des Ergebnisses auf "Success"
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        protected virtual void OnCheckSuccess(object sender, CheckSuccessEventArgs args)
        {
            if (args == null)
            {
                return;
            }
            // The known result types set Handled before the event fires, so subscribers of
            // CheckSuccess see the default verdict and may still override Success.
            if (args.Result is IExecutionResultBase res)
            {
                args.Success = res.Outcome.IsSuccess(true);
                args.Handled = true;
            }
            else if (args.Result is ExecutionOutcome o)
            {
                args.Success = o.IsSuccess(true);
                args.Handled = true;
            }
            else if (args.Result is bool b)
            {
                args.Success = b;
                args.Handled = true;
            }
            CheckSuccess?.Invoke(sender, args);
        }
        /// <summary>
        /// Gibt an, ob die Anzeige erfolgreich war
        /// </summary>
        public bool Success { get; protected set; }
        /// <summary>
        /// Ab dieser Anzahl von Meldungen wird die Logausgabe geleert.
        /// Dies dient dem gleichmäßigeren Aufbau der Statusanzeige wenn sehr viel Text anfällt.
        /// Standardwert = 50
        /// </summary>
        public int FlushSize { get; set; }
        /// <summary>
        /// Erstellt ein FormProgress und initialisiert den Fortschrittsbalken
        /// </summary>
        public FormProgress()
        {
            InitializeComponent();
            CloseOnSuccess = false;
            ShowErrorWindow = true;
            mWorker = null;
            // Key -1 is the root of the tree, so entries of indent level 0 have a parent to attach
            // to.
            mNodes = new Dictionary<int, TreeNodeCollection>
            {
                { -1, tvInfo.Nodes }
            };
            mNodeInfos = new List<NodeInfo>();
            // 2 seconds, so 2000 ms.
            CancelTimeout = (int)new System.TimeSpan(0, 0, 2).TotalMilliseconds;
            Text = string.Empty;
            btCancel.Text = Labels.cancel;
            btDetails.Text = Labels.showDetails;
            labelInfo.Text = string.Empty;

            FlushSize = 50;
        } // public FormProgress()
        /// <summary>
        /// Erstellt ein FormProgress
        /// </summary>
        /// <param name="titleText">Titel der Form</param>
        /// <param name="closeOnSuccess">Gibt an ob bei erfolgreicher Ausführung die Form geschlossen wird</param>
        public FormProgress(string titleText, bool? closeOnSuccess = null) : this()
        {
            Text = titleText;
            // A title given without closeOnSuccess means closing on success, unlike the
            // parameterless constructor, which keeps the form open.
            CloseOnSuccess = closeOnSuccess ?? true;
        } // public FormProgress(string titleText, bool? closeOnSuccess = null)
        /// <summary>
        /// Hängt Informationen an den Meldungsknoten an
        /// </summary>
        /// <param name="info"></param>
        /// <param name="flush"></param>
        protected void AppendNode(NodeInfo info, bool flush)
        {
            // Every UI entry point re-invokes itself on the UI thread, because these methods may
            // also be called from the worker thread. Invoke blocks the caller until the UI thread
            // has run the call.
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(() =>
                {
                    AppendNode(info, flush);
                }));
                return;
            }

            if (info != null)
            {
                mNodeInfos.Add(info);
                if (info.LogLevel == LogSeverity.Error)
                {
                    if (info.Exception != null)
                    {
                        log.Error(info.Text, info.Exception);
                    }
                    else
                    {
                        log.Error(info.Text);
                    }
                }
                if (info.LogLevel == LogSeverity.Warning)
                {
                    if (info.Exception != null)
                    {
                        log.Warn(info.Text, info.Exception);
                    }
                    else
                    {
                        log.Warn(info.Text);
                    }
                }
                if (info.LogLevel == LogSeverity.Info)
                {
                    if (info.Exception != null)
                    {
                        log.Info(info.Text, info.Exception);
                    }
                    else
                    {
                        log.Info(info.Text);
                    }
                }
                if (ShowErrorWindow)
                {
                    if (info.LogLevel == LogSeverity.Error || info.LogLevel == LogSeverity.Warning)
                    {
                        // Fenster anlegen
                        AppendErrorMessage(info.LogLevel, info.Text);
                    }
                }
            }

            // Entries are buffered until FlushSize is reached or a flush is forced; logging and
            // the error list already happened above, so only the tree display is delayed.
            if (mNodeInfos.Count < FlushSize && !flush)
            {
                return;
            }

            using (LayoutSuspenderHelper.CreateLayoutSuspender(tvInfo))
            {
                foreach (var node in mNodeInfos)
                {
                    TreeNode t = null;
                    // A node whose parent level has no collection yet is skipped; the remaining
                    // buffered entries are still added and the buffer is cleared below.
                    if (!mNodes.ContainsKey(node.IndentLevel - 1))
                    {
                        continue;
                    }
                    else
                    {
                        t = new TreeNode(node.Text)
                        {
                            ForeColor = node.LogLevel switch
                            {
                                LogSeverity.Warning => Color.Orange,
                                LogSeverity.Error => Color.Red,
                                _ => Color.Black
                            }
                        };
                        if (node.Exception != null)
                        {
                            t.ToolTipText = node.Text + System.Environment.NewLine
                                + node.Exception.Message + System.Environment.NewLine
                                + node.Exception.StackTrace;
                            t.Tag = node.Exception;
                        }
                    }
                    // Level N is attached under the node last added at level N-1, and then becomes
                    // the parent for level N+1; entries must therefore arrive parent before child.
                    // The -1 key seeded in the constructor makes level 0 attach to the tree root.
                    mNodes[node.IndentLevel - 1].Add(t);
                    mNodes[node.IndentLevel] = t.Nodes;
                }
            }
            mNodeInfos.Clear();
        } // protected void AppendNode(NodeInfo info, bool flush)
        /// <summary>
        /// Fügt der Fehlermeldungsform eine Meldung hinzu
        /// </summary>
        /// <param name="logLevel"></param>
        /// <param name="text"></param>
        private void AppendErrorMessage(LogSeverity logLevel, string text)
        {
            if (errorForm == null)
            {
                errorForm = new FormErrorList()
                {
                    Text = Text + ": Fehler und Warnungen"
                };
                // The error list belongs to the same owner as this form and is placed directly
                // below it at the same width; its close button stays disabled while the job runs.
                errorForm.Show(Owner);
                errorForm.Location = new System.Drawing.Point(Left, Bottom);
                errorForm.Size = new Size(Width, errorForm.Height);
                FormUtils.DisableCloseButton(errorForm);
            }
            errorForm.AddItem(logLevel, text);
        } // private void AppendErrorMessage(LogSeverity logLevel, string text)
        /// <summary>
        /// Setzt den aktuellen Beschreibungstext
        /// </summary>
        /// <param name="text"></param>
        /// <param name="logLevel"></param>
        /// <param name="stage"></param>
        protected virtual void UpdateText(string text, LogSeverity logLevel, ProgressStage stage)
        {
            if (labelInfo.InvokeRequired)
            {
                Invoke(new MethodInvoker(() =>
                {
                    UpdateText(text, logLevel, stage);
                }));
                return;
            }

            using (LayoutSuspenderHelper.CreateLayoutSuspender(labelInfo, true))
            {
                labelInfo.Text = text ?? string.Empty;
                // Severity takes priority over the stage in colouring: error and warning override
                // start and end.
                if (logLevel == LogSeverity.Error)
                {
                    labelInfo.BackColor = Color.Red;
                    labelInfo.ForeColor = Color.Black;
                    return;
                }
                if (logLevel == LogSeverity.Warning)
                {
                    labelInfo.BackColor = Color.Orange;
                    labelInfo.ForeColor = Color.Black;
                    return;
                }
                if (stage == ProgressStage.Start)
                {
                    labelInfo.BackColor = Color.LightGray;
                    labelInfo.ForeColor = Color.Black;
                    return;
                }
                if (stage == ProgressStage.End)
                {
                    labelInfo.BackColor = Color.LightGreen;
                    labelInfo.ForeColor = Color.Black;
                    return;
                }
                labelInfo.BackColor = Color.LightYellow;
                labelInfo.ForeColor = Color.Black;
            }
        } // protected virtual void UpdateText(string text, LogSeverity logLevel, ProgressStage stage)
        /// <summary>
        /// Setzt den aktuellen ProgressBar
        /// </summary>
        /// <param name="label"></param>
        /// <param name="pos"></param>
        /// <param name="count"></param>
        /// <param name="level"></param>
        /// <param name="depth"></param>
        protected virtual void UpdateProgressBar(string label, int pos, int count, int level, int depth)
        {
            if (Progress.InvokeRequired)
            {
                Invoke(new MethodInvoker(() =>
                {
                    UpdateProgressBar(label, pos, count, level, depth);
                }));
                return;
            }
            // With AutoAdjustBarCount the number of bars follows the depth reported by the job; a
            // depth of zero or less leaves it as it is.
            if (AutoAdjustBarCount && depth > 0 && depth != BarCount)
            {
                Progress.Count = depth;
            }
            // Reports for a level beyond the existing bars are dropped rather than indexed past
            // the end.
            if (level >= Progress.Count)
            {
                return;
            }

            using (LayoutSuspenderHelper.CreateLayoutSuspender(Progress, true))
            {
                if (label != null)
                {
                    Progress[level].Label = label;
                }
                // A valid position and a positive count set the range anew on every report, so the
                // count may change while the job runs; anything else marks the bar as full.
                if (pos >= 0 && count > 0)
                {
                    Progress[level].Minimum = 0;
                    Progress[level].Maximum = count;
                    Progress[level].Value = pos;
                }
                else
                {
                    if (level < Progress.Count)
                    {
                        Progress[level].Value = Progress[level].Maximum;
                    }
                }
            }
        } // protected virtual void UpdateProgressBar(string label, int pos, int count, int level, int depth)
        /// <summary>
        /// Löst das Form-Zentrieren aus
        /// </summary>
        /// <param name="e"></param>
        protected override void OnShown(System.EventArgs e)
        {
            base.OnShown(e);
            CenterToParent();
        }
        /// <summary>
        /// Wartet auf OnLoad, um wirklich komplett geladen zu sein
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            ShowDetails(false);
            // The job starts only from OnLoad, so the handle exists and the cross-thread Invoke
            // calls have a window to target.
            Start();
        }
        /// <summary>
        /// Startet die Ausführung
        /// </summary>
        protected virtual void Start()
        {
            BtCancelSetText(false);
            mWorker = new AbortableBackgroundWorker()
            {
                WorkerReportsProgress = true,
                WorkerSupportsCancellation = true
            };
            mWorker.DoWork += OnDoWork;
            mWorker.ProgressChanged += OnProgressChanged;
            mWorker.RunWorkerCompleted += OnRunWorkerCompleted;
            log.Info("starting execution of " + Text);
            mWorker.RunWorkerAsync();
        } // protected virtual void Start()
        /// <summary>
        /// Ruft bei Veränderung des Execution-Status auf
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void OnProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e == null)
            {
                return;
            }
            if (e.UserState is not ProgressInfo pri)
            {
                return;
            }
            // The first report has no predecessor; an empty ProgressInfo of the same MaxDepth
            // makes every field of that report differ and be shown.
            info ??= new ProgressInfo(pri.MaxDepth);
            try
            {
                // Each report is compared with the previous snapshot at the same level only; a
                // level missing on either side falls back to an empty dummy, so a level appearing
                // for the first time always counts as changed.
                IProgressIndicators previousIndicators = (info.Indicators.Count <= pri.Level) ? DummyProgressIndicators : info.Indicators[pri.Level];
                IProgressLogEntry previousLogEntry = (info.LogEntries.Count <= pri.Level) ? DummyProgressLogEntry : info.LogEntries[pri.Level];
                IProgressIndicators currentIndicators = (pri.Indicators.Count <= pri.Level) ? DummyProgressIndicators : pri.Indicators[pri.Level];
                IProgressLogEntry currentLogEntry = (pri.LogEntries.Count <= pri.Level) ? DummyProgressLogEntry : pri.LogEntries[pri.Level];

                if (currentIndicators.Description != previousIndicators.Description || currentIndicators.Count != previousIndicators.Count || currentIndicators.Position != previousIndicators.Position)
                {
                    // The depth passed on is capped at Level + 1, so a report at level 2 asks for
                    // at most three bars even if the job announces a deeper MaxDepth.
                    UpdateProgressBar(currentIndicators.Description, currentIndicators.Position, currentIndicators.Count, pri.Level, System.Math.Min(pri.Depth, pri.Level + 1));
                }
                if (currentLogEntry.Message != previousLogEntry.Message || currentLogEntry.LogLevel != previousLogEntry.LogLevel || currentIndicators.Stage != previousIndicators.Stage)
                {
                    UpdateText(currentLogEntry.Message, currentLogEntry.LogLevel, currentIndicators.Stage);
                    if (currentLogEntry.AppendToLog)
                    {
                        // The batch is forced out once more than FlushSize entries are pending or
                        // when a top-level entry arrives, so level-0 messages appear at once while
                        // nested detail is buffered.
                        AppendNode(new NodeInfo(currentLogEntry.Message, pri.Level, currentLogEntry.LogLevel, currentIndicators.Stage, currentLogEntry.Exception), mNodeInfos.Count > FlushSize || pri.Level == 0);
                    }
                }
            }
            catch (System.Exception ex)
            {
                log.Error(ex.Message + ex.StackTrace, ex);
                throw;
            }
            finally
            {
                // The snapshot is taken in finally, so even when an update throws, the next report
                // is compared against this one rather than re-sending the same changes again.
                info = pri.Clone();
            }
        } // protected virtual void OnProgressChanged(object sender, ProgressChangedEventArgs e)
        /// <summary>
        /// Ruft bei Beendigung der Ausführung auf
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void OnRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Level 0 with position -1 fills the top bar to its maximum, whatever the result of
            // the run.
            UpdateProgressBar(null, -1, -1, 0, -1);
            if (errorForm != null)
            {
                FormUtils.EnableCloseButton(errorForm);
                errorForm.BringToFront();
                // The error list gets its close button back only once the job has ended; dropping
                // the reference when it is closed lets a later run create a new window.
                errorForm.FormClosed += (sender1, e1) => errorForm = null;
            }
            if (e == null)
            {
                return;
            }
            string txt = "FERTIG";
            bool success = true;
            if (e.Cancelled)
            {
                txt = Labels.cancelled.ToUpper(CultureInfo.CurrentCulture);
                success = false;
            }
            if (e.Error != null)
            {
                txt = "FEHLER: " + e.Error.Message;
                success = false;
            }
            else if (!e.Cancelled && e.Error == null)
            {
                // A bool result is left out of the status text because it is already reflected in
                // the success check.
                if (e.Result != null && !(e.Result is bool))
                {
                    txt += ": " + e.Result.ToString();
                }
                // Only a run that was neither cancelled nor failed is asked for its verdict; the
                // default is success, so an unknown result type with no handler counts as
                // successful.
                var check = new CheckSuccessEventArgs(true, e.Result);
                OnCheckSuccess(this, check);
                success = check.Success;
            }
            log.Info("Execution of " + Text + " finished: " + txt);
            UpdateText(txt, LogSeverity.Info, ProgressStage.End);
            AppendNode(null, true);
            BtCancelSetText(true);
            // Success is set only after the final UI updates; a null event argument returns early
            // and leaves Success unchanged.
            Success = success;

            // With CloseOnSuccess the form closes itself; otherwise the button, now labelled
            // close, is the way out.
            if (CloseOnSuccess && success)
            {
                Close();
            }
        } // protected virtual void OnRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        /// <summary>
        /// Führt die Ausführung durch
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void OnDoWork(object sender, DoWorkEventArgs e)
        {
            // ExecutionObject wins over ExecutionDelegate when both are set; with neither set, the
            // run reports Aborted instead of throwing.
            if (ExecutionObject != null)
            {
                // This runs on the worker thread; the worker is handed to the job so it can report
                // progress and check for cancellation.
                Outcome = ExecutionObject.Execute(mWorker);
            }
            else if (ExecutionDelegate != null)
            {
                Outcome = ExecutionDelegate(mWorker);
            }
            else
            {
                Outcome = ExecutionOutcome.Aborted;
            }
            if (e != null)
            {
                e.Result = Outcome;
            }
        } // protected virtual void OnDoWork(object sender, DoWorkEventArgs e)
        /// <summary>
        /// Setzt den Text des Details-Buttons
        /// </summary>
        protected void BtDetailsSetText()
        {
            if (btDetails.InvokeRequired)
            {
                Invoke(new MethodInvoker(BtDetailsSetText));
                return;
            }
            btDetails.Text = tvInfo.Visible ? Labels.hideDetails : Labels.showDetails;
        } // protected void BtDetailsSetText()
        /// <summary>
        /// Setzt den Text des Cancel/Close-Buttons
        /// </summary>
        /// <param name="close"></param>
        protected void BtCancelSetText(bool close)
        {
            if (btCancel.InvokeRequired)
            {
                Invoke(new MethodInvoker(() =>
                {
                    BtCancelSetText(close);
                }));
                return;
            }
            btCancel.Text = close ? Labels.close : Labels.cancel;
        } // protected void BtCancelSetText(bool close)
        /// <summary>
        /// Zeigt Details an
        /// </summary>
        /// <param name="show"></param>
        protected void ShowDetails(bool show)
        {
            if (tvInfo.InvokeRequired)
            {
                Invoke(new MethodInvoker(() =>
                {
                    ShowDetails(show);
                }));
                return;
            }
            tvInfo.Visible = show;
            if (!tvInfo.Visible)
            {
                // The expanded height is kept so that showing the details later restores it; the
                // collapsed height is the tree's preferred height plus the border and title, which
                // is Height minus ClientSize.Height.
                mLastHeight = Height;
                Height = tvInfo.PreferredSize.Height + (Height - ClientSize.Height);
            }
            else
            {
                Height = mLastHeight;
            }
            BtDetailsSetText();
        } // protected void ShowDetails(bool show)
        /// <summary>
        /// Details anzeigen
        /// </summary>
        private void BtDetailsClick(object sender, System.EventArgs e)
        {
            ShowDetails(!tvInfo.Visible);
        } // private void BtDetailsClick(object sender, System.EventArgs e)
        /// <summary>
        /// Abbruch der Ausführung
        /// </summary>
        private void BtCancelClick(object sender, System.EventArgs e)
        {
            // When no job is running the button acts as close, matching the label set when the job
            // finishes.
            if (mWorker == null || !mWorker.IsBusy)
            {
                Close();
                return;
            }
            // CancelSync waits up to CancelTimeout ms; the second argument is true only for a
            // positive timeout. The status text is set to cancelled right after it returns, before
            // the completion handler replaces it with the final result.
            mWorker.CancelSync(CancelTimeout, CancelTimeout > 0);
            UpdateText(Labels.cancelled, LogSeverity.Info, ProgressStage.Start);
            AppendNode(null, true);
            BtCancelSetText(true);
        } // private void BtCancelClick(object sender, System.EventArgs e)
        /// <summary>
        /// Hilfsklasse
        /// </summary>
        protected record NodeInfo(string Text, int IndentLevel, LogSeverity LogLevel, ProgressStage Stage, System.Exception Exception);
        /// <summary>
        /// Löst die benutzerdefinierte Aktion aus
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LabelInfoDoubleClick(object sender, System.EventArgs e)
        {
            OnCustomAction(sender, e);
        } // private void LabelInfoDoubleClick(object sender, System.EventArgs e)
        /// <summary>
        /// Event, das bei einem Doppelklick auf das Label aufgerufen wird
        /// </summary>
        public event System.EventHandler CustomAction;
        /// <summary>
        /// Event, das bei einem Doppelklick auf das Label aufgerufen wird
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void OnCustomAction(object sender, System.EventArgs e)
        {
            CustomAction?.Invoke(sender, e);
        } // protected virtual void OnCustomAction(object sender, System.EventArgs e)
        /// <summary>
        /// Form-Closing
        /// </summary>
        /// <param name="e"></param>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (errorForm != null)
            {
                // On closing, the error list moves to where this form was, so it stays in view.
                errorForm.Location = Location;
                errorForm.BringToFront();
            }
        } // protected override void OnFormClosing(FormClosingEventArgs e)
        /// <summary>
        /// Resourcen abräumen
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // The worker is disposed together with the form and set to null, so BtCancelClick
            // treats it as not running.
            if (disposing && !IsDisposed)
            {
                components?.Dispose();
                mWorker?.Dispose();
                mWorker = null;
            }
            base.Dispose(disposing);
        } // protected override void Dispose(bool disposing)
        /// <summary>
        /// Erstellt und platziert die Steuerelemente
        /// </summary>
        private void InitializeComponent()
        {
            tlpMain = new TableLayoutPanel();
            btCancel = new Button();
            btDetails = new Button();
            labelInfo = new Label();
            tvInfo = new TreeView();
            Progress = new MultiProgressBar();
            tlpMain.SuspendLayout();
            SuspendLayout();
            // 
            // tlpMain
            // 
            tlpMain.AutoSize = true;
            tlpMain.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tlpMain.ColumnCount = 3;
            tlpMain.ColumnStyles.Add(new ColumnStyle());
            tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpMain.ColumnStyles.Add(new ColumnStyle());
            tlpMain.Controls.Add(btCancel, 2, 1);
            tlpMain.Controls.Add(btDetails, 2, 2);
            tlpMain.Controls.Add(labelInfo, 0, 1);
            tlpMain.Controls.Add(tvInfo, 0, 3);
            tlpMain.Controls.Add(Progress, 0, 0);
            tlpMain.Dock = DockStyle.Fill;
            tlpMain.Location = new Point(0, 0);
            tlpMain.Name = "tlpMain";
            tlpMain.RowCount = 4;
            tlpMain.RowStyles.Add(new RowStyle());
            tlpMain.RowStyles.Add(new RowStyle());
            tlpMain.RowStyles.Add(new RowStyle());
            tlpMain.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tlpMain.Size = new Size(424, 322);
            tlpMain.TabIndex = 1;
            // 
            // btCancel
            // 
            btCancel.AutoSize = true;
            btCancel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            btCancel.Dock = DockStyle.Fill;
            btCancel.Location = new Point(326, 29);
            btCancel.Name = "btCancel";
            btCancel.Size = new Size(95, 23);
            btCancel.TabIndex = 1;
            btCancel.Text = "Abbrechen";
            btCancel.UseVisualStyleBackColor = true;
            btCancel.Click += BtCancelClick;
            // 
            // btDetails
            // 
            btDetails.AutoSize = true;
            btDetails.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            btDetails.Dock = DockStyle.Fill;
            btDetails.Location = new Point(326, 58);
            btDetails.Name = "btDetails";
            btDetails.Size = new Size(95, 23);
            btDetails.TabIndex = 2;
            btDetails.Text = "Details anzeigen";
            btDetails.UseVisualStyleBackColor = true;
            btDetails.Click += BtDetailsClick;
            // 
            // labelInfo
            // 
            labelInfo.BackColor = Color.Gold;
            tlpMain.SetColumnSpan(labelInfo, 2);
            labelInfo.Dock = DockStyle.Fill;
            labelInfo.Location = new Point(3, 29);
            labelInfo.Margin = new Padding(3);
            labelInfo.MinimumSize = new Size(150, 0);
            labelInfo.Name = "labelInfo";
            tlpMain.SetRowSpan(labelInfo, 2);
            labelInfo.Size = new Size(317, 52);
            labelInfo.TabIndex = 3;
            labelInfo.Text = "Starte Vorgang...";
            labelInfo.TextAlign = ContentAlignment.MiddleLeft;
            labelInfo.DoubleClick += LabelInfoDoubleClick;
            // 
            // tvInfo
            // 
            tlpMain.SetColumnSpan(tvInfo, 3);
            tvInfo.Dock = DockStyle.Fill;
            tvInfo.Location = new Point(3, 87);
            tvInfo.Name = "tvInfo";
            tvInfo.Size = new Size(418, 232);
            tvInfo.TabIndex = 4;
            // 
            // Progress
            // 
            Progress.BarHeight = 20;
            tlpMain.SetColumnSpan(Progress, 3);
            Progress.Count = 1;
            Progress.Dock = DockStyle.Fill;
            Progress.Location = new Point(3, 3);
            Progress.Name = "Progress";
            Progress.ShowLabels = false;
            Progress.Size = new Size(418, 20);
            Progress.Spacing = 2;
            Progress.TabIndex = 5;
            Progress.UseRenderer = true;
            // 
            // FormProgress
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            ClientSize = new Size(424, 322);
            ControlBox = false;
            Controls.Add(tlpMain);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FormProgress";
            ShowInTaskbar = false;
            Text = "Konten werden übertragen...";
            tlpMain.ResumeLayout(false);
            tlpMain.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        } // private void InitializeComponent()
    }
}
