/*
 * Shows and edits a rental contract form with eight tabs. Each tab hosts a custom control. The
 * constructor links these sibling controls to one another and derives the operating-cost share
 * from the usable areas. OnLoad hides the reference and representative blocks and fills in today's
 * date. XmlSyncFields copies every control's state to or from one XML tree, in the direction it is
 * given, and the file buttons route through it via LoadFromFile and SaveToFile. The print handler
 * builds one PrintVertrag by appending sections in a fixed order.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace Cylanor
{
    /// <summary>
    /// Inherits LoadFromFile and SaveToFile from FormVertrag, and overrides XmlSyncFields for the
    /// layout of this contract.
    /// </summary>
    public class FormKategorieD : Cylanor.FormVertrag
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TabPage tabVertrag;
        private CtrlPrintButtons ctrlPrintButtons;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabTop;
        private System.Windows.Forms.TabPage tabVertragsdauer;
        private System.Windows.Forms.TabPage tabHMZ;
        private System.Windows.Forms.TabPage tabVersicherungen;
        private System.Windows.Forms.TabPage tabWeitereVereinbarungen;
        private System.Windows.Forms.TabPage tabKosten;
        private System.Windows.Forms.TabPage tabBeiblatt;
        private System.Windows.Forms.TableLayoutPanel tlpPage1;
        private CtrlWeitereVereinbarungen ctrlWeitereVereinbarungen;
        private CtrlMietzinsanteile ctrlMietzinsanteile;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private CtrlVersicherungen ctrlVersicherungen;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private CtrlVertragsdauer ctrlVertragsdauer;
        private CtrlTopBeschreibung ctrlTopBeschreibung;
        private CtrlKosten ctrlKosten;
        private CtrlErhoehungLtPar18Und16 ctrlErhoehungLtPar18Und16;
        private CtrlBefristeterMietzins ctrlBefristeterMietzins;
        private FileOperationsButtons fileOperationsButtons;
        private CtrlBeiblatt ctrlBeiblatt;
        private CtrlReferenz ctrlReferenz;
        private CtrlVertreter ctrlVertreter;
        private CtrlVertragsparteien ctrlVertragsparteien;
        private System.Windows.Forms.Panel panelLine;
        private System.Windows.Forms.TableLayoutPanel tlpMain;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label labelTitle;
        private CtrlMietzinsZahlungUndBestandteile ctrlMietzinsZahlungUndBestandteile;

        /// <summary>
        /// InitializeComponent must run first, because every control field below stays null until
        /// it does.
        /// </summary>
        public FormKategorieD()
        {
            InitializeComponent();

            // Forces each tab page to the system control color, whatever the designer set for it.
            foreach (TabPage page in tabControl.TabPages)
            {
                page.BackColor = SystemColors.Control;
            }

            // Replaces the longer flag set assigned in InitializeComponent with the
            // MietvertragKategorieD set.
            ctrlTopBeschreibung.VisibleControls =
                CtrlTopBeschreibung.ControlFlags.MietvertragKategorieD;

            // The tab is renamed first, so the label copied from its text on the next line shows
            // the new title.
            tabWeitereVereinbarungen.Text = "Sonstige Vereinbarungen";
            ctrlWeitereVereinbarungen.Label = tabWeitereVereinbarungen.Text;

            fileOperationsButtons.FileFilter = @"Mietvertag Kategorie D|*.mvdx";

            // The designer leaves these sibling references null, so they must be assigned here
            // before any control uses one of them.
            ctrlReferenz.CtrlBeiblatt = ctrlBeiblatt;
            ctrlReferenz.CtrlKosten = ctrlKosten;

            ctrlKosten.CtrlBeiblatt = ctrlBeiblatt;
            ctrlKosten.CtrlReferenz = ctrlReferenz;

            ctrlVertragsparteien.CtrlBeiblatt = ctrlBeiblatt;
            ctrlVertragsparteien.CtrlReferenz = ctrlReferenz;

            ctrlVertragsdauer.CtrlBefristeterMietzins = ctrlBefristeterMietzins;
            ctrlVertragsdauer.CtrlMietzinsZahlungUndBestandteile = ctrlMietzinsZahlungUndBestandteile;

            ctrlMietzinsZahlungUndBestandteile.CtrlBefristeterMietzins = ctrlBefristeterMietzins;
            ctrlMietzinsZahlungUndBestandteile.CtrlVertragsdauer = ctrlVertragsdauer;
        
            // Runs when the area field is validated. Each non-blank value is parsed and rewritten
            // with two decimals in the current culture. A value that fails to parse shows a
            // message and sets e.Cancel, which keeps the validation from completing.
            ctrlTopBeschreibung.NutzflaecheValidating += (sender, e) =>
            {
                decimal nflaeche = 0, gesamtnflaeche = 0;

                if (!string.IsNullOrWhiteSpace(ctrlTopBeschreibung.Nutzflaeche))
                {
                    if (!decimal.TryParse(ctrlTopBeschreibung.Nutzflaeche, out nflaeche))
                    {
                        // TryParse already yields 0 on failure; the reset keeps the later check
                        // from using the value.
                        nflaeche = 0;
                        MessageBox.Show(@"Sie müssen eine gültige Nutzfläche eingeben", @"Ungültige Eingabe");
                        e.Cancel = true;
                    }
                    else
                    {
                        ctrlTopBeschreibung.Nutzflaeche = nflaeche.ToString(@"0.00", System.Globalization.CultureInfo.CurrentCulture);
                    }
                }

                if (!string.IsNullOrWhiteSpace(ctrlTopBeschreibung.Gesamtnutzflaeche))
                {
                    if (!decimal.TryParse(ctrlTopBeschreibung.Gesamtnutzflaeche, out gesamtnflaeche))
                    {
                        gesamtnflaeche = 0;
                        MessageBox.Show(@"Sie müssen eine gültige Gesamtnutzflaeche eingeben", @"Ungültige Eingabe");
                        e.Cancel = true;
                    }
                    else
                    {
                        ctrlTopBeschreibung.Gesamtnutzflaeche = gesamtnflaeche.ToString(@"0.00", System.Globalization.CultureInfo.CurrentCulture);
                    }
                }

                // Derives the share only for two nonzero areas with usable ≤ total. For example,
                // 50 of 200 gives 100 × 50 / 200 = 25 percent, and the field is locked. Otherwise
                // the field is unlocked for manual entry and keeps its last percentage. The guard
                // also rules out division by zero.
                if (nflaeche != 0 && gesamtnflaeche != 0 && nflaeche <= gesamtnflaeche)
                {
                    ctrlMietzinsanteile.BetreibskostenanteilEnabled = false;
                    ctrlMietzinsanteile.BetriebskostenanteilProzent = 100.0m * nflaeche / gesamtnflaeche;
                }
                else
                {
                    ctrlMietzinsanteile.BetreibskostenanteilEnabled = true;
                }
            };

            // Hides the Covid-19 option and clears it, so the print chain always receives false
            // here unless later loaded XML sets it.
            ctrlPrintButtons.ShowPrintCovid19 = false;
            ctrlPrintButtons.PrintCovid19 = false;

            // Overrides the designer title "Kosten und Unterschrift".
            tabKosten.Text = @"Unterschrift";
        }

        /// <summary>
        /// Runs after the constructor, once the form is about to be shown; base.OnLoad is called
        /// first.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Hidden blocks still take part in XmlSyncFields and in printing; only their
            // visibility changes.
            ctrlReferenz.Visible = false;
            ctrlVertreter.Visible = false;
            panelLine.Visible = false;

            TabControlLayout.CalculateSize(tabControl, 20, 10);

            CenterToParent();

            // Both dates start at today. On load from XML they are replaced, and XmlSyncFields
            // then calls UpdateDatum(false) instead of true.
            ctrlReferenz.Datum = DateTime.Today;
            ctrlKosten.Datum = DateTime.Today;
            ctrlReferenz.UpdateDatum(true);

            // Reflects the fixed-term state only as it is when the form loads.
            ctrlBefristeterMietzins.Enabled = ctrlVertragsdauer.IstBefristet;

            ctrlVertragsdauer.ShowKuendigungPerHalbjahr = false;
        }

        /// <summary>
        /// One method serves both directions, so saving and loading walk the same node paths in the
        /// same order. Most controls get a child of the "Vertrag" part. The rent-payment and
        /// agreements controls get the "Vertrag" element itself. Beiblatt and Covid19 sit beside
        /// "Vertrag" under the root parts.
        /// </summary>
        public override void XmlSyncFields(XmlNode root, XmlDirection direction)
        {
            XmlElement parts = Utils.XmlGetParts(root);
            XmlElement xml_vertrag = Utils.XmlGetPart(parts, "Vertrag");
            XmlElement xml_vertrag_parts = Utils.XmlGetParts(xml_vertrag);

            ctrlReferenz.XmlSyncFields(Utils.XmlGetPart(xml_vertrag_parts, "Referenz"), direction);
            ctrlVertreter.XmlSyncFields(Utils.XmlGetPart(xml_vertrag_parts, "Vertreter"), direction);
            ctrlVertragsparteien.XmlSyncFields(Utils.XmlGetPart(xml_vertrag_parts, "Vertragsparteien"), direction);
            ctrlTopBeschreibung.XmlSyncFields(Utils.XmlGetPart(xml_vertrag_parts, "Topbeschreibung"), direction);
            ctrlVertragsdauer.XmlSyncFields(Utils.XmlGetPart(xml_vertrag_parts, "Vertragsdauer"), direction);
            ctrlMietzinsZahlungUndBestandteile.XmlSyncFields(xml_vertrag, direction);
            ctrlBefristeterMietzins.XmlSyncFields(Utils.XmlGetPart(xml_vertrag_parts, "BefristeterMietzins"), direction);
            ctrlErhoehungLtPar18Und16.XmlSyncFields(Utils.XmlGetPart(xml_vertrag_parts, "ErhoehterMietzins"), direction);
            ctrlMietzinsanteile.XmlSyncFields(Utils.XmlGetPart(xml_vertrag_parts, "Mietzinsanteile"), direction);
            ctrlVersicherungen.XmlSyncFields(Utils.XmlGetPart(xml_vertrag_parts, "Versicherungen"), direction);
            ctrlWeitereVereinbarungen.XmlSyncFields(xml_vertrag, direction);
            ctrlKosten.XmlSyncFields(Utils.XmlGetPart(xml_vertrag_parts, "Gebuehren"), direction);

            ctrlBeiblatt.XmlSyncFields(Utils.XmlGetPart(parts, "Beiblatt"), direction);
            ctrlPrintButtons.XmlSyncFields(Utils.XmlGetPart(parts, "Covid19"), direction);

            // Runs only after loading: it refreshes the date and copies the fee from the reference
            // control into the cost control.
            if (direction == XmlDirection.LoadFromXml)
            {
                ctrlReferenz.UpdateDatum(false);
                ctrlKosten.Gebuehren = ctrlReferenz.Gebuehr;
            }
        }
        
        /// <summary>
        /// Accepts files ending in .mvdx or .xml.
        /// </summary>
        private void FileOperationsButtonsLoadFile(object sender, FileOperationEventArgs args)
        {
            LoadFromFile(args.FileName, new[] { @".mvdx", @".xml" });
        }

        private void FileOperationsButtonsSaveFile(object sender, FileOperationEventArgs args)
        {
            SaveToFile(args.FileName);
        }
        /// <summary>
        /// Takes the serial number from an owning MainForm's registration, and otherwise uses the
        /// fixed string. The paragraph marker is "b)" for a fixed-term contract and "a)" otherwise,
        /// and it is passed to the rent-increase section.
        /// </summary>
        private void CtrlPrintButtonsPrint(object sender, PrintEventArgs args)
        {
            var serial = Owner is MainForm mainForm ? mainForm.Registration.Seriennummer : "______DRAVOTIX";
            var absatz = ctrlVertragsdauer.IstBefristet ? @"b)" : @"a)";

            // Sections appear in the printed document in the order of these calls.
            var document = new PrintVertrag("KatD", Anwendungsbereich.None, serial)
                .AppendTitle(ctrlReferenz)
                .AppendVertragsdaten(ctrlVertreter, ctrlReferenz)
                .AppendVertragsparteien(ctrlVertragsparteien)
                .AppendMietgegenstand(ctrlVertragsparteien, ctrlTopBeschreibung)
                .AppendVertragsdauer(ctrlVertragsdauer, ctrlPrintButtons.PrintCovid19)
                .AppendMietzinsBestandteile(ctrlMietzinsZahlungUndBestandteile, ctrlVertragsdauer)
                .AppendMietzinsBefristet(ctrlBefristeterMietzins, ctrlVertragsdauer)
                .AppendMietzinsErhoehungLtPar18Und16(ctrlErhoehungLtPar18Und16, absatz)
                .AppendIndex(null)
                .AppendBetriebskostenanteil(ctrlTopBeschreibung, ctrlMietzinsanteile)
                .AppendVersicherungen(ctrlVersicherungen)
                .AppendAufzugskostenanteil(ctrlMietzinsanteile)
                .AppendHeizkostenanteile(ctrlMietzinsanteile)
                .AppendMietzinsabsaetze(ctrlPrintButtons.PrintCovid19)
                .AppendWartung()
                .AppendGebrauchUndDuldungspflichen()
                .AppendVeraenderungUndRueckstellung()
                .AppendUntervermietung()
                .AppendSonstigeVereinbarungen(ctrlWeitereVereinbarungen)
                .AppendUnterschrift(ctrlKosten);

            // The Beiblatt is appended only when its print flag is set, and always after the
            // signature section.
            if (ctrlPrintButtons.PrintBeiblatt)
            {
                document.AppendBeiblatt(ctrlBeiblatt);
            }

            // args.Mode is passed through unchanged, so the print buttons decide how the document
            // is output.
            document.Print(args.Mode);
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Releases the designer container when it exists, then lets the base form dispose its
            // controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Several values set here, such as the tab titles, VisibleControls,
        /// FileFilter and ShowPrintCovid19, are overwritten in the constructor or in OnLoad.
        /// </summary>
        private void InitializeComponent()
        {
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.labelTitle = new System.Windows.Forms.Label();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabVertrag = new System.Windows.Forms.TabPage();
            this.tlpPage1 = new System.Windows.Forms.TableLayoutPanel();
            this.panelLine = new System.Windows.Forms.Panel();
            this.ctrlReferenz = new Cylanor.CtrlReferenz();
            this.ctrlVertreter = new Cylanor.CtrlVertreter();
            this.ctrlVertragsparteien = new Cylanor.CtrlVertragsparteien();
            this.tabTop = new System.Windows.Forms.TabPage();
            this.ctrlTopBeschreibung = new Cylanor.CtrlTopBeschreibung();
            this.tabVertragsdauer = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.ctrlVertragsdauer = new Cylanor.CtrlVertragsdauer();
            this.tabHMZ = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.ctrlBefristeterMietzins = new Cylanor.CtrlBefristeterMietzins();
            this.ctrlMietzinsanteile = new Cylanor.CtrlMietzinsanteile();
            this.ctrlErhoehungLtPar18Und16 = new Cylanor.CtrlErhoehungLtPar18Und16();
            this.tabVersicherungen = new System.Windows.Forms.TabPage();
            this.ctrlVersicherungen = new Cylanor.CtrlVersicherungen();
            this.tabWeitereVereinbarungen = new System.Windows.Forms.TabPage();
            this.ctrlWeitereVereinbarungen = new Cylanor.CtrlWeitereVereinbarungen();
            this.tabKosten = new System.Windows.Forms.TabPage();
            this.ctrlKosten = new Cylanor.CtrlKosten();
            this.tabBeiblatt = new System.Windows.Forms.TabPage();
            this.ctrlBeiblatt = new Cylanor.CtrlBeiblatt();
            this.fileOperationsButtons = new Cylanor.FileOperationsButtons();
            this.ctrlPrintButtons = new Cylanor.CtrlPrintButtons();
            this.ctrlMietzinsZahlungUndBestandteile = new Cylanor.CtrlMietzinsZahlungUndBestandteile();
            this.tlpMain.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.tabVertrag.SuspendLayout();
            this.tlpPage1.SuspendLayout();
            this.tabTop.SuspendLayout();
            this.tabVertragsdauer.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.tabHMZ.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.tabVersicherungen.SuspendLayout();
            this.tabWeitereVereinbarungen.SuspendLayout();
            this.tabKosten.SuspendLayout();
            this.tabBeiblatt.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpMain
            // 
            this.tlpMain.AutoSize = true;
            this.tlpMain.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlpMain.ColumnCount = 2;
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpMain.Controls.Add(this.tableLayoutPanel1, 0, 0);
            this.tlpMain.Controls.Add(this.tabControl, 0, 1);
            this.tlpMain.Controls.Add(this.fileOperationsButtons, 0, 2);
            this.tlpMain.Controls.Add(this.ctrlPrintButtons, 1, 1);
            this.tlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpMain.Location = new System.Drawing.Point(0, 0);
            this.tlpMain.Name = "tlpMain";
            this.tlpMain.RowCount = 3;
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.Size = new System.Drawing.Size(831, 603);
            this.tlpMain.TabIndex = 0;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tlpMain.SetColumnSpan(this.tableLayoutPanel1, 2);
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.Controls.Add(this.labelTitle, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(825, 37);
            this.tableLayoutPanel1.TabIndex = 7;
            // 
            // labelTitle
            // 
            this.labelTitle.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.labelTitle.AutoSize = true;
            this.labelTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(0)))), ((int)(((byte)(5)))));
            this.labelTitle.Location = new System.Drawing.Point(295, 3);
            this.labelTitle.Margin = new System.Windows.Forms.Padding(3);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(235, 31);
            this.labelTitle.TabIndex = 6;
            this.labelTitle.Text = "CYLANOR";
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabVertrag);
            this.tabControl.Controls.Add(this.tabTop);
            this.tabControl.Controls.Add(this.tabVertragsdauer);
            this.tabControl.Controls.Add(this.tabHMZ);
            this.tabControl.Controls.Add(this.tabVersicherungen);
            this.tabControl.Controls.Add(this.tabWeitereVereinbarungen);
            this.tabControl.Controls.Add(this.tabKosten);
            this.tabControl.Controls.Add(this.tabBeiblatt);
            this.tabControl.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.tabControl.Location = new System.Drawing.Point(3, 46);
            this.tabControl.Multiline = true;
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(697, 503);
            this.tabControl.TabIndex = 2;
            // 
            // tabVertrag
            // 
            this.tabVertrag.BackColor = System.Drawing.SystemColors.Control;
            this.tabVertrag.Controls.Add(this.tlpPage1);
            this.tabVertrag.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.tabVertrag.Location = new System.Drawing.Point(4, 22);
            this.tabVertrag.Name = "tabVertrag";
            this.tabVertrag.Padding = new System.Windows.Forms.Padding(3);
            this.tabVertrag.Size = new System.Drawing.Size(689, 477);
            this.tabVertrag.TabIndex = 0;
            this.tabVertrag.Text = "Vertrag";
            // 
            // tlpPage1
            // 
            this.tlpPage1.AutoSize = true;
            this.tlpPage1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlpPage1.ColumnCount = 3;
            this.tlpPage1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpPage1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpPage1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpPage1.Controls.Add(this.panelLine, 0, 1);
            this.tlpPage1.Controls.Add(this.ctrlReferenz, 0, 0);
            this.tlpPage1.Controls.Add(this.ctrlVertreter, 1, 0);
            this.tlpPage1.Controls.Add(this.ctrlVertragsparteien, 0, 2);
            this.tlpPage1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpPage1.Location = new System.Drawing.Point(3, 3);
            this.tlpPage1.Margin = new System.Windows.Forms.Padding(0);
            this.tlpPage1.Name = "tlpPage1";
            this.tlpPage1.Padding = new System.Windows.Forms.Padding(10);
            this.tlpPage1.RowCount = 4;
            this.tlpPage1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpPage1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpPage1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpPage1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpPage1.Size = new System.Drawing.Size(683, 471);
            this.tlpPage1.TabIndex = 0;
            // 
            // panelLine
            // 
            this.panelLine.AutoSize = true;
            this.panelLine.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panelLine.BackColor = System.Drawing.Color.Maroon;
            this.tlpPage1.SetColumnSpan(this.panelLine, 2);
            this.panelLine.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelLine.Location = new System.Drawing.Point(13, 188);
            this.panelLine.Name = "panelLine";
            this.panelLine.Size = new System.Drawing.Size(682, 1);
            this.panelLine.TabIndex = 0;
            // 
            // ctrlReferenz
            // 
            this.ctrlReferenz.Aufschreibungsnummer = "";
            this.ctrlReferenz.AutoSize = true;
            this.ctrlReferenz.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ctrlReferenz.CtrlBeiblatt = null;
            this.ctrlReferenz.CtrlKosten = null;
            this.ctrlReferenz.Datum = null;
            this.ctrlReferenz.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctrlReferenz.Gebuehr = null;
            this.ctrlReferenz.Location = new System.Drawing.Point(10, 10);
            this.ctrlReferenz.Margin = new System.Windows.Forms.Padding(0);
            this.ctrlReferenz.Name = "ctrlReferenz";
            this.ctrlReferenz.Size = new System.Drawing.Size(223, 175);
            this.ctrlReferenz.TabIndex = 0;
            this.ctrlReferenz.Tuernummer = "";
            // 
            // ctrlVertreter
            // 
            this.ctrlVertreter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ctrlVertreter.AutoSize = true;
            this.ctrlVertreter.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ctrlVertreter.Location = new System.Drawing.Point(328, 10);
            this.ctrlVertreter.Margin = new System.Windows.Forms.Padding(0);
            this.ctrlVertreter.Name = "ctrlVertreter";
            this.ctrlVertreter.Size = new System.Drawing.Size(370, 175);
            this.ctrlVertreter.TabIndex = 1;
            this.ctrlVertreter.Vertreter1 = "";
            this.ctrlVertreter.Vertreter2 = "";
            this.ctrlVertreter.Vertreter3 = "";
            this.ctrlVertreter.Vertreter4 = "";
            this.ctrlVertreter.Zusatztext1 = "";
            this.ctrlVertreter.Zusatztext2 = "";
            // 
            // ctrlVertragsparteien
            // 
            this.ctrlVertragsparteien.AutoSize = true;
            this.ctrlVertragsparteien.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlpPage1.SetColumnSpan(this.ctrlVertragsparteien, 2);
            this.ctrlVertragsparteien.CtrlBeiblatt = null;
            this.ctrlVertragsparteien.CtrlReferenz = null;
            this.ctrlVertragsparteien.DerzeitigeAnschrift = "";
            this.ctrlVertragsparteien.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctrlVertragsparteien.Location = new System.Drawing.Point(13, 194);
            this.ctrlVertragsparteien.MieterBeruf = "";
            this.ctrlVertragsparteien.MieterGeburtsdatum = "";
            this.ctrlVertragsparteien.MieterName = "";
            this.ctrlVertragsparteien.Name = "ctrlVertragsparteien";
            this.ctrlVertragsparteien.ShowEinfamilienhaus = false;
            this.ctrlVertragsparteien.Size = new System.Drawing.Size(682, 182);
            this.ctrlVertragsparteien.TabIndex = 3;
            this.ctrlVertragsparteien.Vermieter = "";
            this.ctrlVertragsparteien.VertretenDurch = "";
            // 
            // tabTop
            // 
            this.tabTop.BackColor = System.Drawing.SystemColors.Control;
            this.tabTop.Controls.Add(this.ctrlTopBeschreibung);
            this.tabTop.Location = new System.Drawing.Point(4, 22);
            this.tabTop.Name = "tabTop";
            this.tabTop.Padding = new System.Windows.Forms.Padding(3);
            this.tabTop.Size = new System.Drawing.Size(689, 477);
            this.tabTop.TabIndex = 1;
            this.tabTop.Text = "Top";
            // 
            // ctrlTopBeschreibung
            // 
            this.ctrlTopBeschreibung.AnzahlKabinette = null;
            this.ctrlTopBeschreibung.AnzahlZimmer = null;
            this.ctrlTopBeschreibung.AutoSize = true;
            this.ctrlTopBeschreibung.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ctrlTopBeschreibung.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctrlTopBeschreibung.Gartenflaeche = "";
            this.ctrlTopBeschreibung.Gesamtnutzflaeche = "";
            this.ctrlTopBeschreibung.Location = new System.Drawing.Point(3, 3);
            this.ctrlTopBeschreibung.Name = "ctrlTopBeschreibung";
            this.ctrlTopBeschreibung.Nutzflaeche = "";
            this.ctrlTopBeschreibung.Padding = new System.Windows.Forms.Padding(10);
            this.ctrlTopBeschreibung.Schluesselanzahl = null;
            this.ctrlTopBeschreibung.Size = new System.Drawing.Size(683, 471);
            this.ctrlTopBeschreibung.TabIndex = 10;
            this.ctrlTopBeschreibung.VisibleControls = ((Cylanor.CtrlTopBeschreibung.ControlFlags)(((((((((((((Cylanor.CtrlTopBeschreibung.ControlFlags.BestehendAus1 | Cylanor.CtrlTopBeschreibung.ControlFlags.BestehendAus2)
            | Cylanor.CtrlTopBeschreibung.ControlFlags.BestehendAus3)
            | Cylanor.CtrlTopBeschreibung.ControlFlags.Mitvermietet)
            | Cylanor.CtrlTopBeschreibung.ControlFlags.AusgestattetMit)
            | Cylanor.CtrlTopBeschreibung.ControlFlags.Heizung)
            | Cylanor.CtrlTopBeschreibung.ControlFlags.Warmwasser)
            | Cylanor.CtrlTopBeschreibung.ControlFlags.Kategorie)
            | Cylanor.CtrlTopBeschreibung.ControlFlags.Brauchbar)
            | Cylanor.CtrlTopBeschreibung.ControlFlags.Nutzflaeche)
            | Cylanor.CtrlTopBeschreibung.ControlFlags.Geschaeftszweck)
            | Cylanor.CtrlTopBeschreibung.ControlFlags.Gemeinschaftsanlagen)
            | Cylanor.CtrlTopBeschreibung.ControlFlags.Schluessel)));
            // 
            // tabVertragsdauer
            // 
            this.tabVertragsdauer.BackColor = System.Drawing.SystemColors.Control;
            this.tabVertragsdauer.Controls.Add(this.tableLayoutPanel3);
            this.tabVertragsdauer.Location = new System.Drawing.Point(4, 22);
            this.tabVertragsdauer.Name = "tabVertragsdauer";
            this.tabVertragsdauer.Padding = new System.Windows.Forms.Padding(3);
            this.tabVertragsdauer.Size = new System.Drawing.Size(689, 477);
            this.tabVertragsdauer.TabIndex = 2;
            this.tabVertragsdauer.Text = "Vertragsdauer";
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.AutoSize = true;
            this.tableLayoutPanel3.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel3.ColumnCount = 2;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel3.Controls.Add(this.ctrlVertragsdauer, 0, 0);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.Padding = new System.Windows.Forms.Padding(10);
            this.tableLayoutPanel3.RowCount = 3;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.Size = new System.Drawing.Size(683, 319);
            this.tableLayoutPanel3.TabIndex = 9;
            // 
            // ctrlVertragsdauer
            // 
            this.ctrlVertragsdauer.AutoSize = true;
            this.ctrlVertragsdauer.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ctrlVertragsdauer.CtrlBefristeterMietzins = null;
            this.ctrlVertragsdauer.CtrlMietzinsZahlungUndBestandteile = null;
            this.ctrlVertragsdauer.KuendigungPerHalbjahresende = false;
            this.ctrlVertragsdauer.KuendigungPerMonatsende = true;
            this.ctrlVertragsdauer.KuendigungPerQuartalsende = false;
            this.ctrlVertragsdauer.KuendigungsfristBenutzerdefiniert = "";
            this.ctrlVertragsdauer.KuendigungsfristIst1Monatig = true;
            this.ctrlVertragsdauer.KuendigungsfristIst3Monatig = false;
            this.ctrlVertragsdauer.KuendigungsfristIstBenutzerdefiniert = false;
            this.ctrlVertragsdauer.Location = new System.Drawing.Point(13, 13);
            this.ctrlVertragsdauer.Name = "ctrlVertragsdauer";
            this.ctrlVertragsdauer.ShowKuendigungPerHalbjahr = false;
            this.ctrlVertragsdauer.ShowKuendigungsgrund = true;
            this.ctrlVertragsdauer.ShowKuendigungsverzichtVermieter = false;
            this.ctrlVertragsdauer.ShowVorzeitigeKuendigungen = false;
            this.ctrlVertragsdauer.Size = new System.Drawing.Size(737, 293);
            this.ctrlVertragsdauer.TabIndex = 0;
            // 
            // tabHMZ
            // 
            this.tabHMZ.BackColor = System.Drawing.SystemColors.Control;
            this.tabHMZ.Controls.Add(this.tableLayoutPanel2);
            this.tabHMZ.Location = new System.Drawing.Point(4, 22);
            this.tabHMZ.Name = "tabHMZ";
            this.tabHMZ.Padding = new System.Windows.Forms.Padding(3);
            this.tabHMZ.Size = new System.Drawing.Size(689, 477);
            this.tabHMZ.TabIndex = 3;
            this.tabHMZ.Text = "HMZ, KB";
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.AutoSize = true;
            this.tableLayoutPanel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.Controls.Add(this.ctrlMietzinsZahlungUndBestandteile, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.ctrlBefristeterMietzins, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.ctrlMietzinsanteile, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.ctrlErhoehungLtPar18Und16, 1, 1);
            this.tableLayoutPanel2.Location = new System.Drawing.Point(6, 6);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 3;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.Size = new System.Drawing.Size(665, 381);
            this.tableLayoutPanel2.TabIndex = 0;
            // 
            // ctrlBefristeterMietzins
            // 
            this.ctrlBefristeterMietzins.AutoSize = true;
            this.ctrlBefristeterMietzins.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ctrlBefristeterMietzins.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctrlBefristeterMietzins.HauptmietzinsAbschlag = null;
            this.ctrlBefristeterMietzins.HauptmietzinsBefristet = null;
            this.ctrlBefristeterMietzins.HauptmietzinsUnbefristet = null;
            this.ctrlBefristeterMietzins.Location = new System.Drawing.Point(3, 181);
            this.ctrlBefristeterMietzins.Name = "ctrlBefristeterMietzins";
            this.ctrlBefristeterMietzins.Size = new System.Drawing.Size(301, 105);
            this.ctrlBefristeterMietzins.TabIndex = 0;
            // 
            // ctrlMietzinsanteile
            // 
            this.ctrlMietzinsanteile.AutoSize = true;
            this.ctrlMietzinsanteile.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ctrlMietzinsanteile.BetreibskostenanteilEnabled = true;
            this.ctrlMietzinsanteile.BetriebskostenanteilProzent = null;
            this.tableLayoutPanel2.SetColumnSpan(this.ctrlMietzinsanteile, 2);
            this.ctrlMietzinsanteile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctrlMietzinsanteile.Location = new System.Drawing.Point(3, 292);
            this.ctrlMietzinsanteile.Name = "ctrlMietzinsanteile";
            this.ctrlMietzinsanteile.ShowAnteile = false;
            this.ctrlMietzinsanteile.ShowAufteilung = false;
            this.ctrlMietzinsanteile.ShowAufwendungen = false;
            this.ctrlMietzinsanteile.ShowSonderregelung = false;
            this.ctrlMietzinsanteile.ShowVerwaltungskosten = false;
            this.ctrlMietzinsanteile.Size = new System.Drawing.Size(659, 86);
            this.ctrlMietzinsanteile.TabIndex = 2;
            // 
            // ctrlErhoehungLtPar18Und16
            // 
            this.ctrlErhoehungLtPar18Und16.AutoSize = true;
            this.ctrlErhoehungLtPar18Und16.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ctrlErhoehungLtPar18Und16.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctrlErhoehungLtPar18Und16.Location = new System.Drawing.Point(310, 181);
            this.ctrlErhoehungLtPar18Und16.Name = "ctrlErhoehungLtPar18Und16";
            this.ctrlErhoehungLtPar18Und16.Paragraph16 = null;
            this.ctrlErhoehungLtPar18Und16.Paragraph18 = null;
            this.ctrlErhoehungLtPar18Und16.ShowParagraph16 = true;
            this.ctrlErhoehungLtPar18Und16.Size = new System.Drawing.Size(352, 105);
            this.ctrlErhoehungLtPar18Und16.TabIndex = 1;
            this.ctrlErhoehungLtPar18Und16.Zeitraum = null;
            // 
            // tabVersicherungen
            // 
            this.tabVersicherungen.BackColor = System.Drawing.SystemColors.Control;
            this.tabVersicherungen.Controls.Add(this.ctrlVersicherungen);
            this.tabVersicherungen.Location = new System.Drawing.Point(4, 22);
            this.tabVersicherungen.Name = "tabVersicherungen";
            this.tabVersicherungen.Padding = new System.Windows.Forms.Padding(3);
            this.tabVersicherungen.Size = new System.Drawing.Size(689, 477);
            this.tabVersicherungen.TabIndex = 4;
            this.tabVersicherungen.Text = "Versicherungen";
            // 
            // ctrlVersicherungen
            // 
            this.ctrlVersicherungen.AutoSize = true;
            this.ctrlVersicherungen.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ctrlVersicherungen.HideVollanwendungsbereich = false;
            this.ctrlVersicherungen.Jahrespraemie = null;
            this.ctrlVersicherungen.Location = new System.Drawing.Point(10, 10);
            this.ctrlVersicherungen.Name = "ctrlVersicherungen";
            this.ctrlVersicherungen.Size = new System.Drawing.Size(610, 143);
            this.ctrlVersicherungen.TabIndex = 15;
            // 
            // tabWeitereVereinbarungen
            // 
            this.tabWeitereVereinbarungen.BackColor = System.Drawing.SystemColors.Control;
            this.tabWeitereVereinbarungen.Controls.Add(this.ctrlWeitereVereinbarungen);
            this.tabWeitereVereinbarungen.Location = new System.Drawing.Point(4, 22);
            this.tabWeitereVereinbarungen.Name = "tabWeitereVereinbarungen";
            this.tabWeitereVereinbarungen.Padding = new System.Windows.Forms.Padding(3);
            this.tabWeitereVereinbarungen.Size = new System.Drawing.Size(689, 477);
            this.tabWeitereVereinbarungen.TabIndex = 5;
            this.tabWeitereVereinbarungen.Text = "Weitere Vereinbarungen";
            // 
            // ctrlWeitereVereinbarungen
            // 
            this.ctrlWeitereVereinbarungen.AutoSize = true;
            this.ctrlWeitereVereinbarungen.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ctrlWeitereVereinbarungen.Label = "Weitere Vereinbarungen";
            this.ctrlWeitereVereinbarungen.Location = new System.Drawing.Point(10, 10);
            this.ctrlWeitereVereinbarungen.Name = "ctrlWeitereVereinbarungen";
            this.ctrlWeitereVereinbarungen.Size = new System.Drawing.Size(711, 375);
            this.ctrlWeitereVereinbarungen.TabIndex = 0;
            this.ctrlWeitereVereinbarungen.Vereinbarungen = "";
            // 
            // tabKosten
            // 
            this.tabKosten.BackColor = System.Drawing.SystemColors.Control;
            this.tabKosten.Controls.Add(this.ctrlKosten);
            this.tabKosten.Location = new System.Drawing.Point(4, 22);
            this.tabKosten.Name = "tabKosten";
            this.tabKosten.Size = new System.Drawing.Size(689, 477);
            this.tabKosten.TabIndex = 6;
            this.tabKosten.Text = "Kosten und Unterschrift";
            // 
            // ctrlKosten
            // 
            this.ctrlKosten.AutoSize = true;
            this.ctrlKosten.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ctrlKosten.Beilagen = null;
            this.ctrlKosten.CtrlBeiblatt = null;
            this.ctrlKosten.CtrlReferenz = null;
            this.ctrlKosten.Datum = null;
            this.ctrlKosten.Gebuehren = null;
            this.ctrlKosten.Location = new System.Drawing.Point(10, 10);
            this.ctrlKosten.MietzinsInklUSt = false;
            this.ctrlKosten.MietzinsProJahr = null;
            this.ctrlKosten.MietzinsProMonat = null;
            this.ctrlKosten.Name = "ctrlKosten";
            this.ctrlKosten.Ort = "";
            this.ctrlKosten.Size = new System.Drawing.Size(327, 175);
            this.ctrlKosten.TabIndex = 0;
            // 
            // tabBeiblatt
            // 
            this.tabBeiblatt.BackColor = System.Drawing.SystemColors.Control;
            this.tabBeiblatt.Controls.Add(this.ctrlBeiblatt);
            this.tabBeiblatt.Location = new System.Drawing.Point(4, 22);
            this.tabBeiblatt.Name = "tabBeiblatt";
            this.tabBeiblatt.Size = new System.Drawing.Size(689, 477);
            this.tabBeiblatt.TabIndex = 7;
            this.tabBeiblatt.Text = "Beiblatt";
            // 
            // ctrlBeiblatt
            // 
            this.ctrlBeiblatt.AutoSize = true;
            this.ctrlBeiblatt.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ctrlBeiblatt.Datum = null;
            this.ctrlBeiblatt.Hausnummer = "";
            this.ctrlBeiblatt.HausordnungDrucken = true;
            this.ctrlBeiblatt.Inventar = "";
            this.ctrlBeiblatt.Location = new System.Drawing.Point(10, 10);
            this.ctrlBeiblatt.MietvertragGeschlossenAm = null;
            this.ctrlBeiblatt.Name = "ctrlBeiblatt";
            this.ctrlBeiblatt.Ort = "";
            this.ctrlBeiblatt.Size = new System.Drawing.Size(611, 372);
            this.ctrlBeiblatt.Stiege = "";
            this.ctrlBeiblatt.Stock = "";
            this.ctrlBeiblatt.Strasse1 = "";
            this.ctrlBeiblatt.Strasse2 = "";
            this.ctrlBeiblatt.TabIndex = 0;
            this.ctrlBeiblatt.Tuernummer = "";
            // 
            // fileOperationsButtons
            // 
            this.fileOperationsButtons.AutoSize = true;
            this.fileOperationsButtons.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.fileOperationsButtons.CurrentFile = null;
            this.fileOperationsButtons.FileFilter = null;
            this.fileOperationsButtons.Location = new System.Drawing.Point(3, 555);
            this.fileOperationsButtons.Name = "fileOperationsButtons";
            this.fileOperationsButtons.Size = new System.Drawing.Size(321, 45);
            this.fileOperationsButtons.TabIndex = 0;
            this.fileOperationsButtons.SaveFile += new Cylanor.FileOperationEventHandler(this.FileOperationsButtonsSaveFile);
            this.fileOperationsButtons.LoadFile += new Cylanor.FileOperationEventHandler(this.FileOperationsButtonsLoadFile);
            // 
            // ctrlPrintButtons
            // 
            this.ctrlPrintButtons.AutoSize = true;
            this.ctrlPrintButtons.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ctrlPrintButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctrlPrintButtons.Location = new System.Drawing.Point(706, 46);
            this.ctrlPrintButtons.Name = "ctrlPrintButtons";
            this.ctrlPrintButtons.Padding = new System.Windows.Forms.Padding(0, 20, 0, 0);
            this.ctrlPrintButtons.PrintBeiblatt = false;
            this.ctrlPrintButtons.PrintCovid19 = false;
            this.ctrlPrintButtons.ShowPrintCovid19 = true;
            this.ctrlPrintButtons.Size = new System.Drawing.Size(122, 503);
            this.ctrlPrintButtons.TabIndex = 1;
            this.ctrlPrintButtons.Print += new Cylanor.PrintEventHandler(this.CtrlPrintButtonsPrint);
            // 
            // ctrlMietzinsZahlungUndBestandteile
            // 
            this.ctrlMietzinsZahlungUndBestandteile.AutoSize = true;
            this.ctrlMietzinsZahlungUndBestandteile.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel2.SetColumnSpan(this.ctrlMietzinsZahlungUndBestandteile, 2);
            this.ctrlMietzinsZahlungUndBestandteile.CtrlBefristeterMietzins = null;
            this.ctrlMietzinsZahlungUndBestandteile.CtrlVertragsdauer = null;
            this.ctrlMietzinsZahlungUndBestandteile.Hauptmietzins = null;
            this.ctrlMietzinsZahlungUndBestandteile.Location = new System.Drawing.Point(3, 3);
            this.ctrlMietzinsZahlungUndBestandteile.Name = "ctrlMietzinsZahlungUndBestandteile";
            this.ctrlMietzinsZahlungUndBestandteile.Pauschalmietzins = null;
            this.ctrlMietzinsZahlungUndBestandteile.ShowKosten = false;
            this.ctrlMietzinsZahlungUndBestandteile.ShowPauschalmietzins = false;
            this.ctrlMietzinsZahlungUndBestandteile.Size = new System.Drawing.Size(478, 172);
            this.ctrlMietzinsZahlungUndBestandteile.TabIndex = 3;
            // 
            // FormKategorieD
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(831, 603);
            this.Controls.Add(this.tlpMain);
            this.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.Icon = Bitmaps.IconHouse;
            this.Name = "FormKategorieD";
            this.Text = "Mietvertrag für Wohnungen (Kategorie D)";
            this.tlpMain.ResumeLayout(false);
            this.tlpMain.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tabControl.ResumeLayout(false);
            this.tabVertrag.ResumeLayout(false);
            this.tabVertrag.PerformLayout();
            this.tlpPage1.ResumeLayout(false);
            this.tlpPage1.PerformLayout();
            this.tabTop.ResumeLayout(false);
            this.tabTop.PerformLayout();
            this.tabVertragsdauer.ResumeLayout(false);
            this.tabVertragsdauer.PerformLayout();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.tabHMZ.ResumeLayout(false);
            this.tabHMZ.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.tabVersicherungen.ResumeLayout(false);
            this.tabVersicherungen.PerformLayout();
            this.tabWeitereVereinbarungen.ResumeLayout(false);
            this.tabWeitereVereinbarungen.PerformLayout();
            this.tabKosten.ResumeLayout(false);
            this.tabKosten.PerformLayout();
            this.tabBeiblatt.ResumeLayout(false);
            this.tabBeiblatt.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
