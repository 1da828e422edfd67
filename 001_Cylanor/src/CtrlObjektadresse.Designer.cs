namespace Cylanor {
        partial class CtrlObjektadresse {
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
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.edStrasse1 = new System.Windows.Forms.TextBox();
            this.edStrasse2 = new System.Windows.Forms.TextBox();
            this.edTuer = new System.Windows.Forms.TextBox();
            this.labelTuer = new System.Windows.Forms.Label();
            this.edStock = new System.Windows.Forms.TextBox();
            this.labelStock = new System.Windows.Forms.Label();
            this.edStiege = new System.Windows.Forms.TextBox();
            this.labelStiege = new System.Windows.Forms.Label();
            this.edNummer = new System.Windows.Forms.TextBox();
            this.labelNummer = new System.Windows.Forms.Label();
            this.tableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.AutoSize = true;
            this.tableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel.ColumnCount = 9;
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel.Controls.Add(this.edStrasse1, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.edStrasse2, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.edTuer, 8, 2);
            this.tableLayoutPanel.Controls.Add(this.labelTuer, 7, 2);
            this.tableLayoutPanel.Controls.Add(this.edStock, 6, 2);
            this.tableLayoutPanel.Controls.Add(this.labelStock, 5, 2);
            this.tableLayoutPanel.Controls.Add(this.edStiege, 4, 2);
            this.tableLayoutPanel.Controls.Add(this.labelStiege, 3, 2);
            this.tableLayoutPanel.Controls.Add(this.edNummer, 2, 2);
            this.tableLayoutPanel.Controls.Add(this.labelNummer, 1, 2);
            this.tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 3;
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel.Size = new System.Drawing.Size(497, 78);
            this.tableLayoutPanel.TabIndex = 0;
            // 
            // edStrasse1
            // 
            this.tableLayoutPanel.SetColumnSpan(this.edStrasse1, 9);
            this.edStrasse1.Location = new System.Drawing.Point(3, 3);
            this.edStrasse1.Name = "edStrasse1";
            this.edStrasse1.Size = new System.Drawing.Size(491, 20);
            this.edStrasse1.TabIndex = 0;
            // 
            // edStrasse2
            // 
            this.tableLayoutPanel.SetColumnSpan(this.edStrasse2, 9);
            this.edStrasse2.Location = new System.Drawing.Point(3, 29);
            this.edStrasse2.Name = "edStrasse2";
            this.edStrasse2.Size = new System.Drawing.Size(491, 20);
            this.edStrasse2.TabIndex = 1;
            // 
            // edTuer
            // 
            this.edTuer.Location = new System.Drawing.Point(434, 55);
            this.edTuer.Name = "edTuer";
            this.edTuer.Size = new System.Drawing.Size(60, 20);
            this.edTuer.TabIndex = 9;
            // 
            // labelTuer
            // 
            this.labelTuer.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.labelTuer.AutoSize = true;
            this.labelTuer.Location = new System.Drawing.Point(402, 58);
            this.labelTuer.Name = "labelTuer";
            this.labelTuer.Size = new System.Drawing.Size(26, 13);
            this.labelTuer.TabIndex = 8;
            this.labelTuer.Text = "Tür:";
            // 
            // edStock
            // 
            this.edStock.Location = new System.Drawing.Point(336, 55);
            this.edStock.Name = "edStock";
            this.edStock.Size = new System.Drawing.Size(60, 20);
            this.edStock.TabIndex = 7;
            // 
            // labelStock
            // 
            this.labelStock.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.labelStock.AutoSize = true;
            this.labelStock.Location = new System.Drawing.Point(292, 58);
            this.labelStock.Name = "labelStock";
            this.labelStock.Size = new System.Drawing.Size(38, 13);
            this.labelStock.TabIndex = 6;
            this.labelStock.Text = "Stock:";
            // 
            // edStiege
            // 
            this.edStiege.Location = new System.Drawing.Point(226, 55);
            this.edStiege.Name = "edStiege";
            this.edStiege.Size = new System.Drawing.Size(60, 20);
            this.edStiege.TabIndex = 5;
            // 
            // labelStiege
            // 
            this.labelStiege.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.labelStiege.AutoSize = true;
            this.labelStiege.Location = new System.Drawing.Point(180, 58);
            this.labelStiege.Name = "labelStiege";
            this.labelStiege.Size = new System.Drawing.Size(40, 13);
            this.labelStiege.TabIndex = 4;
            this.labelStiege.Text = "Stiege:";
            // 
            // edNummer
            // 
            this.edNummer.Location = new System.Drawing.Point(114, 55);
            this.edNummer.Name = "edNummer";
            this.edNummer.Size = new System.Drawing.Size(60, 20);
            this.edNummer.TabIndex = 3;
            // 
            // labelNummer
            // 
            this.labelNummer.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.labelNummer.AutoSize = true;
            this.labelNummer.Location = new System.Drawing.Point(84, 58);
            this.labelNummer.Name = "labelNummer";
            this.labelNummer.Size = new System.Drawing.Size(24, 13);
            this.labelNummer.TabIndex = 2;
            this.labelNummer.Text = "Nr.:";
            // 
            // CtrlObjektadresse
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.tableLayoutPanel);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "Objektadresse";
            this.Size = new System.Drawing.Size(497, 78);
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private System.Windows.Forms.Label labelTuer;
        private System.Windows.Forms.Label labelStock;
        private System.Windows.Forms.Label labelStiege;
        private System.Windows.Forms.Label labelNummer;
        private System.Windows.Forms.TextBox edNummer;
        private System.Windows.Forms.TextBox edStiege;
        private System.Windows.Forms.TextBox edStock;
        private System.Windows.Forms.TextBox edTuer;
        private System.Windows.Forms.TextBox edStrasse2;
        private System.Windows.Forms.TextBox edStrasse1;
    }
}
