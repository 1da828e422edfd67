/*
 * A group box holding one multi-line text box that accepts Return and scrolls vertically. Label
 * sets the box's caption, Vereinbarungen reads and writes the text, and XmlSyncFields syncs the
 * text with an XML part in the direction given.
 */
using System;
using System.Windows.Forms;
using System.Xml;

namespace Cylanor
{
	/// <summary>
	/// Free text of further agreements, printed as the "Sonstige Vereinbarungen" section.
	/// </summary>
	public class CtrlWeitereVereinbarungen : UserControl, IReadOnlyWeitereVereinbarungen
	{
		private GroupBox gbVereinbarungen;
		private TextBox edVereinbarungen;

		public CtrlWeitereVereinbarungen()
		{
			InitializeComponent();
		}

		public string Label
		{
			get => gbVereinbarungen.Text;
			set => gbVereinbarungen.Text = value;
		}

		public string Vereinbarungen
		{
			get => edVereinbarungen.Text;
			set => edVereinbarungen.Text = value;
		}

		public void XmlSyncFields(XmlNode part, XmlDirection dir)
		{
			// Only the text box is passed, so the caption set through Label stays out of the XML
			// part.
			Utils.XmlSyncFields(part, dir, edVereinbarungen);
		}

		private void InitializeComponent()
		{
			this.gbVereinbarungen = new GroupBox();
			this.edVereinbarungen = new TextBox();
			this.gbVereinbarungen.SuspendLayout();
			this.SuspendLayout();
			// 
			// edVereinbarungen
			// 
			this.edVereinbarungen.AcceptsReturn = true;
			this.edVereinbarungen.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.edVereinbarungen.Location = new System.Drawing.Point(10, 20);
			this.edVereinbarungen.Size = new System.Drawing.Size(680, 330);
			this.edVereinbarungen.Multiline = true;
			this.edVereinbarungen.Name = "edVereinbarungen";
			this.edVereinbarungen.ScrollBars = ScrollBars.Vertical;
			// 
			// gbVereinbarungen
			// 
			this.gbVereinbarungen.Controls.Add(this.edVereinbarungen);
			this.gbVereinbarungen.Name = "gbVereinbarungen";
			this.gbVereinbarungen.Size = new System.Drawing.Size(700, 360);
			// 
			// CtrlWeitereVereinbarungen
			// 
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.gbVereinbarungen);
			this.Name = "CtrlWeitereVereinbarungen";
			this.Size = new System.Drawing.Size(700, 360);
			this.gbVereinbarungen.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
