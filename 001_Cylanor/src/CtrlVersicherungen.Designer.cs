using System.Windows.Forms;

namespace Cylanor
{
    partial class CtrlVersicherungen
    {
        private System.ComponentModel.IContainer components = null;

        private GroupBox gbVersicherungen;
        private TextBox edVersicherungen;
        private CheckBox cbSturmschaeden;
        private CheckBox cbGlasbruch;
        private FlowLayoutPanel flpVersicherungen;
        private Label labelVersicherungen;
        private RadioButton rbMieterStimmtNichtZu;
        private RadioButton rbMieterStimmtZu;
        private FlowLayoutPanel flpMieterStimmtZu;
        private TextBox edJahrespraemie;
        private TextBox edBestehendeVersicherungen;
        private Label labelMieterStimmtZu;
        private Label labelJahrespraemie;
        private Label labelBestehendeVersicherungen;
        private TableLayoutPanel tableLayoutPanel18;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel18 = new System.Windows.Forms.TableLayoutPanel();
            this.flpVersicherungen = new System.Windows.Forms.FlowLayoutPanel();
            this.cbGlasbruch = new System.Windows.Forms.CheckBox();
            this.cbSturmschaeden = new System.Windows.Forms.CheckBox();
            this.labelVersicherungen = new System.Windows.Forms.Label();
            this.labelMieterStimmtZu = new System.Windows.Forms.Label();
            this.flpMieterStimmtZu = new System.Windows.Forms.FlowLayoutPanel();
            this.rbMieterStimmtZu = new System.Windows.Forms.RadioButton();
            this.rbMieterStimmtNichtZu = new System.Windows.Forms.RadioButton();
            this.edVersicherungen = new System.Windows.Forms.TextBox();
            this.edJahrespraemie = new System.Windows.Forms.TextBox();
            this.labelJahrespraemie = new System.Windows.Forms.Label();
            this.labelBestehendeVersicherungen = new System.Windows.Forms.Label();
            this.edBestehendeVersicherungen = new System.Windows.Forms.TextBox();
            this.gbVersicherungen = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel18.SuspendLayout();
            this.flpVersicherungen.SuspendLayout();
            this.flpMieterStimmtZu.SuspendLayout();
            this.gbVersicherungen.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel18
            // 
            this.tableLayoutPanel18.AutoSize = true;
            this.tableLayoutPanel18.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel18.ColumnCount = 2;
            this.tableLayoutPanel18.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel18.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel18.Controls.Add(this.flpVersicherungen, 1, 0);
            this.tableLayoutPanel18.Controls.Add(this.labelVersicherungen, 0, 0);
            this.tableLayoutPanel18.Controls.Add(this.labelMieterStimmtZu, 0, 4);
            this.tableLayoutPanel18.Controls.Add(this.flpMieterStimmtZu, 1, 4);
            this.tableLayoutPanel18.Controls.Add(this.edVersicherungen, 1, 1);
            this.tableLayoutPanel18.Controls.Add(this.edJahrespraemie, 1, 3);
            this.tableLayoutPanel18.Controls.Add(this.labelJahrespraemie, 0, 3);
            this.tableLayoutPanel18.Controls.Add(this.labelBestehendeVersicherungen, 0, 2);
            this.tableLayoutPanel18.Controls.Add(this.edBestehendeVersicherungen, 1, 2);
            this.tableLayoutPanel18.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel18.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel18.Name = "tableLayoutPanel18";
            this.tableLayoutPanel18.RowCount = 5;
            this.tableLayoutPanel18.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel18.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel18.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel18.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel18.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel18.Size = new System.Drawing.Size(604, 124);
            this.tableLayoutPanel18.TabIndex = 0;
            // 
            // flpVersicherungen
            // 
            this.flpVersicherungen.AutoSize = true;
            this.flpVersicherungen.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flpVersicherungen.Controls.Add(this.cbGlasbruch);
            this.flpVersicherungen.Controls.Add(this.cbSturmschaeden);
            this.flpVersicherungen.Location = new System.Drawing.Point(150, 0);
            this.flpVersicherungen.Margin = new System.Windows.Forms.Padding(0);
            this.flpVersicherungen.Name = "flpVersicherungen";
            this.flpVersicherungen.Size = new System.Drawing.Size(186, 23);
            this.flpVersicherungen.TabIndex = 1;
            // 
            // cbGlasbruch
            // 
            this.cbGlasbruch.AutoSize = true;
            this.cbGlasbruch.Location = new System.Drawing.Point(3, 3);
            this.cbGlasbruch.Name = "cbGlasbruch";
            this.cbGlasbruch.Size = new System.Drawing.Size(77, 17);
            this.cbGlasbruch.TabIndex = 0;
            this.cbGlasbruch.Text = "Glasbruch,";
            this.cbGlasbruch.UseVisualStyleBackColor = true;
            // 
            // cbSturmschaeden
            // 
            this.cbSturmschaeden.AutoSize = true;
            this.cbSturmschaeden.Location = new System.Drawing.Point(86, 3);
            this.cbSturmschaeden.Name = "cbSturmschaeden";
            this.cbSturmschaeden.Size = new System.Drawing.Size(97, 17);
            this.cbSturmschaeden.TabIndex = 1;
            this.cbSturmschaeden.Text = "Sturmschäden,";
            this.cbSturmschaeden.UseVisualStyleBackColor = true;
            // 
            // labelVersicherungen
            // 
            this.labelVersicherungen.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelVersicherungen.AutoSize = true;
            this.labelVersicherungen.Location = new System.Drawing.Point(3, 5);
            this.labelVersicherungen.Name = "labelVersicherungen";
            this.labelVersicherungen.Size = new System.Drawing.Size(84, 13);
            this.labelVersicherungen.TabIndex = 0;
            this.labelVersicherungen.Text = "Versicherungen:";
            // 
            // labelMieterStimmtZu
            // 
            this.labelMieterStimmtZu.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelMieterStimmtZu.AutoSize = true;
            this.labelMieterStimmtZu.Location = new System.Drawing.Point(3, 106);
            this.labelMieterStimmtZu.Name = "labelMieterStimmtZu";
            this.labelMieterStimmtZu.Size = new System.Drawing.Size(85, 13);
            this.labelMieterStimmtZu.TabIndex = 7;
            this.labelMieterStimmtZu.Text = "Mieter stimmt zu:";
            // 
            // flpMieterStimmtZu
            // 
            this.flpMieterStimmtZu.AutoSize = true;
            this.flpMieterStimmtZu.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flpMieterStimmtZu.Controls.Add(this.rbMieterStimmtZu);
            this.flpMieterStimmtZu.Controls.Add(this.rbMieterStimmtNichtZu);
            this.flpMieterStimmtZu.Location = new System.Drawing.Point(150, 101);
            this.flpMieterStimmtZu.Margin = new System.Windows.Forms.Padding(0);
            this.flpMieterStimmtZu.Name = "flpMieterStimmtZu";
            this.flpMieterStimmtZu.Size = new System.Drawing.Size(90, 23);
            this.flpMieterStimmtZu.TabIndex = 8;
            // 
            // rbMieterStimmtZu
            // 
            this.rbMieterStimmtZu.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.rbMieterStimmtZu.AutoSize = true;
            this.rbMieterStimmtZu.Checked = true;
            this.rbMieterStimmtZu.Location = new System.Drawing.Point(3, 3);
            this.rbMieterStimmtZu.Name = "rbMieterStimmtZu";
            this.rbMieterStimmtZu.Size = new System.Drawing.Size(33, 17);
            this.rbMieterStimmtZu.TabIndex = 1;
            this.rbMieterStimmtZu.TabStop = true;
            this.rbMieterStimmtZu.Text = "ja";
            this.rbMieterStimmtZu.UseVisualStyleBackColor = true;
            // 
            // rbMieterStimmtNichtZu
            // 
            this.rbMieterStimmtNichtZu.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.rbMieterStimmtNichtZu.AutoSize = true;
            this.rbMieterStimmtNichtZu.Location = new System.Drawing.Point(42, 3);
            this.rbMieterStimmtNichtZu.Name = "rbMieterStimmtNichtZu";
            this.rbMieterStimmtNichtZu.Size = new System.Drawing.Size(45, 17);
            this.rbMieterStimmtNichtZu.TabIndex = 2;
            this.rbMieterStimmtNichtZu.Text = "nein";
            this.rbMieterStimmtNichtZu.UseVisualStyleBackColor = true;
            // 
            // edVersicherungen
            // 
            this.edVersicherungen.Location = new System.Drawing.Point(153, 26);
            this.edVersicherungen.Name = "edVersicherungen";
            this.edVersicherungen.Size = new System.Drawing.Size(448, 20);
            this.edVersicherungen.TabIndex = 2;
            // 
            // edJahrespraemie
            // 
            this.edJahrespraemie.Location = new System.Drawing.Point(153, 78);
            this.edJahrespraemie.Name = "edJahrespraemie";
            this.edJahrespraemie.Size = new System.Drawing.Size(84, 20);
            this.edJahrespraemie.TabIndex = 6;
            this.edJahrespraemie.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // labelJahrespraemie
            // 
            this.labelJahrespraemie.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelJahrespraemie.AutoSize = true;
            this.labelJahrespraemie.Location = new System.Drawing.Point(3, 81);
            this.labelJahrespraemie.Name = "labelJahrespraemie";
            this.labelJahrespraemie.Size = new System.Drawing.Size(72, 13);
            this.labelJahrespraemie.TabIndex = 5;
            this.labelJahrespraemie.Text = "Jahresprämie:";
            // 
            // labelBestehendeVersicherungen
            // 
            this.labelBestehendeVersicherungen.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelBestehendeVersicherungen.AutoSize = true;
            this.labelBestehendeVersicherungen.Location = new System.Drawing.Point(3, 55);
            this.labelBestehendeVersicherungen.Name = "labelBestehendeVersicherungen";
            this.labelBestehendeVersicherungen.Size = new System.Drawing.Size(144, 13);
            this.labelBestehendeVersicherungen.TabIndex = 3;
            this.labelBestehendeVersicherungen.Text = "Bestehende Versicherungen:";
            // 
            // edBestehendeVersicherungen
            // 
            this.edBestehendeVersicherungen.Location = new System.Drawing.Point(153, 52);
            this.edBestehendeVersicherungen.Name = "edBestehendeVersicherungen";
            this.edBestehendeVersicherungen.Size = new System.Drawing.Size(448, 20);
            this.edBestehendeVersicherungen.TabIndex = 4;
            // 
            // gbVersicherungen
            // 
            this.gbVersicherungen.AutoSize = true;
            this.gbVersicherungen.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.gbVersicherungen.Controls.Add(this.tableLayoutPanel18);
            this.gbVersicherungen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbVersicherungen.Location = new System.Drawing.Point(0, 0);
            this.gbVersicherungen.Name = "gbVersicherungen";
            this.gbVersicherungen.Size = new System.Drawing.Size(610, 143);
            this.gbVersicherungen.TabIndex = 0;
            this.gbVersicherungen.TabStop = false;
            this.gbVersicherungen.Text = "Versicherungen";
            // 
            // CtrlVersicherungen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.gbVersicherungen);
            this.Name = "CtrlVersicherungen";
            this.Size = new System.Drawing.Size(610, 143);
            this.tableLayoutPanel18.ResumeLayout(false);
            this.tableLayoutPanel18.PerformLayout();
            this.flpVersicherungen.ResumeLayout(false);
            this.flpVersicherungen.PerformLayout();
            this.flpMieterStimmtZu.ResumeLayout(false);
            this.flpMieterStimmtZu.PerformLayout();
            this.gbVersicherungen.ResumeLayout(false);
            this.gbVersicherungen.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
