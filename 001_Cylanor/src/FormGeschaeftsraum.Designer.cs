using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Utilities;

namespace Cylanor
{
    partial class FormGeschaeftsraum
    {
        private System.ComponentModel.IContainer components = null;

        private CtrlIndexierung ctrlIndexierung;
        private CtrlPrintButtons ctrlPrintButtons;
        private TabPage tabVertrag;
        private TabControl tabControl;
        private TabPage tabTop;
        private TabPage tabHMZ;
        private TabPage tabVersicherungen;
        private TabPage tabWeitereVereinbarungen;
        private TabPage tabKosten;
        private TabPage tabBeiblatt;
        private CtrlWeitereVereinbarungen ctrlWeitereVereinbarungen;
        private CtrlMietzinsanteile ctrlMietzinsanteile;
        private TableLayoutPanel tableLayoutPanel2;
        private TableLayoutPanel tableLayoutPanel3;
        private CtrlVersicherungen ctrlVersicherungen;
        private CtrlMietzinsZahlungUndBestandteile ctrlMietzinsZahlungUndBestandteile;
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
        private TableLayoutPanel tableLayoutPanel6;
        private TabPage tabPage3;
        private TableLayoutPanel tlpMain;
        private TableLayoutPanel tableLayoutPanel1;
        private Label labelTitle;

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
            this.tlpMain = new TableLayoutPanel();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.labelTitle = new Label();
            this.tabControl = new TabControl();
            this.tabVertrag = new TabPage();
            this.tableLayoutPanel6 = new TableLayoutPanel();
            this.panelLine = new Panel();
            this.ctrlReferenz = new CtrlReferenz();
            this.ctrlVertreter = new CtrlVertreter();
            this.ctrlVertragsparteien = new CtrlVertragsparteien();
            this.tabTop = new TabPage();
            this.ctrlTopBeschreibung = new CtrlTopBeschreibung();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel3 = new TableLayoutPanel();
            this.ctrlMietzinsZahlungUndBestandteile = new CtrlMietzinsZahlungUndBestandteile();
            this.ctrlVertragsdauer = new CtrlVertragsdauer();
            this.tabHMZ = new TabPage();
            this.tableLayoutPanel2 = new TableLayoutPanel();
            this.ctrlBefristeterMietzins = new CtrlBefristeterMietzins();
            this.ctrlMietzinsanteile = new CtrlMietzinsanteile();
            this.ctrlErhoehungLtPar18Und16 = new CtrlErhoehungLtPar18Und16();
            this.tabVersicherungen = new TabPage();
            this.ctrlIndexierung = new CtrlIndexierung();
            this.ctrlVersicherungen = new CtrlVersicherungen();
            this.tabWeitereVereinbarungen = new TabPage();
            this.ctrlWeitereVereinbarungen = new CtrlWeitereVereinbarungen();
            this.tabKosten = new TabPage();
            this.ctrlKosten = new CtrlKosten();
            this.tabBeiblatt = new TabPage();
            this.ctrlBeiblatt = new CtrlBeiblatt();
            this.fileOperationsButtons = new FileOperationsButtons();
            this.ctrlPrintButtons = new CtrlPrintButtons();
            this.tlpMain.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.tabVertrag.SuspendLayout();
            this.tableLayoutPanel6.SuspendLayout();
            this.tabTop.SuspendLayout();
            this.tabPage3.SuspendLayout();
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
            this.tlpMain.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.tlpMain.ColumnCount = 2;
            this.tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tlpMain.ColumnStyles.Add(new ColumnStyle());
            this.tlpMain.Controls.Add(this.tableLayoutPanel1, 0, 0);
            this.tlpMain.Controls.Add(this.tabControl, 0, 1);
            this.tlpMain.Controls.Add(this.fileOperationsButtons, 0, 2);
            this.tlpMain.Controls.Add(this.ctrlPrintButtons, 1, 1);
            this.tlpMain.Dock = DockStyle.Fill;
            this.tlpMain.Location = new Point(0, 0);
            this.tlpMain.Name = "tlpMain";
            this.tlpMain.RowCount = 3;
            this.tlpMain.RowStyles.Add(new RowStyle());
            this.tlpMain.RowStyles.Add(new RowStyle());
            this.tlpMain.RowStyles.Add(new RowStyle());
            this.tlpMain.Size = new Size(813, 583);
            this.tlpMain.TabIndex = 0;

            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tlpMain.SetColumnSpan(this.tableLayoutPanel1, 2);
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.Controls.Add(this.labelTitle, 1, 0);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(3, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new Size(807, 37);
            this.tableLayoutPanel1.TabIndex = 7;
            // 
            // labelTitle
            // 
            this.labelTitle.Anchor = ((AnchorStyles)(AnchorStyles.Top));
            this.labelTitle.AutoSize = true;
            this.labelTitle.Font = new Font("Microsoft Sans Serif", 20.25F, ((FontStyle)(FontStyle.Bold)), GraphicsUnit.Point, ((byte)(0)));
            this.labelTitle.ForeColor = Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(0)))), ((int)(((byte)(5)))));
            this.labelTitle.Location = new Point(286, 3);
            this.labelTitle.Margin = new Padding(3);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new Size(235, 31);
            this.labelTitle.TabIndex = 6;
            this.labelTitle.Text = "CYLANOR";

            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabVertrag);
            this.tabControl.Controls.Add(this.tabTop);
            this.tabControl.Controls.Add(this.tabPage3);
            this.tabControl.Controls.Add(this.tabHMZ);
            this.tabControl.Controls.Add(this.tabVersicherungen);
            this.tabControl.Controls.Add(this.tabWeitereVereinbarungen);
            this.tabControl.Controls.Add(this.tabKosten);
            this.tabControl.Controls.Add(this.tabBeiblatt);
            this.tabControl.Cursor = Cursors.Arrow;
            this.tabControl.Location = new Point(3, 46);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new Size(679, 483);
            this.tabControl.TabIndex = 0;
            // 
            // tabVertrag
            // 
            this.tabVertrag.BackColor = SystemColors.Control;
            this.tabVertrag.Controls.Add(this.tableLayoutPanel6);
            this.tabVertrag.Cursor = Cursors.Arrow;
            this.tabVertrag.Location = new Point(4, 22);
            this.tabVertrag.Name = "tabVertrag";
            this.tabVertrag.Padding = new Padding(3);
            this.tabVertrag.Size = new Size(671, 457);
            this.tabVertrag.TabIndex = 0;
            this.tabVertrag.Text = "Vertrag";
            // 
            // tableLayoutPanel6
            // 
            this.tableLayoutPanel6.AutoSize = true;
            this.tableLayoutPanel6.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel6.ColumnCount = 2;
            this.tableLayoutPanel6.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel6.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel6.Controls.Add(this.panelLine, 0, 1);
            this.tableLayoutPanel6.Controls.Add(this.ctrlReferenz, 0, 0);
            this.tableLayoutPanel6.Controls.Add(this.ctrlVertreter, 1, 0);
            this.tableLayoutPanel6.Controls.Add(this.ctrlVertragsparteien, 0, 2);
            this.tableLayoutPanel6.Location = new Point(10, 10);
            this.tableLayoutPanel6.Margin = new Padding(0);
            this.tableLayoutPanel6.Name = "tableLayoutPanel6";
            this.tableLayoutPanel6.RowCount = 3;
            this.tableLayoutPanel6.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel6.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel6.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel6.Size = new Size(688, 369);
            this.tableLayoutPanel6.TabIndex = 3;
            // 
            // panelLine
            // 
            this.panelLine.AutoSize = true;
            this.panelLine.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panelLine.BackColor = Color.Maroon;
            this.tableLayoutPanel6.SetColumnSpan(this.panelLine, 2);
            this.panelLine.Dock = DockStyle.Fill;
            this.panelLine.Location = new Point(3, 178);
            this.panelLine.Name = "panelLine";
            this.panelLine.Size = new Size(682, 1);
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
            this.ctrlReferenz.Dock = DockStyle.Fill;
            this.ctrlReferenz.Gebuehr = null;
            this.ctrlReferenz.Location = new Point(0, 0);
            this.ctrlReferenz.Margin = new Padding(0);
            this.ctrlReferenz.Name = "ctrlReferenz";
            this.ctrlReferenz.Size = new Size(223, 175);
            this.ctrlReferenz.TabIndex = 3;
            this.ctrlReferenz.Tuernummer = "";
            // 
            // ctrlVertreter
            // 
            this.ctrlVertreter.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.ctrlVertreter.AutoSize = true;
            this.ctrlVertreter.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ctrlVertreter.Location = new Point(318, 0);
            this.ctrlVertreter.Margin = new Padding(0);
            this.ctrlVertreter.Name = "ctrlVertreter";
            this.ctrlVertreter.Size = new Size(370, 175);
            this.ctrlVertreter.TabIndex = 0;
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
            this.tableLayoutPanel6.SetColumnSpan(this.ctrlVertragsparteien, 2);
            this.ctrlVertragsparteien.CtrlBeiblatt = null;
            this.ctrlVertragsparteien.CtrlReferenz = null;
            this.ctrlVertragsparteien.DerzeitigeAnschrift = "";
            this.ctrlVertragsparteien.Dock = DockStyle.Fill;
            this.ctrlVertragsparteien.Location = new Point(3, 184);
            this.ctrlVertragsparteien.MieterBeruf = "";
            this.ctrlVertragsparteien.MieterGeburtsdatum = "";
            this.ctrlVertragsparteien.MieterName = "";
            this.ctrlVertragsparteien.Name = "ctrlVertragsparteien";
            this.ctrlVertragsparteien.ShowEinfamilienhaus = false;
            this.ctrlVertragsparteien.Size = new Size(682, 182);
            this.ctrlVertragsparteien.TabIndex = 0;
            this.ctrlVertragsparteien.Vermieter = "";
            this.ctrlVertragsparteien.VertretenDurch = "";
            // 
            // tabTop
            // 
            this.tabTop.BackColor = SystemColors.Control;
            this.tabTop.Controls.Add(this.ctrlTopBeschreibung);
            this.tabTop.Location = new Point(4, 22);
            this.tabTop.Name = "tabTop";
            this.tabTop.Padding = new Padding(3);
            this.tabTop.Size = new Size(671, 457);
            this.tabTop.TabIndex = 1;
            this.tabTop.Text = "Top";
            // 
            // ctrlTopBeschreibung
            // 
            this.ctrlTopBeschreibung.AnzahlKabinette = null;
            this.ctrlTopBeschreibung.AnzahlZimmer = null;
            this.ctrlTopBeschreibung.AutoSize = true;
            this.ctrlTopBeschreibung.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ctrlTopBeschreibung.Dock = DockStyle.Fill;
            this.ctrlTopBeschreibung.Gartenflaeche = "";
            this.ctrlTopBeschreibung.Gesamtnutzflaeche = "";
            this.ctrlTopBeschreibung.Location = new Point(3, 3);
            this.ctrlTopBeschreibung.Name = "ctrlTopBeschreibung";
            this.ctrlTopBeschreibung.Nutzflaeche = "";
            this.ctrlTopBeschreibung.Padding = new Padding(10);
            this.ctrlTopBeschreibung.Schluesselanzahl = null;
            this.ctrlTopBeschreibung.Size = new Size(665, 451);
            this.ctrlTopBeschreibung.TabIndex = 10;
            this.ctrlTopBeschreibung.VisibleControls = CtrlTopBeschreibung.ControlFlags.BestehendAus1 | CtrlTopBeschreibung.ControlFlags.BestehendAus2 | CtrlTopBeschreibung.ControlFlags.BestehendAus3 | CtrlTopBeschreibung.ControlFlags.Mitvermietet | CtrlTopBeschreibung.ControlFlags.AusgestattetMit | CtrlTopBeschreibung.ControlFlags.Heizung | CtrlTopBeschreibung.ControlFlags.Warmwasser | CtrlTopBeschreibung.ControlFlags.Kategorie | CtrlTopBeschreibung.ControlFlags.Brauchbar | CtrlTopBeschreibung.ControlFlags.Nutzflaeche | CtrlTopBeschreibung.ControlFlags.Geschaeftszweck | CtrlTopBeschreibung.ControlFlags.Gemeinschaftsanlagen | CtrlTopBeschreibung.ControlFlags.Schluessel;
            // 
            // tabPage3
            // 
            this.tabPage3.BackColor = SystemColors.Control;
            this.tabPage3.Controls.Add(this.tableLayoutPanel3);
            this.tabPage3.Location = new Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new Padding(3);
            this.tabPage3.Size = new Size(671, 457);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "Vertragsdauer / HMZ";
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.AutoSize = true;
            this.tableLayoutPanel3.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel3.ColumnCount = 1;
            this.tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel3.Controls.Add(this.ctrlMietzinsZahlungUndBestandteile, 0, 1);
            this.tableLayoutPanel3.Controls.Add(this.ctrlVertragsdauer, 0, 0);
            this.tableLayoutPanel3.Location = new Point(10, 10);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 2;
            this.tableLayoutPanel3.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel3.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel3.Size = new Size(825, 536);
            this.tableLayoutPanel3.TabIndex = 9;
            // 
            // ctrlMietzinsZahlungUndBestandteile
            // 
            this.ctrlMietzinsZahlungUndBestandteile.AutoSize = true;
            this.ctrlMietzinsZahlungUndBestandteile.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ctrlMietzinsZahlungUndBestandteile.BesondereAufwendungen = null;
            this.ctrlMietzinsZahlungUndBestandteile.Betriebskosten = null;
            this.ctrlMietzinsZahlungUndBestandteile.CtrlBefristeterMietzins = null;
            this.ctrlMietzinsZahlungUndBestandteile.CtrlVertragsdauer = null;
            this.ctrlMietzinsZahlungUndBestandteile.Hauptmietzins = null;
            this.ctrlMietzinsZahlungUndBestandteile.HeizWarmwasserKuehlkosten = null;
            this.ctrlMietzinsZahlungUndBestandteile.KeineUSt = false;
            this.ctrlMietzinsZahlungUndBestandteile.Location = new Point(3, 218);
            this.ctrlMietzinsZahlungUndBestandteile.Mietzins = null;
            this.ctrlMietzinsZahlungUndBestandteile.Name = "ctrlMietzinsZahlungUndBestandteile";
            this.ctrlMietzinsZahlungUndBestandteile.Pauschalmietzins = null;
            this.ctrlMietzinsZahlungUndBestandteile.ShowKosten = true;
            this.ctrlMietzinsZahlungUndBestandteile.ShowPauschalmietzins = false;
            this.ctrlMietzinsZahlungUndBestandteile.Size = new Size(478, 315);
            this.ctrlMietzinsZahlungUndBestandteile.TabIndex = 8;
            this.ctrlMietzinsZahlungUndBestandteile.Umsatzsteuer = null;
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
            this.ctrlVertragsdauer.KuendigungsfristIst6Monatig = false;
            this.ctrlVertragsdauer.KuendigungsfristIstBenutzerdefiniert = false;
            this.ctrlVertragsdauer.Location = new Point(3, 3);
            this.ctrlVertragsdauer.Name = "ctrlVertragsdauer";
            this.ctrlVertragsdauer.ShowKuendigungPerHalbjahr = false;
            this.ctrlVertragsdauer.ShowKuendigungsfrist6Monatig = true;
            this.ctrlVertragsdauer.ShowKuendigungsfristBenutzerdefiniert = true;
            this.ctrlVertragsdauer.ShowKuendigungsgrund = false;
            this.ctrlVertragsdauer.ShowKuendigungsverzichtVermieter = false;
            this.ctrlVertragsdauer.ShowVorzeitigeKuendigungen = false;
            this.ctrlVertragsdauer.Size = new Size(819, 209);
            this.ctrlVertragsdauer.TabIndex = 7;
            // 
            // tabHMZ
            // 
            this.tabHMZ.BackColor = SystemColors.Control;
            this.tabHMZ.Controls.Add(this.tableLayoutPanel2);
            this.tabHMZ.Location = new Point(4, 22);
            this.tabHMZ.Name = "tabHMZ";
            this.tabHMZ.Padding = new Padding(3);
            this.tabHMZ.Size = new Size(671, 457);
            this.tabHMZ.TabIndex = 3;
            this.tabHMZ.Text = "HMZ";
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.AutoSize = true;
            this.tableLayoutPanel2.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel2.Controls.Add(this.ctrlBefristeterMietzins, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.ctrlMietzinsanteile, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.ctrlErhoehungLtPar18Und16, 1, 0);
            this.tableLayoutPanel2.Location = new Point(10, 10);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 2;
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel2.Size = new Size(733, 319);
            this.tableLayoutPanel2.TabIndex = 4;
            // 
            // ctrlBefristeterMietzins
            // 
            this.ctrlBefristeterMietzins.AutoSize = true;
            this.ctrlBefristeterMietzins.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ctrlBefristeterMietzins.Dock = DockStyle.Fill;
            this.ctrlBefristeterMietzins.HauptmietzinsAbschlag = null;
            this.ctrlBefristeterMietzins.HauptmietzinsBefristet = null;
            this.ctrlBefristeterMietzins.HauptmietzinsUnbefristet = null;
            this.ctrlBefristeterMietzins.Location = new Point(3, 3);
            this.ctrlBefristeterMietzins.Name = "ctrlBefristeterMietzins";
            this.ctrlBefristeterMietzins.Size = new Size(301, 105);
            this.ctrlBefristeterMietzins.TabIndex = 1;
            // 
            // ctrlMietzinsanteile
            // 
            this.ctrlMietzinsanteile.AutoSize = true;
            this.ctrlMietzinsanteile.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ctrlMietzinsanteile.BetreibskostenanteilEnabled = true;
            this.ctrlMietzinsanteile.BetriebskostenanteilProzent = null;
            this.tableLayoutPanel2.SetColumnSpan(this.ctrlMietzinsanteile, 2);
            this.ctrlMietzinsanteile.Dock = DockStyle.Fill;
            this.ctrlMietzinsanteile.Location = new Point(3, 114);
            this.ctrlMietzinsanteile.Name = "ctrlMietzinsanteile";
            this.ctrlMietzinsanteile.ShowAnteile = true;
            this.ctrlMietzinsanteile.ShowAufteilung = false;
            this.ctrlMietzinsanteile.ShowAufwendungen = false;
            this.ctrlMietzinsanteile.ShowSonderregelung = false;
            this.ctrlMietzinsanteile.ShowVerwaltungskosten = false;
            this.ctrlMietzinsanteile.Size = new Size(727, 202);
            this.ctrlMietzinsanteile.TabIndex = 3;
            // 
            // ctrlErhoehungLtPar18Und16
            // 
            this.ctrlErhoehungLtPar18Und16.AutoSize = true;
            this.ctrlErhoehungLtPar18Und16.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ctrlErhoehungLtPar18Und16.Dock = DockStyle.Fill;
            this.ctrlErhoehungLtPar18Und16.Location = new Point(310, 3);
            this.ctrlErhoehungLtPar18Und16.Name = "ctrlErhoehungLtPar18Und16";
            this.ctrlErhoehungLtPar18Und16.Paragraph16 = null;
            this.ctrlErhoehungLtPar18Und16.Paragraph18 = null;
            this.ctrlErhoehungLtPar18Und16.ShowParagraph16 = true;
            this.ctrlErhoehungLtPar18Und16.Size = new Size(420, 105);
            this.ctrlErhoehungLtPar18Und16.TabIndex = 2;
            this.ctrlErhoehungLtPar18Und16.Zeitraum = null;
            // 
            // tabVersicherungen
            // 
            this.tabVersicherungen.BackColor = SystemColors.Control;
            this.tabVersicherungen.Controls.Add(this.ctrlIndexierung);
            this.tabVersicherungen.Controls.Add(this.ctrlVersicherungen);
            this.tabVersicherungen.Location = new Point(4, 22);
            this.tabVersicherungen.Name = "tabVersicherungen";
            this.tabVersicherungen.Padding = new Padding(3);
            this.tabVersicherungen.Size = new Size(671, 457);
            this.tabVersicherungen.TabIndex = 4;
            this.tabVersicherungen.Text = "Versicherungen";
            // 
            // ctrlIndexierung
            // 
            this.ctrlIndexierung.AutoSize = true;
            this.ctrlIndexierung.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ctrlIndexierung.Bezugsmonat = null;
            this.ctrlIndexierung.Indexbezeichnung = "";
            this.ctrlIndexierung.Indexzahl = null;
            this.ctrlIndexierung.Location = new Point(10, 159);
            this.ctrlIndexierung.Name = "ctrlIndexierung";
            this.ctrlIndexierung.Size = new Size(638, 79);
            this.ctrlIndexierung.TabIndex = 16;
            // 
            // ctrlVersicherungen
            // 
            this.ctrlVersicherungen.AutoSize = true;
            this.ctrlVersicherungen.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ctrlVersicherungen.HideVollanwendungsbereich = false;
            this.ctrlVersicherungen.Jahrespraemie = null;
            this.ctrlVersicherungen.Location = new Point(10, 10);
            this.ctrlVersicherungen.Name = "ctrlVersicherungen";
            this.ctrlVersicherungen.Size = new Size(610, 143);
            this.ctrlVersicherungen.TabIndex = 15;
            // 
            // tabWeitereVereinbarungen
            // 
            this.tabWeitereVereinbarungen.BackColor = SystemColors.Control;
            this.tabWeitereVereinbarungen.Controls.Add(this.ctrlWeitereVereinbarungen);
            this.tabWeitereVereinbarungen.Location = new Point(4, 22);
            this.tabWeitereVereinbarungen.Name = "tabWeitereVereinbarungen";
            this.tabWeitereVereinbarungen.Padding = new Padding(3);
            this.tabWeitereVereinbarungen.Size = new Size(671, 457);
            this.tabWeitereVereinbarungen.TabIndex = 5;
            this.tabWeitereVereinbarungen.Text = "Weitere Vereinbarungen";
            // 
            // ctrlWeitereVereinbarungen
            // 
            this.ctrlWeitereVereinbarungen.AutoSize = true;
            this.ctrlWeitereVereinbarungen.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ctrlWeitereVereinbarungen.Label = "Weitere Vereinbarungen";
            this.ctrlWeitereVereinbarungen.Location = new Point(10, 10);
            this.ctrlWeitereVereinbarungen.Name = "ctrlWeitereVereinbarungen";
            this.ctrlWeitereVereinbarungen.Size = new Size(711, 375);
            this.ctrlWeitereVereinbarungen.TabIndex = 0;
            this.ctrlWeitereVereinbarungen.Vereinbarungen = "";
            // 
            // tabKosten
            // 
            this.tabKosten.BackColor = SystemColors.Control;
            this.tabKosten.Controls.Add(this.ctrlKosten);
            this.tabKosten.Location = new Point(4, 22);
            this.tabKosten.Name = "tabKosten";
            this.tabKosten.Size = new Size(671, 457);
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
            this.ctrlKosten.Location = new Point(10, 10);
            this.ctrlKosten.MietzinsInklUSt = false;
            this.ctrlKosten.MietzinsProJahr = null;
            this.ctrlKosten.MietzinsProMonat = null;
            this.ctrlKosten.Name = "ctrlKosten";
            this.ctrlKosten.Ort = "";
            this.ctrlKosten.Size = new Size(327, 175);
            this.ctrlKosten.TabIndex = 0;
            // 
            // tabBeiblatt
            // 
            this.tabBeiblatt.BackColor = SystemColors.Control;
            this.tabBeiblatt.Controls.Add(this.ctrlBeiblatt);
            this.tabBeiblatt.Location = new Point(4, 22);
            this.tabBeiblatt.Name = "tabBeiblatt";
            this.tabBeiblatt.Size = new Size(671, 457);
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
            this.ctrlBeiblatt.Location = new Point(3, 3);
            this.ctrlBeiblatt.MietvertragGeschlossenAm = null;
            this.ctrlBeiblatt.Name = "ctrlBeiblatt";
            this.ctrlBeiblatt.Ort = "";
            this.ctrlBeiblatt.Size = new Size(611, 372);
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
            this.fileOperationsButtons.Location = new Point(3, 535);
            this.fileOperationsButtons.Name = "fileOperationsButtons";
            this.fileOperationsButtons.Size = new Size(321, 45);
            this.fileOperationsButtons.TabIndex = 4;
            this.fileOperationsButtons.SaveFile += new FileOperationEventHandler(this.FileOperationsButtonsSaveFile);
            this.fileOperationsButtons.LoadFile += new FileOperationEventHandler(this.FileOperationsButtonsLoadFile);
            // 
            // ctrlPrintButtons
            // 
            this.ctrlPrintButtons.AutoSize = true;
            this.ctrlPrintButtons.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ctrlPrintButtons.Dock = DockStyle.Fill;
            this.ctrlPrintButtons.Location = new Point(688, 46);
            this.ctrlPrintButtons.Name = "ctrlPrintButtons";
            this.ctrlPrintButtons.Padding = new Padding(0, 20, 0, 0);
            this.ctrlPrintButtons.PrintBeiblatt = false;
            this.ctrlPrintButtons.PrintCovid19 = false;
            this.ctrlPrintButtons.ShowPrintCovid19 = true;
            this.ctrlPrintButtons.Size = new Size(122, 483);
            this.ctrlPrintButtons.TabIndex = 5;
            this.ctrlPrintButtons.Print += new PrintEventHandler(this.CtrlPrintButtonsPrint);
            // 
            // FormGeschaeftsraum
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new Size(813, 583);
            this.Controls.Add(this.tlpMain);
            this.Cursor = Cursors.Arrow;
            this.Icon = Bitmaps.IconHouse;
            this.Name = "FormGeschaeftsraum";
            this.Text = "Mietvertrag für Geschäftsraummiete";
            this.tlpMain.ResumeLayout(false);
            this.tlpMain.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tabControl.ResumeLayout(false);
            this.tabVertrag.ResumeLayout(false);
            this.tabVertrag.PerformLayout();
            this.tableLayoutPanel6.ResumeLayout(false);
            this.tableLayoutPanel6.PerformLayout();
            this.tabTop.ResumeLayout(false);
            this.tabTop.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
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
