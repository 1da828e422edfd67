/*
 * Builds the window for a residential rental contract in one of three Anwendungsbereich variants,
 * chosen once in the constructor. The variant fixes the file extension, the dialog filter, the
 * window title and which fields the child controls show. The constructor also gives sibling
 * controls references to each other and recalculates the operating-cost share whenever the floor
 * areas are validated. XmlSyncFields moves every child control's data to or from one XML tree.
 * Printing walks the controls in a fixed order, adding each contract section to a PrintVertrag
 * chain and including or skipping some sections by variant.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using System.Xml;

namespace Cylanor
{

	public class FormAngemessen : FormVertrag
	{
		/// <summary>
		/// Variant fixed at construction; the print handler reads it to decide whether the
		/// befristeter Mietzins, the increase and the Untervermietung sections are printed.
		/// </summary>
		private Anwendungsbereich Anwendungsbereich { get; }

		/// <summary>
		/// File extension for this variant, e.g. ".mvtx" for Teilanwendungsbereich; used in the
		/// file filter and passed to LoadFromFile together with ".xml". It stays empty for a value
		/// outside the three cases below.
		/// </summary>
		public string Dateiendung { get; }

		public FormAngemessen(Anwendungsbereich anwendungsbereich)
		{
			// Must run first: every control used below is created here.
			InitializeComponent();

			// Replaces the Transparent background set in the designer with the system control
			// colour on each page.
			foreach (TabPage page in tabControl.TabPages)
				page.BackColor = SystemColors.Control;

			Anwendungsbereich = anwendungsbereich;

			Dateiendung = string.Empty;

			// The two free-rent variants show the Pauschalmietzins and all Mietzinsanteile options
			// and hide the befristeter Mietzins and increase controls. Only Vollausnahmebereich
			// shows Einfamilienhaus and the landlord's Kündigungsverzicht, and it hides the
			// Kündigungsgrund.
			switch (anwendungsbereich)
			{
				case Anwendungsbereich.Vollanwendungsbereich:
					Dateiendung = ".mvax";

					ctrlTopBeschreibung.VisibleControls = CtrlTopBeschreibung.ControlFlags.MietvertragAngmessenVollanwendung;

					ctrlVertragsdauer.ShowKuendigungsverzichtVermieter = false;
					ctrlVertragsdauer.ShowKuendigungsgrund = true;
					ctrlVertragsdauer.ShowVorzeitigeKuendigungen = false;

					ctrlVersicherungen.HideVollanwendungsbereich = false;

					ctrlMietzinsanteile.ShowSonderregelung = false;

					Text = "Mietvertrag für Wohnungen (angemessener Mietzins, Vollanwendungsbereich)";
					fileOperationsButtons.FileFilter = "Mietvertrag angemessener HMZ|*" + Dateiendung;
					break;

				case Anwendungsbereich.Teilanwendungsbereich:
					Dateiendung = ".mvtx";

					ctrlTopBeschreibung.VisibleControls = CtrlTopBeschreibung.ControlFlags.MietvertragAngmessenTeilanwendung;

					ctrlVertragsdauer.ShowKuendigungsverzichtVermieter = false;
					ctrlVertragsdauer.ShowKuendigungsgrund = true;
					ctrlVertragsdauer.ShowVorzeitigeKuendigungen = false;

					ctrlMietzinsZahlungUndBestandteile.ShowPauschalmietzins = true;

					ctrlBefristeterMietzins.Visible = false;

					ctrlErhoehungLtPar18Und16.Visible = false;

					ctrlVersicherungen.HideVollanwendungsbereich = true;

					ctrlMietzinsanteile.ShowVerwaltungskosten = true;
					ctrlMietzinsanteile.ShowAufteilung = true;
					ctrlMietzinsanteile.ShowAufwendungen = true;
					ctrlMietzinsanteile.ShowSonderregelung = true;

					Text = "Mietvertrag für Wohnungen (freier Mietzins, Teilanwendungsbereich)";
					fileOperationsButtons.FileFilter = "Mietvertrag freier HMZ Teilanwendungsbereich|*" + Dateiendung;
					break;

				case Anwendungsbereich.Vollausnahmebereich:
					Dateiendung = ".mvvx";

					ctrlTopBeschreibung.VisibleControls = CtrlTopBeschreibung.ControlFlags.MietvertragAngmessenVollausnahme;

					ctrlVertragsparteien.ShowEinfamilienhaus = true;

					ctrlVertragsdauer.ShowKuendigungsverzichtVermieter = true;
					ctrlVertragsdauer.ShowKuendigungsgrund = false;
					ctrlVertragsdauer.ShowVorzeitigeKuendigungen = true;

					ctrlMietzinsZahlungUndBestandteile.ShowPauschalmietzins = true;

					ctrlBefristeterMietzins.Visible = false;

					ctrlErhoehungLtPar18Und16.Visible = false;

					ctrlVersicherungen.HideVollanwendungsbereich = true;

					ctrlMietzinsanteile.ShowVerwaltungskosten = true;
					ctrlMietzinsanteile.ShowAufteilung = true;
					ctrlMietzinsanteile.ShowAufwendungen = true;
					ctrlMietzinsanteile.ShowSonderregelung = true;

					Text = "Mietvertrag für Wohnungen (freier Mietzins, Vollausnahmebereich)";
					fileOperationsButtons.FileFilter = "Mietvertrag freier HMZ Vollausnahmebereich|*" + Dateiendung;
					break;
			}

			// Overrides the designer's tab text, and the control label copies it so both read the
			// same.
			tabWeitereVereinbarungen.Text = "Sonstige Vereinbarungen";
			ctrlWeitereVereinbarungen.Label = tabWeitereVereinbarungen.Text;

			// Cross-references between sibling controls; the designer sets them to null, so they
			// are only usable after these assignments.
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
			// The top description becomes the source of floor areas for the Mietzinsanteile
			// control.
			ctrlMietzinsanteile.TopFlaechen = ctrlTopBeschreibung;

			// Overrides the designer value of true, so the §16 part is hidden in every variant.
			ctrlErhoehungLtPar18Und16.ShowParagraph16 = false;

			// Runs when the floor areas are validated. Each non-blank area that parses with the
			// current culture is rewritten with two decimals. An area that fails to parse shows a
			// message, cancels validation and counts as 0; a blank area also counts as 0.
			ctrlTopBeschreibung.NutzflaecheValidating += (sender, e) =>
			{
				decimal nutzflaeche = 0,
					gesamtnutzflaeche = 0;

				if (!string.IsNullOrWhiteSpace(ctrlTopBeschreibung.Nutzflaeche))
				{
					if (!decimal.TryParse(ctrlTopBeschreibung.Nutzflaeche, out nutzflaeche))
					{
						nutzflaeche = 0;
						MessageBox.Show("Sie müssen eine gültige Nutzfläche eingeben", "Ungültige Eingabe");
						e.Cancel = true;
					}
					else
					{
						ctrlTopBeschreibung.Nutzflaeche = nutzflaeche.ToString("0.00", CultureInfo.CurrentCulture);
					}
				}

				if (!string.IsNullOrWhiteSpace(ctrlTopBeschreibung.Gesamtnutzflaeche))
				{
					if (!decimal.TryParse(ctrlTopBeschreibung.Gesamtnutzflaeche, out gesamtnutzflaeche))
					{
						gesamtnutzflaeche = 0;
						MessageBox.Show("Sie müssen eine gültige Gesamtnutzflaeche eingeben", "Ungültige Eingabe");
						e.Cancel = true;
					}
					else
					{
						ctrlTopBeschreibung.Gesamtnutzflaeche = gesamtnutzflaeche.ToString("0.00", CultureInfo.CurrentCulture);
					}
				}


				// The share is set automatically only when both areas are non-zero and the unit is
				// not larger than the whole: 75 of 1500 gives 100 × 75 / 1500 = 5 percent and
				// locks the field. Otherwise the field is unlocked for manual entry and keeps its
				// current value.
				if (nutzflaeche != 0 && gesamtnutzflaeche != 0 && nutzflaeche <= gesamtnutzflaeche)
				{
					ctrlMietzinsanteile.BetreibskostenanteilEnabled = false;
					ctrlMietzinsanteile.BetriebskostenanteilProzent = (100.0M * nutzflaeche) / gesamtnutzflaeche;
				}
				else
				{
					ctrlMietzinsanteile.BetreibskostenanteilEnabled = true;
				}
			};

			// The Covid19 print option is hidden and unticked when the form is built.
			ctrlPrintButtons.ShowPrintCovid19 = false;
			ctrlPrintButtons.PrintCovid19 = false;

			// Overrides the designer text "Kosten und Unterschrift".
			tabKosten.Text = "Unterschrift";
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// These blocks are only hidden; XmlSyncFields and printing still read them.
			ctrlReferenz.Visible = false;
			ctrlVertreter.Visible = false;
			panelLine.Visible = false;

			TabControlLayout.CalculateSize(tabControl, 20, 10);
			CenterToParent();

			// Both dates start as today. Here UpdateDatum is called with true, while a load from
			// XML calls it with false.
			ctrlReferenz.Datum = DateTime.Today;
			ctrlKosten.Datum = DateTime.Today;
			ctrlReferenz.UpdateDatum(true);

			// The befristeter Mietzins input is enabled only if the contract is fixed-term when
			// the form loads.
			ctrlBefristeterMietzins.Enabled = ctrlVertragsdauer.IstBefristet;

			ctrlVertragsdauer.ShowKuendigungPerHalbjahr = false;
		}

		/// <summary>
		/// The same calls serve both directions; direction decides whether controls read from the
		/// XML or write to it. Most controls get a named child of the "Vertrag" part.
		/// ctrlMietzinsZahlungUndBestandteile and ctrlWeitereVereinbarungen get the "Vertrag"
		/// element itself, and the Beiblatt and Covid19 parts sit beside "Vertrag" at the top
		/// level.
		/// </summary>
		public override void XmlSyncFields(XmlNode root, XmlDirection direction)
		{
			XmlElement xmlParts = Utils.XmlGetParts(root);

			XmlElement xmlContData = Utils.XmlGetPart(xmlParts, "Vertrag");
			XmlElement xmlContDataParts = Utils.XmlGetParts(xmlContData);

			ctrlReferenz.XmlSyncFields(Utils.XmlGetPart(xmlContDataParts, "Referenz"), direction);
			ctrlVertreter.XmlSyncFields(Utils.XmlGetPart(xmlContDataParts, "Vertreter"), direction);
			ctrlVertragsparteien.XmlSyncFields(Utils.XmlGetPart(xmlContDataParts, "Vertragsparteien"), direction);
			ctrlTopBeschreibung.XmlSyncFields(Utils.XmlGetPart(xmlContDataParts, "Topbeschreibung"), direction);
			ctrlVertragsdauer.XmlSyncFields(Utils.XmlGetPart(xmlContDataParts, "Vertragsdauer"), direction);
			ctrlMietzinsZahlungUndBestandteile.XmlSyncFields(xmlContData, direction);
			ctrlBefristeterMietzins.XmlSyncFields(Utils.XmlGetPart(xmlContDataParts, "BefristeterMietzins"), direction);
			ctrlErhoehungLtPar18Und16.XmlSyncFields(Utils.XmlGetPart(xmlContDataParts, "ErhoehterMietzins"), direction);
			ctrlIndexierung.XmlSyncFields(Utils.XmlGetPart(xmlContDataParts, "Indexierung"), direction);
			ctrlMietzinsanteile.XmlSyncFields(Utils.XmlGetPart(xmlContDataParts, "Mietzinsanteile"), direction);
			ctrlVersicherungen.XmlSyncFields(Utils.XmlGetPart(xmlContDataParts, "Versicherungen"), direction);
			ctrlWeitereVereinbarungen.XmlSyncFields(xmlContData, direction);
			ctrlKosten.XmlSyncFields(Utils.XmlGetPart(xmlContDataParts, "Gebuehren"), direction);

			ctrlBeiblatt.XmlSyncFields(Utils.XmlGetPart(xmlParts, "Beiblatt"), direction);
			ctrlPrintButtons.XmlSyncFields(Utils.XmlGetPart(xmlParts, "Covid19"), direction);

			// After loading, the date display is refreshed and the fee held by the reference
			// control is copied to the cost control, so both show the same fee.
			if (direction == XmlDirection.LoadFromXml)
			{
				ctrlReferenz.UpdateDatum(false);
				ctrlKosten.Gebuehren = ctrlReferenz.Gebuehr;
			}
		}

		private void FileOperationsButtonsLoadFile(object sender, FileOperationEventArgs args)
        {
			// Accepts either this variant's extension or ".xml".
			LoadFromFile(args.FileName, Dateiendung, ".xml");
		}

        private void FileOperationsButtonsSaveFile(object sender, FileOperationEventArgs args)
        {
			SaveToFile(args.FileName);
		}

        /// <summary>
        /// Builds the printout section by section in contract order, keeping the result of each
        /// call.
        /// </summary>
        private void CtrlPrintButtonsPrint(object sender, PrintEventArgs args)
		{
			MainForm mainForm = Owner as MainForm;
			// Uses the owner's registration serial number; if the form has no MainForm owner, a
			// fixed string is printed instead.
			string serial = mainForm != null
				? mainForm.Registration.Seriennummer
				: "______DRAVOTIX";

			// Paragraph letter for the increase section: "b)" for a fixed-term contract, "a)"
			// otherwise.
			string absatz;
			if (ctrlVertragsdauer.IstBefristet)
				absatz = "b)";
			else
				absatz = "a)";

			var printVertrag = new PrintVertrag("Angemessen", Anwendungsbereich, serial)
				.AppendTitle(ctrlReferenz)
				.AppendVertragsdaten(ctrlVertreter, ctrlReferenz)
				.AppendVertragsparteien(ctrlVertragsparteien)
				.AppendMietgegenstand(ctrlVertragsparteien, ctrlTopBeschreibung)
				.AppendVertragsdauer(ctrlVertragsdauer, ctrlPrintButtons.PrintCovid19)
				.AppendMietzinsBestandteile(ctrlMietzinsZahlungUndBestandteile, ctrlVertragsdauer);

			// Only Vollanwendungsbereich prints these two sections; the other variants hide their
			// controls in the constructor.
			if (Anwendungsbereich == Anwendungsbereich.Vollanwendungsbereich)
			{
				printVertrag = printVertrag.AppendMietzinsBefristet(ctrlBefristeterMietzins, ctrlVertragsdauer)
				.AppendMietzinsErhoehungLtPar18Und16(ctrlErhoehungLtPar18Und16, absatz);
			}

			// Sections printed for every variant; the Covid19 flag also affects the
			// Mietzinsabsätze section.
			printVertrag = printVertrag.AppendIndex(ctrlIndexierung)
				.AppendBetriebskostenAngemessen(ctrlVersicherungen, ctrlMietzinsanteile)
				.AppendBetriebskostenanteil(ctrlTopBeschreibung, ctrlMietzinsanteile)
				.AppendVersicherungen(ctrlVersicherungen)
				.AppendAufzugskostenanteil(ctrlMietzinsanteile)
				.AppendHeizkostenanteile(ctrlMietzinsanteile)
				.AppendMietzinsabsaetze(ctrlPrintButtons.PrintCovid19)
				.AppendWartung()
				.AppendGebrauchUndDuldungspflichen()
				.AppendVeraenderungUndRueckstellung();

			// Untervermietung is printed only for Vollanwendungsbereich and comes after the common
			// sections.
			if (Anwendungsbereich == Anwendungsbereich.Vollanwendungsbereich)
			{
				printVertrag = printVertrag.AppendUntervermietung();
			}

			printVertrag = printVertrag.AppendSonstigeVereinbarungen(ctrlWeitereVereinbarungen)
				.AppendUnterschrift(ctrlKosten);

			// The Beiblatt is added only when ticked in the print buttons.
			if (ctrlPrintButtons.PrintBeiblatt)
				printVertrag.AppendBeiblatt(ctrlBeiblatt);

			printVertrag.Print(args.Mode);
		}

		protected override void Dispose(bool disposing)
		{
			// Releases designer components only on explicit disposal, then lets the base form
			// dispose the rest.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Child controls built in InitializeComponent; several of their settings are overridden in
		/// the constructor and OnLoad.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TabPage tabHMZ;
		private System.Windows.Forms.TabPage tabVersicherungen;
		private System.Windows.Forms.TabPage tabKosten;
		private System.Windows.Forms.TabPage tabBeiblatt;
		private Cylanor.CtrlWeitereVereinbarungen ctrlWeitereVereinbarungen;
		private System.Windows.Forms.TabPage tabWeitereVereinbarungen;
		private CtrlPrintButtons ctrlPrintButtons;
		private TabControl tabControl;
		private CtrlIndexierung ctrlIndexierung;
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
		private Panel panelLine;
		private TableLayoutPanel tableLayoutPanel6;
		private TabPage tabPage3;
		private TabPage tabPage2;
		private TabPage tabPage1;
		private TableLayoutPanel tlpMain;
		private TableLayoutPanel tableLayoutPanel1;
		private Label labelTitle;

		/// <summary>
		/// Creates, lays out and wires the controls, including the load, save and print handlers
		/// above. It runs before any variant-specific settings, so values set here are defaults
		/// that the constructor may replace.
		/// </summary>
		private void InitializeComponent()
		{
			this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
			this.tabControl = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.tableLayoutPanel6 = new System.Windows.Forms.TableLayoutPanel();
			this.panelLine = new System.Windows.Forms.Panel();
			this.ctrlReferenz = new Cylanor.CtrlReferenz();
			this.ctrlVertreter = new Cylanor.CtrlVertreter();
			this.ctrlVertragsparteien = new Cylanor.CtrlVertragsparteien();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.ctrlTopBeschreibung = new Cylanor.CtrlTopBeschreibung();
			this.tabPage3 = new System.Windows.Forms.TabPage();
			this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
			this.ctrlMietzinsZahlungUndBestandteile = new Cylanor.CtrlMietzinsZahlungUndBestandteile();
			this.ctrlVertragsdauer = new Cylanor.CtrlVertragsdauer();
			this.tabHMZ = new System.Windows.Forms.TabPage();
			this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
			this.ctrlBefristeterMietzins = new Cylanor.CtrlBefristeterMietzins();
			this.ctrlMietzinsanteile = new Cylanor.CtrlMietzinsanteile();
			this.ctrlErhoehungLtPar18Und16 = new Cylanor.CtrlErhoehungLtPar18Und16();
			this.ctrlIndexierung = new Cylanor.CtrlIndexierung();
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
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.labelTitle = new System.Windows.Forms.Label();
			this.tlpMain.SuspendLayout();
			this.tabControl.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.tableLayoutPanel6.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.tabPage3.SuspendLayout();
			this.tableLayoutPanel3.SuspendLayout();
			this.tabHMZ.SuspendLayout();
			this.tableLayoutPanel2.SuspendLayout();
			this.tabVersicherungen.SuspendLayout();
			this.tabWeitereVereinbarungen.SuspendLayout();
			this.tabKosten.SuspendLayout();
			this.tabBeiblatt.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// tlpMain
			// 
			this.tlpMain.AutoSize = true;
			this.tlpMain.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tlpMain.ColumnCount = 2;
			this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tlpMain.Controls.Add(this.tabControl, 0, 1);
			this.tlpMain.Controls.Add(this.fileOperationsButtons, 0, 2);
			this.tlpMain.Controls.Add(this.ctrlPrintButtons, 1, 1);
			this.tlpMain.Controls.Add(this.tableLayoutPanel1, 0, 0);
			this.tlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tlpMain.Location = new System.Drawing.Point(0, 0);
			this.tlpMain.Name = "tlpMain";
			this.tlpMain.RowCount = 3;
			this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpMain.Size = new System.Drawing.Size(835, 555);
			this.tlpMain.TabIndex = 0;
			// 
			// tabControl
			// 
			this.tabControl.Controls.Add(this.tabPage1);
			this.tabControl.Controls.Add(this.tabPage2);
			this.tabControl.Controls.Add(this.tabPage3);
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
			this.tabControl.Size = new System.Drawing.Size(701, 455);
			this.tabControl.TabIndex = 0;
			// 
			// tabPage1
			// 
			this.tabPage1.BackColor = System.Drawing.Color.Transparent;
			this.tabPage1.Controls.Add(this.tableLayoutPanel6);
			this.tabPage1.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.tabPage1.Location = new System.Drawing.Point(4, 22);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage1.Size = new System.Drawing.Size(693, 429);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "Vertrag";
			this.tabPage1.UseVisualStyleBackColor = true;
			// 
			// tableLayoutPanel6
			// 
			this.tableLayoutPanel6.AutoSize = true;
			this.tableLayoutPanel6.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanel6.ColumnCount = 3; // an empty last column: Mono sizes no column for a control spanning up to the last one
			this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel6.Controls.Add(this.panelLine, 0, 1);
			this.tableLayoutPanel6.Controls.Add(this.ctrlReferenz, 0, 0);
			this.tableLayoutPanel6.Controls.Add(this.ctrlVertreter, 1, 0);
			this.tableLayoutPanel6.Controls.Add(this.ctrlVertragsparteien, 0, 2);
			this.tableLayoutPanel6.Location = new System.Drawing.Point(10, 10);
			this.tableLayoutPanel6.Margin = new System.Windows.Forms.Padding(0);
			this.tableLayoutPanel6.Name = "tableLayoutPanel6";
			this.tableLayoutPanel6.RowCount = 3;
			this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel6.Size = new System.Drawing.Size(688, 369);
			this.tableLayoutPanel6.TabIndex = 3;
			// 
			// panelLine
			// 
			this.panelLine.AutoSize = true;
			this.panelLine.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.panelLine.BackColor = System.Drawing.Color.Maroon;
			this.tableLayoutPanel6.SetColumnSpan(this.panelLine, 2);
			this.panelLine.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelLine.Location = new System.Drawing.Point(3, 178);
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
			this.ctrlReferenz.Location = new System.Drawing.Point(0, 0);
			this.ctrlReferenz.Margin = new System.Windows.Forms.Padding(0);
			this.ctrlReferenz.Name = "ctrlReferenz";
			this.ctrlReferenz.Size = new System.Drawing.Size(223, 175);
			this.ctrlReferenz.TabIndex = 3;
			this.ctrlReferenz.Tuernummer = "";
			// 
			// ctrlVertreter
			// 
			this.ctrlVertreter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.ctrlVertreter.AutoSize = true;
			this.ctrlVertreter.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.ctrlVertreter.Location = new System.Drawing.Point(318, 0);
			this.ctrlVertreter.Margin = new System.Windows.Forms.Padding(0);
			this.ctrlVertreter.Name = "ctrlVertreter";
			this.ctrlVertreter.Size = new System.Drawing.Size(370, 175);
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
			this.ctrlVertragsparteien.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ctrlVertragsparteien.Location = new System.Drawing.Point(3, 184);
			this.ctrlVertragsparteien.MieterBeruf = "";
			this.ctrlVertragsparteien.MieterGeburtsdatum = "";
			this.ctrlVertragsparteien.MieterName = "";
			this.ctrlVertragsparteien.Name = "ctrlVertragsparteien";
			this.ctrlVertragsparteien.Size = new System.Drawing.Size(682, 182);
			this.ctrlVertragsparteien.TabIndex = 0;
			this.ctrlVertragsparteien.Vermieter = "";
			this.ctrlVertragsparteien.VertretenDurch = "";
			// 
			// tabPage2
			// 
			this.tabPage2.BackColor = System.Drawing.Color.Transparent;
			this.tabPage2.Controls.Add(this.ctrlTopBeschreibung);
			this.tabPage2.Location = new System.Drawing.Point(4, 22);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage2.Size = new System.Drawing.Size(693, 429);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "Top";
			this.tabPage2.UseVisualStyleBackColor = true;
			// 
			// ctrlTopBeschreibung
			// 
			this.ctrlTopBeschreibung.AnzahlKabinette = null;
			this.ctrlTopBeschreibung.AnzahlZimmer = null;
			this.ctrlTopBeschreibung.AutoSize = true;
			this.ctrlTopBeschreibung.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.ctrlTopBeschreibung.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ctrlTopBeschreibung.Gesamtnutzflaeche = "";
			this.ctrlTopBeschreibung.Location = new System.Drawing.Point(3, 3);
			this.ctrlTopBeschreibung.Name = "ctrlTopBeschreibung";
			this.ctrlTopBeschreibung.Nutzflaeche = "";
			this.ctrlTopBeschreibung.Padding = new System.Windows.Forms.Padding(10);
			this.ctrlTopBeschreibung.Schluesselanzahl = null;
			this.ctrlTopBeschreibung.Size = new System.Drawing.Size(687, 423);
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
			// tabPage3
			// 
			this.tabPage3.BackColor = System.Drawing.Color.Transparent;
			this.tabPage3.Controls.Add(this.tableLayoutPanel3);
			this.tabPage3.Location = new System.Drawing.Point(4, 22);
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage3.Size = new System.Drawing.Size(693, 429);
			this.tabPage3.TabIndex = 2;
			this.tabPage3.Text = "Vertragsdauer / HMZ";
			this.tabPage3.UseVisualStyleBackColor = true;
			// 
			// tableLayoutPanel3
			// 
			this.tableLayoutPanel3.AutoSize = true;
			this.tableLayoutPanel3.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanel3.ColumnCount = 1;
			this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel3.Controls.Add(this.ctrlMietzinsZahlungUndBestandteile, 0, 1);
			this.tableLayoutPanel3.Controls.Add(this.ctrlVertragsdauer, 0, 0);
			this.tableLayoutPanel3.Location = new System.Drawing.Point(10, 10);
			this.tableLayoutPanel3.Name = "tableLayoutPanel3";
			this.tableLayoutPanel3.RowCount = 2;
			this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel3.Size = new System.Drawing.Size(679, 468);
			this.tableLayoutPanel3.TabIndex = 9;
			// 
			// ctrlMietzinsZahlungUndBestandteile
			// 
			this.ctrlMietzinsZahlungUndBestandteile.AutoSize = true;
			this.ctrlMietzinsZahlungUndBestandteile.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.ctrlMietzinsZahlungUndBestandteile.CtrlBefristeterMietzins = null;
			this.ctrlMietzinsZahlungUndBestandteile.CtrlVertragsdauer = null;
			this.ctrlMietzinsZahlungUndBestandteile.Hauptmietzins = null;
			this.ctrlMietzinsZahlungUndBestandteile.Location = new System.Drawing.Point(3, 270);
			this.ctrlMietzinsZahlungUndBestandteile.Name = "ctrlMietzinsZahlungUndBestandteile";
			this.ctrlMietzinsZahlungUndBestandteile.ShowKosten = true;
			this.ctrlMietzinsZahlungUndBestandteile.Size = new System.Drawing.Size(478, 195);
			this.ctrlMietzinsZahlungUndBestandteile.TabIndex = 8;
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
			this.ctrlVertragsdauer.Location = new System.Drawing.Point(3, 3);
			this.ctrlVertragsdauer.Name = "ctrlVertragsdauer";
			this.ctrlVertragsdauer.ShowKuendigungPerHalbjahr = false;
			this.ctrlVertragsdauer.ShowKuendigungsgrund = true;
			this.ctrlVertragsdauer.Size = new System.Drawing.Size(673, 261);
			this.ctrlVertragsdauer.TabIndex = 7;
			// 
			// tabHMZ
			// 
			this.tabHMZ.BackColor = System.Drawing.Color.Transparent;
			this.tabHMZ.Controls.Add(this.tableLayoutPanel2);
			this.tabHMZ.Location = new System.Drawing.Point(4, 22);
			this.tabHMZ.Name = "tabHMZ";
			this.tabHMZ.Padding = new System.Windows.Forms.Padding(3);
			this.tabHMZ.Size = new System.Drawing.Size(693, 429);
			this.tabHMZ.TabIndex = 3;
			this.tabHMZ.Text = "HMZ";
			this.tabHMZ.UseVisualStyleBackColor = true;
			// 
			// tableLayoutPanel2
			// 
			this.tableLayoutPanel2.AutoSize = true;
			this.tableLayoutPanel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanel2.ColumnCount = 3; // an empty last column: Mono sizes no column for a control spanning up to the last one
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel2.Controls.Add(this.ctrlBefristeterMietzins, 0, 0);
			this.tableLayoutPanel2.Controls.Add(this.ctrlMietzinsanteile, 0, 1);
			this.tableLayoutPanel2.Controls.Add(this.ctrlErhoehungLtPar18Und16, 1, 0);
			this.tableLayoutPanel2.Controls.Add(this.ctrlIndexierung, 0, 2);
			this.tableLayoutPanel2.Location = new System.Drawing.Point(10, 10);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			this.tableLayoutPanel2.RowCount = 3;
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel2.Size = new System.Drawing.Size(733, 404);
			this.tableLayoutPanel2.TabIndex = 4;
			// 
			// ctrlBefristeterMietzins
			// 
			this.ctrlBefristeterMietzins.AutoSize = true;
			this.ctrlBefristeterMietzins.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.ctrlBefristeterMietzins.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ctrlBefristeterMietzins.HauptmietzinsAbschlag = null;
			this.ctrlBefristeterMietzins.HauptmietzinsBefristet = null;
			this.ctrlBefristeterMietzins.HauptmietzinsUnbefristet = null;
			this.ctrlBefristeterMietzins.Location = new System.Drawing.Point(3, 3);
			this.ctrlBefristeterMietzins.Name = "ctrlBefristeterMietzins";
			this.ctrlBefristeterMietzins.Size = new System.Drawing.Size(301, 105);
			this.ctrlBefristeterMietzins.TabIndex = 1;
			// 
			// ctrlMietzinsanteile
			// 
			this.ctrlMietzinsanteile.AutoSize = true;
			this.ctrlMietzinsanteile.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.ctrlMietzinsanteile.BetreibskostenanteilEnabled = true;
			this.ctrlMietzinsanteile.BetriebskostenanteilProzent = null;
			this.tableLayoutPanel2.SetColumnSpan(this.ctrlMietzinsanteile, 2);
			this.ctrlMietzinsanteile.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ctrlMietzinsanteile.Location = new System.Drawing.Point(3, 114);
			this.ctrlMietzinsanteile.Name = "ctrlMietzinsanteile";
			this.ctrlMietzinsanteile.ShowAnteile = true;
			this.ctrlMietzinsanteile.Size = new System.Drawing.Size(727, 202);
			this.ctrlMietzinsanteile.TabIndex = 3;
			// 
			// ctrlErhoehungLtPar18Und16
			// 
			this.ctrlErhoehungLtPar18Und16.AutoSize = true;
			this.ctrlErhoehungLtPar18Und16.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.ctrlErhoehungLtPar18Und16.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ctrlErhoehungLtPar18Und16.Location = new System.Drawing.Point(310, 3);
			this.ctrlErhoehungLtPar18Und16.Name = "ctrlErhoehungLtPar18Und16";
			this.ctrlErhoehungLtPar18Und16.Paragraph16 = null;
			this.ctrlErhoehungLtPar18Und16.Paragraph18 = null;
			this.ctrlErhoehungLtPar18Und16.ShowParagraph16 = true;
			this.ctrlErhoehungLtPar18Und16.Size = new System.Drawing.Size(420, 105);
			this.ctrlErhoehungLtPar18Und16.TabIndex = 2;
			this.ctrlErhoehungLtPar18Und16.Zeitraum = null;
			// 
			// ctrlIndexierung
			// 
			this.ctrlIndexierung.AutoSize = true;
			this.ctrlIndexierung.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanel2.SetColumnSpan(this.ctrlIndexierung, 2);
			this.ctrlIndexierung.Location = new System.Drawing.Point(3, 322);
			this.ctrlIndexierung.Name = "ctrlIndexierung";
			this.ctrlIndexierung.Size = new System.Drawing.Size(638, 79);
			this.ctrlIndexierung.TabIndex = 4;
			// 
			// tabVersicherungen
			// 
			this.tabVersicherungen.BackColor = System.Drawing.Color.Transparent;
			this.tabVersicherungen.Controls.Add(this.ctrlVersicherungen);
			this.tabVersicherungen.Location = new System.Drawing.Point(4, 22);
			this.tabVersicherungen.Name = "tabVersicherungen";
			this.tabVersicherungen.Padding = new System.Windows.Forms.Padding(3);
			this.tabVersicherungen.Size = new System.Drawing.Size(693, 429);
			this.tabVersicherungen.TabIndex = 4;
			this.tabVersicherungen.Text = "Versicherungen";
			this.tabVersicherungen.UseVisualStyleBackColor = true;
			// 
			// ctrlVersicherungen
			// 
			this.ctrlVersicherungen.AutoSize = true;
			this.ctrlVersicherungen.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.ctrlVersicherungen.Jahrespraemie = null;
			this.ctrlVersicherungen.Location = new System.Drawing.Point(10, 10);
			this.ctrlVersicherungen.Name = "ctrlVersicherungen";
			this.ctrlVersicherungen.Size = new System.Drawing.Size(610, 143);
			this.ctrlVersicherungen.TabIndex = 15;
			// 
			// tabWeitereVereinbarungen
			// 
			this.tabWeitereVereinbarungen.BackColor = System.Drawing.Color.Transparent;
			this.tabWeitereVereinbarungen.Controls.Add(this.ctrlWeitereVereinbarungen);
			this.tabWeitereVereinbarungen.Location = new System.Drawing.Point(4, 22);
			this.tabWeitereVereinbarungen.Name = "tabWeitereVereinbarungen";
			this.tabWeitereVereinbarungen.Padding = new System.Windows.Forms.Padding(3);
			this.tabWeitereVereinbarungen.Size = new System.Drawing.Size(693, 429);
			this.tabWeitereVereinbarungen.TabIndex = 10;
			this.tabWeitereVereinbarungen.Text = "Weitere Vereinbarungen";
			this.tabWeitereVereinbarungen.UseVisualStyleBackColor = true;
			// 
			// ctrlWeitereVereinbarungen
			// 
			this.ctrlWeitereVereinbarungen.AutoSize = true;
			this.ctrlWeitereVereinbarungen.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.ctrlWeitereVereinbarungen.Label = "Weitere Vereinbarungen";
			this.ctrlWeitereVereinbarungen.Location = new System.Drawing.Point(6, 6);
			this.ctrlWeitereVereinbarungen.Name = "ctrlWeitereVereinbarungen";
			this.ctrlWeitereVereinbarungen.Size = new System.Drawing.Size(629, 375);
			this.ctrlWeitereVereinbarungen.TabIndex = 1;
			this.ctrlWeitereVereinbarungen.Vereinbarungen = "";
			// 
			// tabKosten
			// 
			this.tabKosten.BackColor = System.Drawing.Color.Transparent;
			this.tabKosten.Controls.Add(this.ctrlKosten);
			this.tabKosten.Location = new System.Drawing.Point(4, 22);
			this.tabKosten.Name = "tabKosten";
			this.tabKosten.Size = new System.Drawing.Size(693, 429);
			this.tabKosten.TabIndex = 6;
			this.tabKosten.Text = "Kosten und Unterschrift";
			this.tabKosten.UseVisualStyleBackColor = true;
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
			this.tabBeiblatt.BackColor = System.Drawing.Color.Transparent;
			this.tabBeiblatt.Controls.Add(this.ctrlBeiblatt);
			this.tabBeiblatt.Location = new System.Drawing.Point(4, 22);
			this.tabBeiblatt.Name = "tabBeiblatt";
			this.tabBeiblatt.Size = new System.Drawing.Size(693, 429);
			this.tabBeiblatt.TabIndex = 7;
			this.tabBeiblatt.Text = "Beiblatt";
			this.tabBeiblatt.UseVisualStyleBackColor = true;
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
			this.fileOperationsButtons.Location = new System.Drawing.Point(3, 507);
			this.fileOperationsButtons.Name = "fileOperationsButtons";
			this.fileOperationsButtons.Size = new System.Drawing.Size(321, 45);
			this.fileOperationsButtons.TabIndex = 4;
			this.fileOperationsButtons.SaveFile += new Cylanor.FileOperationEventHandler(this.FileOperationsButtonsSaveFile);
			this.fileOperationsButtons.LoadFile += new Cylanor.FileOperationEventHandler(this.FileOperationsButtonsLoadFile);
			// 
			// ctrlPrintButtons
			// 
			this.ctrlPrintButtons.AutoSize = true;
			this.ctrlPrintButtons.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.ctrlPrintButtons.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ctrlPrintButtons.Location = new System.Drawing.Point(710, 46);
			this.ctrlPrintButtons.Name = "ctrlPrintButtons";
			this.ctrlPrintButtons.Padding = new System.Windows.Forms.Padding(0, 20, 0, 0);
			this.ctrlPrintButtons.PrintBeiblatt = false;
			this.ctrlPrintButtons.PrintCovid19 = false;
			this.ctrlPrintButtons.ShowPrintCovid19 = true;
			this.ctrlPrintButtons.Size = new System.Drawing.Size(122, 455);
			this.ctrlPrintButtons.TabIndex = 5;
			this.ctrlPrintButtons.Print += new Cylanor.PrintEventHandler(this.CtrlPrintButtonsPrint);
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
			this.tableLayoutPanel1.Size = new System.Drawing.Size(829, 37);
			this.tableLayoutPanel1.TabIndex = 6;
			// 
			// labelTitle
			// 
			this.labelTitle.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.labelTitle.AutoSize = true;
			this.labelTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(0)))), ((int)(((byte)(5)))));
			this.labelTitle.Location = new System.Drawing.Point(296, 3);
			this.labelTitle.Margin = new System.Windows.Forms.Padding(3);
			this.labelTitle.Name = "labelTitle";
			this.labelTitle.Size = new System.Drawing.Size(235, 31);
			this.labelTitle.TabIndex = 6;
			this.labelTitle.Text = "CYLANOR";
			// 
			// FormAngemessen
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(835, 555);
			this.Controls.Add(this.tlpMain);
			this.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.Icon = global::Cylanor.Bitmaps.IconHouse;
			this.Name = "FormAngemessen";
			this.Text = "Mietvertrag für Wohnungen (angemessener Mietzins)";
			this.tlpMain.ResumeLayout(false);
			this.tlpMain.PerformLayout();
			this.tabControl.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.tabPage1.PerformLayout();
			this.tableLayoutPanel6.ResumeLayout(false);
			this.tableLayoutPanel6.PerformLayout();
			this.tabPage2.ResumeLayout(false);
			this.tabPage2.PerformLayout();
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
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
