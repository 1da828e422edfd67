/*
 * A Windows Forms editor for one residential rental contract type, built on FormVertrag, with one
 * sub-control per contract section spread over tab pages. The constructor links sections that read
 * each other and adds a floor-area check that can fill in the operating-cost share. XmlSyncFields
 * maps every section to its own XML part, in one method for both loading and saving. The load and
 * save buttons pass file names to the base class. The print handler chains one append per section
 * into a PrintVertrag, in document order.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using System.Xml;
using MigraDoc.RtfRendering;

namespace Cylanor
{
	/// <inheritdoc />
	/// <summary>
	/// Summary description for FormRichtwert.
	/// </summary>
	public class FormRichtwert : FormVertrag
	{
		private System.ComponentModel.IContainer components;
		private CtrlWeitereVereinbarungen ctrlWeitereVereinbarungen;
		private System.Windows.Forms.TabPage tabWeitereVereinbarungen;
		private CtrlPrintButtons ctrlPrintButtons;
		private TabControl tabControl;
		private TabPage tabVertrag;
		private TabPage tabTop;
		private TabPage tabVertragsdauer;
		private TabPage tabZuschlaege;
		private TabPage tabVersicherungen;
		private TabPage tabKosten;
		private TabPage tabBeiblatt;
		private CtrlIndexierung ctrlIndexierung;
		private CtrlLage ctrlLage;
		private CtrlMietzinsanteile ctrlMietzinsanteile;
		private TableLayoutPanel tableLayoutPanel2;
		private TableLayoutPanel tableLayoutPanel3;
		private CtrlVersicherungen ctrlVersicherungen;
		private CtrlVertragsdauer ctrlVertragsdauer;
		private CtrlTopBeschreibung ctrlTopBeschreibung;
		private CtrlKosten ctrlKosten;
		private FileOperationsButtons fileOperationsButtons;
		private CtrlBeiblatt ctrlBeiblatt;
		private CtrlReferenz ctrlReferenz;
		private CtrlVertreter ctrlVertreter;
		private CtrlVertragsparteien ctrlVertragsparteien;
		private Panel panelLine;
		private TableLayoutPanel tableLayoutPanel6;
		private TableLayoutPanel tlpMain;
		private TableLayoutPanel tableLayoutPanel1;
		private Label labelTitle;
		private TabPage tabHMZ;
		private TableLayoutPanel tableLayoutPanel4;
		/// <summary>
		/// These three controls share the HMZ tab. The constructor links two of them with
		/// ctrlVertragsdauer.
		/// </summary>
		private CtrlErhoehungLtPar18Und16 ctrlErhoehungLtPar18Und16;
		private CtrlBefristeterMietzins ctrlBefristeterMietzins;
		private CtrlMietzinsZahlungUndBestandteile ctrlMietzinsZahlungUndBestandteile;

		/// <summary>
		/// InitializeComponent must run first. All later lines write into the controls it creates,
		/// and it sets the cross-references between controls to null, which the wiring below then
		/// replaces.
		/// </summary>
		public FormRichtwert()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// The designer gives each page a transparent background. This loop overrides that with
			// the system control colour.
			foreach (TabPage page in tabControl.TabPages)
			{
				page.BackColor = System.Drawing.SystemColors.Control;
			}

			// Replaces the larger flag set that InitializeComponent assigned.
			ctrlTopBeschreibung.VisibleControls = CtrlTopBeschreibung.ControlFlags.MietvertragRichtwert;

			// Overrides the designer caption and copies it into the control's label, so the tab
			// and the control show the same text.
			tabWeitereVereinbarungen.Text = @"Sonstige Vereinbarungen";
			ctrlWeitereVereinbarungen.Label = tabWeitereVereinbarungen.Text;

			// The .mvrx pattern matches the first extension accepted in
			// FileOperationsButtonsLoadFile.
			fileOperationsButtons.FileFilter = @"Mietvertag Richtwert|*.mvrx";

			// Each link set here is null until this point, so the linked controls cannot reach
			// each other before the constructor finishes.
			ctrlReferenz.CtrlBeiblatt = ctrlBeiblatt;
			ctrlReferenz.CtrlKosten = ctrlKosten;
			ctrlKosten.CtrlBeiblatt = ctrlBeiblatt;
			ctrlKosten.CtrlReferenz = ctrlReferenz;
			ctrlVertragsparteien.CtrlBeiblatt = ctrlBeiblatt;
			ctrlVertragsparteien.CtrlReferenz = ctrlReferenz;

			// alle Controls, die bzgl Mietzins/Betriebskosten interagagieren
			ctrlVertragsdauer.CtrlBefristeterMietzins = ctrlBefristeterMietzins;
			ctrlVertragsdauer.CtrlMietzinsZahlungUndBestandteile = ctrlMietzinsZahlungUndBestandteile;
			ctrlMietzinsZahlungUndBestandteile.CtrlBefristeterMietzins = ctrlBefristeterMietzins;
			ctrlMietzinsZahlungUndBestandteile.CtrlVertragsdauer = ctrlVertragsdauer;

			// Runs when the floor-area input is validated. A field that holds invalid text shows a
			// message and cancels validation. Example: Nutzflaeche 75 and Gesamtnutzflaeche 1500
			// give a share of 100 × 75 / 1500 = 5 percent, and the share field is locked. An
			// empty, zero or invalid field, or a usable area larger than the total, unlocks the
			// share field and leaves its value as it was.
			ctrlTopBeschreibung.NutzflaecheValidating +=
				(sender, e) =>
				{
					decimal nutzflaeche = default;
					decimal gesamtFlaeche = default;

					if (!string.IsNullOrWhiteSpace(ctrlTopBeschreibung.Nutzflaeche))
					{
						if (!decimal.TryParse(ctrlTopBeschreibung.Nutzflaeche, out nutzflaeche))
						{
							// Forces zero, so the share calculation below is skipped for this
							// input.
							nutzflaeche = default(decimal);
							MessageBox.Show(@"Sie müssen eine gültige Nutzfläche eingeben", @"Ungültige Eingabe");
							e.Cancel = true;
						}
						else
						{
							// Valid input is written back with two decimals in the current
							// culture, for example "75" becomes "75.00" or "75,00".
							ctrlTopBeschreibung.Nutzflaeche = nutzflaeche.ToString("0.00", CultureInfo.CurrentCulture);
						}
					}

					if (!string.IsNullOrWhiteSpace(ctrlTopBeschreibung.Gesamtnutzflaeche))
					{
						if (!decimal.TryParse(ctrlTopBeschreibung.Gesamtnutzflaeche, out gesamtFlaeche))
						{
							gesamtFlaeche = default(decimal);
							MessageBox.Show(@"Sie müssen eine gültige Gesamtnutzflaeche eingeben", @"Ungültige Eingabe");
							e.Cancel = true;
						}
						else
						{
							ctrlTopBeschreibung.Gesamtnutzflaeche = gesamtFlaeche.ToString("0.00", CultureInfo.CurrentCulture);
						}
					}

					// Because the total must be nonzero, the division cannot fail. For positive
					// values the share falls between 0 and 100.
					if ((nutzflaeche != decimal.Zero)
					    && (gesamtFlaeche != decimal.Zero)
					    && (nutzflaeche <= gesamtFlaeche))
					{
						ctrlMietzinsanteile.BetreibskostenanteilEnabled = false;
						ctrlMietzinsanteile.BetriebskostenanteilProzent = 100.0m * nutzflaeche /
							gesamtFlaeche;
					}
					else
					{
						ctrlMietzinsanteile.BetreibskostenanteilEnabled = true;
					}
				};

			// Hides the Covid-19 print option and clears it. A loaded file can still set it again
			// through the "Covid19" part in XmlSyncFields.
			ctrlPrintButtons.ShowPrintCovid19 = false;
			ctrlPrintButtons.PrintCovid19 = false;

			// The tab keeps the name tabKosten but is shown as the signature page.
			tabKosten.Text = @"Unterschrift";
		}

		/// <summary>
		/// Runs after the constructor. It hides the reference, representative and divider line
		/// before sizing the tab control, and sets both dates to today.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			ctrlReferenz.Visible = false;
			ctrlVertreter.Visible = false;
			panelLine.Visible = false;

			TabControlLayout.CalculateSize(tabControl, 20, 10);

			CenterToParent();

			ctrlReferenz.Datum = DateTime.Today;
			ctrlKosten.Datum = DateTime.Today;

			ctrlReferenz.UpdateDatum(true);

			// The fixed-term rent section is usable only if the contract is already fixed-term
			// when the form loads.
			ctrlBefristeterMietzins.Enabled = ctrlVertragsdauer.IstBefristet;

			ctrlVertragsdauer.ShowKuendigungPerHalbjahr = false;
		}

		/// <summary>
		/// Most sections read and write a named part under the parts of "Vertrag". Two of them
		/// receive the "Vertrag" element itself. Beiblatt and Covid19 sit beside "Vertrag".
		/// Renaming any part string stops existing files from loading into that section.
		/// </summary>
		public override void XmlSyncFields(XmlNode root, XmlDirection direction)
		{
			XmlElement elm = Utils.XmlGetParts(root);

			XmlElement vertrag = Utils.XmlGetPart(elm, "Vertrag");
			XmlElement vertragsparts = Utils.XmlGetParts(vertrag);

			ctrlReferenz.XmlSyncFields(Utils.XmlGetPart(vertragsparts, "Referenz"), direction);

			ctrlVertreter.XmlSyncFields(Utils.XmlGetPart(vertragsparts, "Vertreter"), direction);

			ctrlVertragsparteien.XmlSyncFields(Utils.XmlGetPart(vertragsparts, "Vertragsparteien"), direction);

			ctrlTopBeschreibung.XmlSyncFields(Utils.XmlGetPart(vertragsparts, "Topbeschreibung"), direction);

			ctrlVertragsdauer.XmlSyncFields(Utils.XmlGetPart(vertragsparts, "Vertragsdauer"), direction);

			ctrlMietzinsZahlungUndBestandteile.XmlSyncFields(vertrag, direction);

			ctrlBefristeterMietzins.XmlSyncFields(Utils.XmlGetPart(vertragsparts, "BefristeterMietzins"), direction);

			ctrlLage.XmlSyncFields(Utils.XmlGetPart(vertragsparts, "Lage"), direction);

			ctrlErhoehungLtPar18Und16.XmlSyncFields(Utils.XmlGetPart(vertragsparts, "ErhoehterMietzins"), direction);

			ctrlIndexierung.XmlSyncFields(Utils.XmlGetPart(vertragsparts, "Indexierung"), direction);

			ctrlMietzinsanteile.XmlSyncFields(Utils.XmlGetPart(vertragsparts, "Mietzinsanteile"), direction);

			ctrlVersicherungen.XmlSyncFields(Utils.XmlGetPart(vertragsparts, "Versicherungen"), direction);

			ctrlWeitereVereinbarungen.XmlSyncFields(vertrag, direction);

			ctrlKosten.XmlSyncFields(Utils.XmlGetPart(vertragsparts, "Gebuehren"), direction);

			ctrlBeiblatt.XmlSyncFields(Utils.XmlGetPart(elm, "Beiblatt"), direction);

			ctrlPrintButtons.XmlSyncFields(Utils.XmlGetPart(elm, "Covid19"), direction);

			// Runs only after every section has loaded. It refreshes the reference date with
			// false, where OnLoad passes true, and copies the fee from ctrlReferenz into
			// ctrlKosten.
			if (direction == XmlDirection.LoadFromXml)
			{
				ctrlReferenz.UpdateDatum(false);
				ctrlKosten.Gebuehren = ctrlReferenz.Gebuehr;
			}
		}

		private void FileOperationsButtonsLoadFile(object sender, FileOperationEventArgs args)
		{
			// Accepts both .mvrx and .xml files.
			LoadFromFile(args.FileName, ".mvrx", ".xml");
		}

		private void FileOperationsButtonsSaveFile(object sender, FileOperationEventArgs args)
		{
			SaveToFile(args.FileName);
		}

		private void CtrlPrintButtonsPrint(object sender, PrintEventArgs args)
		{
			// Uses the serial number of an owning MainForm. Any other owner, or no owner, gets the
			// fixed fallback text.
			var serialNumber = (Owner as MainForm)?.Registration.Seriennummer ?? "______DRAVOTIX";
			// Fixed-term contracts get "b)" and open-ended ones get "a)". The label is passed to
			// the rent-increase section.
			var vbText = ctrlVertragsdauer.IstBefristet ? "b)" : "a)";

			// The order of these calls is the order of the sections in the printed contract.
			var doc = new PrintVertrag("Richtwert", Anwendungsbereich.None, serialNumber)
			          .AppendTitle(ctrlReferenz)
			          .AppendVertragsdaten(ctrlVertreter, ctrlReferenz)
			          .AppendVertragsparteien(ctrlVertragsparteien)
			          .AppendMietgegenstand(ctrlVertragsparteien, ctrlTopBeschreibung)
			          .AppendVertragsdauer(ctrlVertragsdauer, ctrlPrintButtons.PrintCovid19)
			          .AppendMietzinsBestandteile(ctrlMietzinsZahlungUndBestandteile, ctrlVertragsdauer)
			          .AppendMietzinsBefristet(ctrlBefristeterMietzins, ctrlVertragsdauer)
			          .AppendMietzinsRichtwert(ctrlLage)
			          .AppendMietzinsErhoehungLtPar18Und16(ctrlErhoehungLtPar18Und16, vbText)
			          .AppendIndex(ctrlIndexierung)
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

			// The supplementary sheet goes after the signature, and only when its print option is
			// checked.
			if (ctrlPrintButtons.PrintBeiblatt)
				doc.AppendBeiblatt(ctrlBeiblatt);

			// args.Mode, set by the print button, selects the kind of output.
			doc.Print(args.Mode);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The container is disposed only on an explicit Dispose call, not during finalization.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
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
			this.tabVertragsdauer = new TabPage();
			this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
			this.ctrlVertragsdauer = new CtrlVertragsdauer();
			this.tabZuschlaege = new TabPage();
			this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
			this.ctrlIndexierung = new CtrlIndexierung();
			this.ctrlMietzinsanteile = new CtrlMietzinsanteile();
			this.ctrlLage = new CtrlLage();
			this.tabVersicherungen = new TabPage();
			this.ctrlVersicherungen = new CtrlVersicherungen();
			this.tabWeitereVereinbarungen = new TabPage();
			this.ctrlWeitereVereinbarungen = new CtrlWeitereVereinbarungen();
			this.tabKosten = new TabPage();
			this.ctrlKosten = new CtrlKosten();
			this.tabBeiblatt = new TabPage();
			this.ctrlBeiblatt = new CtrlBeiblatt();
			this.fileOperationsButtons = new FileOperationsButtons();
			this.ctrlPrintButtons = new CtrlPrintButtons();
			this.tabHMZ = new TabPage();
			this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
			this.ctrlMietzinsZahlungUndBestandteile = new CtrlMietzinsZahlungUndBestandteile();
			this.ctrlBefristeterMietzins = new CtrlBefristeterMietzins();
			this.ctrlErhoehungLtPar18Und16 = new CtrlErhoehungLtPar18Und16();
			this.tlpMain.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.tabControl.SuspendLayout();
			this.tabVertrag.SuspendLayout();
			this.tableLayoutPanel6.SuspendLayout();
			this.tabTop.SuspendLayout();
			this.tabVertragsdauer.SuspendLayout();
			this.tableLayoutPanel3.SuspendLayout();
			this.tabZuschlaege.SuspendLayout();
			this.tableLayoutPanel2.SuspendLayout();
			this.tabVersicherungen.SuspendLayout();
			this.tabWeitereVereinbarungen.SuspendLayout();
			this.tabKosten.SuspendLayout();
			this.tabBeiblatt.SuspendLayout();
			this.tabHMZ.SuspendLayout();
			this.tableLayoutPanel4.SuspendLayout();
			this.SuspendLayout();
			// 
			// tlpMain
			// 
			this.tlpMain.AutoSize = true;
			this.tlpMain.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tlpMain.ColumnCount = 2;
			this.tlpMain.ColumnStyles.Add(new ColumnStyle());
			this.tlpMain.ColumnStyles.Add(new ColumnStyle());
			this.tlpMain.Controls.Add(this.tableLayoutPanel1, 0, 0);
			this.tlpMain.Controls.Add(this.tabControl, 0, 1);
			this.tlpMain.Controls.Add(this.fileOperationsButtons, 0, 2);
			this.tlpMain.Controls.Add(this.ctrlPrintButtons, 1, 1);
			this.tlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tlpMain.Location = new System.Drawing.Point(0, 0);
			this.tlpMain.Name = "tlpMain";
			this.tlpMain.RowCount = 3;
			this.tlpMain.RowStyles.Add(new RowStyle());
			this.tlpMain.RowStyles.Add(new RowStyle());
			this.tlpMain.RowStyles.Add(new RowStyle());
			this.tlpMain.Size = new System.Drawing.Size(842, 570);
			this.tlpMain.TabIndex = 0;
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.AutoSize = true;
			this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanel1.ColumnCount = 3;
			this.tlpMain.SetColumnSpan(this.tableLayoutPanel1, 2);
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
			this.tableLayoutPanel1.Controls.Add(this.labelTitle, 1, 0);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 3);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 1;
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(836, 37);
			this.tableLayoutPanel1.TabIndex = 7;
			// 
			// labelTitle
			// 
			this.labelTitle.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.labelTitle.AutoSize = true;
			this.labelTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point,
				((byte)(0)));
			this.labelTitle.ForeColor = System.Drawing.Color.FromArgb(165, 0, 5);
			this.labelTitle.Location = new System.Drawing.Point(299, 3);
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
			this.tabControl.Controls.Add(this.tabZuschlaege);
			this.tabControl.Controls.Add(this.tabVersicherungen);
			this.tabControl.Controls.Add(this.tabWeitereVereinbarungen);
			this.tabControl.Controls.Add(this.tabKosten);
			this.tabControl.Controls.Add(this.tabBeiblatt);
			this.tabControl.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.tabControl.Location = new System.Drawing.Point(3, 46);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new System.Drawing.Size(708, 470);
			this.tabControl.TabIndex = 0;
			// 
			// tabVertrag
			// 
			this.tabVertrag.BackColor = System.Drawing.Color.Transparent;
			this.tabVertrag.Controls.Add(this.tableLayoutPanel6);
			this.tabVertrag.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.tabVertrag.Location = new System.Drawing.Point(4, 22);
			this.tabVertrag.Name = "tabVertrag";
			this.tabVertrag.Padding = new System.Windows.Forms.Padding(3);
			this.tabVertrag.Size = new System.Drawing.Size(700, 444);
			this.tabVertrag.TabIndex = 0;
			this.tabVertrag.Text = "Vertrag";
			this.tabVertrag.UseVisualStyleBackColor = true;
			// 
			// tableLayoutPanel6
			// 
			this.tableLayoutPanel6.AutoSize = true;
			this.tableLayoutPanel6.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanel6.ColumnCount = 3; // an empty last column: Mono sizes no column for a control spanning up to the last one
			this.tableLayoutPanel6.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanel6.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanel6.Controls.Add(this.panelLine, 0, 1);
			this.tableLayoutPanel6.Controls.Add(this.ctrlReferenz, 0, 0);
			this.tableLayoutPanel6.Controls.Add(this.ctrlVertreter, 1, 0);
			this.tableLayoutPanel6.Controls.Add(this.ctrlVertragsparteien, 0, 2);
			this.tableLayoutPanel6.Location = new System.Drawing.Point(10, 10);
			this.tableLayoutPanel6.Margin = new System.Windows.Forms.Padding(0);
			this.tableLayoutPanel6.Name = "tableLayoutPanel6";
			this.tableLayoutPanel6.RowCount = 3;
			this.tableLayoutPanel6.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel6.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel6.RowStyles.Add(new RowStyle());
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
			this.ctrlReferenz.Location = new System.Drawing.Point(3, 3);
			this.ctrlReferenz.Name = "ctrlReferenz";
			this.ctrlReferenz.Size = new System.Drawing.Size(223, 169);
			this.ctrlReferenz.TabIndex = 3;
			this.ctrlReferenz.Tuernummer = "";
			// 
			// ctrlVertreter
			// 
			this.ctrlVertreter.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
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
			this.ctrlVertragsparteien.ShowEinfamilienhaus = false;
			this.ctrlVertragsparteien.Size = new System.Drawing.Size(682, 182);
			this.ctrlVertragsparteien.TabIndex = 0;
			this.ctrlVertragsparteien.Vermieter = "";
			this.ctrlVertragsparteien.VertretenDurch = "";
			// 
			// tabTop
			// 
			this.tabTop.BackColor = System.Drawing.Color.Transparent;
			this.tabTop.Controls.Add(this.ctrlTopBeschreibung);
			this.tabTop.Location = new System.Drawing.Point(4, 22);
			this.tabTop.Name = "tabTop";
			this.tabTop.Padding = new System.Windows.Forms.Padding(3);
			this.tabTop.Size = new System.Drawing.Size(700, 444);
			this.tabTop.TabIndex = 1;
			this.tabTop.Text = "Top";
			this.tabTop.UseVisualStyleBackColor = true;
			// 
			// ctrlTopBeschreibung
			// 
			this.ctrlTopBeschreibung.AnzahlKabinette = null;
			this.ctrlTopBeschreibung.AnzahlZimmer = null;
			this.ctrlTopBeschreibung.AutoSize = true;
			this.ctrlTopBeschreibung.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.ctrlTopBeschreibung.Dock = System.Windows.Forms.DockStyle.Left;
			this.ctrlTopBeschreibung.Gartenflaeche = "";
			this.ctrlTopBeschreibung.Gesamtnutzflaeche = "";
			this.ctrlTopBeschreibung.Location = new System.Drawing.Point(3, 3);
			this.ctrlTopBeschreibung.Name = "ctrlTopBeschreibung";
			this.ctrlTopBeschreibung.Nutzflaeche = "";
			this.ctrlTopBeschreibung.Padding = new System.Windows.Forms.Padding(10);
			this.ctrlTopBeschreibung.Schluesselanzahl = null;
			this.ctrlTopBeschreibung.Size = new System.Drawing.Size(711, 438);
			this.ctrlTopBeschreibung.TabIndex = 10;
			this.ctrlTopBeschreibung.VisibleControls = 
				Cylanor.CtrlTopBeschreibung.ControlFlags.BestehendAus1 | Cylanor.CtrlTopBeschreibung.ControlFlags.BestehendAus2
				| Cylanor.CtrlTopBeschreibung.ControlFlags.BestehendAus3
				| Cylanor.CtrlTopBeschreibung.ControlFlags.Mitvermietet
				| Cylanor.CtrlTopBeschreibung.ControlFlags.AusgestattetMit
				| Cylanor.CtrlTopBeschreibung.ControlFlags.Heizung
				| Cylanor.CtrlTopBeschreibung.ControlFlags.Warmwasser
				| Cylanor.CtrlTopBeschreibung.ControlFlags.Kategorie
				| Cylanor.CtrlTopBeschreibung.ControlFlags.Brauchbar
				| Cylanor.CtrlTopBeschreibung.ControlFlags.Nutzflaeche
				| Cylanor.CtrlTopBeschreibung.ControlFlags.Geschaeftszweck
				| Cylanor.CtrlTopBeschreibung.ControlFlags.Gemeinschaftsanlagen
				| Cylanor.CtrlTopBeschreibung.ControlFlags.Schluessel;
			// 
			// tabVertragsdauer
			// 
			this.tabVertragsdauer.BackColor = System.Drawing.Color.Transparent;
			this.tabVertragsdauer.Controls.Add(this.tableLayoutPanel3);
			this.tabVertragsdauer.Location = new System.Drawing.Point(4, 22);
			this.tabVertragsdauer.Name = "tabVertragsdauer";
			this.tabVertragsdauer.Padding = new System.Windows.Forms.Padding(3);
			this.tabVertragsdauer.Size = new System.Drawing.Size(700, 444);
			this.tabVertragsdauer.TabIndex = 2;
			this.tabVertragsdauer.Text = "Vertragsdauer";
			this.tabVertragsdauer.UseVisualStyleBackColor = true;
			// 
			// tableLayoutPanel3
			// 
			this.tableLayoutPanel3.AutoSize = true;
			this.tableLayoutPanel3.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanel3.ColumnCount = 1;
			this.tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanel3.Controls.Add(this.ctrlVertragsdauer, 0, 0);
			this.tableLayoutPanel3.Location = new System.Drawing.Point(10, 10);
			this.tableLayoutPanel3.Name = "tableLayoutPanel3";
			this.tableLayoutPanel3.RowCount = 2;
			this.tableLayoutPanel3.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel3.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel3.Size = new System.Drawing.Size(743, 299);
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
			this.ctrlVertragsdauer.Location = new System.Drawing.Point(3, 3);
			this.ctrlVertragsdauer.Name = "ctrlVertragsdauer";
			this.ctrlVertragsdauer.ShowKuendigungPerHalbjahr = false;
			this.ctrlVertragsdauer.ShowKuendigungsgrund = true;
			this.ctrlVertragsdauer.ShowKuendigungsverzichtVermieter = false;
			this.ctrlVertragsdauer.ShowVorzeitigeKuendigungen = false;
			this.ctrlVertragsdauer.Size = new System.Drawing.Size(737, 293);
			this.ctrlVertragsdauer.TabIndex = 7;
			// 
			// tabZuschlaege
			// 
			this.tabZuschlaege.BackColor = System.Drawing.Color.Transparent;
			this.tabZuschlaege.Controls.Add(this.tableLayoutPanel2);
			this.tabZuschlaege.Location = new System.Drawing.Point(4, 22);
			this.tabZuschlaege.Name = "tabZuschlaege";
			this.tabZuschlaege.Padding = new System.Windows.Forms.Padding(3);
			this.tabZuschlaege.Size = new System.Drawing.Size(700, 444);
			this.tabZuschlaege.TabIndex = 3;
			this.tabZuschlaege.Text = "Zuschläge, BK, Index";
			this.tabZuschlaege.UseVisualStyleBackColor = true;
			// 
			// tableLayoutPanel2
			// 
			this.tableLayoutPanel2.AutoSize = true;
			this.tableLayoutPanel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanel2.ColumnCount = 3; // an empty last column: Mono sizes no column for a control spanning up to the last one
			this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanel2.Controls.Add(this.ctrlIndexierung, 0, 3);
			this.tableLayoutPanel2.Controls.Add(this.ctrlMietzinsanteile, 0, 2);
			this.tableLayoutPanel2.Controls.Add(this.ctrlLage, 0, 1);
			this.tableLayoutPanel2.Location = new System.Drawing.Point(10, 10);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			this.tableLayoutPanel2.RowCount = 4;
			this.tableLayoutPanel2.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel2.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel2.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel2.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel2.Size = new System.Drawing.Size(733, 475);
			this.tableLayoutPanel2.TabIndex = 4;
			// 
			// ctrlIndexierung
			// 
			this.ctrlIndexierung.AutoSize = true;
			this.ctrlIndexierung.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.ctrlIndexierung.Bezugsmonat = null;
			this.tableLayoutPanel2.SetColumnSpan(this.ctrlIndexierung, 2);
			this.ctrlIndexierung.Dock = System.Windows.Forms.DockStyle.Left;
			this.ctrlIndexierung.Indexbezeichnung = "";
			this.ctrlIndexierung.Indexzahl = null;
			this.ctrlIndexierung.Location = new System.Drawing.Point(3, 393);
			this.ctrlIndexierung.Name = "ctrlIndexierung";
			this.ctrlIndexierung.Size = new System.Drawing.Size(638, 79);
			this.ctrlIndexierung.TabIndex = 17;
			// 
			// ctrlMietzinsanteile
			// 
			this.ctrlMietzinsanteile.AutoSize = true;
			this.ctrlMietzinsanteile.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.ctrlMietzinsanteile.BetreibskostenanteilEnabled = true;
			this.ctrlMietzinsanteile.BetriebskostenanteilProzent = null;
			this.tableLayoutPanel2.SetColumnSpan(this.ctrlMietzinsanteile, 2);
			this.ctrlMietzinsanteile.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ctrlMietzinsanteile.Location = new System.Drawing.Point(3, 185);
			this.ctrlMietzinsanteile.Name = "ctrlMietzinsanteile";
			this.ctrlMietzinsanteile.ShowAnteile = true;
			this.ctrlMietzinsanteile.ShowAufteilung = false;
			this.ctrlMietzinsanteile.ShowAufwendungen = false;
			this.ctrlMietzinsanteile.ShowSonderregelung = false;
			this.ctrlMietzinsanteile.ShowVerwaltungskosten = false;
			this.ctrlMietzinsanteile.Size = new System.Drawing.Size(727, 202);
			this.ctrlMietzinsanteile.TabIndex = 3;
			// 
			// ctrlLage
			// 
			this.ctrlLage.AutoSize = true;
			this.ctrlLage.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanel2.SetColumnSpan(this.ctrlLage, 2);
			this.ctrlLage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ctrlLage.Location = new System.Drawing.Point(3, 3);
			this.ctrlLage.Name = "ctrlLage";
			this.ctrlLage.Size = new System.Drawing.Size(727, 176);
			this.ctrlLage.TabIndex = 4;
			// 
			// tabVersicherungen
			// 
			this.tabVersicherungen.BackColor = System.Drawing.Color.Transparent;
			this.tabVersicherungen.Controls.Add(this.ctrlVersicherungen);
			this.tabVersicherungen.Location = new System.Drawing.Point(4, 22);
			this.tabVersicherungen.Name = "tabVersicherungen";
			this.tabVersicherungen.Padding = new System.Windows.Forms.Padding(3);
			this.tabVersicherungen.Size = new System.Drawing.Size(700, 444);
			this.tabVersicherungen.TabIndex = 4;
			this.tabVersicherungen.Text = "Versicherungen";
			this.tabVersicherungen.UseVisualStyleBackColor = true;
			// 
			// ctrlVersicherungen
			// 
			this.ctrlVersicherungen.AutoSize = true;
			this.ctrlVersicherungen.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.ctrlVersicherungen.HideVollanwendungsbereich = false;
			this.ctrlVersicherungen.Jahrespraemie = null;
			this.ctrlVersicherungen.Location = new System.Drawing.Point(6, 6);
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
			this.tabWeitereVereinbarungen.Size = new System.Drawing.Size(700, 444);
			this.tabWeitereVereinbarungen.TabIndex = 11;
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
			this.ctrlWeitereVereinbarungen.Size = new System.Drawing.Size(711, 375);
			this.ctrlWeitereVereinbarungen.TabIndex = 1;
			this.ctrlWeitereVereinbarungen.Vereinbarungen = "";
			// 
			// tabKosten
			// 
			this.tabKosten.BackColor = System.Drawing.Color.Transparent;
			this.tabKosten.Controls.Add(this.ctrlKosten);
			this.tabKosten.Location = new System.Drawing.Point(4, 22);
			this.tabKosten.Name = "tabKosten";
			this.tabKosten.Size = new System.Drawing.Size(700, 444);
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
			this.tabBeiblatt.Size = new System.Drawing.Size(700, 444);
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
			this.fileOperationsButtons.Location = new System.Drawing.Point(3, 522);
			this.fileOperationsButtons.Name = "fileOperationsButtons";
			this.fileOperationsButtons.Size = new System.Drawing.Size(321, 45);
			this.fileOperationsButtons.TabIndex = 4;
			this.fileOperationsButtons.SaveFile += this.FileOperationsButtonsSaveFile;
			this.fileOperationsButtons.LoadFile += this.FileOperationsButtonsLoadFile;
			// 
			// ctrlPrintButtons
			// 
			this.ctrlPrintButtons.AutoSize = true;
			this.ctrlPrintButtons.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.ctrlPrintButtons.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ctrlPrintButtons.Location = new System.Drawing.Point(717, 46);
			this.ctrlPrintButtons.Name = "ctrlPrintButtons";
			this.ctrlPrintButtons.Padding = new System.Windows.Forms.Padding(0, 20, 0, 0);
			this.ctrlPrintButtons.PrintBeiblatt = false;
			this.ctrlPrintButtons.PrintCovid19 = false;
			this.ctrlPrintButtons.ShowPrintCovid19 = true;
			this.ctrlPrintButtons.Size = new System.Drawing.Size(122, 470);
			this.ctrlPrintButtons.TabIndex = 5;
			this.ctrlPrintButtons.Print += this.CtrlPrintButtonsPrint;
			// 
			// tabHMZ
			// 
			this.tabHMZ.Controls.Add(this.tableLayoutPanel4);
			this.tabHMZ.Location = new System.Drawing.Point(4, 22);
			this.tabHMZ.Name = "tabHMZ";
			this.tabHMZ.Size = new System.Drawing.Size(700, 444);
			this.tabHMZ.TabIndex = 12;
			this.tabHMZ.Text = "HMZ";
			this.tabHMZ.UseVisualStyleBackColor = true;
			// 
			// tableLayoutPanel4
			// 
			this.tableLayoutPanel4.AutoSize = true;
			this.tableLayoutPanel4.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanel4.ColumnCount = 2;
			this.tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanel4.Controls.Add(this.ctrlErhoehungLtPar18Und16, 1, 1);
			this.tableLayoutPanel4.Controls.Add(this.ctrlBefristeterMietzins, 0, 1);
			this.tableLayoutPanel4.Controls.Add(this.ctrlMietzinsZahlungUndBestandteile, 0, 0);
			this.tableLayoutPanel4.Location = new System.Drawing.Point(5, 3);
			this.tableLayoutPanel4.Name = "tableLayoutPanel4";
			this.tableLayoutPanel4.RowCount = 2;
			this.tableLayoutPanel4.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel4.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel4.Size = new System.Drawing.Size(600, 312);
			this.tableLayoutPanel4.TabIndex = 0;
			// 
			// ctrlMietzinsZahlungUndBestandteile
			// 
			this.ctrlMietzinsZahlungUndBestandteile.AutoSize = true;
			this.ctrlMietzinsZahlungUndBestandteile.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanel4.SetColumnSpan(this.ctrlMietzinsZahlungUndBestandteile, 2);
			this.ctrlMietzinsZahlungUndBestandteile.CtrlBefristeterMietzins = null;
			this.ctrlMietzinsZahlungUndBestandteile.CtrlVertragsdauer = null;
			this.ctrlMietzinsZahlungUndBestandteile.Hauptmietzins = null;
			this.ctrlMietzinsZahlungUndBestandteile.Location = new System.Drawing.Point(3, 3);
			this.ctrlMietzinsZahlungUndBestandteile.Name = "ctrlMietzinsZahlungUndBestandteile";
			this.ctrlMietzinsZahlungUndBestandteile.Pauschalmietzins = null;
			this.ctrlMietzinsZahlungUndBestandteile.ShowKosten = true;
			this.ctrlMietzinsZahlungUndBestandteile.ShowPauschalmietzins = false;
			this.ctrlMietzinsZahlungUndBestandteile.Size = new System.Drawing.Size(478, 195);
			this.ctrlMietzinsZahlungUndBestandteile.TabIndex = 9;
			// 
			// ctrlBefristeterMietzins
			// 
			this.ctrlBefristeterMietzins.AutoSize = true;
			this.ctrlBefristeterMietzins.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.ctrlBefristeterMietzins.Dock = System.Windows.Forms.DockStyle.Left;
			this.ctrlBefristeterMietzins.HauptmietzinsAbschlag = null;
			this.ctrlBefristeterMietzins.HauptmietzinsBefristet = null;
			this.ctrlBefristeterMietzins.HauptmietzinsUnbefristet = null;
			this.ctrlBefristeterMietzins.Location = new System.Drawing.Point(3, 204);
			this.ctrlBefristeterMietzins.Name = "ctrlBefristeterMietzins";
			this.ctrlBefristeterMietzins.Size = new System.Drawing.Size(301, 105);
			this.ctrlBefristeterMietzins.TabIndex = 10;
			// 
			// ctrlErhoehungLtPar18Und16
			// 
			this.ctrlErhoehungLtPar18Und16.AutoSize = true;
			this.ctrlErhoehungLtPar18Und16.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.ctrlErhoehungLtPar18Und16.Dock = System.Windows.Forms.DockStyle.Left;
			this.ctrlErhoehungLtPar18Und16.Location = new System.Drawing.Point(310, 204);
			this.ctrlErhoehungLtPar18Und16.Name = "ctrlErhoehungLtPar18Und16";
			this.ctrlErhoehungLtPar18Und16.Paragraph16 = null;
			this.ctrlErhoehungLtPar18Und16.Paragraph18 = null;
			this.ctrlErhoehungLtPar18Und16.ShowParagraph16 = true;
			this.ctrlErhoehungLtPar18Und16.Size = new System.Drawing.Size(287, 105);
			this.ctrlErhoehungLtPar18Und16.TabIndex = 11;
			this.ctrlErhoehungLtPar18Und16.Zeitraum = null;
			// 
			// FormRichtwert
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(842, 570);
			this.Controls.Add(this.tlpMain);
			this.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.Icon = Bitmaps.IconHouse;
			this.Name = "FormRichtwert";
			this.Text = "Mietvertrag für Wohnungen (Richtwertmietzins)";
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
			this.tabVertragsdauer.ResumeLayout(false);
			this.tabVertragsdauer.PerformLayout();
			this.tableLayoutPanel3.ResumeLayout(false);
			this.tableLayoutPanel3.PerformLayout();
			this.tabZuschlaege.ResumeLayout(false);
			this.tabZuschlaege.PerformLayout();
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
			this.tabHMZ.ResumeLayout(false);
			this.tabHMZ.PerformLayout();
			this.tableLayoutPanel4.ResumeLayout(false);
			this.tableLayoutPanel4.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
