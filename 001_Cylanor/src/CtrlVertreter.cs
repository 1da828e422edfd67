/*
 * A Windows Forms control that shows a group box with four representative lines and two extra-text
 * lines. Each line is exposed as a string property read and written straight through its text box.
 * XmlSyncFields hands all six boxes to Utils.XmlSyncFields, which moves them to or from an XML
 * part in the given direction.
 */
namespace Cylanor
{
	using System.Windows.Forms;
	using System.Xml;

	public class CtrlVertreter : UserControl, IReadOnlyVertreter
	{
		private System.ComponentModel.IContainer components = null;
		private GroupBox gbVertreter;
		private TextBox edVertreter2;
		private TextBox edVertreter3;
		private TextBox edVertreter4;
		private TextBox edZusatztext1;
		private TextBox edZusatztext2;
		private Label label8;
		private TextBox edVertreter1;
		private Label label5;
		private TableLayoutPanel tableLayoutPanel3;

		public CtrlVertreter()
		{
			InitializeComponent();
		}

		public string Vertreter1 { get => edVertreter1.Text; set => edVertreter1.Text = value; }
		public string Vertreter2 { get => edVertreter2.Text; set => edVertreter2.Text = value; }
		public string Vertreter3 { get => edVertreter3.Text; set => edVertreter3.Text = value; }
		public string Vertreter4 { get => edVertreter4.Text; set => edVertreter4.Text = value; }
		public string Zusatztext1 { get => edZusatztext1.Text; set => edZusatztext1.Text = value; }
		public string Zusatztext2 { get => edZusatztext2.Text; set => edZusatztext2.Text = value; }

		/// <summary>
		/// The six boxes are passed in a fixed order; part and dir go to Utils.XmlSyncFields
		/// unchanged.
		/// </summary>
		public void XmlSyncFields(XmlNode part, XmlDirection dir)
		{
			Utils.XmlSyncFields(part, dir, 
				edVertreter1, edVertreter2, edVertreter3, edVertreter4, edZusatztext1, edZusatztext2);
		}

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
			this.tableLayoutPanel3 = new TableLayoutPanel();
			this.label5 = new Label();
			this.edVertreter1 = new TextBox();
			this.edVertreter2 = new TextBox();
			this.edVertreter3 = new TextBox();
			this.edVertreter4 = new TextBox();
			this.label8 = new Label();
			this.edZusatztext1 = new TextBox();
			this.edZusatztext2 = new TextBox();
			this.gbVertreter = new GroupBox();
			this.tableLayoutPanel3.SuspendLayout();
			this.gbVertreter.SuspendLayout();
			this.SuspendLayout();
			// 
			// tableLayoutPanel3
			// 
			this.tableLayoutPanel3.AutoSize = true;
			this.tableLayoutPanel3.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanel3.ColumnCount = 2;
			this.tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanel3.Controls.Add(this.label5, 0, 0);
			this.tableLayoutPanel3.Controls.Add(this.edVertreter1, 1, 0);
			this.tableLayoutPanel3.Controls.Add(this.edVertreter2, 1, 1);
			this.tableLayoutPanel3.Controls.Add(this.edVertreter3, 1, 2);
			this.tableLayoutPanel3.Controls.Add(this.edVertreter4, 1, 3);
			this.tableLayoutPanel3.Controls.Add(this.label8, 0, 4);
			this.tableLayoutPanel3.Controls.Add(this.edZusatztext1, 1, 4);
			this.tableLayoutPanel3.Controls.Add(this.edZusatztext2, 1, 5);
			this.tableLayoutPanel3.Dock = DockStyle.Fill;
			this.tableLayoutPanel3.Location = new System.Drawing.Point(3, 16);
			this.tableLayoutPanel3.Name = "tableLayoutPanel3";
			this.tableLayoutPanel3.RowCount = 6;
			this.tableLayoutPanel3.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel3.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel3.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel3.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel3.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel3.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel3.Size = new System.Drawing.Size(364, 156);
			this.tableLayoutPanel3.TabIndex = 0;
			// 
			// label5
			// 
			this.label5.Anchor = AnchorStyles.Left;
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(3, 6);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(50, 13);
			this.label5.TabIndex = 0;
			this.label5.Text = "Vertreter:";
			// 
			// edVertreter1
			// 
			this.edVertreter1.Location = new System.Drawing.Point(68, 3);
			this.edVertreter1.Name = "edVertreter1";
			this.edVertreter1.Size = new System.Drawing.Size(293, 20);
			this.edVertreter1.TabIndex = 1;
			// 
			// edVertreter2
			// 
			this.edVertreter2.Location = new System.Drawing.Point(68, 29);
			this.edVertreter2.Name = "edVertreter2";
			this.edVertreter2.Size = new System.Drawing.Size(293, 20);
			this.edVertreter2.TabIndex = 2;
			// 
			// edVertreter3
			// 
			this.edVertreter3.Location = new System.Drawing.Point(68, 55);
			this.edVertreter3.Name = "edVertreter3";
			this.edVertreter3.Size = new System.Drawing.Size(293, 20);
			this.edVertreter3.TabIndex = 3;
			// 
			// edVertreter4
			// 
			this.edVertreter4.Location = new System.Drawing.Point(68, 81);
			this.edVertreter4.Name = "edVertreter4";
			this.edVertreter4.Size = new System.Drawing.Size(293, 20);
			this.edVertreter4.TabIndex = 4;
			// 
			// label8
			// 
			this.label8.Anchor = AnchorStyles.Left;
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(3, 110);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(59, 13);
			this.label8.TabIndex = 5;
			this.label8.Text = "Zusatztext:";
			// 
			// edZusatztext1
			// 
			this.edZusatztext1.Location = new System.Drawing.Point(68, 107);
			this.edZusatztext1.Name = "edZusatztext1";
			this.edZusatztext1.Size = new System.Drawing.Size(293, 20);
			this.edZusatztext1.TabIndex = 6;
			// 
			// edZusatztext2
			// 
			this.edZusatztext2.Location = new System.Drawing.Point(68, 133);
			this.edZusatztext2.Name = "edZusatztext2";
			this.edZusatztext2.Size = new System.Drawing.Size(293, 20);
			this.edZusatztext2.TabIndex = 7;
			// 
			// gbVertreter
			// 
			this.gbVertreter.AutoSize = true;
			this.gbVertreter.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.gbVertreter.Controls.Add(this.tableLayoutPanel3);
			this.gbVertreter.Dock = DockStyle.Fill;
			this.gbVertreter.Location = new System.Drawing.Point(0, 0);
			this.gbVertreter.Name = "gbVertreter";
			this.gbVertreter.Size = new System.Drawing.Size(370, 175);
			this.gbVertreter.TabIndex = 0;
			this.gbVertreter.TabStop = false;
			this.gbVertreter.Text = "Immobilientreuhänder";
			// 
			// Vertreter
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.AutoSize = true;
			this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.Controls.Add(this.gbVertreter);
			this.Margin = new Padding(0);
			this.Name = "Vertreter";
			this.Size = new System.Drawing.Size(370, 175);
			this.tableLayoutPanel3.ResumeLayout(false);
			this.tableLayoutPanel3.PerformLayout();
			this.gbVertreter.ResumeLayout(false);
			this.gbVertreter.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
