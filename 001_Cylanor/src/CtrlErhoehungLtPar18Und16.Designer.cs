namespace Cylanor
{
    partial class CtrlErhoehungLtPar18Und16
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.tlpErhoehung = new System.Windows.Forms.TableLayoutPanel();
            this.horizontalLine = new System.Windows.Forms.Panel();
            this.label34 = new System.Windows.Forms.Label();
            this.edParagraph18 = new System.Windows.Forms.TextBox();
            this.edErhoehungszeitraum = new System.Windows.Forms.TextBox();
            this.edParagraph16 = new System.Windows.Forms.TextBox();
            this.labelErhoehungszeitraum = new System.Windows.Forms.Label();
            this.labelParagraph16 = new System.Windows.Forms.Label();
            this.gbErhoehungLtPar18 = new System.Windows.Forms.GroupBox();
            this.tlpErhoehung.SuspendLayout();
            this.gbErhoehungLtPar18.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpErhoehung
            // 
            this.tlpErhoehung.AutoScroll = true;
            this.tlpErhoehung.AutoSize = true;
            this.tlpErhoehung.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlpErhoehung.ColumnCount = 2;
            this.tlpErhoehung.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpErhoehung.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpErhoehung.Controls.Add(this.horizontalLine, 0, 1);
            this.tlpErhoehung.Controls.Add(this.label34, 0, 0);
            this.tlpErhoehung.Controls.Add(this.edParagraph18, 1, 0);
            this.tlpErhoehung.Controls.Add(this.edErhoehungszeitraum, 1, 4);
            this.tlpErhoehung.Controls.Add(this.edParagraph16, 1, 3);
            this.tlpErhoehung.Controls.Add(this.labelErhoehungszeitraum, 0, 4);
            this.tlpErhoehung.Controls.Add(this.labelParagraph16, 0, 3);
            this.tlpErhoehung.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpErhoehung.Location = new System.Drawing.Point(3, 16);
            this.tlpErhoehung.Name = "tlpErhoehung";
            this.tlpErhoehung.RowCount = 5;
            this.tlpErhoehung.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpErhoehung.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpErhoehung.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpErhoehung.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpErhoehung.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpErhoehung.Size = new System.Drawing.Size(281, 86);
            this.tlpErhoehung.TabIndex = 0;
            // 
            // horizontalLine
            // 
            this.horizontalLine.AutoSize = true;
            this.horizontalLine.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.horizontalLine.BackColor = System.Drawing.Color.Black;
            this.tlpErhoehung.SetColumnSpan(this.horizontalLine, 2);
            this.horizontalLine.Dock = System.Windows.Forms.DockStyle.Fill;
            this.horizontalLine.Location = new System.Drawing.Point(3, 29);
            this.horizontalLine.Margin = new System.Windows.Forms.Padding(3, 3, 3, 5);
            this.horizontalLine.Name = "horizontalLine";
            this.horizontalLine.Size = new System.Drawing.Size(275, 1);
            this.horizontalLine.TabIndex = 6;
            // 
            // label34
            // 
            this.label34.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label34.AutoSize = true;
            this.label34.Location = new System.Drawing.Point(3, 6);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(154, 13);
            this.label34.TabIndex = 0;
            this.label34.Text = "Erhöhter Hauptmietzins lt. § 18:";
            // 
            // edParagraph18
            // 
            this.edParagraph18.Location = new System.Drawing.Point(178, 3);
            this.edParagraph18.Name = "edParagraph18";
            this.edParagraph18.Size = new System.Drawing.Size(100, 20);
            this.edParagraph18.TabIndex = 1;
            this.edParagraph18.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // edErhoehungszeitraum
            // 
            this.edErhoehungszeitraum.Location = new System.Drawing.Point(178, 63);
            this.edErhoehungszeitraum.Name = "edErhoehungszeitraum";
            this.edErhoehungszeitraum.Size = new System.Drawing.Size(100, 20);
            this.edErhoehungszeitraum.TabIndex = 5;
            // 
            // edParagraph16
            // 
            this.edParagraph16.Location = new System.Drawing.Point(178, 37);
            this.edParagraph16.Name = "edParagraph16";
            this.edParagraph16.Size = new System.Drawing.Size(100, 20);
            this.edParagraph16.TabIndex = 3;
            this.edParagraph16.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // labelErhoehungszeitraum
            // 
            this.labelErhoehungszeitraum.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelErhoehungszeitraum.AutoSize = true;
            this.labelErhoehungszeitraum.Location = new System.Drawing.Point(3, 66);
            this.labelErhoehungszeitraum.Name = "labelErhoehungszeitraum";
            this.labelErhoehungszeitraum.Size = new System.Drawing.Size(126, 13);
            this.labelErhoehungszeitraum.TabIndex = 4;
            this.labelErhoehungszeitraum.Text = "Erhöhungszeitraum ist bis";
            // 
            // labelParagraph16
            // 
            this.labelParagraph16.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelParagraph16.AutoSize = true;
            this.labelParagraph16.Location = new System.Drawing.Point(3, 40);
            this.labelParagraph16.Name = "labelParagraph16";
            this.labelParagraph16.Size = new System.Drawing.Size(169, 13);
            this.labelParagraph16.TabIndex = 2;
            this.labelParagraph16.Text = "Erhöhter Hauptmietzins gem. § 16:";
            // 
            // gbErhoehungLtPar18
            // 
            this.gbErhoehungLtPar18.AutoSize = true;
            this.gbErhoehungLtPar18.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.gbErhoehungLtPar18.Controls.Add(this.tlpErhoehung);
            this.gbErhoehungLtPar18.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbErhoehungLtPar18.Location = new System.Drawing.Point(0, 0);
            this.gbErhoehungLtPar18.Name = "gbErhoehungLtPar18";
            this.gbErhoehungLtPar18.Size = new System.Drawing.Size(287, 105);
            this.gbErhoehungLtPar18.TabIndex = 0;
            this.gbErhoehungLtPar18.TabStop = false;
            // 
            // CtrlErhoehungLtPar18Und16
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.gbErhoehungLtPar18);
            this.Name = "CtrlErhoehungLtPar18Und16";
            this.Size = new System.Drawing.Size(287, 105);
            this.tlpErhoehung.ResumeLayout(false);
            this.tlpErhoehung.PerformLayout();
            this.gbErhoehungLtPar18.ResumeLayout(false);
            this.gbErhoehungLtPar18.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.GroupBox gbErhoehungLtPar18;
        private System.Windows.Forms.TextBox edErhoehungszeitraum;
        private System.Windows.Forms.Label labelErhoehungszeitraum;
        private System.Windows.Forms.TextBox edParagraph16;
        private System.Windows.Forms.Label labelParagraph16;
        private System.Windows.Forms.TextBox edParagraph18;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.TableLayoutPanel tlpErhoehung;
        private System.Windows.Forms.Panel horizontalLine;
    }
}
