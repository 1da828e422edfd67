/*
 * Holds the reference fields Tür-Nr., Aufschreibung Nr., Gebühr and Datum and keeps two optionally
 * linked controls in step with them. When the date box validates, its parsed value goes to
 * CtrlKosten.Datum and CtrlBeiblatt.MietvertragGeschlossenAm. It also goes to CtrlBeiblatt.Datum
 * if that was empty or the user confirms. When the fee box validates, its value goes to
 * CtrlKosten.Gebuehren. Datum and Gebuehr parse the text with the current culture and yield null
 * when it can't be parsed, and on load the fee row is hidden when MainForm.HatGebuehren returns
 * false.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using System.Xml;
using Utilities;

namespace Cylanor {
    public partial class CtrlReferenz : CtrlBase, IReadOnlyReferenz {
        /// <summary>
        /// Optional links set by the host; while a link is null, date and fee changes are not
        /// passed on to it.
        /// </summary>
        public CtrlBeiblatt CtrlBeiblatt { get; set; }
        public CtrlKosten CtrlKosten { get; set; }

        protected void OnDatumValidated(object sender, EventArgs args) {
            TextBox tb = sender as TextBox;
            if (tb == null) {
                return;
            }
            // A Beiblatt with no date is overwritten without asking, and one that already has a
            // date is changed only if the user answers Yes. With no CtrlBeiblatt linked, the flag
            // stays false.
            bool updateBeiblattAsWell = false;
            if (this.CtrlBeiblatt != null) {
                if (!this.CtrlBeiblatt.Datum.HasValue) {
                    updateBeiblattAsWell = true;
                } else {
                    updateBeiblattAsWell = DialogResult.Yes == MessageBox.Show(
                        "Datum des Beiblattes auch auf " + NullableUtils.ToString(Datum, "dd.MM.yyyy", CultureInfo.CurrentCulture, "") + " setzen?",
                        "Beiblatt aktualisieren",
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question,
                        MessageBoxDefaultButton.Button1);
                }
            }
            // Runs whatever the answer, so MietvertragGeschlossenAm and CtrlKosten.Datum are
            // updated even when the user declines.
            UpdateDatum(updateBeiblattAsWell);
            tb.Modified = false;
        }

        /// <summary>
        /// Also callable from outside. An empty or unparsable date box gives null, which is then
        /// written to the linked controls as well.
        /// </summary>
        public void UpdateDatum(bool beiblattDatum) {
            if (this.CtrlBeiblatt != null) {
                this.CtrlBeiblatt.MietvertragGeschlossenAm = Datum;
                if (beiblattDatum) {
                    this.CtrlBeiblatt.Datum = Datum;
                }
            }
            if (this.CtrlKosten != null) {
                this.CtrlKosten.Datum = Datum;
            }
        }

        /// <summary>
        /// Pushes the parsed fee, which is null if the box is blank or unparsable.
        /// </summary>
        protected void OnGebuehrValidated(object sender, EventArgs args) {
            if (this.CtrlKosten != null) {
                this.CtrlKosten.Gebuehren = Gebuehr;
            }
        }
        #region Properties
        public string Tuernummer {
            get {
                return edTuernummer.Text;
            }
            set {
                edTuernummer.Text = value;
            }
        }

        public string Aufschreibungsnummer {
            get {
                return edAufschreibungsnummer.Text;
            }
            set {
                edAufschreibungsnummer.Text = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public decimal? Gebuehr {
            get {
                // Blank and unparsable text both give null, so callers can't tell them apart.
                if (string.IsNullOrWhiteSpace(edGebuehr.Text)) {
                    return null;
                }
                decimal d;
                if (decimal.TryParse(edGebuehr.Text, out d)) {
                    return d;
                }
                return null;
            }

            set {
                // Formats with two decimals in the current culture, so 12.5 shows as 12.50, or
                // 12,50 where the culture uses a comma. Null clears the box.
                edGebuehr.Text = NullableUtils.ToString(value, "0.00", CultureInfo.CurrentCulture, "");
            }
        }

        [System.ComponentModel.Browsable(false)]
        public DateTime? Datum {
            get {
                DateTime d;
                // Parses with the current culture and no fixed format, so any form the culture
                // accepts passes, not only dd.MM.yyyy. Empty or unparsable text gives null.
                if (DateTime.TryParse(edDatum.Text, out d)) {
                    return d;
                }
                return null;
            }

            set {
                // Writes two-digit day and month and a four-digit year, or leaves the box empty
                // for null.
                edDatum.Text = NullableUtils.ToString(value, "dd.MM.yyyy", CultureInfo.CurrentCulture, "");
            }
        }

        #endregion

        #region Data Handling
        /// <summary>
        /// Only these four boxes are exchanged through Utils.XmlSyncFields.
        /// </summary>
        public void XmlSyncFields(XmlNode part, XmlDirection dir) {
            Utils.XmlSyncFields(part, dir, edAufschreibungsnummer, edDatum, edGebuehr, edTuernummer);
        }
        #endregion

        #region Constructor/Destructor
        public CtrlReferenz() {
            InitializeComponent();
            // Validator setup needs the boxes that InitializeComponent creates, and the two
            // handlers are handed over as callbacks.
            CtrlBase.SetDateValidator(edDatum, "ein gültiges Datum", null, OnDatumValidated);
            CtrlBase.SetDecimalValidator(edGebuehr, "einen gültigen Betrag", "0.00", null, OnGebuehrValidated);
        }

        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);
            // Skipped in the designer. Below that, FindForm() must return the hosting form,
            // because its type tells MainForm.HatGebuehren whether it is a FormGeschaeftsraum.
            if (this.DesignMode) {
                return;
            }
            if (!MainForm.HatGebuehren(this.FindForm().GetType() == typeof(FormGeschaeftsraum))) {
                labelGebuehr.Visible = false;
                edGebuehr.Visible = false;
            }
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

    }
}
