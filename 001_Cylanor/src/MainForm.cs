using System;
using System.ComponentModel;
using System.Configuration;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.Win32;
using Org.BouncyCastle.Crypto;
using Utilities.OnlineRegistration;
using Utilities.Web;

namespace Cylanor
{
    /// <summary>
    /// The main window: it opens the contract forms as their owner, keeps the registration and
    /// offers a newer version at start.
    /// </summary>
    public partial class MainForm : Form
    {
        /// <summary>
        /// The key FormUpdateInfo writes its opt-out to; the registration is kept there too.
        /// </summary>
        public const string RegistryKeyName = @"HKEY_CURRENT_USER\Software\VALRODEX-EDV AG\CYLANOR";

        private FlowLayoutPanel flpButtons;

        public MainForm()
        {
            InitializeComponent();
            AddVertragButtons();
            AddButton("Registrierung", Bitmaps.About, (sender, e) =>
            {
                using (var dlg = new FormRegistrierung(this))
                {
                    dlg.ShowDialog(this);
                }
            });
            AddButton("Beenden", Bitmaps.ButtonClose, (sender, e) => Close());

            RegisterUrl = Setting("OnlineRegistration.RegisterUrl");
            UnregisterUrl = Setting("OnlineRegistration.UnregisterUrl");
            UpdateUrl = Setting("UpdateUrl");
            UpdateDirectory = ConfigurationManager.AppSettings["UpdateDirectory"];
            LoadRegistration();
        }

        /// <summary>
        /// The registration data; never null. An unregistered copy holds the placeholder
        /// serial "______DRAVOTIX" and so runs as the basic licence.
        /// </summary>
        public IOnlineRegistrationData Registration { get; private set; }

        /// <summary>
        /// Whether the stored licence passed ValidateLizenz; the reason when not.
        /// </summary>
        public bool IstRegistriert { get; private set; }
        public string Lizenzmeldung { get; private set; }

        /// <summary>
        /// The addresses of the licence and update servers, from the program's .config.
        /// </summary>
        protected internal Uri RegisterUrl { get; protected set; }
        protected internal Uri UnregisterUrl { get; protected set; }
        protected Uri UpdateUrl { get; set; }
        protected string UpdateDirectory { get; set; }

        private static Uri Setting(string key)
        {
            string value = ConfigurationManager.AppSettings[key];
            return String.IsNullOrEmpty(value) ? null : new Uri(value);
        }

        /// <summary>
        /// Adds the contract buttons, where the contract forms are in the build.
        /// </summary>
        partial void AddVertragButtons();

        private void AddButton(string text, Image image, EventHandler click)
        {
            var button = new Button
            {
                Text = text,
                Image = image,
                TextImageRelation = TextImageRelation.ImageAboveText,
                Size = new Size(150, 60),
                UseVisualStyleBackColor = true,
            };
            button.Click += click;
            flpButtons.Controls.Add(button);
            // Two buttons a row; the window takes their size, as Mono does not grow it to a wrapping panel.
            int rows = (flpButtons.Controls.Count + 1) / 2;
            ClientSize = new Size(2 * (button.Width + button.Margin.Horizontal) + flpButtons.Padding.Horizontal,
                rows * (button.Height + button.Margin.Vertical) + flpButtons.Padding.Vertical);
        }

        public OnlineRegistrator CreateRegistrator(IOnlineRegistrationData data)
        {
            return new OnlineRegistrator(data)
            {
                RegistryKeyName = RegistryKeyName,
                RegisterUrl = RegisterUrl,
                UnregisterUrl = UnregisterUrl,
            };
        }

        /// <summary>
        /// Loads the registration from the registry and checks the licence for this version. A
        /// copy whose validation code does not fit (a code made with another key throws) runs
        /// unregistered, with the placeholder serial of the basic licence.
        /// </summary>
        public void LoadRegistration()
        {
            var data = new RegistrationData();
            var registrator = CreateRegistrator(data);
            registrator.LoadFromRegistry(out _, out _);
            Version version = typeof(MainForm).Assembly.GetName().Version;
            try
            {
                IstRegistriert = registrator.ValidateLizenz(version.Major, version.Minor, version.Build, out string invalidStmt);
                Lizenzmeldung = invalidStmt;
            }
            catch (CryptoException ex)
            {
                IstRegistriert = false;
                Lizenzmeldung = "Der Validierungscode ist ungültig: " + ex.Message;
            }
            if (!IstRegistriert)
            {
                data.Seriennummer = "______DRAVOTIX";
            }
            Registration = data;
            Text = IstRegistriert ? "CYLANOR" : "CYLANOR (nicht registriert)";
        }

        /// <summary>
        /// Whether a contract form shows the fee row: only the Geschäftsraum contract has fees, and
        /// their entry is the optional "Gebührenberechnung" setting (--showGebuehren).
        /// </summary>
        public static bool HatGebuehren(bool istGeschaeftsraum)
        {
            if (!istGeschaeftsraum)
            {
                return false;
            }
            using (var form = new FormVertrag())
            {
                return form.ShowGebuehrenberechnungSetting;
            }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            CheckForUpdate();
        }

        /// <summary>
        /// Asks the update server for its release files; the newest version in their names is
        /// offered when its Major.Minor (what FormUpdateInfo shows) is above this program's and the
        /// user has not turned the notice off for it. Without an answer the program starts as usual.
        /// </summary>
        private void CheckForUpdate()
        {
            if (UpdateUrl == null)
            {
                return;
            }
            var doc = WebUpdateUtils.GetRemoteXml(UpdateUrl, UpdateDirectory, out _);
            var release = (doc == null ? null : WebUpdateUtils.GetRemoteFiles(doc, UpdateDirectory, out _))?
                .Select(file => new { file.Url, Match = Regex.Match(file.Name, @"\d+\.\d+(\.\d+){0,2}") })
                .Where(file => file.Match.Success)
                .Select(file => new { file.Url, Version = new Version(file.Match.Value) })
                .OrderByDescending(file => file.Version)
                .FirstOrDefault();
            Version current = typeof(MainForm).Assembly.GetName().Version;
            if (release == null
                || new Version(release.Version.Major, release.Version.Minor) <= new Version(current.Major, current.Minor)
                || IsVersionCheckSuppressed(release.Version))
            {
                return;
            }
            using (var dlg = new FormUpdateInfo(current, release.Version))
            {
                if (dlg.ShowDialog(this) == DialogResult.Yes)
                {
                    OpenDownload(release.Url);
                }
            }
        }

        /// <summary>
        /// The opt-out FormUpdateInfo wrote when it last closed, for this Major.Minor.
        /// </summary>
        private static bool IsVersionCheckSuppressed(Version available)
        {
            return Registry.GetValue(RegistryKeyName, "SuppressVersionCheck", null) as int? == 1
                && Registry.GetValue(RegistryKeyName, "SuppressVersionCheckMajor", null) as int? == available.Major
                && Registry.GetValue(RegistryKeyName, "SuppressVersionCheckMinor", null) as int? == available.Minor;
        }

        /// <summary>
        /// Opens the download in the browser; where none is set up, the address is shown.
        /// </summary>
        protected virtual void OpenDownload(string url)
        {
            try
            {
                System.Diagnostics.Process.Start(url);
            }
            catch (Win32Exception)
            {
                MessageBox.Show(this, "Die neue Version kann hier heruntergeladen werden:" + Environment.NewLine + url, "Update");
            }
        }

        private void InitializeComponent()
        {
            flpButtons = new FlowLayoutPanel();
            SuspendLayout();

            flpButtons.Dock = DockStyle.Fill;
            flpButtons.Padding = new Padding(6);
            flpButtons.Name = "flpButtons";

            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(flpButtons);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Icon = Bitmaps.IconHouse;
            MaximizeBox = false;
            Name = "MainForm";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "CYLANOR";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
