namespace Cylanor
{
    partial class CtrlMietzinsZahlungUndBestandteile
    {
        /// <summary>
        /// Erforderliche Designer-Variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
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
            this.tableLayoutPanel13 = new System.Windows.Forms.TableLayoutPanel();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.flpKosten = new System.Windows.Forms.FlowLayoutPanel();
            this.cbHeizkosten = new System.Windows.Forms.CheckBox();
            this.cbWarmwasserkosten = new System.Windows.Forms.CheckBox();
            this.cbKuehlkosten = new System.Windows.Forms.CheckBox();
            this.cbBesondereAufwendungen = new System.Windows.Forms.CheckBox();
            this.label29 = new System.Windows.Forms.Label();
            this.cbSonstigeLeistungen = new System.Windows.Forms.CheckBox();
            this.edMietzins = new System.Windows.Forms.TextBox();
            this.edSonstigeLeistungen = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.edBetriebskosten = new System.Windows.Forms.TextBox();
            this.edBesondereAufwendungen = new System.Windows.Forms.TextBox();
            this.edHeizWarmasserKuehlkosten = new System.Windows.Forms.TextBox();
            this.edMietzinsSumme = new System.Windows.Forms.TextBox();
            this.cbKeineUSt = new System.Windows.Forms.CheckBox();
            this.panelLine = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this.edUmsatzsteuer = new System.Windows.Forms.TextBox();
            this.flowLayoutPanel6 = new System.Windows.Forms.FlowLayoutPanel();
            this.labelHMZ = new System.Windows.Forms.Label();
            this.cmbZahlungsperiode = new System.Windows.Forms.ComboBox();
            this.label28 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.gbBestandteile = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.gbPauschalmietzins = new System.Windows.Forms.GroupBox();
            this.tlpPauschalmietzins = new System.Windows.Forms.TableLayoutPanel();
            this.cbKeineUStPauschalmietzins = new System.Windows.Forms.CheckBox();
            this.labelPauschalmietzins = new System.Windows.Forms.Label();
            this.edPauschalmietzins = new System.Windows.Forms.TextBox();
            this.tableLayoutPanel13.SuspendLayout();
            this.flpKosten.SuspendLayout();
            this.flowLayoutPanel6.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.gbBestandteile.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.gbPauschalmietzins.SuspendLayout();
            this.tlpPauschalmietzins.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel13
            // 
            this.tableLayoutPanel13.AutoSize = true;
            this.tableLayoutPanel13.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel13.ColumnCount = 2;
            this.tableLayoutPanel13.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel13.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel13.Controls.Add(this.label3, 0, 3);
            this.tableLayoutPanel13.Controls.Add(this.label2, 0, 10);
            this.tableLayoutPanel13.Controls.Add(this.flpKosten, 0, 5);
            this.tableLayoutPanel13.Controls.Add(this.cbBesondereAufwendungen, 0, 4);
            this.tableLayoutPanel13.Controls.Add(this.label29, 0, 0);
            this.tableLayoutPanel13.Controls.Add(this.cbSonstigeLeistungen, 0, 1);
            this.tableLayoutPanel13.Controls.Add(this.edMietzins, 1, 0);
            this.tableLayoutPanel13.Controls.Add(this.edSonstigeLeistungen, 1, 1);
            this.tableLayoutPanel13.Controls.Add(this.label1, 0, 2);
            this.tableLayoutPanel13.Controls.Add(this.edBetriebskosten, 1, 3);
            this.tableLayoutPanel13.Controls.Add(this.edBesondereAufwendungen, 1, 4);
            this.tableLayoutPanel13.Controls.Add(this.edHeizWarmasserKuehlkosten, 1, 5);
            this.tableLayoutPanel13.Controls.Add(this.edMietzinsSumme, 1, 10);
            this.tableLayoutPanel13.Controls.Add(this.cbKeineUSt, 0, 8);
            this.tableLayoutPanel13.Controls.Add(this.panelLine, 1, 9);
            this.tableLayoutPanel13.Controls.Add(this.label4, 0, 6);
            this.tableLayoutPanel13.Controls.Add(this.edUmsatzsteuer, 1, 6);
            this.tableLayoutPanel13.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel13.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel13.Name = "tableLayoutPanel13";
            this.tableLayoutPanel13.RowCount = 11;
            this.tableLayoutPanel13.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel13.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel13.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel13.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel13.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel13.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel13.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel13.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel13.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel13.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel13.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel13.Size = new System.Drawing.Size(466, 238);
            this.tableLayoutPanel13.TabIndex = 0;
            // 
            // label3
            // 
            this.label3.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(3, 77);
            this.label3.Name = "label3";
            this.label3.Padding = new System.Windows.Forms.Padding(19, 0, 0, 0);
            this.label3.Size = new System.Drawing.Size(274, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "Betriebskosten und laufenden öffentlichen Abgaben:";
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 218);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(98, 13);
            this.label2.TabIndex = 14;
            this.label2.Text = "Mietzins insgesamt:";
            // 
            // flpKosten
            // 
            this.flpKosten.AutoSize = true;
            this.flpKosten.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flpKosten.Controls.Add(this.cbHeizkosten);
            this.flpKosten.Controls.Add(this.cbWarmwasserkosten);
            this.flpKosten.Controls.Add(this.cbKuehlkosten);
            this.flpKosten.Location = new System.Drawing.Point(0, 123);
            this.flpKosten.Margin = new System.Windows.Forms.Padding(0);
            this.flpKosten.Name = "flpKosten";
            this.flpKosten.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.flpKosten.Size = new System.Drawing.Size(315, 23);
            this.flpKosten.TabIndex = 9;
            // 
            // cbHeizkosten
            // 
            this.cbHeizkosten.AutoSize = true;
            this.cbHeizkosten.Location = new System.Drawing.Point(23, 3);
            this.cbHeizkosten.Name = "cbHeizkosten";
            this.cbHeizkosten.Size = new System.Drawing.Size(79, 17);
            this.cbHeizkosten.TabIndex = 0;
            this.cbHeizkosten.Text = "Heizkosten";
            this.cbHeizkosten.UseVisualStyleBackColor = true;
            // 
            // cbWarmwasserkosten
            // 
            this.cbWarmwasserkosten.AutoSize = true;
            this.cbWarmwasserkosten.Location = new System.Drawing.Point(108, 3);
            this.cbWarmwasserkosten.Name = "cbWarmwasserkosten";
            this.cbWarmwasserkosten.Size = new System.Drawing.Size(119, 17);
            this.cbWarmwasserkosten.TabIndex = 1;
            this.cbWarmwasserkosten.Text = "Warmwasserkosten";
            this.cbWarmwasserkosten.UseVisualStyleBackColor = true;
            // 
            // cbKuehlkosten
            // 
            this.cbKuehlkosten.AutoSize = true;
            this.cbKuehlkosten.Location = new System.Drawing.Point(233, 3);
            this.cbKuehlkosten.Name = "cbKuehlkosten";
            this.cbKuehlkosten.Size = new System.Drawing.Size(79, 17);
            this.cbKuehlkosten.TabIndex = 2;
            this.cbKuehlkosten.Text = "Kühlkosten";
            this.cbKuehlkosten.UseVisualStyleBackColor = true;
            // 
            // cbBesondereAufwendungen
            // 
            this.cbBesondereAufwendungen.AutoSize = true;
            this.cbBesondereAufwendungen.Location = new System.Drawing.Point(3, 100);
            this.cbBesondereAufwendungen.Name = "cbBesondereAufwendungen";
            this.cbBesondereAufwendungen.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.cbBesondereAufwendungen.Size = new System.Drawing.Size(171, 17);
            this.cbBesondereAufwendungen.TabIndex = 7;
            this.cbBesondereAufwendungen.Text = "besondere Aufwendungen";
            this.cbBesondereAufwendungen.UseVisualStyleBackColor = true;
            // 
            // label29
            // 
            this.label29.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(3, 6);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(76, 13);
            this.label29.TabIndex = 0;
            this.label29.Text = "Hauptmietzins:";
            // 
            // cbSonstigeLeistungen
            // 
            this.cbSonstigeLeistungen.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cbSonstigeLeistungen.AutoSize = true;
            this.cbSonstigeLeistungen.Location = new System.Drawing.Point(3, 30);
            this.cbSonstigeLeistungen.Name = "cbSonstigeLeistungen";
            this.cbSonstigeLeistungen.Size = new System.Drawing.Size(354, 17);
            this.cbSonstigeLeistungen.TabIndex = 2;
            this.cbSonstigeLeistungen.Text = "Mitverm. Einrichtungsgegenstände und sonst. Leistungen (lt. Beiblatt):";
            this.cbSonstigeLeistungen.UseVisualStyleBackColor = true;
            // 
            // edMietzins
            // 
            this.edMietzins.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.edMietzins.Location = new System.Drawing.Point(363, 3);
            this.edMietzins.Name = "edMietzins";
            this.edMietzins.Size = new System.Drawing.Size(100, 20);
            this.edMietzins.TabIndex = 1;
            this.edMietzins.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // edSonstigeLeistungen
            // 
            this.edSonstigeLeistungen.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.edSonstigeLeistungen.Location = new System.Drawing.Point(363, 29);
            this.edSonstigeLeistungen.Name = "edSonstigeLeistungen";
            this.edSonstigeLeistungen.Size = new System.Drawing.Size(100, 20);
            this.edSonstigeLeistungen.TabIndex = 3;
            this.edSonstigeLeistungen.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 55);
            this.label1.Margin = new System.Windows.Forms.Padding(3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(216, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "Sowie weiters dem gesetzmäßigen Anteil an:";
            // 
            // edBetriebskosten
            // 
            this.edBetriebskosten.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.edBetriebskosten.Location = new System.Drawing.Point(363, 74);
            this.edBetriebskosten.Name = "edBetriebskosten";
            this.edBetriebskosten.Size = new System.Drawing.Size(100, 20);
            this.edBetriebskosten.TabIndex = 6;
            this.edBetriebskosten.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // edBesondereAufwendungen
            // 
            this.edBesondereAufwendungen.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.edBesondereAufwendungen.Location = new System.Drawing.Point(363, 100);
            this.edBesondereAufwendungen.Name = "edBesondereAufwendungen";
            this.edBesondereAufwendungen.Size = new System.Drawing.Size(100, 20);
            this.edBesondereAufwendungen.TabIndex = 8;
            this.edBesondereAufwendungen.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // edHeizWarmasserKuehlkosten
            // 
            this.edHeizWarmasserKuehlkosten.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.edHeizWarmasserKuehlkosten.Location = new System.Drawing.Point(363, 126);
            this.edHeizWarmasserKuehlkosten.Name = "edHeizWarmasserKuehlkosten";
            this.edHeizWarmasserKuehlkosten.Size = new System.Drawing.Size(100, 20);
            this.edHeizWarmasserKuehlkosten.TabIndex = 10;
            this.edHeizWarmasserKuehlkosten.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // edMietzinsSumme
            // 
            this.edMietzinsSumme.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.edMietzinsSumme.Location = new System.Drawing.Point(363, 215);
            this.edMietzinsSumme.Name = "edMietzinsSumme";
            this.edMietzinsSumme.Size = new System.Drawing.Size(100, 20);
            this.edMietzinsSumme.TabIndex = 15;
            this.edMietzinsSumme.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // cbKeineUSt
            // 
            this.cbKeineUSt.AutoSize = true;
            this.cbKeineUSt.Location = new System.Drawing.Point(3, 182);
            this.cbKeineUSt.Name = "cbKeineUSt";
            this.cbKeineUSt.Size = new System.Drawing.Size(328, 17);
            this.cbKeineUSt.TabIndex = 13;
            this.cbKeineUSt.Text = "Vermieter ist Kleinunternehmer und optiert nicht in die USt-Pflicht";
            this.cbKeineUSt.UseVisualStyleBackColor = true;
            // 
            // panelLine
            // 
            this.panelLine.AutoSize = true;
            this.panelLine.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panelLine.BackColor = System.Drawing.Color.Black;
            this.panelLine.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelLine.Location = new System.Drawing.Point(363, 208);
            this.panelLine.MaximumSize = new System.Drawing.Size(0, 1);
            this.panelLine.MinimumSize = new System.Drawing.Size(0, 1);
            this.panelLine.Name = "panelLine";
            this.panelLine.Size = new System.Drawing.Size(100, 1);
            this.panelLine.TabIndex = 14;
            // 
            // label4
            // 
            this.label4.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(3, 152);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(74, 13);
            this.label4.TabIndex = 11;
            this.label4.Text = "Umsatzsteuer:";
            // 
            // edUmsatzsteuer
            // 
            this.edUmsatzsteuer.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.edUmsatzsteuer.Location = new System.Drawing.Point(363, 152);
            this.edUmsatzsteuer.Name = "edUmsatzsteuer";
            this.edUmsatzsteuer.Size = new System.Drawing.Size(100, 20);
            this.edUmsatzsteuer.TabIndex = 12;
            this.edUmsatzsteuer.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // flowLayoutPanel6
            // 
            this.flowLayoutPanel6.AutoSize = true;
            this.flowLayoutPanel6.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel6.Controls.Add(this.labelHMZ);
            this.flowLayoutPanel6.Controls.Add(this.cmbZahlungsperiode);
            this.flowLayoutPanel6.Controls.Add(this.label28);
            this.flowLayoutPanel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel6.Location = new System.Drawing.Point(3, 16);
            this.flowLayoutPanel6.Name = "flowLayoutPanel6";
            this.flowLayoutPanel6.Size = new System.Drawing.Size(466, 27);
            this.flowLayoutPanel6.TabIndex = 0;
            // 
            // labelHMZ
            // 
            this.labelHMZ.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelHMZ.AutoSize = true;
            this.labelHMZ.Location = new System.Drawing.Point(3, 7);
            this.labelHMZ.Name = "labelHMZ";
            this.labelHMZ.Size = new System.Drawing.Size(134, 13);
            this.labelHMZ.TabIndex = 3;
            this.labelHMZ.Text = "Der vereinbarte Mietzins ist";
            // 
            // cmbZahlungsperiode
            // 
            this.cmbZahlungsperiode.FormattingEnabled = true;
            this.cmbZahlungsperiode.Items.AddRange(new object[] {
            "monatlich",
            "alle zwei Monate",
            "quartalsweise",
            "jährlich",
            "wöchentlich"});
            this.cmbZahlungsperiode.Location = new System.Drawing.Point(143, 3);
            this.cmbZahlungsperiode.Name = "cmbZahlungsperiode";
            this.cmbZahlungsperiode.Size = new System.Drawing.Size(161, 21);
            this.cmbZahlungsperiode.TabIndex = 1;
            // 
            // label28
            // 
            this.label28.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(310, 7);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(150, 13);
            this.label28.TabIndex = 2;
            this.label28.Text = "zu entrichten und besteht aus:";
            // 
            // groupBox1
            // 
            this.groupBox1.AutoSize = true;
            this.groupBox1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.groupBox1.Controls.Add(this.flowLayoutPanel6);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(472, 46);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Hauptmietzinszahlung";
            // 
            // gbBestandteile
            // 
            this.gbBestandteile.AutoSize = true;
            this.gbBestandteile.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.gbBestandteile.Controls.Add(this.tableLayoutPanel13);
            this.gbBestandteile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbBestandteile.Location = new System.Drawing.Point(3, 55);
            this.gbBestandteile.Name = "gbBestandteile";
            this.gbBestandteile.Size = new System.Drawing.Size(472, 257);
            this.gbBestandteile.TabIndex = 1;
            this.gbBestandteile.TabStop = false;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.gbBestandteile, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.groupBox1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.gbPauschalmietzins, 0, 2);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(478, 389);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // gbPauschalmietzins
            // 
            this.gbPauschalmietzins.AutoSize = true;
            this.gbPauschalmietzins.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.gbPauschalmietzins.Controls.Add(this.tlpPauschalmietzins);
            this.gbPauschalmietzins.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbPauschalmietzins.Location = new System.Drawing.Point(3, 318);
            this.gbPauschalmietzins.Name = "gbPauschalmietzins";
            this.gbPauschalmietzins.Size = new System.Drawing.Size(472, 68);
            this.gbPauschalmietzins.TabIndex = 2;
            this.gbPauschalmietzins.TabStop = false;
            // 
            // tlpPauschalmietzins
            // 
            this.tlpPauschalmietzins.AutoSize = true;
            this.tlpPauschalmietzins.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlpPauschalmietzins.ColumnCount = 2;
            this.tlpPauschalmietzins.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpPauschalmietzins.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpPauschalmietzins.Controls.Add(this.cbKeineUStPauschalmietzins, 0, 1);
            this.tlpPauschalmietzins.Controls.Add(this.labelPauschalmietzins, 0, 0);
            this.tlpPauschalmietzins.Controls.Add(this.edPauschalmietzins, 1, 0);
            this.tlpPauschalmietzins.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpPauschalmietzins.Location = new System.Drawing.Point(3, 16);
            this.tlpPauschalmietzins.Name = "tlpPauschalmietzins";
            this.tlpPauschalmietzins.RowCount = 2;
            this.tlpPauschalmietzins.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpPauschalmietzins.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpPauschalmietzins.Size = new System.Drawing.Size(466, 49);
            this.tlpPauschalmietzins.TabIndex = 3;
            // 
            // cbKeineUStPauschalmietzins
            // 
            this.cbKeineUStPauschalmietzins.AutoSize = true;
            this.cbKeineUStPauschalmietzins.Location = new System.Drawing.Point(3, 29);
            this.cbKeineUStPauschalmietzins.Name = "cbKeineUStPauschalmietzins";
            this.cbKeineUStPauschalmietzins.Size = new System.Drawing.Size(328, 17);
            this.cbKeineUStPauschalmietzins.TabIndex = 14;
            this.cbKeineUStPauschalmietzins.Text = "Vermieter ist Kleinunternehmer und optiert nicht in die USt-Pflicht";
            this.cbKeineUStPauschalmietzins.UseVisualStyleBackColor = true;
            // 
            // labelPauschalmietzins
            // 
            this.labelPauschalmietzins.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelPauschalmietzins.AutoSize = true;
            this.labelPauschalmietzins.Location = new System.Drawing.Point(3, 6);
            this.labelPauschalmietzins.Name = "labelPauschalmietzins";
            this.labelPauschalmietzins.Size = new System.Drawing.Size(172, 13);
            this.labelPauschalmietzins.TabIndex = 0;
            this.labelPauschalmietzins.Text = "oder monatlicher Pauschalmietzins:";
            // 
            // edPauschalmietzins
            // 
            this.edPauschalmietzins.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.edPauschalmietzins.Location = new System.Drawing.Point(363, 3);
            this.edPauschalmietzins.Name = "edPauschalmietzins";
            this.edPauschalmietzins.Size = new System.Drawing.Size(100, 20);
            this.edPauschalmietzins.TabIndex = 1;
            this.edPauschalmietzins.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // CtrlMietzinsZahlungUndBestandteile
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "CtrlMietzinsZahlungUndBestandteile";
            this.Size = new System.Drawing.Size(478, 389);
            this.tableLayoutPanel13.ResumeLayout(false);
            this.tableLayoutPanel13.PerformLayout();
            this.flpKosten.ResumeLayout(false);
            this.flpKosten.PerformLayout();
            this.flowLayoutPanel6.ResumeLayout(false);
            this.flowLayoutPanel6.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.gbBestandteile.ResumeLayout(false);
            this.gbBestandteile.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.gbPauschalmietzins.ResumeLayout(false);
            this.gbPauschalmietzins.PerformLayout();
            this.tlpPauschalmietzins.ResumeLayout(false);
            this.tlpPauschalmietzins.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cmbZahlungsperiode;
        private System.Windows.Forms.Label labelHMZ;
        private System.Windows.Forms.CheckBox cbHeizkosten;
        private System.Windows.Forms.CheckBox cbWarmwasserkosten;
        private System.Windows.Forms.FlowLayoutPanel flpKosten;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel13;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.GroupBox gbBestandteile;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel6;
        private System.Windows.Forms.TextBox edSonstigeLeistungen;
        private System.Windows.Forms.TextBox edMietzins;
        private System.Windows.Forms.CheckBox cbSonstigeLeistungen;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.CheckBox cbBesondereAufwendungen;
        private System.Windows.Forms.GroupBox gbPauschalmietzins;
        private System.Windows.Forms.TableLayoutPanel tlpPauschalmietzins;
        private System.Windows.Forms.Label labelPauschalmietzins;
        private System.Windows.Forms.TextBox edPauschalmietzins;
        private System.Windows.Forms.CheckBox cbKuehlkosten;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox edBetriebskosten;
        private System.Windows.Forms.TextBox edBesondereAufwendungen;
        private System.Windows.Forms.TextBox edHeizWarmasserKuehlkosten;
        private System.Windows.Forms.TextBox edMietzinsSumme;
        private System.Windows.Forms.CheckBox cbKeineUSt;
        private System.Windows.Forms.Panel panelLine;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox edUmsatzsteuer;
        private System.Windows.Forms.CheckBox cbKeineUStPauschalmietzins;
    }
}
