/*
 * Shows eight free-text fields for the location surcharges, each a label and a text box in a
 * two-column table inside a group box. The IReadOnlyLage properties hand out each box's text
 * unchanged. XmlSyncFields passes all eight boxes, with the XML part and the direction, to
 * Utils.XmlSyncFields to save or load them.
 */
using System;
using System.Windows.Forms;
using System.Xml;

namespace Cylanor
{
	/// <summary>
	/// The location surcharges of a Richtwert contract: one free text per surcharge.
	/// </summary>
	public class CtrlLage : UserControl, IReadOnlyLage
	{
		private GroupBox gbLage;
		private TableLayoutPanel tlpLage;
		private TextBox edLageUndWohnumgebung;
		private TextBox edAnbindungOeffentlicheVerkehrmittel;
		private TextBox edVerkehrsguenstigeLage;
		private TextBox edNaeheErholungsgebiet;
		private TextBox edGuteInfrastruktur;
		private TextBox edBildungseinrichtungen;
		private TextBox edMedizinischeVersorgungseinrichtungen;
		private TextBox edWeitere;

		public CtrlLage()
		{
			InitializeComponent();
		}

		#region IReadOnlyLage

		public string LageUndWohnumgebung => edLageUndWohnumgebung.Text;
		public string AnbindungOeffentlicheVerkehrmittel => edAnbindungOeffentlicheVerkehrmittel.Text;
		public string VerkehrsguenstigeLage => edVerkehrsguenstigeLage.Text;
		public string NaeheErholungsgebiet => edNaeheErholungsgebiet.Text;
		public string GuteInfrastruktur => edGuteInfrastruktur.Text;
		public string Bildungseinrichtungen => edBildungseinrichtungen.Text;
		public string MedizinischeVersorgungseinrichtungen => edMedizinischeVersorgungseinrichtungen.Text;
		public string Weitere => edWeitere.Text;

		#endregion IReadOnlyLage

		public void XmlSyncFields(XmlNode part, XmlDirection dir)
		{
			Utils.XmlSyncFields(part, dir, edLageUndWohnumgebung, edAnbindungOeffentlicheVerkehrmittel, edVerkehrsguenstigeLage,
				edNaeheErholungsgebiet, edGuteInfrastruktur, edBildungseinrichtungen, edMedizinischeVersorgungseinrichtungen, edWeitere);
		}

		private void InitializeComponent()
		{
			this.gbLage = new GroupBox();
			this.tlpLage = new TableLayoutPanel();
			this.gbLage.SuspendLayout();
			this.tlpLage.SuspendLayout();
			this.SuspendLayout();
			// 
			// tlpLage: one label and one text box per surcharge
			// 
			this.tlpLage.AutoSize = true;
			this.tlpLage.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.tlpLage.ColumnCount = 2;
			this.tlpLage.Dock = DockStyle.Fill;
			this.tlpLage.Name = "tlpLage";
			this.edLageUndWohnumgebung = AddRow("Lage und Wohnumgebung:", nameof(edLageUndWohnumgebung));
			this.edAnbindungOeffentlicheVerkehrmittel = AddRow("Anbindung an öffentliche Verkehrsmittel:", nameof(edAnbindungOeffentlicheVerkehrmittel));
			this.edVerkehrsguenstigeLage = AddRow("Verkehrsgünstige Lage:", nameof(edVerkehrsguenstigeLage));
			this.edNaeheErholungsgebiet = AddRow("Nähe zu Erholungsgebieten:", nameof(edNaeheErholungsgebiet));
			this.edGuteInfrastruktur = AddRow("Gute Infrastruktur:", nameof(edGuteInfrastruktur));
			this.edBildungseinrichtungen = AddRow("Bildungseinrichtungen:", nameof(edBildungseinrichtungen));
			this.edMedizinischeVersorgungseinrichtungen = AddRow("Medizinische Versorgungseinrichtungen:", nameof(edMedizinischeVersorgungseinrichtungen));
			this.edWeitere = AddRow("Weitere:", nameof(edWeitere));
			// 
			// gbLage
			// 
			this.gbLage.AutoSize = true;
			this.gbLage.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.gbLage.Controls.Add(this.tlpLage);
			this.gbLage.Dock = DockStyle.Fill;
			this.gbLage.Name = "gbLage";
			this.gbLage.Text = "Lagezuschläge";
			// 
			// CtrlLage
			// 
			this.AutoScaleMode = AutoScaleMode.Font;
			this.AutoSize = true;
			this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.Controls.Add(this.gbLage);
			this.Name = "CtrlLage";
			this.tlpLage.ResumeLayout(false);
			this.tlpLage.PerformLayout();
			this.gbLage.ResumeLayout(false);
			this.gbLage.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// Puts the label in column 0 and the new box in column 1 of the row at the current
		/// RowCount, then raises RowCount. Rows therefore appear in the order of the calls, and the
		/// first call fills row 0. tlpLage must exist before the first call.
		/// </summary>
		private TextBox AddRow(string label, string name)
		{
			var edit = new TextBox() { Name = name, Width = 450 };
			tlpLage.Controls.Add(new Label() { Text = label, AutoSize = true, Anchor = AnchorStyles.Left }, 0, tlpLage.RowCount);
			tlpLage.Controls.Add(edit, 1, tlpLage.RowCount);
			tlpLage.RowCount += 1;
			return edit;
		}
	}
}
