/*
 * A rent-entry control: every amount box shares one Validating handler, which parses and reformats
 * the typed value, recomputes the total in edMietzinsSumme from the six component boxes, and ticks
 * the matching checkbox when a nonzero amount is entered. The shared Validated handler then pushes
 * the base rent into the linked CtrlBefristeterMietzins through UpdateBefristung, which only acts
 * once both CtrlVertragsdauer and CtrlBefristeterMietzins have been assigned. XmlSyncFields moves
 * the payment period, amounts and checkboxes between the controls and two parts of an XML node.
 * The typed properties read and write the boxes through GetValueAsDecimal and SetValue with a
 * two-decimal format.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using System.Globalization;

namespace Cylanor
{
    public partial class CtrlMietzinsZahlungUndBestandteile : CtrlBase, IReadOnlyMietzinsZahlungUndBestandteile
    {
        public CtrlBefristeterMietzins CtrlBefristeterMietzins { get; set; }

        public CtrlVertragsdauer CtrlVertragsdauer { get; set; }

        public bool ShowPauschalmietzins { 
            get { return mShowPauschalmietzins; }
            set { mShowPauschalmietzins = value; gbPauschalmietzins.Visible = value; }
        }

        bool mShowPauschalmietzins = true;

        /// <summary>
        /// The total is rebuilt from all six component boxes, with empty boxes counted as 0, and
        /// leaves out edPauschalmietzins. The sum box uses this same handler, so a value typed
        /// there is replaced by the recomputed total. For example, 500 + 100 + 80 gives 680.00. The
        /// checkbox is ticked only after a successful parse of a nonzero amount.
        /// </summary>
        protected void OnMietzinsValidating(object sender, CancelEventArgs args)
        {
            var mietzinsBox = sender as TextBox;
            if (mietzinsBox != null) {
                decimal? value;
                if (ValidateBetrag(mietzinsBox, args, out value)) {
                    this.Mietzins =  this.Hauptmietzins.GetValueOrDefault() +
                        this.SonstigeLeistungen.GetValueOrDefault() +
                        this.Betriebskosten.GetValueOrDefault() +
                        this.BesondereAufwendungen.GetValueOrDefault() +
                        this.HeizWarmwasserKuehlkosten.GetValueOrDefault() +
                        this.Umsatzsteuer.GetValueOrDefault();
                    if (value.GetValueOrDefault() != 0)
                    {
                        if(mietzinsBox == this.edBesondereAufwendungen)
                        {
                            this.cbBesondereAufwendungen.Checked = true;
                        }
                        if (mietzinsBox == this.edSonstigeLeistungen)
                        {
                            this.cbSonstigeLeistungen.Checked = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Empty or whitespace text is accepted with betrag set to null. Parsing uses
        /// decimal.TryParse with the current culture, so under a German culture "1200,5" becomes
        /// 1200.50 and is shown as "1200,50". On failure a message box appears and e.Cancel is set,
        /// which keeps focus in the box. The return value is !e.Cancel, so an event that was
        /// already cancelled on entry yields false even for valid text.
        /// </summary>
        public static bool ValidateBetrag(TextBox sender, CancelEventArgs e, out decimal? betrag)
        {
            if (sender == null) throw new ArgumentNullException("sender");
            if (e == null) throw new ArgumentNullException("e");
            betrag = null;

            if (!string.IsNullOrWhiteSpace(sender.Text))
            {
                decimal betragVal;
                if (decimal.TryParse(sender.Text, out betragVal)) {
                    betrag = betragVal;
                    sender.Text = betragVal.ToString("0.00", CultureInfo.CurrentCulture);
                }
                else {
                    System.Windows.Forms.MessageBox.Show("Sie müssen einen gültigen Betrag eingeben", "Ungültige Eingabe");
                    e.Cancel = true;
                }
            }

            return !e.Cancel;
        }

        /// <summary>
        /// This runs after any amount box validates, not only the base rent box, so the fixed-term
        /// figures are refreshed on every edit. The Modified flag is cleared afterwards.
        /// </summary>
        protected void OnMietzinsValidated(object sender, EventArgs args)
        {
            var mietzinsBox = sender as TextBox;
            if (mietzinsBox != null) {
                this.UpdateBefristung();
                mietzinsBox.Modified = false;
            }
        }

        /// <summary>
        /// Only the heating, hot-water and cooling checkboxes are hidden. The combined amount box
        /// stays visible.
        /// </summary>
        public bool ShowKosten { 
            get { return mShowKosten; } 
            set { 
                mShowKosten = value;
                this.flpKosten.Visible = value;
            }
        }
        bool mShowKosten = false;

        /// <summary>
        /// Returns the combo text rather than an index. Because DropDownStyle is not set, the user
        /// can also type free text here.
        /// </summary>
        public string Zahlungsperiode
        {
            get { return this.cmbZahlungsperiode.Text; }
        }

        [Browsable(false)]
        public decimal? Hauptmietzins
        {
            get { return GetValueAsDecimal(this.edMietzins); }
            set { SetValue(this.edMietzins, value, "0.00"); }
        }

        /// <summary>
        /// This property is read-only. Its box is filled only by typing or by XmlSyncFields.
        /// </summary>
        [Browsable(false)]
        public decimal? SonstigeLeistungen
        {
            get { return GetValueAsDecimal(this.edSonstigeLeistungen); }
        }

        public decimal? BesondereAufwendungen
        {
            get { return GetValueAsDecimal(this.edBesondereAufwendungen); }
            set { SetValue(this.edBesondereAufwendungen, value, "0.00"); }
        }

        public bool HatSonstigeLeistungen
        {
            get { return this.cbSonstigeLeistungen.Checked; }
        }

        public bool HatBesondereAufwendungen
        {
            get { return this.cbBesondereAufwendungen.Checked; }
        }


        public bool HatHeizkosten
        {
            get { return this.cbHeizkosten.Checked; }
        }

        public bool HatWarmwasser
        {
            get { return this.cbWarmwasserkosten.Checked; }
        }

        public bool HatKuehlkosten
        {
            get { return this.cbKuehlkosten.Checked; }
        }

        public decimal? Pauschalmietzins
        {
            get { return GetValueAsDecimal(this.edPauschalmietzins); }
            set { SetValue(this.edPauschalmietzins, value, "0.00"); }
        }

        public bool KeineUStPauschalmietzins
        {
            get { return this.cbKeineUStPauschalmietzins.Checked; }
            set { this.cbKeineUStPauschalmietzins.Checked = value; }
        }

        public decimal? Betriebskosten
        {
            get { return GetValueAsDecimal(this.edBetriebskosten); }
            set { SetValue(this.edBetriebskosten, value, "0.00"); }
        }
        public decimal? HeizWarmwasserKuehlkosten
        {
            get { return GetValueAsDecimal(this.edHeizWarmasserKuehlkosten); }
            set { SetValue(this.edHeizWarmasserKuehlkosten, value, "0.00"); }
        }
        public decimal? Umsatzsteuer 
        {
            get { return GetValueAsDecimal(this.edUmsatzsteuer); }
            set { SetValue(this.edUmsatzsteuer, value, "0.00"); }
        }
        public bool KeineUSt
        {
            get { return this.cbKeineUSt.Checked; }
            set { this.cbKeineUSt.Checked = value; }
        }
        public decimal? Mietzins
        {
            get { return GetValueAsDecimal(this.edMietzinsSumme); }
            set { SetValue(this.edMietzinsSumme, value, "0.00"); }
        }

        /// <summary>
        /// The field defaults are overridden here: costs are shown and the flat-rent group is
        /// hidden. Index 0 selects "monatlich". Every amount box, including the sum box, gets both
        /// shared handlers.
        /// </summary>
        public CtrlMietzinsZahlungUndBestandteile()
        {
            InitializeComponent();
            this.cmbZahlungsperiode.SelectedIndex = 0;
            this.ShowKosten = true;
            edMietzins.Validating += OnMietzinsValidating;
            edMietzins.Validated += OnMietzinsValidated;
            edSonstigeLeistungen.Validating += OnMietzinsValidating;
            edSonstigeLeistungen.Validated += OnMietzinsValidated;
            edBetriebskosten.Validating += OnMietzinsValidating;
            edBetriebskosten.Validated += OnMietzinsValidated;
            edBesondereAufwendungen.Validating += OnMietzinsValidating;
            edBesondereAufwendungen.Validated += OnMietzinsValidated;
            edHeizWarmasserKuehlkosten.Validating += OnMietzinsValidating;
            edHeizWarmasserKuehlkosten.Validated += OnMietzinsValidated;
            edUmsatzsteuer.Validating += OnMietzinsValidating;
            edUmsatzsteuer.Validated += OnMietzinsValidated;
            cbKeineUSt.CheckedChanged += OnKeineUStChanged;
            edMietzinsSumme.Validating += OnMietzinsValidating;
            edMietzinsSumme.Validated += OnMietzinsValidated;
            ShowPauschalmietzins = false;
        }

        /// <summary>
        /// Ticking the box disables and clears the tax field. It then reruns the shared handler on
        /// that now-empty box, so the total is recomputed without tax. Unticking only re-enables
        /// the field and leaves the total unchanged.
        /// </summary>
        private void OnKeineUStChanged(object sender, EventArgs e)
        {
            edUmsatzsteuer.Enabled = !cbKeineUSt.Checked;
            if (cbKeineUSt.Checked) {
                Umsatzsteuer = null;
                OnMietzinsValidating(edUmsatzsteuer, new CancelEventArgs(false));
            }
        }

        /// <summary>
        /// Both text boxes and checkboxes are synced into the same "Mietzinsbestandteile" part. The
        /// payment period goes into its own "Zahlungsfrequenz" part.
        /// </summary>
        public void XmlSyncFields(XmlNode part, XmlDirection dir)
        {
            var parts = Utils.XmlGetParts(part);
            
            var zp = Utils.XmlGetPart(parts, "Zahlungsfrequenz");
            var mbs = Utils.XmlGetPart(parts, "Mietzinsbestandteile");

            Utils.XmlSyncFields(zp, dir, cmbZahlungsperiode);
            Utils.XmlSyncFields(mbs, dir, edMietzins, edSonstigeLeistungen, edBesondereAufwendungen, edBetriebskosten, edHeizWarmasserKuehlkosten, edUmsatzsteuer, edMietzinsSumme, edPauschalmietzins);
            Utils.XmlSyncFields(mbs, dir, cbBesondereAufwendungen, cbSonstigeLeistungen, cbHeizkosten, cbWarmwasserkosten, cbKuehlkosten, cbKeineUSt, cbKeineUStPauschalmietzins);
            // After loading, the handler is invoked with the control itself as sender.
            if (dir == XmlDirection.LoadFromXml) {
                OnMietzinsValidating(this, new CancelEventArgs(false));
            }
        }

        /// <summary>
        /// The fixed-term values are derived from the entered base rent as 75% of the open-ended
        /// rent. For a base rent of 750, the open-ended rent is 750 / 0.75 = 1000, the reduction is
        /// 1000 * 0.25 = 250, and the fixed-term rent is 750. All three values are cleared when the
        /// contract is not fixed-term or the base rent is empty.
        /// </summary>
        public void UpdateBefristung()
        {
            if (this.CtrlVertragsdauer == null || this.CtrlBefristeterMietzins == null) return;

            if (CtrlVertragsdauer.IstBefristet && this.Hauptmietzins.HasValue) {
                this.CtrlBefristeterMietzins.HauptmietzinsUnbefristet = this.Hauptmietzins / 0.75M;
                this.CtrlBefristeterMietzins.HauptmietzinsAbschlag = this.CtrlBefristeterMietzins.HauptmietzinsUnbefristet * 0.25M;
                this.CtrlBefristeterMietzins.HauptmietzinsBefristet = this.Hauptmietzins;
            }
            else {
                this.CtrlBefristeterMietzins.HauptmietzinsUnbefristet = null;
                this.CtrlBefristeterMietzins.HauptmietzinsAbschlag = null;
                this.CtrlBefristeterMietzins.HauptmietzinsBefristet = null;
            }
        }

    }
}
