namespace Utilities.Components
{
    partial class DialogSelectEntries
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DialogSelectEntries));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.btCancel = new System.Windows.Forms.Button();
            this.btOK = new System.Windows.Forms.Button();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.btCheck = new System.Windows.Forms.Button();
            this.btUncheck = new System.Windows.Forms.Button();
            this.btInvert = new System.Windows.Forms.Button();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel3, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(534, 310);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.AutoSize = true;
            this.tableLayoutPanel3.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel3.ColumnCount = 2;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel3.Controls.Add(this.btCancel, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.btOK, 1, 0);
            this.tableLayoutPanel3.Location = new System.Drawing.Point(381, 262);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 1;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.Size = new System.Drawing.Size(150, 45);
            this.tableLayoutPanel3.TabIndex = 2;
            // 
            // btCancel
            // 
            this.btCancel.AutoSize = true;
            this.btCancel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btCancel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btCancel.Image = ((System.Drawing.Image)(resources.GetObject("btCancel.Image")));
            this.btCancel.Location = new System.Drawing.Point(3, 3);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(69, 39);
            this.btCancel.TabIndex = 0;
            this.btCancel.Text = "Abbrechen";
            this.btCancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new System.EventHandler(this.BtCancelClick);
            // 
            // btOK
            // 
            this.btOK.AutoSize = true;
            this.btOK.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btOK.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btOK.Image = ((System.Drawing.Image)(resources.GetObject("btOK.Image")));
            this.btOK.Location = new System.Drawing.Point(78, 3);
            this.btOK.Name = "btOK";
            this.btOK.Size = new System.Drawing.Size(69, 39);
            this.btOK.TabIndex = 1;
            this.btOK.Text = "O.K.";
            this.btOK.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btOK.UseVisualStyleBackColor = true;
            this.btOK.Click += new System.EventHandler(this.BtOKClick);
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.AutoSize = true;
            this.tableLayoutPanel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel2.ColumnCount = 3;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel2.Controls.Add(this.btCheck, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.btUncheck, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.btInvert, 2, 0);
            this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 262);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.Size = new System.Drawing.Size(351, 45);
            this.tableLayoutPanel2.TabIndex = 1;
            // 
            // btCheck
            // 
            this.btCheck.AutoSize = true;
            this.btCheck.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btCheck.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btCheck.Image = ((System.Drawing.Image)(resources.GetObject("btCheck.Image")));
            this.btCheck.Location = new System.Drawing.Point(3, 3);
            this.btCheck.Name = "btCheck";
            this.btCheck.Size = new System.Drawing.Size(111, 39);
            this.btCheck.TabIndex = 0;
            this.btCheck.Text = "alles selektieren";
            this.btCheck.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btCheck.UseVisualStyleBackColor = true;
            this.btCheck.Click += new System.EventHandler(this.BtCheckClick);
            // 
            // btUncheck
            // 
            this.btUncheck.AutoSize = true;
            this.btUncheck.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btUncheck.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btUncheck.Image = ((System.Drawing.Image)(resources.GetObject("btUncheck.Image")));
            this.btUncheck.Location = new System.Drawing.Point(120, 3);
            this.btUncheck.Name = "btUncheck";
            this.btUncheck.Size = new System.Drawing.Size(111, 39);
            this.btUncheck.TabIndex = 1;
            this.btUncheck.Text = "nichts selektieren";
            this.btUncheck.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btUncheck.UseVisualStyleBackColor = true;
            this.btUncheck.Click += new System.EventHandler(this.BtUncheckClick);
            // 
            // btInvert
            // 
            this.btInvert.AutoSize = true;
            this.btInvert.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btInvert.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btInvert.Image = ((System.Drawing.Image)(resources.GetObject("btInvert.Image")));
            this.btInvert.Location = new System.Drawing.Point(237, 3);
            this.btInvert.Name = "btInvert";
            this.btInvert.Size = new System.Drawing.Size(111, 39);
            this.btInvert.TabIndex = 2;
            this.btInvert.Text = "Selektion umkehren";
            this.btInvert.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btInvert.UseVisualStyleBackColor = true;
            this.btInvert.Click += new System.EventHandler(this.BtInvertClick);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoScroll = true;
            this.tableLayoutPanel1.SetColumnSpan(this.flowLayoutPanel1, 3);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(3, 3);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(528, 253);
            this.flowLayoutPanel1.TabIndex = 3;
            // 
            // DialogSelectEntries
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(534, 310);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "DialogSelectEntries";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Bitte wählen Sie aus...";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button btInvert;
        private System.Windows.Forms.Button btUncheck;
        private System.Windows.Forms.Button btCheck;
        private System.Windows.Forms.Button btOK;
        private System.Windows.Forms.Button btCancel;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    }
}
