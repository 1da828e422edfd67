namespace Cylanor {
    partial class CtrlReferenz {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.labelGebuehr = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.edTuernummer = new System.Windows.Forms.TextBox();
            this.edAufschreibungsnummer = new System.Windows.Forms.TextBox();
            this.edGebuehr = new System.Windows.Forms.TextBox();
            this.edDatum = new System.Windows.Forms.TextBox();
            this.gbReferenz = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel2.SuspendLayout();
            this.gbReferenz.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.AutoSize = true;
            this.tableLayoutPanel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.label2, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.labelGebuehr, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.label4, 0, 3);
            this.tableLayoutPanel2.Controls.Add(this.edTuernummer, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.edAufschreibungsnummer, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.edGebuehr, 1, 2);
            this.tableLayoutPanel2.Controls.Add(this.edDatum, 1, 3);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 5;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.Size = new System.Drawing.Size(217, 104);
            this.tableLayoutPanel2.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(43, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Tür-Nr.:";
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 32);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(95, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Aufschreibung Nr.:";
            // 
            // labelGebuehr
            // 
            this.labelGebuehr.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelGebuehr.AutoSize = true;
            this.labelGebuehr.Location = new System.Drawing.Point(3, 58);
            this.labelGebuehr.Name = "labelGebuehr";
            this.labelGebuehr.Size = new System.Drawing.Size(45, 13);
            this.labelGebuehr.TabIndex = 3;
            this.labelGebuehr.Text = "Gebühr:";
            // 
            // label4
            // 
            this.label4.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(3, 84);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(41, 13);
            this.label4.TabIndex = 5;
            this.label4.Text = "Datum:";
            // 
            // edTuernummer
            // 
            this.edTuernummer.Location = new System.Drawing.Point(104, 3);
            this.edTuernummer.Name = "edTuernummer";
            this.edTuernummer.ReadOnly = true;
            this.edTuernummer.Size = new System.Drawing.Size(110, 20);
            this.edTuernummer.TabIndex = 0;
            this.edTuernummer.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // edAufschreibungsnummer
            // 
            this.edAufschreibungsnummer.Location = new System.Drawing.Point(104, 29);
            this.edAufschreibungsnummer.Name = "edAufschreibungsnummer";
            this.edAufschreibungsnummer.Size = new System.Drawing.Size(110, 20);
            this.edAufschreibungsnummer.TabIndex = 2;
            this.edAufschreibungsnummer.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // edGebuehr
            // 
            this.edGebuehr.Location = new System.Drawing.Point(104, 55);
            this.edGebuehr.Name = "edGebuehr";
            this.edGebuehr.Size = new System.Drawing.Size(110, 20);
            this.edGebuehr.TabIndex = 4;
            this.edGebuehr.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // edDatum
            // 
            this.edDatum.Location = new System.Drawing.Point(104, 81);
            this.edDatum.Name = "edDatum";
            this.edDatum.Size = new System.Drawing.Size(110, 20);
            this.edDatum.TabIndex = 6;
            this.edDatum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // gbReferenz
            // 
            this.gbReferenz.AutoSize = true;
            this.gbReferenz.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.gbReferenz.Controls.Add(this.tableLayoutPanel2);
            this.gbReferenz.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbReferenz.Location = new System.Drawing.Point(0, 0);
            this.gbReferenz.Name = "gbReferenz";
            this.gbReferenz.Size = new System.Drawing.Size(223, 123);
            this.gbReferenz.TabIndex = 0;
            this.gbReferenz.TabStop = false;
            this.gbReferenz.Text = "Identifikation";
            // 
            // CtrlReferenz
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.gbReferenz);
            this.Name = "CtrlReferenz";
            this.Size = new System.Drawing.Size(223, 123);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.gbReferenz.ResumeLayout(false);
            this.gbReferenz.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.GroupBox gbReferenz;
        private System.Windows.Forms.TextBox edDatum;
        private System.Windows.Forms.TextBox edGebuehr;
        private System.Windows.Forms.TextBox edAufschreibungsnummer;
        private System.Windows.Forms.TextBox edTuernummer;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label labelGebuehr;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
    }
}
