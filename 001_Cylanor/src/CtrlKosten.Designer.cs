namespace Cylanor {
    partial class CtrlKosten {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.tableLayoutPanel21 = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.edMietzinsProJahr = new System.Windows.Forms.TextBox();
            this.labelGebuehren = new System.Windows.Forms.Label();
            this.labelMietzinsProMonat = new System.Windows.Forms.Label();
            this.labelMietzinsProJahr = new System.Windows.Forms.Label();
            this.labelDatum = new System.Windows.Forms.Label();
            this.edGebuehren = new System.Windows.Forms.TextBox();
            this.edMietzinsProMonat = new System.Windows.Forms.TextBox();
            this.edDatum = new System.Windows.Forms.TextBox();
            this.labelOrt = new System.Windows.Forms.Label();
            this.edOrt = new System.Windows.Forms.TextBox();
            this.cbMietzinsProMonatInklUSt = new System.Windows.Forms.CheckBox();
            this.edBeilagen = new System.Windows.Forms.TextBox();
            this.gbKosten = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel21.SuspendLayout();
            this.gbKosten.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel21
            // 
            this.tableLayoutPanel21.AutoSize = true;
            this.tableLayoutPanel21.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel21.ColumnCount = 3;
            this.tableLayoutPanel21.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel21.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel21.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel21.Controls.Add(this.label1, 0, 10);
            this.tableLayoutPanel21.Controls.Add(this.edMietzinsProJahr, 1, 2);
            this.tableLayoutPanel21.Controls.Add(this.labelGebuehren, 0, 0);
            this.tableLayoutPanel21.Controls.Add(this.labelMietzinsProMonat, 0, 1);
            this.tableLayoutPanel21.Controls.Add(this.labelMietzinsProJahr, 0, 2);
            this.tableLayoutPanel21.Controls.Add(this.labelDatum, 0, 3);
            this.tableLayoutPanel21.Controls.Add(this.edGebuehren, 1, 0);
            this.tableLayoutPanel21.Controls.Add(this.edMietzinsProMonat, 1, 1);
            this.tableLayoutPanel21.Controls.Add(this.edDatum, 1, 3);
            this.tableLayoutPanel21.Controls.Add(this.labelOrt, 0, 9);
            this.tableLayoutPanel21.Controls.Add(this.edOrt, 1, 9);
            this.tableLayoutPanel21.Controls.Add(this.cbMietzinsProMonatInklUSt, 2, 1);
            this.tableLayoutPanel21.Controls.Add(this.edBeilagen, 1, 10);
            this.tableLayoutPanel21.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel21.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel21.Name = "tableLayoutPanel21";
            this.tableLayoutPanel21.RowCount = 11;
            this.tableLayoutPanel21.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel21.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel21.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel21.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel21.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel21.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel21.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel21.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel21.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel21.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel21.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel21.Size = new System.Drawing.Size(321, 156);
            this.tableLayoutPanel21.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 136);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(51, 13);
            this.label1.TabIndex = 12;
            this.label1.Text = "Beilagen:";
            // 
            // edMietzinsProJahr
            // 
            this.edMietzinsProJahr.Location = new System.Drawing.Point(108, 55);
            this.edMietzinsProJahr.Name = "edMietzinsProJahr";
            this.edMietzinsProJahr.ReadOnly = true;
            this.edMietzinsProJahr.Size = new System.Drawing.Size(100, 20);
            this.edMietzinsProJahr.TabIndex = 5;
            this.edMietzinsProJahr.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // labelGebuehren
            // 
            this.labelGebuehren.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelGebuehren.AutoSize = true;
            this.labelGebuehren.Location = new System.Drawing.Point(3, 6);
            this.labelGebuehren.Name = "labelGebuehren";
            this.labelGebuehren.Size = new System.Drawing.Size(57, 13);
            this.labelGebuehren.TabIndex = 0;
            this.labelGebuehren.Text = "Gebühren:";
            // 
            // labelMietzinsProMonat
            // 
            this.labelMietzinsProMonat.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelMietzinsProMonat.AutoSize = true;
            this.labelMietzinsProMonat.Location = new System.Drawing.Point(3, 32);
            this.labelMietzinsProMonat.Name = "labelMietzinsProMonat";
            this.labelMietzinsProMonat.Size = new System.Drawing.Size(99, 13);
            this.labelMietzinsProMonat.TabIndex = 2;
            this.labelMietzinsProMonat.Text = "Mietzins pro Monat:";
            // 
            // labelMietzinsProJahr
            // 
            this.labelMietzinsProJahr.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelMietzinsProJahr.AutoSize = true;
            this.labelMietzinsProJahr.Location = new System.Drawing.Point(3, 58);
            this.labelMietzinsProJahr.Name = "labelMietzinsProJahr";
            this.labelMietzinsProJahr.Size = new System.Drawing.Size(89, 13);
            this.labelMietzinsProJahr.TabIndex = 4;
            this.labelMietzinsProJahr.Text = "Mietzins pro Jahr:";
            // 
            // labelDatum
            // 
            this.labelDatum.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelDatum.AutoSize = true;
            this.labelDatum.Location = new System.Drawing.Point(3, 84);
            this.labelDatum.Name = "labelDatum";
            this.labelDatum.Size = new System.Drawing.Size(41, 13);
            this.labelDatum.TabIndex = 6;
            this.labelDatum.Text = "Datum:";
            // 
            // edGebuehren
            // 
            this.edGebuehren.Location = new System.Drawing.Point(108, 3);
            this.edGebuehren.Name = "edGebuehren";
            this.edGebuehren.ReadOnly = true;
            this.edGebuehren.Size = new System.Drawing.Size(100, 20);
            this.edGebuehren.TabIndex = 1;
            this.edGebuehren.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // edMietzinsProMonat
            // 
            this.edMietzinsProMonat.Location = new System.Drawing.Point(108, 29);
            this.edMietzinsProMonat.Name = "edMietzinsProMonat";
            this.edMietzinsProMonat.Size = new System.Drawing.Size(100, 20);
            this.edMietzinsProMonat.TabIndex = 3;
            this.edMietzinsProMonat.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // edDatum
            // 
            this.edDatum.Location = new System.Drawing.Point(108, 81);
            this.edDatum.Name = "edDatum";
            this.edDatum.ReadOnly = true;
            this.edDatum.Size = new System.Drawing.Size(100, 20);
            this.edDatum.TabIndex = 7;
            this.edDatum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // labelOrt
            // 
            this.labelOrt.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelOrt.AutoSize = true;
            this.labelOrt.Location = new System.Drawing.Point(3, 110);
            this.labelOrt.Name = "labelOrt";
            this.labelOrt.Size = new System.Drawing.Size(24, 13);
            this.labelOrt.TabIndex = 8;
            this.labelOrt.Text = "Ort:";
            // 
            // edOrt
            // 
            this.tableLayoutPanel21.SetColumnSpan(this.edOrt, 2);
            this.edOrt.Location = new System.Drawing.Point(108, 107);
            this.edOrt.Name = "edOrt";
            this.edOrt.Size = new System.Drawing.Size(210, 20);
            this.edOrt.TabIndex = 9;
            // 
            // cbMietzinsProMonatInklUSt
            // 
            this.cbMietzinsProMonatInklUSt.AutoSize = true;
            this.cbMietzinsProMonatInklUSt.Location = new System.Drawing.Point(214, 29);
            this.cbMietzinsProMonatInklUSt.Name = "cbMietzinsProMonatInklUSt";
            this.cbMietzinsProMonatInklUSt.Size = new System.Drawing.Size(66, 17);
            this.cbMietzinsProMonatInklUSt.TabIndex = 10;
            this.cbMietzinsProMonatInklUSt.Text = "inkl. USt";
            this.cbMietzinsProMonatInklUSt.UseVisualStyleBackColor = true;
            // 
            // edBeilagen
            // 
            this.edBeilagen.Location = new System.Drawing.Point(108, 133);
            this.edBeilagen.Name = "edBeilagen";
            this.edBeilagen.Size = new System.Drawing.Size(77, 20);
            this.edBeilagen.TabIndex = 13;
            this.edBeilagen.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // gbKosten
            // 
            this.gbKosten.AutoSize = true;
            this.gbKosten.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.gbKosten.Controls.Add(this.tableLayoutPanel21);
            this.gbKosten.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbKosten.Location = new System.Drawing.Point(0, 0);
            this.gbKosten.Name = "gbKosten";
            this.gbKosten.Size = new System.Drawing.Size(327, 175);
            this.gbKosten.TabIndex = 0;
            this.gbKosten.TabStop = false;
            this.gbKosten.Text = "Kosten";
            // 
            // CtrlKosten
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.gbKosten);
            this.Name = "CtrlKosten";
            this.Size = new System.Drawing.Size(327, 175);
            this.tableLayoutPanel21.ResumeLayout(false);
            this.tableLayoutPanel21.PerformLayout();
            this.gbKosten.ResumeLayout(false);
            this.gbKosten.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.CheckBox cbMietzinsProMonatInklUSt;
        private System.Windows.Forms.GroupBox gbKosten;
        private System.Windows.Forms.TextBox edOrt;
        private System.Windows.Forms.Label labelOrt;
        private System.Windows.Forms.TextBox edDatum;
        private System.Windows.Forms.TextBox edMietzinsProMonat;
        private System.Windows.Forms.TextBox edGebuehren;
        private System.Windows.Forms.Label labelDatum;
        private System.Windows.Forms.Label labelMietzinsProJahr;
        private System.Windows.Forms.Label labelMietzinsProMonat;
        private System.Windows.Forms.Label labelGebuehren;
        private System.Windows.Forms.TextBox edMietzinsProJahr;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel21;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox edBeilagen;
    }
}
