/*
 * A WinForms block that shows a fee, a monthly rent with a VAT checkbox, a derived yearly rent, a
 * date, a place and a number of enclosures. Typed nullable properties read and write these values
 * by parsing and formatting the text boxes. Place and date edits are passed on to the optional
 * linked CtrlBeiblatt and CtrlReferenz controls, sometimes after asking the user. On any form
 * other than FormGeschaeftsraum it hides the cost rows and serves as a signature block with an
 * editable date. XmlSyncFields moves every field to or from an XML node.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;

using Utilities;

namespace Cylanor {
    public partial class CtrlKosten : Cylanor.CtrlBase, IReadOnlyKosten, IReadOnlyUnterschrift {

        /// <summary>
        /// True once edOrt's text has changed since the last reset, so the Beiblatt prompt only
        /// appears after a real edit; assigning Ort through the property also raises TextChanged
        /// and sets it.
        /// </summary>
        private bool ortIsChanged = false;

        public CtrlBeiblatt CtrlBeiblatt { get; set; }
        public CtrlReferenz CtrlReferenz { get; set; }

        protected void OnOrtEnter(object sender, EventArgs args) {
            this.ortIsChanged = false;
        }
        protected void OnOrtChanged(object sender, EventArgs args) {
            this.ortIsChanged = true;
        }
        protected void OnOrtValidating(object sender, CancelEventArgs args) {
            // The prompt only appears when the text changed and a Beiblatt is linked; the flag is
            // cleared afterwards whatever the answer, so leaving the box again without editing
            // asks nothing.
            if (this.ortIsChanged && CtrlBeiblatt != null &&
                DialogResult.Yes == MessageBox.Show(
                    $"Ort des Beiblattes auch auf {Ort} setzen?",
                    "Beiblatt aktualisieren",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1))
            {
                CtrlBeiblatt.Ort = Ort;
            }
            ortIsChanged = false;
        }

        [System.ComponentModel.Browsable(false)]
        public decimal? Gebuehren {
            get {
                // A blank or unparsable fee both come back as null; parsing uses the current
                // culture.
                if (String.IsNullOrWhiteSpace(this.edGebuehren.Text)) {
                    return null;
                }
                decimal value;
                if (Decimal.TryParse(this.edGebuehren.Text, out value))
                    return value;
                else
                    return null;
            }
            set {
                this.edGebuehren.Text = NullableUtils.ToString(value, "0.00");
            }
        }

        [System.ComponentModel.Browsable(false)]
        public decimal? MietzinsProMonat {
            get {
                // There is no blank check here, but TryParse fails on empty text, so an empty box
                // also gives null.
                decimal value;
                if (Decimal.TryParse(this.edMietzinsProMonat.Text, out value))
                    return value;
                else
                    return null;
            }
            set {
                this.edMietzinsProMonat.Text = NullableUtils.ToString(value, "0.00");
            }
        }

        [System.ComponentModel.Browsable(false)]
        public decimal? MietzinsProJahr {
            get {
                // Reads back whatever text the read-only box holds, which the monthly-rent
                // callback in the constructor keeps at twelve times the monthly value.
                decimal value;
                if (Decimal.TryParse(this.edMietzinsProJahr.Text, out value))
                    return value;
                else
                    return null;
            }
            set {
                this.edMietzinsProJahr.Text = NullableUtils.ToString(value, "0.00");
            }
        }

        public string Ort {
            get {
                return this.edOrt.Text;
            }
            set {
                this.edOrt.Text = value;
            }
        }

        public DateTime? Datum {
            get {
                // Parsed with the current culture, while the setter writes dd.MM.yyyy.
                DateTime value;
                if (DateTime.TryParse(this.edDatum.Text, out value))
                    return value;
                else
                    return null;
            }
            set {
                this.edDatum.Text = NullableUtils.ToString(value, "dd.MM.yyyy");
            }
        }

        public int? Beilagen {
            get {
                int value;
                if (Int32.TryParse(this.edBeilagen.Text, out value))
                    return value;
                else
                    return null;
            }
            set {
                this.edBeilagen.Text = NullableUtils.ToString(value, "0");
            }
        }

        public bool MietzinsInklUSt {
            get {
                return cbMietzinsProMonatInklUSt.Checked;
            }
            set {
                cbMietzinsProMonatInklUSt.Checked = value;
            }
        }

        public CtrlKosten() {
            InitializeComponent();
            this.edOrt.TextChanged += OnOrtChanged;
            this.edOrt.Validating += OnOrtValidating;
            // After the monthly rent is checked, the yearly rent is recomputed, e.g. 850.00 gives
            // 10200.00; an empty or invalid month clears it, and an equal value is not rewritten.
            CtrlBase.SetDecimalValidator(this.edMietzinsProMonat, "einen gültigen Betrag", "0.00", null, (sender, e) => {
                if (MietzinsProMonat == null) {
                    MietzinsProJahr = null;
                }
                else {
                    decimal proJahr = (MietzinsProMonat ?? default(decimal)) * 12m;
                    if (proJahr != MietzinsProJahr)
                        MietzinsProJahr = proJahr;
                }
            });
            // A checked date is copied to the reference's Datum and to the Beiblatt's
            // MietvertragGeschlossenAm, without asking.
            CtrlBase.SetDateValidator(this.edDatum, "ein gültiges Datum", null, (sender, e) =>
            {
                if (this.CtrlReferenz != null)
                    this.CtrlReferenz.Datum = Datum;
                if (this.CtrlBeiblatt != null)
                    this.CtrlBeiblatt.MietvertragGeschlossenAm = Datum;
            });
            CtrlBase.SetIntegerValidator(this.edBeilagen, "eine gültige Anzahl", "0", null, null);
        }

        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);
            // Returns early in the designer, before the FindForm lookup below.
            if (DesignMode)
                return;
            // The date can only be typed in this signature layout; on FormGeschaeftsraum it stays
            // read-only.
            if (FindForm().GetType() != typeof(FormGeschaeftsraum)) {
                gbKosten.Text = "Unterschrift";
                labelGebuehren.Visible = false;
                edGebuehren.Visible = false;
                labelMietzinsProMonat.Visible = false;
                edMietzinsProMonat.Visible = false;
                cbMietzinsProMonatInklUSt.Visible = false;
                labelMietzinsProJahr.Visible = false;
                edMietzinsProJahr.Visible = false;
                edDatum.ReadOnly = false;
            }
        }

        /// <summary>
        /// Unlike the validator callback, this asks whether the Beiblatt's own Datum should follow,
        /// and only when the two dates differ; Modified is cleared afterwards.
        /// </summary>
        protected void OnDatumValidated(object sender, EventArgs args) {
            TextBox edDatum = sender as TextBox;
            if (edDatum != null) {
                if (this.CtrlReferenz != null)
                    this.CtrlReferenz.Datum = Datum;
                bool beiblattDatum = false;
                if (CtrlBeiblatt != null && CtrlBeiblatt.Datum != Datum)
                    beiblattDatum = DialogResult.Yes == MessageBox.Show(
                        $"Datum des Beiblattes auch auf {NullableUtils.ToString(Datum, "dd.MM.yyyy")} setzen?",
                        "Beiblatt aktualisieren",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                UpdateDatum(beiblattDatum);
                edDatum.Modified = false;
            }
        }

        /// <summary>
        /// The Beiblatt's MietvertragGeschlossenAm is set whenever a Beiblatt is linked; its Datum
        /// changes only when beiblattDatum is true.
        /// </summary>
        public void UpdateDatum(bool beiblattDatum) {
            if (this.CtrlBeiblatt != null) {
                this.CtrlBeiblatt.MietvertragGeschlossenAm = Datum;
                if (beiblattDatum)
                    CtrlBeiblatt.Datum = Datum;
            }
            if (this.CtrlReferenz != null)
                this.CtrlReferenz.Datum = Datum;
        }

        /// <summary>
        /// The direction chosen by dir decides whether the controls are read or written; text boxes
        /// and the checkbox are passed in separate arrays because their types differ.
        /// </summary>
        public void XmlSyncFields(XmlNode part, XmlDirection dir) {
            Utils.XmlSyncFields(part, dir, new TextBox[] { edGebuehren, edMietzinsProMonat, edMietzinsProJahr, edDatum, edOrt, edBeilagen });
            Utils.XmlSyncFields(part, dir, new CheckBox[] { cbMietzinsProMonatInklUSt });
        }
    }
}
