/*
 * Shows a floating info panel with a title, a message and a close button next to a control.
 * ShowInfoBox takes the control's form as Owner and subscribes to its Move event, sets the texts,
 * then calls OnOwnerMove to place the box by Alignment before making it visible. Because of the
 * Move subscription, the box follows the form when the form is dragged. HideInfoBox removes that
 * subscription and clears CurrentControl, so the next ShowInfoBox attaches again. The close button
 * only hides the box; it keeps CurrentControl and the Move subscription.
 */
namespace Utilities.Components
{
    using System;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    public class InfoBoxForm : Form, IInfoBox
    {
        #region CreateParams
        [DllImport("user32.dll")]
        static extern IntPtr GetDesktopWindow();


        private const int WS_CHILD = 0x40000000;
        private const int WS_CLIPSIBLINGS = 0x04000000;
        /// <summary>
        /// Per Pixel Transparenz
        /// </summary>
        private const int WS_EX_LAYERED = 0x80000;

        protected override CreateParams CreateParams
        {
            get
            {
                // Replaces the whole window style with child and clip-siblings and parents the
                // window to the desktop. The bitwise AND keeps only the layered bit of the base
                // extended style and clears every other extended bit.
                CreateParams cp = base.CreateParams;
                cp.Style = WS_CHILD | WS_CLIPSIBLINGS;
                cp.ExStyle = cp.ExStyle & WS_EX_LAYERED;
                cp.Parent = GetDesktopWindow();
                return cp;
            }
        }
        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label labelMessage;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button buttonHideWindow;
        private System.Windows.Forms.Label labelTitle;

        #region Properties
        /// <summary>
        /// Hides the title row when the title is null or empty, so only the message shows.
        /// </summary>
        public string Title { get => labelTitle.Text; protected set { labelTitle.Text = value; labelTitle.Visible = !string.IsNullOrEmpty(value); } }
        /// <summary>
        /// A maximum width of 500 with height 0 makes the auto-sized label wrap at 500 pixels, with
        /// no limit on height.
        /// </summary>
        public string Message { get => labelMessage.Text; protected set { labelMessage.Text = value; labelMessage.MaximumSize = new Size(500, 0); ; } }
        public Control CurrentControl { get; protected set; }
        public ContentAlignment Alignment { get; set; }

        #endregion

        public InfoBoxForm()
        {
            InitializeComponent();

            // Grow-and-shrink auto sizing lets the form fit its content after each title or
            // message change.
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.AutoSize = true;
            this.Visible = false;
            this.ShowInTaskbar = false;
            buttonHideWindow.Click += OnHideWindowClick;
        }

        protected virtual void OnHideWindowClick(object sender, EventArgs e)
        {
            this.Visible = false;
        }

        protected virtual void OnOwnerMove(object sender, EventArgs e)
        {
            // Raises this form's own Move event before the box is moved.
            base.OnMove(e);
            if (this.Owner == null || this.CurrentControl == null)
            {
                return;
            }

            var c = CurrentControl;
            Point point;
            // The offsets are relative to CurrentControl's top-left corner and leave a 2-pixel
            // gap. For BottomCenter, with a control of 200 wide and a box of 120 wide, x is (200 -
            // 120) / 2 = 40. An unset Alignment (0) and MiddleCenter fall to default, which is the
            // same as BottomLeft.
            switch (this.Alignment)
            {
                case ContentAlignment.BottomLeft:
                    point = new Point(0, CurrentControl.Height + 2);
                    break;
                case ContentAlignment.BottomCenter:
                    point = new Point((CurrentControl.Width - this.Width) / 2, CurrentControl.Height + 2);
                    break;
                case ContentAlignment.BottomRight:
                    point = new Point(CurrentControl.Width - this.Width, CurrentControl.Height + 2);
                    break;
                case ContentAlignment.MiddleRight:
                    point = new Point(CurrentControl.Width + 2, (CurrentControl.Height - this.Height) / 2);
                    break;
                case ContentAlignment.MiddleLeft:
                    point = new Point(-2 - this.Width, (CurrentControl.Height - this.Height) / 2);
                    break;
                case ContentAlignment.TopRight:
                    point = new Point(CurrentControl.Width - this.Width, -2 - this.Height);
                    break;
                case ContentAlignment.TopCenter:
                    point = new Point((CurrentControl.Width - this.Width) / 2, -2 - this.Height);
                    break;
                case ContentAlignment.TopLeft:
                    point = new Point(0, -2 - this.Height);
                    break;
                default:
                    point = new Point(0, CurrentControl.Height + 2);
                    break;
            }

            // PointToScreen turns the control-relative offset into the screen coordinates that
            // Location needs.
            this.Location = c.PointToScreen(point);
        }

        public void ShowInfoBox(Control ctrl, string title, string message)
        {
            var form = ctrl.FindForm();
            // Attaches only when no control is current, so repeated calls add no duplicate Move
            // handlers. The control must then sit on a form, because form.Move is used directly.
            if (this.CurrentControl == null)
            {
                this.Owner = form;
                form.Move += OnOwnerMove;
            }

            this.CurrentControl = ctrl;
            this.Title = title;
            this.Message = message;
            // Positions the box before it becomes visible.
            OnOwnerMove(this, EventArgs.Empty);
            this.Visible = true;
        }

        public void HideInfoBox()
        {
            if (this.Owner != null)
            {
                this.Owner.Move -= OnOwnerMove;
            }

            this.CurrentControl = null;
            this.Visible = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.labelMessage = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.buttonHideWindow = new System.Windows.Forms.Button();
            this.labelTitle = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelMessage
            // 
            this.labelMessage.AutoSize = true;
            this.labelMessage.BackColor = System.Drawing.SystemColors.Info;
            this.labelMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelMessage.Location = new System.Drawing.Point(3, 22);
            this.labelMessage.Margin = new System.Windows.Forms.Padding(3);
            this.labelMessage.Name = "labelMessage";
            this.labelMessage.Size = new System.Drawing.Size(639, 13);
            this.labelMessage.TabIndex = 0;
            this.labelMessage.Text = "Message";
            // 
            // panel1
            // 
            this.panel1.AutoSize = true;
            this.panel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panel1.BackColor = System.Drawing.Color.Red;
            this.panel1.Controls.Add(this.tableLayoutPanel1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(4);
            this.panel1.Size = new System.Drawing.Size(653, 230);
            this.panel1.TabIndex = 1;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.BackColor = System.Drawing.SystemColors.Info;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.labelMessage, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.buttonHideWindow, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.labelTitle, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(4, 4);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(645, 222);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // buttonHideWindow
            // 
            this.buttonHideWindow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonHideWindow.AutoSize = true;
            this.buttonHideWindow.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.buttonHideWindow.Location = new System.Drawing.Point(580, 41);
            this.buttonHideWindow.Name = "buttonHideWindow";
            this.buttonHideWindow.Size = new System.Drawing.Size(62, 23);
            this.buttonHideWindow.TabIndex = 1;
            this.buttonHideWindow.Text = "schließen";
            this.buttonHideWindow.UseVisualStyleBackColor = true;
            // 
            // labelTitle
            // 
            this.labelTitle.AutoSize = true;
            this.labelTitle.BackColor = System.Drawing.Color.Transparent;
            this.labelTitle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTitle.Location = new System.Drawing.Point(3, 3);
            this.labelTitle.Margin = new System.Windows.Forms.Padding(3);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(639, 13);
            this.labelTitle.TabIndex = 2;
            this.labelTitle.Text = "Title";
            // 
            // InfoBoxForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Info;
            this.ClientSize = new System.Drawing.Size(653, 230);
            this.Controls.Add(this.panel1);
            this.Name = "InfoBoxForm";
            this.Text = "InfoBoxForm";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
