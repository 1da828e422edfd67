/*
 * Defines two WinForms dialogs and a base window for settings forms. The selection dialog's three
 * buttons each store an Anwendungsbereich value and close with OK, leaving the choice in a
 * property to read after the dialog returns. The update dialog shows two version numbers, answers
 * Yes or No through DialogResult, and writes the do-not-show-again choice to the current user's
 * registry on every close. FormVertrag routes XML saving and loading through the overridable
 * XmlSyncFields. When running on Mono, it also adjusts group box layout and spinner input before
 * its Load event.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Cylanor
{
    /// <summary>
    /// Offers three fixed choices side by side in equal-width columns; the result is read from
    /// Anwendungsbereich once the dialog has closed.
    /// </summary>
    public sealed class FormSelectAnwendungsbereich : Form
    {
        private IContainer components;
        private TableLayoutPanel tlpButtons;
        private Button btVollanwendungsbereich;
        private Button btVollausnahmebereich;
        private Button btTeilanwendungsbereich;

        public Anwendungsbereich Anwendungsbereich
        {
            get;
            private set;
        }

        public FormSelectAnwendungsbereich()
        {
            InitializeComponent();
            // Only the three click handlers change this value, so it stays None when the window is
            // closed any other way.
            Anwendungsbereich = Anwendungsbereich.None;
            btVollanwendungsbereich.Click += BtVollanwendungsbereich_Click;
            btTeilanwendungsbereich.Click += BtTeilanwendungsbereich_Click;
            btVollausnahmebereich.Click += BtVollausnahmebereich_Click;
        }

        protected override void OnLoad(EventArgs e)
        {

            base.OnLoad(e);
            // Centers over the owner after Load handlers have run; InitializeComponent sets no
            // StartPosition, so this call is the only centering.
            CenterToParent();
        }

        private void BtVollausnahmebereich_Click(object sender, EventArgs e)
        {
            // The choice is stored before DialogResult is set and the form closed, so it is in
            // place when the dialog returns.
            Anwendungsbereich = Anwendungsbereich.Vollausnahmebereich;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void BtTeilanwendungsbereich_Click(object sender, EventArgs e)
        {
            Anwendungsbereich = Anwendungsbereich.Teilanwendungsbereich;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void BtVollanwendungsbereich_Click(object sender, EventArgs e)
        {
            Anwendungsbereich = Anwendungsbereich.Vollanwendungsbereich;
            DialogResult = DialogResult.OK;
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            tlpButtons = new TableLayoutPanel();
            btVollanwendungsbereich = new Button();
            btVollausnahmebereich = new Button();
            btTeilanwendungsbereich = new Button();
            tlpButtons.SuspendLayout();
            SuspendLayout();

            tlpButtons.AutoSize = true;
            tlpButtons.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tlpButtons.ColumnCount = 3;
            tlpButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33333F));
            tlpButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33333F));
            tlpButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33333F));
            tlpButtons.Controls.Add(btVollanwendungsbereich, 0, 0);
            tlpButtons.Controls.Add(btVollausnahmebereich, 2, 0);
            tlpButtons.Controls.Add(btTeilanwendungsbereich, 1, 0);
            tlpButtons.Dock = DockStyle.Fill;
            tlpButtons.Location = new Point(0, 0);
            tlpButtons.MaximumSize = new Size(0, 120);
            tlpButtons.Name = "tlpButtons";
            tlpButtons.RowCount = 1;
            tlpButtons.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tlpButtons.Size = new Size(902, 109);
            tlpButtons.TabIndex = 0;

            btVollanwendungsbereich.AutoSize = true;
            btVollanwendungsbereich.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            btVollanwendungsbereich.Dock = DockStyle.Fill;
            btVollanwendungsbereich.Font = new Font("Microsoft Sans Serif", 15F, FontStyle.Regular, GraphicsUnit.Point, 0);
            btVollanwendungsbereich.Location = new Point(3, 3);
            btVollanwendungsbereich.Name = "btVollanwendungsbereich";
            btVollanwendungsbereich.Size = new Size(294, 103);
            btVollanwendungsbereich.TabIndex = 0;
            btVollanwendungsbereich.Text = "Angemessener Hauptmietzins\r\n\r\nVollanwendungsbereich";
            btVollanwendungsbereich.UseVisualStyleBackColor = true;

            btVollausnahmebereich.AutoSize = true;
            btVollausnahmebereich.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            btVollausnahmebereich.Dock = DockStyle.Fill;
            btVollausnahmebereich.Font = new Font("Microsoft Sans Serif", 15F, FontStyle.Regular, GraphicsUnit.Point, 0);
            btVollausnahmebereich.Location = new Point(603, 3);
            btVollausnahmebereich.Name = "btVollausnahmebereich";
            btVollausnahmebereich.Size = new Size(296, 103);
            btVollausnahmebereich.TabIndex = 2;
            btVollausnahmebereich.Text = "Freier Hauptmietzins\r\n\r\nVollausnahmebereich";
            btVollausnahmebereich.UseVisualStyleBackColor = true;

            btTeilanwendungsbereich.AutoSize = true;
            btTeilanwendungsbereich.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            btTeilanwendungsbereich.Dock = DockStyle.Fill;
            btTeilanwendungsbereich.Font = new Font("Microsoft Sans Serif", 15F, FontStyle.Regular, GraphicsUnit.Point, 0);
            btTeilanwendungsbereich.Location = new Point(303, 3);
            btTeilanwendungsbereich.Name = "btTeilanwendungsbereich";
            btTeilanwendungsbereich.Size = new Size(294, 103);
            btTeilanwendungsbereich.TabIndex = 1;
            btTeilanwendungsbereich.Text = "Freier Hauptmietzins\r\n\r\nTeilanwendungsbereich";
            btTeilanwendungsbereich.UseVisualStyleBackColor = true;

            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            ClientSize = new Size(902, 109);
            Controls.Add(tlpButtons);
            Name = "FormSelectAnwendungsbereich";
            Text = "Anwendungsbereich auswählen";
            tlpButtons.ResumeLayout(false);
            tlpButtons.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }

    /// <summary>
    /// Asks whether a newer version should be downloaded; AcceptButton and CancelButton map Enter
    /// and Escape to the yes and no buttons.
    /// </summary>
    public class FormUpdateInfo : Form
    {
        private IContainer components;
        private Label labelInfoText;
        private Label labelCurrentVersion;
        private Label labelAvailableVersion;
        private Label labelCurrentVersionNumber;
        private Label labelAvailableVersionNumber;
        private TableLayoutPanel tableLayoutPanel1;
        private TableLayoutPanel tableLayoutPanel2;
        private TableLayoutPanel tableLayoutPanel3;
        private Button btYes;
        private Button btNo;
        private CheckBox cbDoNotShowAgain;

        Version CurrentVersion { get; }
        Version AvailableVersion { get; }

        public FormUpdateInfo(
            Version currentVersion,
            Version availableVersion)
        {
            if (currentVersion == null)
            {
                throw new ArgumentNullException(nameof(currentVersion));
            }
            if (availableVersion == null)
            {
                throw new ArgumentNullException(nameof(availableVersion));
            }
            CurrentVersion = currentVersion;
            AvailableVersion = availableVersion;
            InitializeComponent();
            // Major plus two-digit minor; build and revision are dropped. For example, 3.5 gives
            // "3.05" and 3.12 gives "3.12", while a minor of 123 prints in full as "3.123".
            labelCurrentVersionNumber.Text = String.Format(
                CultureInfo.InvariantCulture,
                "{0}.{1:00}",
                currentVersion.Major,
                currentVersion.Minor);
            labelAvailableVersionNumber.Text = String.Format(
                CultureInfo.InvariantCulture,
                "{0}.{1:00}",
                availableVersion.Major,
                availableVersion.Minor);
            // Fills the "___" placeholder in the checkbox text with the formatted available
            // version, so this must run after that label's text is set.
            cbDoNotShowAgain.Text = cbDoNotShowAgain.Text.Replace("___", labelAvailableVersionNumber.Text);
            btYes.Image = null;
            btNo.Image = null;
            btYes.Click += OnYesClick;
            btNo.Click += OnNoClick;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            // Runs on every close, whatever the answer, so an unchecked box writes 0 and overrides
            // an earlier suppression. The stored major and minor are those of the available
            // version the suppression refers to. Registry.SetValue creates the key if it is
            // missing.
            try
            {
                Microsoft.Win32.Registry.SetValue(
                    "HKEY_CURRENT_USER\\Software\\VALRODEX-EDV AG\\CYLANOR",
                    "SuppressVersionCheck",
                    cbDoNotShowAgain.Checked ? 1 : 0,
                    Microsoft.Win32.RegistryValueKind.DWord);
                Microsoft.Win32.Registry.SetValue(
                    "HKEY_CURRENT_USER\\Software\\VALRODEX-EDV AG\\CYLANOR",
                    "SuppressVersionCheckMajor",
                    AvailableVersion.Major,
                    Microsoft.Win32.RegistryValueKind.DWord);
                Microsoft.Win32.Registry.SetValue(
                    "HKEY_CURRENT_USER\\Software\\VALRODEX-EDV AG\\CYLANOR",
                    "SuppressVersionCheckMinor",
                    AvailableVersion.Minor,
                    Microsoft.Win32.RegistryValueKind.DWord);
            }
            catch (Exception ex) when (ex is UnauthorizedAccessException || ex is System.Security.SecurityException || ex is ArgumentNullException || ex is ArgumentException)
            { }
        }

        private void OnNoClick(object sender, EventArgs e)
        {
            // Setting a non-None DialogResult closes a modal form, which then runs OnFormClosing
            // and saves the checkbox state.
            DialogResult = DialogResult.No;
        }

        private void OnYesClick(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Yes;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            labelInfoText = new Label();
            labelCurrentVersion = new Label();
            labelAvailableVersion = new Label();
            labelCurrentVersionNumber = new Label();
            labelAvailableVersionNumber = new Label();
            tableLayoutPanel1 = new TableLayoutPanel();
            tableLayoutPanel2 = new TableLayoutPanel();
            tableLayoutPanel3 = new TableLayoutPanel();
            btYes = new Button();
            btNo = new Button();
            cbDoNotShowAgain = new CheckBox();
            tableLayoutPanel1.SuspendLayout();
            tableLayoutPanel2.SuspendLayout();
            tableLayoutPanel3.SuspendLayout();
            SuspendLayout();

            labelInfoText.Anchor = AnchorStyles.None;
            labelInfoText.AutoSize = true;
            labelInfoText.Location = new Point(37, 31);
            labelInfoText.Margin = new Padding(20);
            labelInfoText.Name = "labelInfoText";
            labelInfoText.Size = new Size(505, 13);
            labelInfoText.TabIndex = 0;
            labelInfoText.Text = "Es ist eine neuere Version von CYLANOR verfügbar. Möchten Sie die neue Version herunterladen?";

            labelCurrentVersion.AutoSize = true;
            labelCurrentVersion.Location = new Point(5, 5);
            labelCurrentVersion.Margin = new Padding(5);
            labelCurrentVersion.Name = "labelCurrentVersion";
            labelCurrentVersion.Size = new Size(85, 13);
            labelCurrentVersion.TabIndex = 1;
            labelCurrentVersion.Text = "aktuelle Version:";

            labelAvailableVersion.AutoSize = true;
            labelAvailableVersion.Location = new Point(5, 28);
            labelAvailableVersion.Margin = new Padding(5);
            labelAvailableVersion.Name = "labelAvailableVersion";
            labelAvailableVersion.Size = new Size(99, 13);
            labelAvailableVersion.TabIndex = 2;
            labelAvailableVersion.Text = "verfügbare Version:";

            labelCurrentVersionNumber.AutoSize = true;
            labelCurrentVersionNumber.Location = new Point(114, 5);
            labelCurrentVersionNumber.Margin = new Padding(5);
            labelCurrentVersionNumber.Name = "labelCurrentVersionNumber";
            labelCurrentVersionNumber.Size = new Size(35, 13);
            labelCurrentVersionNumber.TabIndex = 3;
            labelCurrentVersionNumber.Text = "label4";

            labelAvailableVersionNumber.AutoSize = true;
            labelAvailableVersionNumber.Location = new Point(114, 28);
            labelAvailableVersionNumber.Margin = new Padding(5);
            labelAvailableVersionNumber.Name = "labelAvailableVersionNumber";
            labelAvailableVersionNumber.Size = new Size(35, 13);
            labelAvailableVersionNumber.TabIndex = 4;
            labelAvailableVersionNumber.Text = "label5";

            tableLayoutPanel1.Anchor = AnchorStyles.None;
            tableLayoutPanel1.AutoSize = true;
            tableLayoutPanel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tableLayoutPanel1.ColumnCount = 2;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel1.Controls.Add(labelCurrentVersion, 0, 0);
            tableLayoutPanel1.Controls.Add(labelAvailableVersionNumber, 1, 1);
            tableLayoutPanel1.Controls.Add(labelCurrentVersionNumber, 1, 0);
            tableLayoutPanel1.Controls.Add(labelAvailableVersion, 0, 1);
            tableLayoutPanel1.Location = new Point(212, 91);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 2;
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.Size = new Size(154, 46);
            tableLayoutPanel1.TabIndex = 5;

            tableLayoutPanel2.AutoSize = true;
            tableLayoutPanel2.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tableLayoutPanel2.ColumnCount = 1;
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel2.Controls.Add(tableLayoutPanel3, 0, 2);
            tableLayoutPanel2.Controls.Add(labelInfoText, 0, 0);
            tableLayoutPanel2.Controls.Add(tableLayoutPanel1, 0, 1);
            tableLayoutPanel2.Controls.Add(cbDoNotShowAgain, 0, 3);
            tableLayoutPanel2.Dock = DockStyle.Fill;
            tableLayoutPanel2.Location = new Point(0, 0);
            tableLayoutPanel2.Name = "tableLayoutPanel2";
            tableLayoutPanel2.RowCount = 4;
            tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            tableLayoutPanel2.RowStyles.Add(new RowStyle());
            tableLayoutPanel2.RowStyles.Add(new RowStyle());
            tableLayoutPanel2.Size = new Size(579, 224);
            tableLayoutPanel2.TabIndex = 6;

            tableLayoutPanel3.Anchor = AnchorStyles.None;
            tableLayoutPanel3.AutoSize = true;
            tableLayoutPanel3.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tableLayoutPanel3.ColumnCount = 2;
            tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tableLayoutPanel3.Controls.Add(btYes, 0, 0);
            tableLayoutPanel3.Controls.Add(btNo, 1, 0);
            tableLayoutPanel3.Location = new Point(246, 162);
            tableLayoutPanel3.Margin = new Padding(10);
            tableLayoutPanel3.Name = "tableLayoutPanel3";
            tableLayoutPanel3.RowCount = 1;
            tableLayoutPanel3.RowStyles.Add(new RowStyle());
            tableLayoutPanel3.Size = new Size(86, 29);
            tableLayoutPanel3.TabIndex = 7;

            btYes.AutoSize = true;
            btYes.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            btYes.Dock = DockStyle.Fill;
            btYes.Location = new Point(3, 3);
            btYes.Name = "btYes";
            btYes.Size = new Size(37, 23);
            btYes.TabIndex = 0;
            btYes.Text = "ja";
            btYes.TextImageRelation = TextImageRelation.ImageBeforeText;
            btYes.UseVisualStyleBackColor = true;

            btNo.AutoSize = true;
            btNo.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            btNo.Dock = DockStyle.Fill;
            btNo.Location = new Point(46, 3);
            btNo.Name = "btNo";
            btNo.Size = new Size(37, 23);
            btNo.TabIndex = 1;
            btNo.Text = "nein";
            btNo.TextImageRelation = TextImageRelation.ImageBeforeText;
            btNo.UseVisualStyleBackColor = true;

            cbDoNotShowAgain.Anchor = AnchorStyles.Top;
            cbDoNotShowAgain.AutoSize = true;
            cbDoNotShowAgain.Location = new Point(142, 204);
            cbDoNotShowAgain.Name = "cbDoNotShowAgain";
            cbDoNotShowAgain.Size = new Size(294, 17);
            cbDoNotShowAgain.TabIndex = 8;
            cbDoNotShowAgain.Text = "Diese Informatin für die Version ___ nicht mehr anzeigen.";
            cbDoNotShowAgain.UseVisualStyleBackColor = true;

            AcceptButton = btYes;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            CancelButton = btNo;
            ClientSize = new Size(579, 224);
            Controls.Add(tableLayoutPanel2);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FormUpdateInfo";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Update verfügbar";
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            tableLayoutPanel2.ResumeLayout(false);
            tableLayoutPanel2.PerformLayout();
            tableLayoutPanel3.ResumeLayout(false);
            tableLayoutPanel3.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }

    /// <summary>
    /// Standard window
    /// </summary>
    public class FormVertrag : Form
    {
        private IContainer components;

        /// <summary>
        /// Creates a new instance
        /// </summary>
        public FormVertrag() : base()
        {
            InitializeComponent();
            // Applied after InitializeComponent, so with GrowAndShrink the designer's fixed client
            // size gives way to the size of the form's contents.
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            AutoSize = true;
        }

        /// <summary>
        /// Gets whether the optional "Gebührenberechnung" setting should be shown
        /// </summary>
        public virtual bool ShowGebuehrenberechnungSetting
        {
            get
            {
                // A substring test on the whole command line, so any argument or path containing
                // this text, such as "--showGebuehrenX", also turns the setting on.
                return Environment.CommandLine.Contains("--showGebuehren");
            }
        }

        /// <summary>
        /// Converts the window´s settings to a XmlDocument
        /// </summary>
        /// <returns></returns>
        public virtual System.Xml.XmlDocument SaveToXml()
        {
            // With no resolver, the document fetches no external resources.
            var doc = new System.Xml.XmlDocument() { XmlResolver = null };
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "UTF-8", "yes"));
            var root = doc.CreateElement("Document");
            doc.AppendChild(root);
            // The base XmlSyncFields does nothing, so the base class produces only the declaration
            // and an empty "Document" root.
            XmlSyncFields(root, XmlDirection.SaveToXml);
            return doc;
        }

        /// <summary>
        /// Sets the window`s settings from the provided XmlDocument
        /// </summary>
        /// <param name="doc"></param>
        public virtual void LoadFromXml(System.Xml.XmlDocument doc)
        {
            if (doc == null) { throw new ArgumentNullException(nameof(doc)); }
            // The root element's name is not checked, and a document without a root passes null on
            // to XmlSyncFields.
            XmlSyncFields(doc.DocumentElement, XmlDirection.LoadFromXml);
        }

        /// <summary>
        /// Syncs window´s settings with a XmlDocument
        /// </summary>
        /// <param name="root"></param>
        /// <param name="direction"></param>
        public virtual void XmlSyncFields(System.Xml.XmlNode root, XmlDirection direction)
        { }

        /// <summary>
        /// Saves the window´s settings to the provided filename
        /// </summary>
        /// <param name="filename"></param>
        public virtual void SaveToFile(string filename)
        {
            // A null or empty name returns without writing. Save errors are not caught here,
            // unlike in LoadFromFile.
            if (String.IsNullOrEmpty(filename)) { return; }
            SaveToXml().Save(filename);
        }

        /// <summary>
        /// Loads the window´s settings from the provided filename
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="xmlExtensions"></param>
        public virtual void LoadFromFile(string filename, params string[] xmlExtensions)
        {
            if (String.IsNullOrEmpty(filename)) { return; }
            var extension = System.IO.Path.GetExtension(filename);
            // GetExtension includes the leading dot, so the allowed entries must include it as
            // well: ".xml" matches "a.XML", but "xml" matches nothing. With no extensions passed,
            // every file is rejected.
            if (Array.Exists(xmlExtensions, i => String.Equals(i, extension, StringComparison.OrdinalIgnoreCase)))
            {
                try
                {
                    System.Xml.XmlDocument doc = new System.Xml.XmlDocument() { XmlResolver = null };
                    using (var fs = System.IO.File.OpenRead(filename))
                    {
                        // DTDs are skipped and no resolver is set, so loading does not fetch
                        // external entities.
                        using (var reader = new System.Xml.XmlTextReader(fs) { XmlResolver = null, DtdProcessing = System.Xml.DtdProcessing.Ignore })
                        {
                            doc.Load(reader);
                        }
                    }
                    // Inside the try, so exceptions thrown by a derived XmlSyncFields also end in
                    // the message box rather than reaching the caller.
                    LoadFromXml(doc);
                }
                catch (Exception ex)
                {
                    // The error is shown and not rethrown, so the caller cannot tell a failed load
                    // from a successful one.
                    MessageBox.Show("Fehler beim Laden der Datei " + filename + ": "
                        + Environment.NewLine + Environment.NewLine
                        + ex.Message);
                }
            }
            else
            {
                MessageBox.Show("Ungültiges Dateiformat / Ungültige Dateierweiterung: " + filename);
            }
        }

        /// <summary>
        /// Mono sizes an AutoSize GroupBox from the bounds of its Dock=Fill child, not from the
        /// child's preferred size, so both grow on every layout pass. Undocked, the child keeps
        /// its preferred size and the box wraps it. Runs before the forms size their tabs.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // The Mono.Runtime type resolves only under Mono. Both adjustments run before
            // base.OnLoad raises Load, so Load handlers already see the changed controls.
            if (Type.GetType("Mono.Runtime") != null) { UndockGroupBoxChildren(this); ClearChangingTextOnKeyDown(this); }
            base.OnLoad(e);
        }

        /// <summary>
        /// Looked up once for the process and used only on the Mono path.
        /// </summary>
        private static readonly System.Reflection.PropertyInfo changingText = typeof(UpDownBase).GetProperty("ChangingText",
            System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);

        /// <summary>
        /// Mono's UpDownBase, unlike .NET's, leaves ChangingText set when it writes a spinner's text
        /// unchanged (from the start, and after Enter or a validation), so the next typed change is
        /// taken for its own: UserEdit stays false and Value keeps the old number. Cleared on every
        /// key, before the key reaches the text, as .NET clears it after every write.
        /// </summary>
        private static void ClearChangingTextOnKeyDown(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                if (c is NumericUpDown)
                {
                    // The sender is the spinner itself, which derives from UpDownBase. Only
                    // spinners present at load time get this handler.
                    c.KeyDown += (sender, args) => changingText.SetValue(sender, false);
                }
                // Recurses into every child, so spinners nested in panels, tabs or group boxes are
                // reached.
                ClearChangingTextOnKeyDown(c);
            }
        }

        private static void UndockGroupBoxChildren(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                // Applies only to a Fill child of an auto-sizing GroupBox. The child is placed at
                // the box's display rectangle origin, inside the border and caption, at its
                // preferred size. Recursion then continues into the child.
                if (parent is GroupBox && parent.AutoSize && c.Dock == DockStyle.Fill) { c.Dock = DockStyle.None; c.Bounds = new Rectangle(parent.DisplayRectangle.Location, c.PreferredSize); }
                UndockGroupBoxChildren(c);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(460, 291);
            Icon = Bitmaps.IconHouse;
            Name = "FormVertrag";
            StartPosition = FormStartPosition.CenterParent;
            Text = "FormVertrag";
            ResumeLayout(false);
        }
    }
}
