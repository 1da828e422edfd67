/*
 * Builds the business-premises rental contract form on top of FormVertrag: it adjusts the
 * designer-built sub-controls, links them to one another, and computes the operating-cost share
 * from the floor areas entered. XmlSyncFields handles both loading and saving by passing one
 * direction flag to every sub-control. The print handler chains the sub-controls into a
 * PrintVertrag in a fixed section order. Saving and loading go through the inherited SaveToFile
 * and LoadFromFile, driven by the file buttons.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.Drawing;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Globalization;

using Utilities;

namespace Cylanor
{
    public partial class FormGeschaeftsraum : FormVertrag
    {
        public FormGeschaeftsraum()
        {
            InitializeComponent();

            // Sets every tab page to the system control color, whatever each page's own setting
            // is.
            foreach (TabPage page in this.tabControl.TabPages)
            {
                page.BackColor = SystemColors.Control;
            }

            // Replaces the long flag list set by the designer with the preset for business
            // premises.
            this.ctrlTopBeschreibung.VisibleControls = CtrlTopBeschreibung.ControlFlags.MietvertragGeschaeftsraum;

            this.fileOperationsButtons.FileFilter = "Mietvertag Geschäftsraum|*.mvgx";

            this.tabWeitereVereinbarungen.Text = "Weitere Vereinbarungen";
            this.ctrlWeitereVereinbarungen.Label = this.tabWeitereVereinbarungen.Text;

            // The designer leaves all of these peer references null. They must be assigned before
            // the user works with the form, because each control only reaches the others through
            // them.
            this.ctrlReferenz.CtrlBeiblatt = this.ctrlBeiblatt;
            this.ctrlReferenz.CtrlKosten = this.ctrlKosten;

            this.ctrlKosten.CtrlBeiblatt = this.ctrlBeiblatt;
            this.ctrlKosten.CtrlReferenz = this.ctrlReferenz;

            this.ctrlVertragsparteien.CtrlBeiblatt = this.ctrlBeiblatt;
            this.ctrlVertragsparteien.CtrlReferenz = this.ctrlReferenz;

            this.ctrlVertragsdauer.CtrlBefristeterMietzins = this.ctrlBefristeterMietzins;
            this.ctrlVertragsdauer.CtrlMietzinsZahlungUndBestandteile = this.ctrlMietzinsZahlungUndBestandteile;
            // These override the designer's settings. A custom notice period is hidden and a
            // notice reason is shown for this contract type.
            this.ctrlVertragsdauer.ShowKuendigungsfrist6Monatig = true;
            this.ctrlVertragsdauer.ShowKuendigungsfristBenutzerdefiniert = false;
            this.ctrlVertragsdauer.ShowKuendigungsgrund = true;

            this.ctrlMietzinsZahlungUndBestandteile.CtrlBefristeterMietzins = this.ctrlBefristeterMietzins;
            this.ctrlMietzinsZahlungUndBestandteile.CtrlVertragsdauer = this.ctrlVertragsdauer;

            // The designer turns §16 on; this form shows only the §18 part.
            this.ctrlErhoehungLtPar18Und16.ShowParagraph16 = false;

            // Runs when the floor-area input is validated. An entry that is empty or whitespace
            // counts as 0 and is skipped. A number is rewritten to two decimals in the current
            // culture, for example "50" becomes "50.00". Anything that does not parse shows a
            // message, counts as 0 and sets Cancel, so the input does not pass validation.
            this.ctrlTopBeschreibung.NutzflaecheValidating += delegate(object sender, CancelEventArgs e)
            {
                decimal nutzflaeche = 0;
                decimal gesamtnutzflaeche = 0;

                if (!string.IsNullOrWhiteSpace(this.ctrlTopBeschreibung.Nutzflaeche))
                {
                    if (!decimal.TryParse(this.ctrlTopBeschreibung.Nutzflaeche, out nutzflaeche))
                    {
                        nutzflaeche = 0;

                        MessageBox.Show("Sie müssen eine gültige Nutzfläche eingeben", "Ungültige Eingabe");
                        e.Cancel = true;
                    }
                    else
                    {
                        this.ctrlTopBeschreibung.Nutzflaeche = nutzflaeche.ToString("0.00", CultureInfo.CurrentCulture);
                    }
                }

                if (!string.IsNullOrWhiteSpace(this.ctrlTopBeschreibung.Gesamtnutzflaeche))
                {
                    if (!decimal.TryParse(this.ctrlTopBeschreibung.Gesamtnutzflaeche, out gesamtnutzflaeche))
                    {
                        gesamtnutzflaeche = 0;

                        MessageBox.Show("Sie müssen eine gültige Gesamtnutzflaeche eingeben", "Ungültige Eingabe");
                        e.Cancel = true;
                    }
                    else
                    {
                        this.ctrlTopBeschreibung.Gesamtnutzflaeche = gesamtnutzflaeche.ToString("0.00", CultureInfo.CurrentCulture);
                    }
                }

                // The share is computed only when both areas are non-zero and the unit is no
                // larger than the whole building. Example: 50 and 200 give 100 × 50 / 200 = 25 %,
                // and the field is locked. In every other case the field is unlocked for manual
                // entry, and any earlier value is left as it is.
                if ((nutzflaeche != 0) && (gesamtnutzflaeche != 0) && (nutzflaeche <= gesamtnutzflaeche))
                {
                    this.ctrlMietzinsanteile.BetreibskostenanteilEnabled = false;
                    this.ctrlMietzinsanteile.BetriebskostenanteilProzent = 100.0m * nutzflaeche / gesamtnutzflaeche;
                }
                else
                {
                    this.ctrlMietzinsanteile.BetreibskostenanteilEnabled = true;
                }
            };

            // The Covid-19 print option is hidden and switched off, so it cannot be printed from
            // this form.
            this.ctrlPrintButtons.ShowPrintCovid19 = false;
            this.ctrlPrintButtons.PrintCovid19 = false;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            // The tab size is computed here, after the form is shown, and only then is the form
            // centered. Centering uses the size just computed.
            TabControlLayout.CalculateSize(this.tabControl, 20, 10);
            this.CenterToParent();

            // Both dates start as today on every showing. A loaded file replaces them in
            // XmlSyncFields.
            this.ctrlReferenz.Datum = DateTime.Today;
            this.ctrlKosten.Datum = DateTime.Today;

            this.ctrlReferenz.UpdateDatum(true);
            // The fixed-term rent panel is usable only when the contract duration is set as
            // fixed-term.
            this.ctrlBefristeterMietzins.Enabled = ctrlVertragsdauer.IstBefristet;
        }

        /// <summary>
        /// One method serves load and save. Most controls get a named part inside the "Vertrag"
        /// contents. The payment-components and further-agreements controls receive the "Vertrag"
        /// element itself. The Beiblatt part sits beside "Vertrag" under the root parts, so a saved
        /// file keeps this same layout.
        /// </summary>
        public override void XmlSyncFields(XmlNode root, XmlDirection direction)
        {
            XmlElement rootPart = Utils.XmlGetParts(root);

            XmlElement vertragPart = Utils.XmlGetPart(rootPart, "Vertrag");
            XmlElement contentPart = Utils.XmlGetParts(vertragPart);

            this.ctrlReferenz.XmlSyncFields(Utils.XmlGetPart(contentPart, "Referenz"), direction);
            this.ctrlVertreter.XmlSyncFields(Utils.XmlGetPart(contentPart, "Vertreter"), direction);
            this.ctrlVertragsparteien.XmlSyncFields(Utils.XmlGetPart(contentPart, "Vertragsparteien"), direction);
            this.ctrlTopBeschreibung.XmlSyncFields(Utils.XmlGetPart(contentPart, "Topbeschreibung"), direction);
            this.ctrlVertragsdauer.XmlSyncFields(Utils.XmlGetPart(contentPart, "Vertragsdauer"), direction);
            this.ctrlMietzinsZahlungUndBestandteile.XmlSyncFields(vertragPart, direction);
            this.ctrlBefristeterMietzins.XmlSyncFields(Utils.XmlGetPart(contentPart, "BefristeterMietzins"), direction);
            this.ctrlErhoehungLtPar18Und16.XmlSyncFields(Utils.XmlGetPart(contentPart, "ErhoehterMietzins"), direction);
            this.ctrlMietzinsanteile.XmlSyncFields(Utils.XmlGetPart(contentPart, "Mietzinsanteile"), direction);
            this.ctrlIndexierung.XmlSyncFields(Utils.XmlGetPart(contentPart, "Indexierung"), direction);
            this.ctrlVersicherungen.XmlSyncFields(Utils.XmlGetPart(contentPart, "Versicherungen"), direction);
            this.ctrlWeitereVereinbarungen.XmlSyncFields(vertragPart, direction);
            this.ctrlKosten.XmlSyncFields(Utils.XmlGetPart(contentPart, "Gebuehren"), direction);
            this.ctrlBeiblatt.XmlSyncFields(Utils.XmlGetPart(rootPart, "Beiblatt"), direction);

            // After loading, the date is refreshed with false rather than the true used in
            // OnShown. The fees are copied from Referenz, so the two controls agree.
            if (direction == XmlDirection.LoadFromXml)
            {
                this.ctrlReferenz.UpdateDatum(false);
                this.ctrlKosten.Gebuehren = this.ctrlReferenz.Gebuehr;
            }
        }

        private void FileOperationsButtonsLoadFile(object sender, FileOperationEventArgs args)
        {
            // Files with either the .mvgx or the .xml extension are accepted.
            this.LoadFromFile(args.FileName, new string[] { ".mvgx", ".xml" });
        }

        private void FileOperationsButtonsSaveFile(object sender, FileOperationEventArgs args)
        {
            this.SaveToFile(args.FileName);
        }

        private void CtrlPrintButtonsPrint(object sender, PrintEventArgs args)
        {
            string seriennummer;

            // The serial number comes from the registration of the owning MainForm. Without such
            // an owner, a fixed string is printed instead.
            if (this.Owner is MainForm mainForm)
            {
                seriennummer = mainForm.Registration.Seriennummer;
            }
            else
            {
                seriennummer = "______DRAVOTIX";
            }

            // The line label for the §18 section depends on the duration: "b)" for a fixed-term
            // contract, "a)" otherwise.
            string zeilennummer = this.ctrlVertragsdauer.IstBefristet ? "b)" : "a)";
            
            // The order of the Append calls sets the order of the sections in the printed
            // contract. Sections with no control argument are fixed text blocks.
            PrintVertrag vertrag = new PrintVertrag("Geschaeft", Anwendungsbereich.None, seriennummer)
                .AppendTitle(this.ctrlReferenz)
                .AppendVertragsdaten(this.ctrlVertreter, this.ctrlReferenz)
                .AppendVertragsparteien(this.ctrlVertragsparteien)
                .AppendMietgegenstand(this.ctrlVertragsparteien, this.ctrlTopBeschreibung)
                .AppendVertragsdauer(this.ctrlVertragsdauer, false)
                .AppendMietzinsBestandteile(this.ctrlMietzinsZahlungUndBestandteile, this.ctrlVertragsdauer)
                .AppendMietzinsBefristet(this.ctrlBefristeterMietzins, this.ctrlVertragsdauer)
                .AppendMietzinsErhoehungLtPar18Und16(this.ctrlErhoehungLtPar18Und16, zeilennummer)
                .AppendIndex(this.ctrlIndexierung)
                .AppendBetriebskostenanteil(this.ctrlTopBeschreibung, this.ctrlMietzinsanteile)
                .AppendVersicherungen(this.ctrlVersicherungen)
                .AppendAufzugskostenanteil(this.ctrlMietzinsanteile)
                .AppendHeizkostenanteile(this.ctrlMietzinsanteile)
                .AppendMietzinsabsaetze(false)
                .AppendWartung()
                .AppendGebrauchUndDuldungspflichen()
                .AppendVeraenderungUndRueckstellung()
                .AppendAnzeigepflichten()
                .AppendSonstigeVereinbarungen(this.ctrlWeitereVereinbarungen)
                .AppendKosten(this.ctrlKosten)
                .AppendUnterschrift(this.ctrlKosten);

            // The Beiblatt is added last, and only when its print option is checked.
            if (this.ctrlPrintButtons.PrintBeiblatt)
            {
                vertrag.AppendBeiblatt(this.ctrlBeiblatt);
            }

            // args.Mode is passed through unchanged; it decides how the finished document is
            // output.
            vertrag.Print(args.Mode);
        }
    }
}
