/*
 * Describes the rented unit in a two-column table, where each line is a label plus a flow panel of
 * editors. AddRow tags both controls of a line with one ControlFlags bit and keeps them in rows.
 * Setting VisibleControls then shows a line exactly when its bit is in the value, so each contract
 * kind is one combination of bits. Counts and areas are validated and read as numbers through
 * base-class helpers; the other fields return raw text or check state. Validating either floor
 * area raises NutzflaecheValidating. XmlSyncFields saves or loads every editor, shown or hidden.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;

namespace Cylanor
{
	/// <summary>
	/// Describes the rented flat or premises: rooms, equipment, heating, hot water, category,
	/// floor areas, purpose, shared facilities and keys. Which rows show depends on the contract
	/// kind (VisibleControls).
	/// </summary>
	public class CtrlTopBeschreibung : CtrlBase, IReadOnlyTopBestehtAus, IReadOnlyTopFlaechen, IReadOnlyTopGemeinschaftsanlagen,
		IReadOnlyTopHeizungUndWarmwasser, IReadOnlyTopKategorie, IReadOnlyTopSchluessel, IReadOnlyTopVerwendungszweck,
		IReadOnlyTopAusstattung, IReadOnlyWohnungIst
	{
		/// <summary>
		/// Each single member is one bit, so lines can be combined freely. For example, Wohnung
		/// works out to 0x1A7F, and MietvertragRichtwert adds Kategorie to give 0x1AFF.
		/// </summary>
		[Flags]
		public enum ControlFlags
		{
			None = 0,
			BestehendAus1 = 0x0001,
			BestehendAus2 = 0x0002,
			BestehendAus3 = 0x0004,
			Mitvermietet = 0x0008,
			AusgestattetMit = 0x0010,
			Heizung = 0x0020,
			Warmwasser = 0x0040,
			Kategorie = 0x0080,
			Brauchbar = 0x0100,
			Nutzflaeche = 0x0200,
			Geschaeftszweck = 0x0400,
			Gemeinschaftsanlagen = 0x0800,
			Schluessel = 0x1000,
			Gartenflaeche = 0x2000,
			IstTeilanwendung = 0x4000,
			IstVollausnahme = 0x8000,

			Wohnung = BestehendAus1 | BestehendAus2 | BestehendAus3 | Mitvermietet | AusgestattetMit | Heizung | Warmwasser
				| Nutzflaeche | Gemeinschaftsanlagen | Schluessel,
			MietvertragRichtwert = Wohnung | Kategorie,
			/// <summary>
			/// This has the same value as MietvertragRichtwert, so switching between the two shows
			/// exactly the same lines.
			/// </summary>
			MietvertragAngmessenVollanwendung = Wohnung | Kategorie,
			MietvertragAngmessenTeilanwendung = Wohnung | IstTeilanwendung,
			MietvertragAngmessenVollausnahme = Wohnung | IstVollausnahme | Gartenflaeche,
			MietvertragKategorieD = Wohnung | Kategorie | Brauchbar,
			/// <summary>
			/// Unlike Wohnung, this lacks BestehendAus1, so both room lines are hidden, and it adds
			/// Geschaeftszweck, for a total of 0x1E7E.
			/// </summary>
			MietvertragGeschaeftsraum = BestehendAus2 | BestehendAus3 | Mitvermietet | AusgestattetMit | Heizung | Warmwasser
				| Nutzflaeche | Geschaeftszweck | Gemeinschaftsanlagen | Schluessel,
		}

		private GroupBox gbTop;
		private TableLayoutPanel tlpTop;
		private TextBox edAnzahlZimmer;
		private TextBox edAnzahlKabinette;
		private CheckBox cbKueche;
		private CheckBox cbKochnische;
		private CheckBox cbBaderaum;
		private CheckBox cbBadegelegenheit;
		private CheckBox cbVorraum;
		private CheckBox cbKlosett;
		private CheckBox cbAbstellraum;
		private CheckBox cbKellerabteil;
		private CheckBox cbGarage;
		private CheckBox cbGarten;
		private TextBox edBestehendAus2;
		private TextBox edBestehendAus3;
		private TextBox edMitvermietet;
		private TextBox edAusgestattetMit;
		private CheckBox cbZentralheizung;
		private CheckBox cbEtagenheizung;
		private TextBox edHeizung;
		private CheckBox cbMitvermieteteHeiztherme;
		private CheckBox cbMitvermieteterWarmwasserboiler;
		private CheckBox cbMitvermietetesSonstigesWaermebereitungsgeraet;
		private TextBox edMitvermietetesSonstigesWaermebereitungsgeraetText;
		private TextBox edWarmwasser;
		private ComboBox cbKategorie;
		private CheckBox cbBrauchbar;
		private TextBox edNutzflaeche;
		private TextBox edGesamtnutzflaeche;
		private TextBox edGartenflaeche;
		private TextBox edGeschaeftszweck;
		private CheckBox cbAufzug;
		private TextBox edGemeinschaftsanlagen;
		private TextBox edSchluesselanzahl;
		private CheckBox cbNichtGefoerderterNeubau;
		private CheckBox cbDachausbau;
		private CheckBox cbZubau;
		private CheckBox cbWohnungseigentum;
		private CheckBox cbDienstwohnung;
		private CheckBox cbSechsmonatsvertrag;
		private CheckBox cbFerienwohnung;
		private CheckBox cbEinOderZweiObjekthaus;

		// Each row's label and editors with the flag that shows them.
		private readonly List<KeyValuePair<ControlFlags, Control>> rows = new List<KeyValuePair<ControlFlags, Control>>();
		/// <summary>
		/// Starts as MietvertragRichtwert. The constructor applies it once rows has been filled.
		/// </summary>
		private ControlFlags mVisibleControls = ControlFlags.MietvertragRichtwert;

		/// <summary>
		/// Raised when either floor area is validated, so the form can compute the operating-cost
		/// share; setting Cancel keeps the focus in the field.
		/// </summary>
		public event CancelEventHandler NutzflaecheValidating;

		public CtrlTopBeschreibung()
		{
			InitializeComponent();
			// Both area boxes forward their own CancelEventArgs, so a handler that sets Cancel
			// keeps the focus in the box being validated. The sender is this control, so a handler
			// cannot tell which of the two boxes fired.
			edNutzflaeche.Validating += (sender, e) => NutzflaecheValidating?.Invoke(this, e);
			edGesamtnutzflaeche.Validating += (sender, e) => NutzflaecheValidating?.Invoke(this, e);
			// The format "0.##" forces no decimals and keeps up to two, so 3 formats as 3 and 2.5
			// as 2.5.
			SetDecimalValidator(edAnzahlZimmer, "eine gültige Anzahl", "0.##");
			SetDecimalValidator(edAnzahlKabinette, "eine gültige Anzahl", "0.##");
			SetDecimalValidator(edGartenflaeche, "eine gültige Fläche", "0.00");
			SetIntegerValidator(edSchluesselanzahl, "eine gültige Anzahl");
			// Until this runs, every line is visible, because new controls default to Visible
			// true. It must follow InitializeComponent so that rows is already filled.
			VisibleControls = mVisibleControls;
		}

		[Browsable(false)]
		public ControlFlags VisibleControls
		{
			get => mVisibleControls;
			set
			{
				mVisibleControls = value;
				// A line shows when its flag shares any bit with value, and each line is tagged
				// with a single bit, so this acts as a membership test. With
				// MietvertragGeschaeftsraum (0x1E7E), the BestehendAus1 line (0x0001) gives 0 and
				// hides, while the Geschaeftszweck line (0x0400) shows.
				foreach (var row in rows)
					row.Value.Visible = (value & row.Key) != 0;
			}
		}

		/// <summary>
		/// These public properties read and write raw text. The IReadOnlyTopFlaechen members below
		/// parse the same boxes as nullable decimals, so callers going through the interface get
		/// numbers and direct callers get the text.
		/// </summary>
		public string Nutzflaeche { get => edNutzflaeche.Text; set => edNutzflaeche.Text = value; }
		public string Gesamtnutzflaeche { get => edGesamtnutzflaeche.Text; set => edGesamtnutzflaeche.Text = value; }
		public string Gartenflaeche { get => edGartenflaeche.Text; set => edGartenflaeche.Text = value; }

		decimal? IReadOnlyTopFlaechen.Nutzflaeche => GetValueAsDecimal(edNutzflaeche);
		decimal? IReadOnlyTopFlaechen.Gesamtnutzflaeche => GetValueAsDecimal(edGesamtnutzflaeche);
		decimal? IReadOnlyTopFlaechen.Gartenflaeche => GetValueAsDecimal(edGartenflaeche);

		public decimal? AnzahlZimmer { get => GetValueAsDecimal(edAnzahlZimmer); set => SetValue(edAnzahlZimmer, value, "0.##"); }
		public decimal? AnzahlKabinette { get => GetValueAsDecimal(edAnzahlKabinette); set => SetValue(edAnzahlKabinette, value, "0.##"); }
		/// <summary>
		/// This is the integer counterpart of the decimal counts; it uses the integer validator set
		/// in the constructor.
		/// </summary>
		public int? Schluesselanzahl { get => GetValueAsInteger(edSchluesselanzahl); set => SetValue(edSchluesselanzahl, value); }

		public bool Kueche => cbKueche.Checked;
		public bool Kochnische => cbKochnische.Checked;
		public bool Baderaum => cbBaderaum.Checked;
		public bool Badegelegenheit => cbBadegelegenheit.Checked;
		public bool Vorraum => cbVorraum.Checked;
		public bool Klosett => cbKlosett.Checked;
		public bool Abstellraum => cbAbstellraum.Checked;
		public bool Kellerabteil => cbKellerabteil.Checked;
		public bool Garage => cbGarage.Checked;
		public bool Garten => cbGarten.Checked;
		public string BestehendAus2 => edBestehendAus2.Text;
		public string BestehendAus3 => edBestehendAus3.Text;
		public string Mitvermietet => edMitvermietet.Text;
		public string AusgestattetMit => edAusgestattetMit.Text;
		public bool Zentralheizung => cbZentralheizung.Checked;
		public bool Etagenheizung => cbEtagenheizung.Checked;
		public string Heizung => edHeizung.Text;
		public string Warmwasser => edWarmwasser.Text;
		public bool MitvermieteteHeiztherme => cbMitvermieteteHeiztherme.Checked;
		public bool MitvermieteterWarmwasserboiler => cbMitvermieteterWarmwasserboiler.Checked;
		public bool MitvermietetesSonstigesWaermebereitungsgeraet => cbMitvermietetesSonstigesWaermebereitungsgeraet.Checked;
		public string MitvermietetesSonstigesWaermebereitungsgeraetText => edMitvermietetesSonstigesWaermebereitungsgeraetText.Text;
		/// <summary>
		/// Returns the combo box text. With the default drop-down style, the user may also type a
		/// value other than A to D.
		/// </summary>
		public string Kategorie => cbKategorie.Text;
		public bool Brauchbar => cbBrauchbar.Checked;
		public string Geschaeftszweck => edGeschaeftszweck.Text;
		public bool Aufzug => cbAufzug.Checked;
		public string Gemeinschaftsanlagen => edGemeinschaftsanlagen.Text;
		public bool NichtGefoerderterNeubau => cbNichtGefoerderterNeubau.Checked;
		public bool Dachausbau => cbDachausbau.Checked;
		public bool Zubau => cbZubau.Checked;
		public bool Wohnungseigentum => cbWohnungseigentum.Checked;
		public bool Dienstwohnung => cbDienstwohnung.Checked;
		public bool Sechsmonatsvertrag => cbSechsmonatsvertrag.Checked;
		public bool Ferienwohnung => cbFerienwohnung.Checked;
		public bool EinOderZweiObjekthaus => cbEinOderZweiObjekthaus.Checked;

		public void XmlSyncFields(XmlNode part, XmlDirection dir)
		{
			// Hidden rows are saved and loaded too.
			Utils.XmlSyncFields(part, dir, edAnzahlZimmer, edAnzahlKabinette, edBestehendAus2, edBestehendAus3, edMitvermietet,
				edAusgestattetMit, edHeizung, edMitvermietetesSonstigesWaermebereitungsgeraetText, edWarmwasser, edNutzflaeche,
				edGesamtnutzflaeche, edGartenflaeche, edGeschaeftszweck, edGemeinschaftsanlagen, edSchluesselanzahl);
			// The combo box is passed in its own call, separate from the text boxes and the check
			// boxes.
			Utils.XmlSyncFields(part, dir, cbKategorie);
			Utils.XmlSyncFields(part, dir, cbKueche, cbKochnische, cbBaderaum, cbBadegelegenheit, cbVorraum, cbKlosett, cbAbstellraum,
				cbKellerabteil, cbGarage, cbGarten, cbZentralheizung, cbEtagenheizung, cbMitvermieteteHeiztherme,
				cbMitvermieteterWarmwasserboiler, cbMitvermietetesSonstigesWaermebereitungsgeraet, cbBrauchbar, cbAufzug,
				cbNichtGefoerderterNeubau, cbDachausbau, cbZubau, cbWohnungseigentum, cbDienstwohnung, cbSechsmonatsvertrag,
				cbFerienwohnung, cbEinOderZweiObjekthaus);
		}

		/// <summary>
		/// Two lines each are tagged BestehendAus1 and Heizung, so both lines of each pair show or
		/// hide together. Lines with an empty label still get a label cell, which keeps their
		/// editors in column 1.
		/// </summary>
		private void InitializeComponent()
		{
			this.gbTop = new GroupBox();
			this.tlpTop = new TableLayoutPanel();
			this.gbTop.SuspendLayout();
			this.tlpTop.SuspendLayout();
			this.SuspendLayout();
			// 
			// tlpTop: a label and a row of editors per line
			// 
			this.tlpTop.AutoSize = true;
			this.tlpTop.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.tlpTop.ColumnCount = 2;
			this.tlpTop.Dock = DockStyle.Fill;
			this.tlpTop.Name = "tlpTop";
			AddRow(ControlFlags.BestehendAus1, "bestehend aus (Zimmer / Kabinette):",
				edAnzahlZimmer = Edit(nameof(edAnzahlZimmer), 40),
				edAnzahlKabinette = Edit(nameof(edAnzahlKabinette), 40),
				cbKueche = Check(nameof(cbKueche), "Küche"),
				cbKochnische = Check(nameof(cbKochnische), "Kochnische"),
				cbBaderaum = Check(nameof(cbBaderaum), "Baderaum"),
				cbBadegelegenheit = Check(nameof(cbBadegelegenheit), "Badegelegenheit"),
				cbVorraum = Check(nameof(cbVorraum), "Vorraum"));
			AddRow(ControlFlags.BestehendAus1, "",
				cbKlosett = Check(nameof(cbKlosett), "Klosett"),
				cbAbstellraum = Check(nameof(cbAbstellraum), "Abstellraum"),
				cbKellerabteil = Check(nameof(cbKellerabteil), "Kellerabteil"),
				cbGarage = Check(nameof(cbGarage), "Garage"),
				cbGarten = Check(nameof(cbGarten), "Garten"));
			AddRow(ControlFlags.BestehendAus2, "bestehend aus:", edBestehendAus2 = Edit(nameof(edBestehendAus2), 450));
			AddRow(ControlFlags.BestehendAus3, "", edBestehendAus3 = Edit(nameof(edBestehendAus3), 450));
			AddRow(ControlFlags.Mitvermietet, "weiters mitvermietet:", edMitvermietet = Edit(nameof(edMitvermietet), 450));
			AddRow(ControlFlags.AusgestattetMit, "ausgestattet mit:", edAusgestattetMit = Edit(nameof(edAusgestattetMit), 450));
			AddRow(ControlFlags.Heizung, "Heizung:",
				cbZentralheizung = Check(nameof(cbZentralheizung), "Zentralheizung"),
				cbEtagenheizung = Check(nameof(cbEtagenheizung), "Etagenheizung"),
				edHeizung = Edit(nameof(edHeizung), 200));
			AddRow(ControlFlags.Heizung, "",
				cbMitvermieteteHeiztherme = Check(nameof(cbMitvermieteteHeiztherme), "Heiztherme"),
				cbMitvermieteterWarmwasserboiler = Check(nameof(cbMitvermieteterWarmwasserboiler), "Warmwasserboiler"),
				cbMitvermietetesSonstigesWaermebereitungsgeraet = Check(nameof(cbMitvermietetesSonstigesWaermebereitungsgeraet), "sonstiges:"),
				edMitvermietetesSonstigesWaermebereitungsgeraetText = Edit(nameof(edMitvermietetesSonstigesWaermebereitungsgeraetText), 120));
			AddRow(ControlFlags.Warmwasser, "Warmwasser:", edWarmwasser = Edit(nameof(edWarmwasser), 450));
			AddRow(ControlFlags.Kategorie, "Kategorie:", cbKategorie = new ComboBox() { Name = nameof(cbKategorie), Width = 60 });
			cbKategorie.Items.AddRange(new object[] { "A", "B", "C", "D" });
			AddRow(ControlFlags.Brauchbar, "", cbBrauchbar = Check(nameof(cbBrauchbar), "brauchbar"));
			AddRow(ControlFlags.Nutzflaeche, "Nutzfläche / Gesamtnutzfläche (m²):",
				edNutzflaeche = Edit(nameof(edNutzflaeche), 80),
				edGesamtnutzflaeche = Edit(nameof(edGesamtnutzflaeche), 80));
			AddRow(ControlFlags.Gartenflaeche, "Gartenfläche (m²):", edGartenflaeche = Edit(nameof(edGartenflaeche), 80));
			AddRow(ControlFlags.Geschaeftszweck, "Geschäftszweck:", edGeschaeftszweck = Edit(nameof(edGeschaeftszweck), 450));
			AddRow(ControlFlags.Gemeinschaftsanlagen, "Gemeinschaftsanlagen:",
				cbAufzug = Check(nameof(cbAufzug), "Aufzug"),
				edGemeinschaftsanlagen = Edit(nameof(edGemeinschaftsanlagen), 380));
			AddRow(ControlFlags.Schluessel, "Schlüssel (Anzahl):", edSchluesselanzahl = Edit(nameof(edSchluesselanzahl), 40));
			AddRow(ControlFlags.IstTeilanwendung, "Die Wohnung ist:",
				cbNichtGefoerderterNeubau = Check(nameof(cbNichtGefoerderterNeubau), "nicht geförderter Neubau"),
				cbDachausbau = Check(nameof(cbDachausbau), "Dachausbau"),
				cbZubau = Check(nameof(cbZubau), "Zubau"),
				cbWohnungseigentum = Check(nameof(cbWohnungseigentum), "Wohnungseigentum"));
			AddRow(ControlFlags.IstVollausnahme, "Die Wohnung ist:",
				cbDienstwohnung = Check(nameof(cbDienstwohnung), "Dienstwohnung"),
				cbSechsmonatsvertrag = Check(nameof(cbSechsmonatsvertrag), "Sechsmonatsvertrag"),
				cbFerienwohnung = Check(nameof(cbFerienwohnung), "Ferienwohnung"),
				cbEinOderZweiObjekthaus = Check(nameof(cbEinOderZweiObjekthaus), "Ein- oder Zweiobjekthaus"));
			// 
			// gbTop
			// 
			this.gbTop.AutoSize = true;
			this.gbTop.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.gbTop.Controls.Add(this.tlpTop);
			this.gbTop.Dock = DockStyle.Fill;
			this.gbTop.Name = "gbTop";
			this.gbTop.Text = "Mietgegenstand";
			// 
			// CtrlTopBeschreibung
			// 
			this.AutoScaleMode = AutoScaleMode.Font;
			this.AutoSize = true;
			this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.Controls.Add(this.gbTop);
			this.Name = "CtrlTopBeschreibung";
			this.tlpTop.ResumeLayout(false);
			this.tlpTop.PerformLayout();
			this.gbTop.ResumeLayout(false);
			this.gbTop.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private static TextBox Edit(string name, int width)
		{
			return new TextBox() { Name = name, Width = width };
		}

		private static CheckBox Check(string name, string text)
		{
			return new CheckBox() { Name = name, Text = text, AutoSize = true };
		}

		/// <summary>
		/// Puts a label in column 0 and a non-wrapping, zero-margin flow panel with the editors in
		/// column 1 of the row at RowCount, then raises RowCount. Both controls are recorded with
		/// the flag, so rows holds two entries per line and VisibleControls toggles a line's label
		/// and editors together.
		/// </summary>
		private void AddRow(ControlFlags flag, string label, params Control[] editors)
		{
			var labelRow = new Label() { Text = label, AutoSize = true, Anchor = AnchorStyles.Left };
			var flpRow = new FlowLayoutPanel() { AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, WrapContents = false, Margin = new Padding(0) };
			flpRow.Controls.AddRange(editors);
			tlpTop.Controls.Add(labelRow, 0, tlpTop.RowCount);
			tlpTop.Controls.Add(flpRow, 1, tlpTop.RowCount);
			tlpTop.RowCount += 1;
			rows.Add(new KeyValuePair<ControlFlags, Control>(flag, labelRow));
			rows.Add(new KeyValuePair<ControlFlags, Control>(flag, flpRow));
		}
	}
}
