/*
 * Shows the progress of a Monatsuebertrag run, which executes on a background thread over an ODBC
 * connection built from OdbcDSN, OdbcUser and OdbcPwd. Uebertrag must be set before the form
 * loads; OnLoad then collapses the detail tree and starts the thread. The run's ProgressInfo and
 * OverwriteConfirmation events then drive the info label, the progress bar and a two-level log
 * tree. The helpers that touch controls marshal themselves to the UI thread through Invoke, and
 * log nodes are buffered and added to the tree in batches. The cancel button aborts the worker
 * while it runs and closes the form once it has ended.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Utilities.Database;

#endregion

namespace Utilities.Database.SqlServer
{
    public class FormMonatsuebertragProgress : System.Windows.Forms.Form
    {
        private Monatsuebertrag mUebertrag;

        /// <summary>
        /// Moving the handlers from the old instance to the new one keeps this form from being
        /// subscribed to two runs, or twice to one run.
        /// </summary>
        public Monatsuebertrag Uebertrag
        {
            get { return mUebertrag; }
            set
            {
                if (mUebertrag != null)
                {
                    mUebertrag.ProgressInfo -= OnPreparerInfo;
                    mUebertrag.OverwriteConfirmation -= OnPreparerConfirmation;
                }
                mUebertrag = value;
                if (mUebertrag != null)
                {
                    mUebertrag.ProgressInfo += OnPreparerInfo;
                    mUebertrag.OverwriteConfirmation += OnPreparerConfirmation;
                }
            }
        }

        /// <summary>
        /// Every message first goes to the label with a yellow background. It is then logged as a
        /// tree node: start and end messages go at level 0 and force a flush, and all others go at
        /// level 1 under the latest level-0 node. Errors show in red, object ends in dark green and
        /// the rest in black.
        /// </summary>
        private void OnPreparerInfo(object obj, ProgressInfoArgs<Monatsuebertrag> args)
        {
            UpdateProgress(args.Message, args.Position, args.TotalCount, Color.Yellow, false);
            Color c = Color.Black;
            if (args.LastException != null)
            {
                c = Color.Red;
            }
            else if (args.ObjektEnde)
            {
                c = Color.DarkGreen;
            }
            AppendNode(new NodeInfo(args.Message, args.ObjektStart || args.ObjektEnde ? 0 : 1, c), args.ObjektStart || args.ObjektEnde);
        }

        /// <summary>
        /// args.Position indexes Uebertrag.Objekte to name the object. Cancel sets args.Cancel, No
        /// sets args.Skip, and Yes leaves both unset.
        /// </summary>
        private void OnPreparerConfirmation(object obj, ProgressInfoArgs<Monatsuebertrag> args)
        {
            if (Uebertrag == null)
                throw new MemberNotInitializedException("Uebertrag");
            DialogResult ok = MessageBox.Show("Objekt " + Uebertrag.Objekte[args.Position] + " überschreiben?", "Überschreiben?", MessageBoxButtons.YesNoCancel);
            switch (ok)
            {
                case DialogResult.Cancel:
                    args.Cancel = true;
                    break;
                case DialogResult.No:
                    args.Skip = true;
                    break;
            }
        }

        [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Global", Justification = "Mehrfachzuweisung ist Absicht")]
        public string OdbcDSN { get; set; } = string.Empty;
        [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Global", Justification = "Mehrfachzuweisung ist Absicht")]
        public string OdbcUser { get; set; } = string.Empty;
        [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Global", Justification = "Mehrfachzuweisung ist Absicht")]
        public string OdbcPwd { get; set; } = string.Empty;

        private Thread mThread;
        /// <summary>
        /// Maps an indent level to the child collection of the node most recently added at that
        /// level; key -1 is the tree's root collection.
        /// </summary>
        private readonly Dictionary<int, TreeNodeCollection> mNodes;
        /// <summary>
        /// Nodes waiting to be written to the tree; AppendNode empties it after each flush.
        /// </summary>
        private readonly List<NodeInfo> mNodeInfos;
        private sealed class NodeInfo
        {
            public string Text;
            public int IndentLevel;
            public Color Color;

            public NodeInfo(string text, int indentLevel, Color color)
            {
                Text = text;
                IndentLevel = indentLevel;
                Color = color;
            }
        }

        public FormMonatsuebertragProgress()
        {
            InitializeComponent();
            Uebertrag = null;
            mThread = null;
            mNodes = new Dictionary<int, TreeNodeCollection>();
            // Seeding level -1 with the root lets level-0 nodes attach at the top of the tree.
            mNodes[-1] = treeView1.Nodes;
            mNodeInfos = new List<NodeInfo>();
        }

        private delegate void AppendNodeDelegate(NodeInfo info, bool flush);
        /// <summary>
        /// Buffers info and writes the buffer to the tree once it holds 50 entries or when flush is
        /// set; null info with flush true only writes what is pending. A node at level L goes under
        /// the latest node at level L-1 and becomes the parent for level L+1. For example, a
        /// level-0 "Objekt A" followed by three level-1 messages puts those three under "Objekt A".
        /// The method does nothing once the form is disposed or has no handle, so late calls from
        /// the worker are dropped.
        /// </summary>
        private void AppendNode(NodeInfo info, bool flush)
        {
            if (IsDisposed || !IsHandleCreated)
                return;
            if (InvokeRequired)
            {
                AppendNodeDelegate d = AppendNode;
                Invoke(d, info, flush);
                return;
            }
            if (info != null)
                mNodeInfos.Add(info);
            // Batching keeps the tree from relaying out for every single message.
            if (mNodeInfos.Count < 50 && !flush)
                return;
            treeView1.SuspendLayout();
            bool changed = false;
            try
            {
                foreach (NodeInfo nodeInfo in mNodeInfos)
                {
                    if (!mNodes.ContainsKey(nodeInfo.IndentLevel - 1))
                        return;
                    TreeNode tn = new TreeNode(nodeInfo.Text) { ForeColor = nodeInfo.Color };
                    mNodes[nodeInfo.IndentLevel - 1].Add(tn);
                    mNodes[nodeInfo.IndentLevel] = tn.Nodes;
                    changed = true;
                }
            }
            finally
            {
                treeView1.ResumeLayout(false);
                if (changed)
                    treeView1.PerformLayout();
            }
            mNodeInfos.Clear();
        }

        private delegate void UpdateProgressDelegate(string text, int pos, int len, Color color, bool finished);
        /// <summary>
        /// The bar changes only when pos and len are both positive, so calls with 0, 0 keep its
        /// last state. Null or empty text keeps the current label text, while the colour is always
        /// applied. finished switches the cancel button to its close caption.
        /// </summary>
        private void UpdateProgress(string text, int pos, int len, Color color, bool finished)
        {
            if (InvokeRequired)
            {
                UpdateProgressDelegate d = UpdateProgress;
                Invoke(d, text, pos, len, color, finished);
                return;
            }
            if (finished)
                BtCancelSetText(true);
            if (pos > 0 && len > 0)
            {
                progressBar1.SuspendLayout();
                try
                {
                    // Minimum and Maximum are set before Value, so Value always lies inside the
                    // new range.
                    progressBar1.Minimum = 0;
                    progressBar1.Maximum = len;
                    progressBar1.Value = pos;
                }
                finally
                {
                    progressBar1.ResumeLayout(false);
                }
            }
            labelInfo.SuspendLayout();
            try
            {
                if (!string.IsNullOrEmpty(text))
                    labelInfo.Text = text;
                labelInfo.BackColor = color;
            }
            finally
            {
                labelInfo.ResumeLayout(false);
            }
            PerformLayout();
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            CenterToParent();
        }

        /// <summary>
        /// Collapsing the details before the start records the designer height in mLastHeight,
        /// which a later "Details anzeigen" restores.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            ShowDetails(false);
            Start();
        }

        /// <summary>
        /// Runs on the worker thread and disposes the connection when Uebertrag.Execute returns. On
        /// success the bar is filled to Objekte.Count of Objekte.Count; on a false result only the
        /// label turns red.
        /// </summary>
        private void Execute()
        {
            try
            {
            if (Uebertrag == null)
                throw new MemberNotInitializedException("Uebertrag");
            BtCancelSetText(false);
            using (IDbConnection con = DBUtils.ConnectOdbc(OdbcDSN, OdbcUser, OdbcPwd))
            {
                if (Uebertrag.Execute(con))
                {
                    UpdateProgress(null, Uebertrag.Objekte.Count, Uebertrag.Objekte.Count, Color.GreenYellow, true);
                }
                else
                {
                    UpdateProgress(null, 0, 0, Color.Red, true);
                }
            }
            // Writes any level-1 messages still buffered after the last object end.
            AppendNode(null, true);
            }
            catch (Exception ex) when (!(ex is ThreadAbortException))
            {
                if (!IsDisposed && IsHandleCreated)
                    UpdateProgress(ex.Message, 0, 0, Color.Red, true);
            }

        }

        private void Start()
        {
            if (Uebertrag == null)
                return;
            // A background thread does not keep the process alive after the form closes.
            mThread = new Thread(Execute) { IsBackground = true };
            mThread.Start();
        }

        private void BtDetailsSetText()
        {
            if (btDetails.InvokeRequired)
            {
                Action d = BtDetailsSetText;
                Invoke(d);
                return;
            }

            btDetails.Text = treeView1.Visible ? "Details verbergen" : "Details anzeigen";
        }

        private void BtCancelSetText(bool close)
        {
            if (btCancel.InvokeRequired)
            {
                Action<bool> d = BtCancelSetText;
                Invoke(d, close);
                return;
            }
            btCancel.Text = close ? "schließen" : "abbrechen";
        }

        private void BtDetailsClick(object sender, EventArgs e)
        {
            ShowDetails(!treeView1.Visible);
        }

        private int mLastHeight;
        /// <summary>
        /// When hiding, the current height is saved and the form shrinks to the table's preferred
        /// height plus the non-client height. For example, a height of 361 with a client height of
        /// 322 gives a 39-pixel border added to the table height. When showing, the saved height
        /// comes back.
        /// </summary>
        private void ShowDetails(bool show)
        {
            treeView1.Visible = show;
            if (!treeView1.Visible)
            {
                mLastHeight = Height;
                Height = tableLayoutPanel1.PreferredSize.Height + (Height - ClientSize.Height);
            }
            else
            {
                Height = mLastHeight;
            }
            BtDetailsSetText();
        }

        private void BtCancelClick(object sender, EventArgs e)
        {
            // While the worker runs, the click aborts it and waits until it has ended before
            // marking the run as cancelled. Once it has finished, the same button closes the form.
            if (mThread != null && mThread.IsAlive)
            {
                mThread.Abort();
                do
                {
                } while (mThread.IsAlive);
                UpdateProgress("abgebrochen", 0, 0, Color.DarkRed, true);
            }
            else
            {
                Close();
            }
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;
        private Label labelInfo;
        private TreeView treeView1;
        private Button btDetails;
        private Button btCancel;
        private ProgressBar progressBar1;
        private TableLayoutPanel tableLayoutPanel1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays the controls out in a 3-by-4 table: the bar spans row 0, the label spans rows 1 and
        /// 2 beside the two buttons, and the tree fills the stretching last row.
        /// </summary>
        private void InitializeComponent()
        {
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.btCancel = new System.Windows.Forms.Button();
			this.btDetails = new System.Windows.Forms.Button();
			this.labelInfo = new System.Windows.Forms.Label();
			this.treeView1 = new System.Windows.Forms.TreeView();
			this.tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.AutoSize = true;
			this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanel1.ColumnCount = 3;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel1.Controls.Add(this.progressBar1, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.btCancel, 2, 1);
			this.tableLayoutPanel1.Controls.Add(this.btDetails, 2, 2);
			this.tableLayoutPanel1.Controls.Add(this.labelInfo, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.treeView1, 0, 3);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 4;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(424, 322);
			this.tableLayoutPanel1.TabIndex = 0;
			// 
			// progressBar1
			// 
			this.tableLayoutPanel1.SetColumnSpan(this.progressBar1, 3);
			this.progressBar1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.progressBar1.Location = new System.Drawing.Point(3, 3);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(418, 23);
			this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
			this.progressBar1.TabIndex = 0;
			// 
			// btCancel
			// 
			this.btCancel.AutoSize = true;
			this.btCancel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.btCancel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.btCancel.Location = new System.Drawing.Point(326, 32);
			this.btCancel.Name = "btCancel";
			this.btCancel.Size = new System.Drawing.Size(95, 23);
			this.btCancel.TabIndex = 1;
			this.btCancel.Text = "Abbrechen";
			this.btCancel.UseVisualStyleBackColor = true;
			this.btCancel.Click += new System.EventHandler(this.BtCancelClick);
			// 
			// btDetails
			// 
			this.btDetails.AutoSize = true;
			this.btDetails.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.btDetails.Dock = System.Windows.Forms.DockStyle.Fill;
			this.btDetails.Location = new System.Drawing.Point(326, 61);
			this.btDetails.Name = "btDetails";
			this.btDetails.Size = new System.Drawing.Size(95, 23);
			this.btDetails.TabIndex = 2;
			this.btDetails.Text = "Details anzeigen";
			this.btDetails.UseVisualStyleBackColor = true;
			this.btDetails.Click += new System.EventHandler(this.BtDetailsClick);
			// 
			// labelInfo
			// 
			this.labelInfo.BackColor = System.Drawing.Color.Gold;
			this.tableLayoutPanel1.SetColumnSpan(this.labelInfo, 2);
			this.labelInfo.Dock = System.Windows.Forms.DockStyle.Fill;
			this.labelInfo.Location = new System.Drawing.Point(3, 32);
			this.labelInfo.Margin = new System.Windows.Forms.Padding(3);
			this.labelInfo.MinimumSize = new System.Drawing.Size(150, 0);
			this.labelInfo.Name = "labelInfo";
			this.tableLayoutPanel1.SetRowSpan(this.labelInfo, 2);
			this.labelInfo.Size = new System.Drawing.Size(317, 52);
			this.labelInfo.TabIndex = 3;
			this.labelInfo.Text = "Starte Übertrag...";
			this.labelInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// treeView1
			// 
			this.tableLayoutPanel1.SetColumnSpan(this.treeView1, 3);
			this.treeView1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.treeView1.Location = new System.Drawing.Point(3, 90);
			this.treeView1.Name = "treeView1";
			this.treeView1.Size = new System.Drawing.Size(418, 229);
			this.treeView1.TabIndex = 4;
			// 
			// FormMonatsuebertragProgress
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(424, 322);
			this.Controls.Add(this.tableLayoutPanel1);
			this.Name = "FormMonatsuebertragProgress";
			this.Text = "Nutzer werden übertragen...";
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

        }

        #endregion
    }
}
