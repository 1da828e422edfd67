/*
 * Offers four print buttons and two options in a single top-down column. Each button's Click goes
 * through OnPrint, which raises Print with the matching PrintMode. The handler then reads the
 * options through PrintBeiblatt and PrintCovid19.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using Utilities.MigraDoc;

namespace Cylanor
{
	public delegate void PrintEventHandler(object sender, PrintEventArgs args);

	/// <summary>
	/// Which of the print buttons was pressed.
	/// </summary>
	public class PrintEventArgs : EventArgs
	{
		public PrintMode Mode { get; }

		public PrintEventArgs(PrintMode mode)
		{
			Mode = mode;
		}
	}

	/// <summary>
	/// The print buttons of a contract form (PDF, printer, print dialog, preview) with the options
	/// "print Beiblatt" and "Covid-19 clause".
	/// </summary>
	public class CtrlPrintButtons : UserControl
	{
		private FlowLayoutPanel flpButtons;
		private Button btPDF;
		private Button btQuick;
		private Button btPrintDialog;
		private Button btPrintPreview;
		private CheckBox cbPrintBeiblatt;
		private CheckBox cbPrintCovid19;

		public event PrintEventHandler Print;

		public CtrlPrintButtons()
		{
			InitializeComponent();
			// These are registered after InitializeComponent, which creates the buttons;
			// registering earlier would hit null fields.
			btPDF.Click += (sender, e) => OnPrint(PrintMode.PDF);
			btQuick.Click += (sender, e) => OnPrint(PrintMode.Quick);
			btPrintDialog.Click += (sender, e) => OnPrint(PrintMode.PrintDialog);
			btPrintPreview.Click += (sender, e) => OnPrint(PrintMode.PrintPreview);
		}

		protected void OnPrint(PrintMode mode)
		{
			// If nothing is subscribed, a click has no effect.
			Print?.Invoke(this, new PrintEventArgs(mode));
		}

		public bool PrintBeiblatt
		{
			get => cbPrintBeiblatt.Checked;
			set => cbPrintBeiblatt.Checked = value;
		}

		public bool PrintCovid19
		{
			get => cbPrintCovid19.Checked;
			set => cbPrintCovid19.Checked = value;
		}

		public bool ShowPrintCovid19
		{
			// Kept in a field: Visible reads false while the form is not shown yet.
			get => mShowPrintCovid19;
			set => cbPrintCovid19.Visible = mShowPrintCovid19 = value;
		}
		private bool mShowPrintCovid19 = true;

		/// <summary>
		/// Only the Covid-19 check box is passed here, so the Beiblatt choice is neither saved nor
		/// loaded by this method.
		/// </summary>
		public void XmlSyncFields(XmlNode part, XmlDirection dir)
		{
			Utils.XmlSyncFields(part, dir, cbPrintCovid19);
		}

		private void InitializeComponent()
		{
			this.flpButtons = new FlowLayoutPanel();
			this.btPDF = new Button();
			this.btQuick = new Button();
			this.btPrintDialog = new Button();
			this.btPrintPreview = new Button();
			this.cbPrintBeiblatt = new CheckBox();
			this.cbPrintCovid19 = new CheckBox();
			this.flpButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// flpButtons
			// 
			this.flpButtons.AutoSize = true;
			this.flpButtons.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.flpButtons.Dock = DockStyle.Fill;
			this.flpButtons.FlowDirection = FlowDirection.TopDown;
			this.flpButtons.Name = "flpButtons";
			this.flpButtons.WrapContents = false;
			this.flpButtons.Controls.AddRange(new Control[] { btPDF, btQuick, btPrintDialog, btPrintPreview, cbPrintBeiblatt, cbPrintCovid19 });
			// 
			// buttons
			// 
			this.btPDF.Name = "btPDF";
			this.btPDF.Text = "PDF / RTF";
			this.btQuick.Name = "btQuick";
			this.btQuick.Text = "Drucken";
			this.btPrintDialog.Name = "btPrintDialog";
			this.btPrintDialog.Text = "Drucken...";
			this.btPrintPreview.Name = "btPrintPreview";
			this.btPrintPreview.Text = "Vorschau";
			foreach (var button in new[] { btPDF, btQuick, btPrintDialog, btPrintPreview })
			{
				button.Size = new System.Drawing.Size(110, 30);
				button.UseVisualStyleBackColor = true;
			}
			// 
			// cbPrintBeiblatt
			// 
			this.cbPrintBeiblatt.AutoSize = true;
			this.cbPrintBeiblatt.Name = "cbPrintBeiblatt";
			this.cbPrintBeiblatt.Text = "Beiblatt drucken";
			// 
			// cbPrintCovid19
			// 
			this.cbPrintCovid19.AutoSize = true;
			this.cbPrintCovid19.Name = "cbPrintCovid19";
			this.cbPrintCovid19.Text = "Covid-19-Klausel";
			// 
			// CtrlPrintButtons
			// 
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.flpButtons);
			this.Name = "CtrlPrintButtons";
			this.flpButtons.ResumeLayout(false);
			this.flpButtons.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
