namespace Cylanor
{
  //-------------------------------------------------------------------------
  partial class CtrlBeiblatt
  {
    private System.ComponentModel.IContainer components = null;

    #region Windows Form Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.tableLayoutPanel22 = new System.Windows.Forms.TableLayoutPanel ();
      this.labelInventar = new System.Windows.Forms.Label ();
      this.labelMietvertragGeschlossenAm = new System.Windows.Forms.Label ();
      this.edInventar = new System.Windows.Forms.TextBox ();
      this.edMietvertragGeschlossenAm = new System.Windows.Forms.TextBox ();
      this.labelObjektadresse = new System.Windows.Forms.Label ();
      this.labelDatum = new System.Windows.Forms.Label ();
      this.labelOrt = new System.Windows.Forms.Label ();
      this.edOrt = new System.Windows.Forms.TextBox ();
      this.edDatum = new System.Windows.Forms.TextBox ();
      this.Objektadresse = new CtrlObjektadresse();
      this.cbHausordnung = new System.Windows.Forms.CheckBox ();
      this.tableLayoutPanel22.SuspendLayout ();
      this.SuspendLayout ();
      // 
      // tableLayoutPanel22
      // 
      this.tableLayoutPanel22.AutoSize = true;
      this.tableLayoutPanel22.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.tableLayoutPanel22.ColumnCount = 2;
      this.tableLayoutPanel22.ColumnStyles.Add (new System.Windows.Forms.ColumnStyle());
      this.tableLayoutPanel22.ColumnStyles.Add (new System.Windows.Forms.ColumnStyle());
      this.tableLayoutPanel22.Controls.Add (this.labelInventar, 0, 3);
      this.tableLayoutPanel22.Controls.Add(this.labelMietvertragGeschlossenAm, 0, 0);
      this.tableLayoutPanel22.Controls.Add(this.edInventar, 0, 4);
      this.tableLayoutPanel22.Controls.Add(this.edMietvertragGeschlossenAm, 1, 0);
      this.tableLayoutPanel22.Controls.Add(this.labelObjektadresse, 0, 1);
      this.tableLayoutPanel22.Controls.Add(this.labelDatum, 0, 5);
      this.tableLayoutPanel22.Controls.Add(this.labelOrt, 0, 6);
      this.tableLayoutPanel22.Controls.Add(this.edOrt, 1, 6);
      this.tableLayoutPanel22.Controls.Add(this.edDatum, 1, 5);
      this.tableLayoutPanel22.Controls.Add(this.Objektadresse, 1, 1);
      this.tableLayoutPanel22.Controls.Add(this.cbHausordnung, 0, 2);
      this.tableLayoutPanel22.Location = new System.Drawing.Point (0, 0);
      this.tableLayoutPanel22.Name = "tableLayoutPanel22";
      this.tableLayoutPanel22.RowCount = 7;
      this.tableLayoutPanel22.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel22.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel22.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel22.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel22.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel22.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel22.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel22.Size = new System.Drawing.Size (608, 369);
      this.tableLayoutPanel22.TabIndex = 0;
      // 
      // labelInventar
      // 
      this.labelInventar.AutoSize = true;
      this.labelInventar.Location = new System.Drawing.Point(3, 138);
      this.labelInventar.Margin = new System.Windows.Forms.Padding(3, 3, 3, 7);
      this.labelInventar.Name = "labelInventar";
      this.labelInventar.Size = new System.Drawing.Size(49, 13);
      this.labelInventar.TabIndex = 4;
      this.labelInventar.Text = "Inventar:";
      // 
      // labelMietvertragGeschlossenAm
      // 
      this.labelMietvertragGeschlossenAm.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this.labelMietvertragGeschlossenAm.AutoSize = true;
      this.labelMietvertragGeschlossenAm.Location = new System.Drawing.Point(3, 6);
      this.labelMietvertragGeschlossenAm.Name = "labelMietvertragGeschlossenAm";
      this.labelMietvertragGeschlossenAm.Size = new System.Drawing.Size(105, 13);
      this.labelMietvertragGeschlossenAm.TabIndex = 0;
      this.labelMietvertragGeschlossenAm.Text = "MV geschlossen am:";
      // 
      // edInventar
      // 
      this.tableLayoutPanel22.SetColumnSpan(this.edInventar, 2);
      this.edInventar.Dock = System.Windows.Forms.DockStyle.Fill;
      this.edInventar.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.edInventar.Location = new System.Drawing.Point(3, 161);
      this.edInventar.Multiline = true;
      this.edInventar.Name = "edInventar";
      this.edInventar.Size = new System.Drawing.Size(602, 153);
      this.edInventar.TabIndex = 5;
      // 
      // edMietvertragGeschlossenAm
      // 
      this.edMietvertragGeschlossenAm.Location = new System.Drawing.Point(114, 3);
      this.edMietvertragGeschlossenAm.Name = "edMietvertragGeschlossenAm";
      this.edMietvertragGeschlossenAm.ReadOnly = true;
      this.edMietvertragGeschlossenAm.Size = new System.Drawing.Size(100, 20);
      this.edMietvertragGeschlossenAm.TabIndex = 1;
      // 
      // labelObjektadresse
      // 
      this.labelObjektadresse.AutoSize = true;
      this.labelObjektadresse.Location = new System.Drawing.Point(3, 31);
      this.labelObjektadresse.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
      this.labelObjektadresse.Name = "labelObjektadresse";
      this.labelObjektadresse.Size = new System.Drawing.Size(78, 13);
      this.labelObjektadresse.TabIndex = 2;
      this.labelObjektadresse.Text = "Objektadresse:";
      // 
      // labelDatum
      // 
      this.labelDatum.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this.labelDatum.AutoSize = true;
      this.labelDatum.Location = new System.Drawing.Point(3, 323);
      this.labelDatum.Name = "labelDatum";
      this.labelDatum.Size = new System.Drawing.Size(41, 13);
      this.labelDatum.TabIndex = 6;
      this.labelDatum.Text = "Datum:";
      // 
      // labelOrt
      // 
      this.labelOrt.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this.labelOrt.AutoSize = true;
      this.labelOrt.Location = new System.Drawing.Point(3, 349);
      this.labelOrt.Name = "labelOrt";
      this.labelOrt.Size = new System.Drawing.Size(24, 13);
      this.labelOrt.TabIndex = 8;
      this.labelOrt.Text = "Ort:";
      // 
      // edOrt
      // 
      this.edOrt.Location = new System.Drawing.Point(114, 346);
      this.edOrt.Name = "edOrt";
      this.edOrt.Size = new System.Drawing.Size(210, 20);
      this.edOrt.TabIndex = 9;
      // 
      // edDatum
      // 
      this.edDatum.Location = new System.Drawing.Point(114, 320);
      this.edDatum.Name = "edDatum";
      this.edDatum.Size = new System.Drawing.Size(100, 20);
      this.edDatum.TabIndex = 7;
      // 
      // Objektadresse
      // 
      this.Objektadresse.AutoSize = true;
      this.Objektadresse.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.Objektadresse.Hausnummer = "";
      this.Objektadresse.Location = new System.Drawing.Point(111, 26);
      this.Objektadresse.Margin = new System.Windows.Forms.Padding(0);
      this.Objektadresse.Name = "Objektadresse";
      this.Objektadresse.ReadOnly = true;
      this.Objektadresse.Size = new System.Drawing.Size(497, 78);
      this.Objektadresse.Stiege = "";
      this.Objektadresse.Stock = "";
      this.Objektadresse.Strasse1 = "";
      this.Objektadresse.Strasse2 = "";
      this.Objektadresse.TabIndex = 3;
      this.Objektadresse.Tuernummer = "";
      // 
      // cbHausordnung
      // 
      this.cbHausordnung.AutoSize = true;
      this.tableLayoutPanel22.SetColumnSpan(this.cbHausordnung, 2);
      this.cbHausordnung.Location = new System.Drawing.Point(3, 111);
      this.cbHausordnung.Margin = new System.Windows.Forms.Padding(3, 7, 3, 7);
      this.cbHausordnung.Name = "cbHausordnung";
      this.cbHausordnung.Size = new System.Drawing.Size(201, 17);
      this.cbHausordnung.TabIndex = 10;
      this.cbHausordnung.Text = "Hausordnung (Standardtext) drucken";
      this.cbHausordnung.UseVisualStyleBackColor = true;
      // 
      // Beiblatt
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.AutoSize = true;
      this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.Controls.Add(this.tableLayoutPanel22);
      this.Name = "Beiblatt";
      this.Size = new System.Drawing.Size(611, 372);
      this.tableLayoutPanel22.ResumeLayout (false);
      this.tableLayoutPanel22.PerformLayout ();
      this.ResumeLayout (false);
      this.PerformLayout ();

    }

    #endregion

    private System.Windows.Forms.CheckBox cbHausordnung;
    private System.Windows.Forms.Label labelInventar;
    private System.Windows.Forms.Label labelMietvertragGeschlossenAm;
    private System.Windows.Forms.TextBox edMietvertragGeschlossenAm;
    private System.Windows.Forms.Label labelObjektadresse;
    private System.Windows.Forms.Label labelDatum;
    private System.Windows.Forms.Label labelOrt;
    private System.Windows.Forms.TextBox edOrt;
    private System.Windows.Forms.TextBox edDatum;
    public CtrlObjektadresse Objektadresse;
    private System.Windows.Forms.TextBox edInventar;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel22;
  }
}
