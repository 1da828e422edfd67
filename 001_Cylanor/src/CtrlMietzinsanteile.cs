/*
 * Collects the tenant's cost shares in a two-column table, where each line is a label plus a flow
 * panel of editors built by AddRow. In the constructor, numeric boxes get base-class decimal
 * validators; they are read back as nullable decimals, and the other editors as raw text or check
 * state. Each optional line is also recorded in one of five group lists. A Show property stores
 * its flag and sets Visible on every control of its group. XmlSyncFields saves or loads every
 * editor, whether its line is shown or not.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;

namespace Cylanor
{
	/// <summary>
	/// The tenant's shares of operating, lift, heating and cooling costs, with the optional rows
	/// (special heating rule, further expenses, their split, administration costs) that only some
	/// contract kinds show.
	/// </summary>
	public class CtrlMietzinsanteile : CtrlBase, IReadOnlyMietzinsanteile
	{
		private GroupBox gbMietzinsanteile;
		private TableLayoutPanel tlpMietzinsanteile;
		private TextBox edBetriebskostenanteilProzent;
		private TextBox edBetriebskostenanteilEUR;
		private TextBox edAufzugskostenanteilVerteilungNach;
		private TextBox edAufzugskostenanteilProzent;
		private TextBox edAufzugskostenanteilEUR;
		private RadioButton rbHeizkostengesetzAnwendbar;
		private RadioButton rbHeizkostengesetzNichtAnwendbar;
		private TextBox edHeizkostenanteilProzent;
		private TextBox edHeizkostenanteilEuro;
		private TextBox edKuehlkostenanteilProzent;
		private TextBox edKuehlkostenanteilEuro;
		private TextBox edHeizkosten;
		private TextBox edWarmwasserkosten;
		private TextBox edHeizungUndWarmwasserVerbrauchsabhaengig;
		private TextBox edKuehlungVerbrauchsabhaengig;
		private CheckBox cbNachNutzflaeche;
		private TextBox edNichtVerbrauchsabhaengigerAnteil;
		private TextBox edHeizkostenanteilSonderregelung;
		private TextBox edAufwendungen1;
		private TextBox edAufwendungen2;
		private TextBox edAufwendungen3;
		private TextBox edAufteilung1;
		private TextBox edAufteilung2;
		private TextBox edVerwaltungskosten1;
		private TextBox edVerwaltungskosten2;

		// The rows (label and editors) of each optional group, so one switch shows or hides them.
		private readonly List<Control> rowsAnteile = new List<Control>();
		private readonly List<Control> rowsSonderregelung = new List<Control>();
		private readonly List<Control> rowsAufwendungen = new List<Control>();
		private readonly List<Control> rowsAufteilung = new List<Control>();
		private readonly List<Control> rowsVerwaltungskosten = new List<Control>();

		/// <summary>
		/// Each flag starts true, which matches the controls, since they are visible when created.
		/// The getters return these flags rather than reading Visible, which reads false while the
		/// form is not shown yet.
		/// </summary>
		private bool mShowAnteile = true;
		private bool mShowSonderregelung = true;
		private bool mShowAufwendungen = true;
		private bool mShowAufteilung = true;
		private bool mShowVerwaltungskosten = true;

		public CtrlMietzinsanteile()
		{
			InitializeComponent();
			// InitializeComponent must run first because it creates the boxes handed to the
			// validators here. Percent boxes are given the .NET format "0.00##", which keeps two
			// to four decimals (12.5 formats as 12.50). Amount boxes are given "0.00", so 3
			// formats as 3.00.
			foreach (var tb in new[] { edBetriebskostenanteilProzent, edAufzugskostenanteilProzent, edHeizkostenanteilProzent,
				edKuehlkostenanteilProzent, edHeizkosten, edWarmwasserkosten, edHeizungUndWarmwasserVerbrauchsabhaengig, edKuehlungVerbrauchsabhaengig })
				SetDecimalValidator(tb, "einen gültigen Prozentsatz", "0.00##");
			foreach (var tb in new[] { edBetriebskostenanteilEUR, edAufzugskostenanteilEUR, edHeizkostenanteilEuro, edKuehlkostenanteilEuro })
				SetDecimalValidator(tb, "einen gültigen Betrag", "0.00");
		}

		#region IReadOnlyMietzinsanteile

		/// <summary>
		/// This is the only share with a setter, so a computed percentage can be written in. It
		/// uses the same "0.00##" format as its validator.
		/// </summary>
		public decimal? BetriebskostenanteilProzent
		{
			get => GetValueAsDecimal(edBetriebskostenanteilProzent);
			set => SetValue(edBetriebskostenanteilProzent, value, "0.00##");
		}
		public decimal? BetriebskostenanteilEUR => GetValueAsDecimal(edBetriebskostenanteilEUR);
		public string AufzugskostenanteilVerteilungNach => edAufzugskostenanteilVerteilungNach.Text;
		public decimal? AufzugskostenanteilProzent => GetValueAsDecimal(edAufzugskostenanteilProzent);
		public decimal? AufzugskostenanteilEUR => GetValueAsDecimal(edAufzugskostenanteilEUR);
		/// <summary>
		/// Both radio buttons sit in the same flow panel, so WinForms treats them as one group.
		/// NichtAnwendbar starts checked.
		/// </summary>
		public bool HeizkostengesetzNichtAnwendbar => rbHeizkostengesetzNichtAnwendbar.Checked;
		public bool HeizkostengesetzAnwendbar => rbHeizkostengesetzAnwendbar.Checked;
		public decimal? HeizkostenanteilProzent => GetValueAsDecimal(edHeizkostenanteilProzent);
		public decimal? HeizkostenanteilEuro => GetValueAsDecimal(edHeizkostenanteilEuro);
		public decimal? KuehlkostenanteilProzent => GetValueAsDecimal(edKuehlkostenanteilProzent);
		public decimal? KuehlkostenanteilEuro => GetValueAsDecimal(edKuehlkostenanteilEuro);
		public string HeizkostenanteilSonderregelung => edHeizkostenanteilSonderregelung.Text;
		public decimal? Heizkosten => GetValueAsDecimal(edHeizkosten);
		public decimal? Warmwasserkosten => GetValueAsDecimal(edWarmwasserkosten);
		public decimal? HeizungUndWarmwasserVerbrauchsabhaengig => GetValueAsDecimal(edHeizungUndWarmwasserVerbrauchsabhaengig);
		public decimal? KuehlungVerbrauchsabhaengig => GetValueAsDecimal(edKuehlungVerbrauchsabhaengig);
		public bool NachNutzflaeche => cbNachNutzflaeche.Checked;
		public string NichtVerbrauchsabhaengigerAnteil => edNichtVerbrauchsabhaengigerAnteil.Text;
		public string Aufwendungen1 => edAufwendungen1.Text;
		public string Aufwendungen2 => edAufwendungen2.Text;
		public string Aufwendungen3 => edAufwendungen3.Text;
		public string Aufteilung1 => edAufteilung1.Text;
		public string Aufteilung2 => edAufteilung2.Text;
		public string Verwaltungskosten1 => edVerwaltungskosten1.Text;
		public string Verwaltungskosten2 => edVerwaltungskosten2.Text;

		/// <summary>
		/// Hides the property from the designer's property grid and from designer-generated code,
		/// so it is assigned only at run time.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IReadOnlyTopFlaechen TopFlaechen { get; set; }

		#endregion IReadOnlyMietzinsanteile

		/// <summary>
		/// Off while the share is computed from the two floor areas.
		/// </summary>
		public bool BetreibskostenanteilEnabled
		{
			// Maps to ReadOnly rather than Enabled. The box still shows its value and can still be
			// set through BetriebskostenanteilProzent, but the user cannot type into it.
			get => !edBetriebskostenanteilProzent.ReadOnly;
			set => edBetriebskostenanteilProzent.ReadOnly = !value;
		}

		public bool ShowAnteile
		{
			get => mShowAnteile;
			// Stores the flag first. The value of that assignment is then applied to every control
			// of the group.
			set => ShowRows(rowsAnteile, mShowAnteile = value);
		}

		public bool ShowSonderregelung
		{
			get => mShowSonderregelung;
			set => ShowRows(rowsSonderregelung, mShowSonderregelung = value);
		}

		public bool ShowAufwendungen
		{
			get => mShowAufwendungen;
			set => ShowRows(rowsAufwendungen, mShowAufwendungen = value);
		}

		public bool ShowAufteilung
		{
			get => mShowAufteilung;
			set => ShowRows(rowsAufteilung, mShowAufteilung = value);
		}

		public bool ShowVerwaltungskosten
		{
			get => mShowVerwaltungskosten;
			set => ShowRows(rowsVerwaltungskosten, mShowVerwaltungskosten = value);
		}

		/// <summary>
		/// Sets Visible on each control in the list; an empty list does nothing.
		/// </summary>
		private static void ShowRows(List<Control> rows, bool visible)
		{
			foreach (var control in rows)
				control.Visible = visible;
		}

		public void XmlSyncFields(XmlNode part, XmlDirection dir)
		{
			// Hidden rows are saved and loaded too.
			Utils.XmlSyncFields(part, dir, edBetriebskostenanteilProzent, edBetriebskostenanteilEUR,
				edAufzugskostenanteilVerteilungNach, edAufzugskostenanteilProzent, edAufzugskostenanteilEUR,
				edHeizkostenanteilProzent, edHeizkostenanteilEuro, edKuehlkostenanteilProzent, edKuehlkostenanteilEuro,
				edHeizkosten, edWarmwasserkosten, edHeizungUndWarmwasserVerbrauchsabhaengig, edKuehlungVerbrauchsabhaengig,
				edNichtVerbrauchsabhaengigerAnteil, edHeizkostenanteilSonderregelung, edAufwendungen1, edAufwendungen2,
				edAufwendungen3, edAufteilung1, edAufteilung2, edVerwaltungskosten1, edVerwaltungskosten2);
			Utils.XmlSyncFields(part, dir, cbNachNutzflaeche);
			// The two radio buttons are passed together in one call, apart from the text boxes and
			// the check box.
			Utils.XmlSyncFields(part, dir, rbHeizkostengesetzAnwendbar, rbHeizkostengesetzNichtAnwendbar);
		}

		/// <summary>
		/// Lines are added in the order shown. The Betriebskostenanteil line passes null as its
		/// group, so no Show property ever hides it. The seven lines from Aufzugskostenanteil
		/// through the non-consumption share all belong to rowsAnteile, so ShowAnteile hides or
		/// shows all seven at once.
		/// </summary>
		private void InitializeComponent()
		{
			this.gbMietzinsanteile = new GroupBox();
			this.tlpMietzinsanteile = new TableLayoutPanel();
			this.gbMietzinsanteile.SuspendLayout();
			this.tlpMietzinsanteile.SuspendLayout();
			this.SuspendLayout();
			// 
			// tlpMietzinsanteile: a label and a row of editors per line
			// 
			this.tlpMietzinsanteile.AutoSize = true;
			this.tlpMietzinsanteile.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.tlpMietzinsanteile.ColumnCount = 2;
			this.tlpMietzinsanteile.Dock = DockStyle.Fill;
			this.tlpMietzinsanteile.Name = "tlpMietzinsanteile";
			AddRow(null, "Betriebskostenanteil (% / Euro):",
				edBetriebskostenanteilProzent = Edit(nameof(edBetriebskostenanteilProzent), 60),
				edBetriebskostenanteilEUR = Edit(nameof(edBetriebskostenanteilEUR), 80));
			AddRow(rowsAnteile, "Aufzugskostenanteil (nach / % / Euro):",
				edAufzugskostenanteilVerteilungNach = Edit(nameof(edAufzugskostenanteilVerteilungNach), 150),
				edAufzugskostenanteilProzent = Edit(nameof(edAufzugskostenanteilProzent), 60),
				edAufzugskostenanteilEUR = Edit(nameof(edAufzugskostenanteilEUR), 80));
			AddRow(rowsAnteile, "Heizkostenabrechnungsgesetz:",
				rbHeizkostengesetzAnwendbar = new RadioButton() { Name = nameof(rbHeizkostengesetzAnwendbar), Text = "anwendbar", AutoSize = true },
				rbHeizkostengesetzNichtAnwendbar = new RadioButton() { Name = nameof(rbHeizkostengesetzNichtAnwendbar), Text = "nicht anwendbar", AutoSize = true, Checked = true });
			AddRow(rowsAnteile, "Heizkostenanteil (% / Euro):",
				edHeizkostenanteilProzent = Edit(nameof(edHeizkostenanteilProzent), 60),
				edHeizkostenanteilEuro = Edit(nameof(edHeizkostenanteilEuro), 80));
			AddRow(rowsAnteile, "Kühlkostenanteil (% / Euro):",
				edKuehlkostenanteilProzent = Edit(nameof(edKuehlkostenanteilProzent), 60),
				edKuehlkostenanteilEuro = Edit(nameof(edKuehlkostenanteilEuro), 80));
			AddRow(rowsAnteile, "Heizkosten / Warmwasserkosten (%):",
				edHeizkosten = Edit(nameof(edHeizkosten), 60),
				edWarmwasserkosten = Edit(nameof(edWarmwasserkosten), 60));
			AddRow(rowsAnteile, "Verbrauchsabhängig Heizung und Warmwasser / Kühlung (%):",
				edHeizungUndWarmwasserVerbrauchsabhaengig = Edit(nameof(edHeizungUndWarmwasserVerbrauchsabhaengig), 60),
				edKuehlungVerbrauchsabhaengig = Edit(nameof(edKuehlungVerbrauchsabhaengig), 60));
			AddRow(rowsAnteile, "Nicht verbrauchsabhängiger Anteil:",
				cbNachNutzflaeche = new CheckBox() { Name = nameof(cbNachNutzflaeche), Text = "nach Nutzfläche", AutoSize = true },
				edNichtVerbrauchsabhaengigerAnteil = Edit(nameof(edNichtVerbrauchsabhaengigerAnteil), 200));
			AddRow(rowsSonderregelung, "Sonderregelung Heizkosten:",
				edHeizkostenanteilSonderregelung = Edit(nameof(edHeizkostenanteilSonderregelung), 400));
			AddRow(rowsAufwendungen, "Aufwendungen:",
				edAufwendungen1 = Edit(nameof(edAufwendungen1), 130),
				edAufwendungen2 = Edit(nameof(edAufwendungen2), 130),
				edAufwendungen3 = Edit(nameof(edAufwendungen3), 130));
			AddRow(rowsAufteilung, "Aufteilung:",
				edAufteilung1 = Edit(nameof(edAufteilung1), 200),
				edAufteilung2 = Edit(nameof(edAufteilung2), 200));
			AddRow(rowsVerwaltungskosten, "Verwaltungskosten:",
				edVerwaltungskosten1 = Edit(nameof(edVerwaltungskosten1), 200),
				edVerwaltungskosten2 = Edit(nameof(edVerwaltungskosten2), 200));
			// 
			// gbMietzinsanteile
			// 
			this.gbMietzinsanteile.AutoSize = true;
			this.gbMietzinsanteile.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.gbMietzinsanteile.Controls.Add(this.tlpMietzinsanteile);
			this.gbMietzinsanteile.Dock = DockStyle.Fill;
			this.gbMietzinsanteile.Name = "gbMietzinsanteile";
			this.gbMietzinsanteile.Text = "Anteile";
			// 
			// CtrlMietzinsanteile
			// 
			this.AutoScaleMode = AutoScaleMode.Font;
			this.AutoSize = true;
			this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.Controls.Add(this.gbMietzinsanteile);
			this.Name = "CtrlMietzinsanteile";
			this.tlpMietzinsanteile.ResumeLayout(false);
			this.tlpMietzinsanteile.PerformLayout();
			this.gbMietzinsanteile.ResumeLayout(false);
			this.gbMietzinsanteile.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private static TextBox Edit(string name, int width)
		{
			return new TextBox() { Name = name, Width = width };
		}

		/// <summary>
		/// Adds a label in column 0 and, in column 1 of the same row, a non-wrapping, zero-margin
		/// flow panel holding the editors, then raises RowCount. When group is not null, both the
		/// label and the panel go into it, so hiding the group also hides the line's label. When
		/// group is null, the line stays in no list.
		/// </summary>
		private void AddRow(List<Control> group, string label, params Control[] editors)
		{
			var labelRow = new Label() { Text = label, AutoSize = true, Anchor = AnchorStyles.Left };
			var flpRow = new FlowLayoutPanel() { AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, WrapContents = false, Margin = new Padding(0) };
			flpRow.Controls.AddRange(editors);
			tlpMietzinsanteile.Controls.Add(labelRow, 0, tlpMietzinsanteile.RowCount);
			tlpMietzinsanteile.Controls.Add(flpRow, 1, tlpMietzinsanteile.RowCount);
			tlpMietzinsanteile.RowCount += 1;
			group?.AddRange(new Control[] { labelRow, flpRow });
		}
	}
}
