/*
 * Shows a modal replacement for the standard message box. The constructor reads the title,
 * message, icon kind and button set from an IUserQueryInfos and maps each button set onto three
 * fixed buttons, hiding the ones it does not use. For yes/no sets it can attach drop-down menus
 * offering yes-to-all or no-to-all through SplitButtonBehavior. OnShown caps the scrollable
 * message panel at two thirds of the screen working area and centers the dialog. Each click
 * handler stores a UserQueryResult, sets the matching DialogResult and closes, and the static Show
 * method reads that Result back.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

using log4net;

using Utilities.IO;
using Utilities.Resources;

#endregion

namespace Utilities.Components
{
    /// <summary>
    /// MessageBoxEx dialog (alternative for <see cref="System.Windows.Forms.MessageBox"/> class).
    /// </summary>
    public class MessageBoxEx : Form
    {
        #region Private Fields

        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Assigned only when the button set is YesNo or YesNoCancel and the matching AllowYesToAll
        /// or AllowNoToAll flag is set; otherwise it stays null.
        /// </summary>
        private readonly SplitButtonBehavior yesButton;
        private readonly SplitButtonBehavior noButton;
        /// <summary>
        /// Kept past the constructor because OnShown reads Owner to choose between centering on the
        /// screen and on the parent.
        /// </summary>
        private readonly IUserQueryInfos Infos;

        #endregion

        #region Ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="MessageBoxEx"/> class.
        /// </summary>
        /// <param name="infos">Das <see cref="IUserQueryInfos"/>-Objekt.</param>
        /// <exception cref="System.ArgumentNullException">infos</exception>
        public MessageBoxEx(IUserQueryInfos infos)
        {
            // Creates the controls that the rest of the constructor fills, so it must run before
            // any use of label1, imageLabel1 or the buttons.
            InitializeComponent();

            if (infos == null)
                throw new ArgumentNullException("infos");

            Infos = infos;

            // Title
            Text = infos.Title;
            // Message
            label1.Text = infos.Message;
            // Icon
            imageLabel1.Text = string.Empty;
            // Kinds without their own case, including None and unknown values, clear the image;
            // the label text was emptied above so only the picture shows.
            switch (infos.Icon)
            {
                case UserQueryKind.Icon:
                    imageLabel1.Image = Bitmaps.exclamation32;
                    break;
                case UserQueryKind.Error:
                    imageLabel1.Image = Bitmaps.error32;
                    break;
                case UserQueryKind.Information:
                    imageLabel1.Image = Bitmaps.information32;
                    break;
                case UserQueryKind.Question:
                    imageLabel1.Image = Bitmaps.question32;
                    break;
                case UserQueryKind.None:
                    imageLabel1.Image = null;
                    break;
                default:
                    imageLabel1.Image = null;
                    break;
            }
            // Buttons
            switch (infos.Buttons)
            {
                // The single OK button is also the CancelButton, so pressing Escape yields the OK
                // result.
                case UserQueryResponse.OK:
                    btButton1.Enabled = true;
					ButtonUtils.SetTextAndImage(btButton1, Labels.ok, Bitmaps.accept, OnOk);

					btButton2.Enabled = false;
					btButton2.Visible = false;
					
                    btButton3.Enabled = false;
					btButton3.Visible = false;
					
					ActiveControl = btButton1;
                    CancelButton = btButton1;
					break;

				case UserQueryResponse.OKCancel:
					btButton1.Enabled = true;
					ButtonUtils.SetTextAndImage(btButton1, Labels.ok, Bitmaps.accept, OnOk);

					btButton2.Enabled = true;
					ButtonUtils.SetTextAndImage(btButton2, Labels.cancel, Bitmaps.cancel, OnCancel);

					btButton3.Enabled = false;
					btButton3.Visible = false;
					
					ActiveControl = btButton1;
					CancelButton = btButton2;
					break;

				case UserQueryResponse.YesNo:
                    btButton1.Enabled = true;
					// When yes-to-all is allowed, no click handler is passed here; OnYes is
					// instead handed to the SplitButtonBehavior created below.
					ButtonUtils.SetTextAndImage(btButton1, Labels.yes, Bitmaps.accept, infos.AllowYesToAll ? null : OnYes);

					btButton2.Enabled = true;
					ButtonUtils.SetTextAndImage(btButton2, Labels.no, Bitmaps.cancel, infos.AllowNoToAll ? null : OnNo);
					
					btButton3.Enabled = false;
					btButton3.Visible = false;
					
					ActiveControl = btButton1;
                    CancelButton = btButton2;
					break;

				case UserQueryResponse.YesNoCancel:
                    btButton1.Enabled = true;
					ButtonUtils.SetTextAndImage(btButton1, Labels.yes, Bitmaps.accept, infos.AllowYesToAll ? null : OnYes);

					btButton2.Enabled = true;
					ButtonUtils.SetTextAndImage(btButton2, Labels.no, Bitmaps.cancel, infos.AllowNoToAll ? null : OnNo);

					btButton3.Enabled = true;
					ButtonUtils.SetTextAndImage(btButton3, Labels.cancel, Bitmaps.cancel, OnCancel);

					ActiveControl = btButton1;
					// With three buttons, Escape maps to the third, the Cancel button.
					CancelButton = btButton3;
					break;

				case UserQueryResponse.RetryCancel:
                    btButton1.Enabled = true;
					// Retry and the abort/ignore labels are literal strings with no image, unlike
					// the resource labels used in the other cases.
					ButtonUtils.SetTextAndImage(btButton1, "wiederholen", null, OnRetry);

					btButton2.Enabled = true;
					ButtonUtils.SetTextAndImage(btButton2, Labels.cancel, Bitmaps.cancel, OnCancel);
					
					btButton3.Enabled = false;
					btButton3.Visible = false;
					
					ActiveControl = btButton1;
                    CancelButton = btButton2;
					break;

				case UserQueryResponse.AbortRetryIgnore:
                    btButton1.Enabled = true;
					ButtonUtils.SetTextAndImage(btButton1, "abbrechen", null, OnAbort);

					btButton2.Enabled = true;
					ButtonUtils.SetTextAndImage(btButton2, "wiederholen", null, OnRetry);

					btButton3.Enabled = true;
					ButtonUtils.SetTextAndImage(btButton3, "ignorieren", null, OnIgnore);

					ActiveControl = btButton1;
					// Escape triggers the first button here, which is Abort.
					CancelButton = btButton1;
					break;

				default:
					// Any Buttons value not listed above throws before the dialog can be shown.
					throw new InvalidOperationException("IUserQueryInfos.Buttons are set to an unknown value");
			}

            // YesForAll/NoForAll
            if (infos.Buttons == UserQueryResponse.YesNo || infos.Buttons == UserQueryResponse.YesNoCancel)
            {
                // Only the yes/no sets reach this point, so btButton1 is Yes and btButton2 is No
                // when the split behaviors are attached.
                if (infos.AllowYesToAll)
                {
                    ContextMenuStrip m = new ContextMenuStrip();
                    // The menu item closes the dialog through OnYesForAll, while a plain click
                    // still goes through OnYes.
                    m.Items.Add(new ToolStripMenuItem("ja für alle", Bitmaps.accept, OnYesForAll));
                    yesButton = new SplitButtonBehavior(btButton1, m, null, null, OnYes, true);
                }

                if (infos.AllowNoToAll)
                {
                    ContextMenuStrip m = new ContextMenuStrip();
                    m.Items.Add(new ToolStripMenuItem("nein für alle", Bitmaps.cancel, OnNoForAll));
                    noButton = new SplitButtonBehavior(btButton2, m, null, null, OnNo, true);
                }
            }
        }

        #endregion

        #region Events Handling

        /// <summary>
        /// Handles the Shown event of the MessageBoxEx control.
        /// </summary>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            // Skips runtime sizing in the designer.
            if (this.DesignMode)
                return;

            AutoSize = true;

            var screenSize = Screen.FromControl(this).WorkingArea.Size;
            // Adds 15 pixels to each label dimension as room around the text. For the default
            // 550x50 minimum label, the result is 565x65.
            var controlSize = new Size(label1.Size.Width + 15, label1.Size.Height + 15);
            // The minimum is the label size capped at two thirds of the screen. With a 1920x1040
            // working area the cap is 1280x693, so 565x65 stays as is, but a 2000-pixel-wide label
            // is capped to 1280 and the panel scrolls.
            panel1.MinimumSize = new Size(Math.Min(controlSize.Width, screenSize.Width * 2 / 3), Math.Min(controlSize.Height, screenSize.Height * 2 / 3));
            panel1.MaximumSize = new Size(screenSize.Width * 2 / 3, screenSize.Height * 2 / 3);
            
            panel1.AutoSize = true;
            panel1.AutoScroll = true;

            // Without an owner the dialog is shown without a parent, so it is centered on the
            // screen.
            if (Infos.Owner == null)
                CenterToScreen();
            else
                CenterToParent();
        }

        /// <summary>
        /// Every handler follows the same order. Result is set first because Show reads it after
        /// ShowDialog returns, and setting DialogResult ends the modal loop.
        /// </summary>
        private void OnOk(object sender, EventArgs e)
        {
            Result = UserQueryResult.OK;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void OnCancel(object sender, EventArgs e)
        {
            Result = UserQueryResult.Cancel;
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void OnYes(object sender, EventArgs e)
        {
            Result = UserQueryResult.Yes;
            DialogResult = DialogResult.Yes;
            Close();
        }

        private void OnNo(object sender, EventArgs e)
        {
            Result = UserQueryResult.No;
            DialogResult = DialogResult.No;
            Close();
        }

        private void OnRetry(object sender, EventArgs e)
        {
            Result = UserQueryResult.Retry;
            DialogResult = DialogResult.Retry;
            Close();
        }
        private void OnAbort(object sender, EventArgs e)
        {
            Result = UserQueryResult.Abort;
            DialogResult = DialogResult.Abort;
            Close();
        }

        private void OnIgnore(object sender, EventArgs e)
        {
            Result = UserQueryResult.Ignore;
            DialogResult = DialogResult.Ignore;
            Close();
        }

        /// <summary>
        /// Reports DialogResult.Yes, so only Result tells yes-to-all apart from a plain yes.
        /// </summary>
        private void OnYesForAll(object sender, EventArgs e)
        {
            Result = UserQueryResult.YesToAll;
            DialogResult = DialogResult.Yes;
            Close();
        }
        /// <summary>
        /// Reports DialogResult.No, so only Result tells no-to-all apart from a plain no.
        /// </summary>
        private void OnNoForAll(object sender, EventArgs e)
        {
            Result = UserQueryResult.NoToAll;
            DialogResult = DialogResult.No;
            Close();
        }
        #endregion

        /// <summary>
        /// Gets the MessageBoxEx result.
        /// </summary>
        /// <value>
        /// The MessageBoxExResult result.
        /// </value>
        public UserQueryResult Result { get; private set; }

        /// <summary>
        /// Shows a MessageBox dialog with the specified message.
        /// </summary>
        /// <param name="infos">The IUserQueryInfos instance containing the information for the MessageBoxEx dialog.</param>
        /// <returns>
        /// The MessageBoxEx result.
        /// </returns>
        /// <remarks>
        /// ExampleCode:
        /// var result = MessageBoxEx.Show(infos);
        /// </remarks>
        public static UserQueryResult Show(IUserQueryInfos infos)
        {
            // Checked here as well so a null argument fails before any form is created.
            if (infos == null)
                throw new ArgumentNullException("infos");

            // Result is read and logged inside the using block, before the form is disposed.
            using (var messageBoxEx = new MessageBoxEx(infos))
            {
                // With an owner the dialog is modal to that window. OnShown also uses the owner to
                // center on it.
                if (infos.Owner != null)
                    messageBoxEx.ShowDialog(infos.Owner);
                else
                    messageBoxEx.ShowDialog();

                log.Debug("MessageBoxEx result = " + messageBoxEx.Result.ToString());

                return messageBoxEx.Result;
            }
        }

        #region InitializeComponent

        /// <summary>
        /// Dispose the base class of UserControl
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only on explicit disposal, then lets Form release
            // the window and controls.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }



        /// <summary>
        /// Designer container for components; InitializeComponent here never creates it, so it can
        /// be null at disposal.
        /// </summary>
        private IContainer components;

        private TableLayoutPanel tlpMain;
        private TableLayoutPanel tlpButtons;
        private Button btButton1;
        private Button btButton2;
        private Button btButton3;
        private TableLayoutPanel tlpContent;
        /// <summary>
        /// Shows only the icon chosen in the constructor, since its text is cleared there.
        /// </summary>
        private ImageLabel imageLabel1;
        /// <summary>
        /// Holds label1 and scrolls when a long message makes the label exceed the size limits set
        /// in OnShown.
        /// </summary>
        private Panel panel1;
        private Label label1;

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            tlpMain = new TableLayoutPanel();
            tlpButtons = new TableLayoutPanel();
            btButton3 = new Button();
            btButton1 = new Button();
            btButton2 = new Button();
            tlpContent = new TableLayoutPanel();
            panel1 = new Panel();
            label1 = new Label();
            imageLabel1 = new ImageLabel();
            tlpMain.SuspendLayout();
            tlpButtons.SuspendLayout();
            tlpContent.SuspendLayout();
            panel1.SuspendLayout();
            SuspendLayout();
            // 
            // tlpMain
            // 
            tlpMain.AutoSize = true;
            tlpMain.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tlpMain.ColumnCount = 1;
            tlpMain.ColumnStyles.Add(new ColumnStyle());
            tlpMain.Controls.Add(tlpButtons, 0, 2);
            tlpMain.Controls.Add(tlpContent, 0, 1);
            tlpMain.Dock = DockStyle.Fill;
            tlpMain.Location = new System.Drawing.Point(0, 0);
            tlpMain.Name = "tlpMain";
            tlpMain.RowCount = 3;
            tlpMain.RowStyles.Add(new RowStyle());
            tlpMain.RowStyles.Add(new RowStyle());
            tlpMain.RowStyles.Add(new RowStyle());
            tlpMain.Size = new System.Drawing.Size(678, 264);
            tlpMain.TabIndex = 6;
            // 
            // tlpButtons
            // 
            tlpButtons.Anchor = AnchorStyles.Top;
            tlpButtons.AutoSize = true;
            tlpButtons.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tlpButtons.ColumnCount = 3;
            tlpButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33333F));
            tlpButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33334F));
            tlpButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33334F));
            tlpButtons.Controls.Add(btButton3, 2, 0);
            tlpButtons.Controls.Add(btButton1, 0, 0);
            tlpButtons.Controls.Add(btButton2, 1, 0);
            tlpButtons.Location = new System.Drawing.Point(228, 88);
            tlpButtons.Name = "tlpButtons";
            tlpButtons.RowCount = 2;
            tlpButtons.RowStyles.Add(new RowStyle());
            tlpButtons.RowStyles.Add(new RowStyle());
            tlpButtons.Size = new System.Drawing.Size(222, 37);
            tlpButtons.TabIndex = 3;
            // 
            // btButton3
            // 
            btButton3.AutoSize = true;
            btButton3.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            btButton3.Dock = DockStyle.Fill;
            btButton3.Location = new System.Drawing.Point(150, 3);
            btButton3.Name = "btButton3";
            btButton3.Padding = new Padding(0, 4, 0, 4);
            btButton3.Size = new System.Drawing.Size(69, 31);
            btButton3.TabIndex = 3;
            btButton3.Text = "abbrechen";
            btButton3.TextImageRelation = TextImageRelation.ImageBeforeText;
            btButton3.UseVisualStyleBackColor = true;
            // 
            // btButton1
            // 
            btButton1.AutoSize = true;
            btButton1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            btButton1.Dock = DockStyle.Fill;
            btButton1.Location = new System.Drawing.Point(3, 3);
            btButton1.Name = "btButton1";
            btButton1.Padding = new Padding(0, 4, 0, 4);
            btButton1.Size = new System.Drawing.Size(67, 31);
            btButton1.TabIndex = 1;
            btButton1.Text = "ja";
            btButton1.TextImageRelation = TextImageRelation.ImageBeforeText;
            btButton1.UseVisualStyleBackColor = true;
            // 
            // btButton2
            // 
            btButton2.AutoSize = true;
            btButton2.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            btButton2.Dock = DockStyle.Fill;
            btButton2.Location = new System.Drawing.Point(76, 3);
            btButton2.Name = "btButton2";
            btButton2.Padding = new Padding(0, 4, 0, 4);
            btButton2.Size = new System.Drawing.Size(68, 31);
            btButton2.TabIndex = 2;
            btButton2.Text = "nein";
            btButton2.TextImageRelation = TextImageRelation.ImageBeforeText;
            btButton2.UseVisualStyleBackColor = true;
            // 
            // tlpContent
            // 
            tlpContent.AutoSize = true;
            tlpContent.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tlpContent.ColumnCount = 2;
            tlpContent.ColumnStyles.Add(new ColumnStyle());
            tlpContent.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpContent.Controls.Add(imageLabel1, 0, 0);
            tlpContent.Controls.Add(panel1, 1, 0);
            tlpContent.Dock = DockStyle.Fill;
            tlpContent.Location = new System.Drawing.Point(3, 3);
            tlpContent.Name = "tlpContent";
            tlpContent.RowCount = 1;
            tlpContent.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tlpContent.Size = new System.Drawing.Size(672, 79);
            tlpContent.TabIndex = 4;
            // 
            // panel1
            // 
            panel1.AutoScroll = true;
            panel1.AutoSize = true;
            panel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            panel1.Controls.Add(label1);
            panel1.Dock = DockStyle.Fill;
            panel1.Location = new System.Drawing.Point(90, 3);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(579, 73);
            panel1.TabIndex = 1;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(7, 13);
            label1.Margin = new Padding(10);
            label1.MinimumSize = new System.Drawing.Size(550, 50);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(550, 50);
            label1.TabIndex = 4;
            label1.Text = "label1";
            label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // imageLabel1
            // 
            imageLabel1.AutoSize = true;
            imageLabel1.Dock = DockStyle.Fill;
            imageLabel1.Location = new System.Drawing.Point(10, 10);
            imageLabel1.Margin = new Padding(10);
            imageLabel1.Name = "imageLabel1";
            imageLabel1.Size = new System.Drawing.Size(67, 59);
            imageLabel1.TabIndex = 0;
            imageLabel1.Text = "imageLabel1";
            // 
            // MessageBoxEx
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoSize = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            ClientSize = new System.Drawing.Size(678, 264);
            Controls.Add(tlpMain);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "MessageBoxEx";
            ShowIcon = false;
            ShowInTaskbar = false;
            Text = "MessageBoxEx";
            tlpMain.ResumeLayout(false);
            tlpMain.PerformLayout();
            tlpButtons.ResumeLayout(false);
            tlpButtons.PerformLayout();
            tlpContent.ResumeLayout(false);
            tlpContent.PerformLayout();
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        #endregion
    }
}
