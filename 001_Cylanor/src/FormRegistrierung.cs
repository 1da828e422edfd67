/*
 * Collects twelve text fields and two opt-in check boxes in a two-column table, builds a
 * RegistrationData from them on Registrieren and sends it through the main window's registrator to
 * its register address. The main window must not be null, since it supplies the registrator and
 * the licence state. After a reply is stored, the dialog reloads the registration so that the
 * licence flag and message are current before the result label is written. Schließen is the cancel
 * button and closes the dialog without sending.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Cylanor
{
    /// <summary>
    /// Takes the registration fields and sends them to the licence server of the main window. A
    /// registration the server accepts is stored and the licence checked again; a refusal is shown.
    /// </summary>
    public class FormRegistrierung : Form
    {
        private readonly MainForm mainForm;
        private TableLayoutPanel tlpFelder;
        private TextBox edSeriennummer, edFirma, edVorname, edName1, edName2, edStrasse, edNation, edBundesland, edPLZ, edOrt, edTelefon, edEmail;
        private CheckBox cbZusendungen, cbNewsletters;
        private Label labelMeldung;
        private Button btRegistrieren, btSchliessen;

        public FormRegistrierung(MainForm mainForm)
        {
            this.mainForm = mainForm ?? throw new ArgumentNullException(nameof(mainForm));
            InitializeComponent();
            btRegistrieren.Click += OnRegistrierenClick;
        }

        private void OnRegistrierenClick(object sender, EventArgs e)
        {
            var data = new RegistrationData
            {
                Seriennummer = edSeriennummer.Text,
                Firma = edFirma.Text,
                Vorname = edVorname.Text,
                Name1 = edName1.Text,
                Name2 = edName2.Text,
                Strasse = edStrasse.Text,
                Nation = edNation.Text,
                Bundesland = edBundesland.Text,
                PLZ = edPLZ.Text,
                Ort = edOrt.Text,
                Telefon = edTelefon.Text,
                Email = edEmail.Text,
                AllowSendingOfUpdateNotifications = cbZusendungen.Checked,
                AllowSendingOfNewsletters = cbNewsletters.Checked,
            };
            var registrator = mainForm.CreateRegistrator(data);
            var errors = new List<string>();
            var reply = registrator.SendRegistration(registrator.RegisterUrl, errors);
            string msg, msgTitle;
            // Success needs all three: a reply, no collected errors, and SaveRegistration
            // accepting the reply. Because of the short-circuit, SaveRegistration runs only for an
            // error-free reply.
            if (reply != null && errors.Count == 0 && registrator.SaveRegistration(reply, out msg, out msgTitle))
            {
                // The reload has to come first. IstRegistriert and Lizenzmeldung, read next, come
                // from the stored data, and the licence message is appended only when the reload
                // still finds the copy unregistered.
                mainForm.LoadRegistration();
                labelMeldung.ForeColor = SystemColors.ControlText;
                labelMeldung.Text = msgTitle + ": " + msg + (mainForm.IstRegistriert ? "" : Environment.NewLine + mainForm.Lizenzmeldung);
            }
            else
            {
                labelMeldung.ForeColor = Color.DarkRed;
                // Each collected error goes on its own line after the prefix.
                labelMeldung.Text = "Fehler beim Registrieren: " + String.Join(Environment.NewLine, errors);
            }
        }

        /// <summary>
        /// Each field adds two cells, label then box, so with two columns every field fills one row
        /// in call order.
        /// </summary>
        private TextBox AddFeld(string text)
        {
            var textBox = new TextBox { Width = 250 };
            tlpFelder.Controls.Add(new Label { Text = text, AutoSize = true, Anchor = AnchorStyles.Left });
            tlpFelder.Controls.Add(textBox);
            return textBox;
        }

        /// <summary>
        /// Spanning both columns gives the check box a row of its own, so the label and box pairs
        /// around it stay in their columns.
        /// </summary>
        private CheckBox AddOption(string text)
        {
            var checkBox = new CheckBox { Text = text, AutoSize = true };
            tlpFelder.Controls.Add(checkBox);
            tlpFelder.SetColumnSpan(checkBox, 2);
            return checkBox;
        }

        private void InitializeComponent()
        {
            tlpFelder = new TableLayoutPanel();
            SuspendLayout();

            tlpFelder.AutoSize = true;
            tlpFelder.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tlpFelder.ColumnCount = 2;
            tlpFelder.Dock = DockStyle.Fill;
            tlpFelder.Padding = new Padding(6);
            tlpFelder.Name = "tlpFelder";

            edSeriennummer = AddFeld("Seriennummer:");
            edFirma = AddFeld("Firma:");
            edVorname = AddFeld("Vorname:");
            edName1 = AddFeld("Name:");
            edName2 = AddFeld("Name 2:");
            edStrasse = AddFeld("Straße:");
            edNation = AddFeld("Land:");
            edBundesland = AddFeld("Bundesland:");
            edPLZ = AddFeld("PLZ:");
            edOrt = AddFeld("Ort:");
            edTelefon = AddFeld("Telefon:");
            edEmail = AddFeld("E-Mail:");
            cbZusendungen = AddOption("Update-Benachrichtigungen zusenden");
            cbNewsletters = AddOption("Newsletter zusenden");

            labelMeldung = new Label { AutoSize = true, MaximumSize = new Size(360, 0), Name = "labelMeldung" };
            tlpFelder.Controls.Add(labelMeldung);
            tlpFelder.SetColumnSpan(labelMeldung, 2);

            btRegistrieren = new Button { Text = "Registrieren", Image = Bitmaps.ButtonOk, TextImageRelation = TextImageRelation.ImageBeforeText, AutoSize = true, Name = "btRegistrieren" };
            btSchliessen = new Button { Text = "Schließen", Image = Bitmaps.ButtonCancel, TextImageRelation = TextImageRelation.ImageBeforeText, AutoSize = true, DialogResult = DialogResult.Cancel };
            tlpFelder.Controls.Add(btRegistrieren);
            tlpFelder.Controls.Add(btSchliessen);

            AcceptButton = btRegistrieren;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            CancelButton = btSchliessen;
            Controls.Add(tlpFelder);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FormRegistrierung";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Registrierung";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
