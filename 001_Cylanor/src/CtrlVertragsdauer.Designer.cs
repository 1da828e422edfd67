namespace Cylanor {
	partial class CtrlVertragsdauer {
		/// <summary> 
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Verwendete Ressourcen bereinigen.
		/// </summary>
		/// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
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
			this.tableLayoutPanel12 = new System.Windows.Forms.TableLayoutPanel();
			this.edKuendigungsgrund2 = new System.Windows.Forms.TextBox();
			this.edKuendigungsgrund1 = new System.Windows.Forms.TextBox();
			this.labelKuendigungsgrund = new System.Windows.Forms.Label();
			this.gbKuendigungsgrund = new System.Windows.Forms.GroupBox();
			this.gbUnbefristet = new System.Windows.Forms.GroupBox();
			this.tlpUnbefristet = new System.Windows.Forms.TableLayoutPanel();
			this.flpKuendigungsverzichtVermieter = new System.Windows.Forms.FlowLayoutPanel();
			this.rbKuendigungsverzichtVermieterNein = new System.Windows.Forms.RadioButton();
			this.rbKuendigungsverzichtVermieterJa = new System.Windows.Forms.RadioButton();
			this.edKuendigungsverzichtVermieterFrist = new System.Windows.Forms.TextBox();
			this.labelKuendigungsverzichtMieter = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.edUnbefristetBeginntAm = new System.Windows.Forms.TextBox();
			this.label20 = new System.Windows.Forms.Label();
			this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
			this.label2 = new System.Windows.Forms.Label();
			this.rbKuendigungsfrist1Monatig = new System.Windows.Forms.RadioButton();
			this.rbKuendigungsfrist3Monatig = new System.Windows.Forms.RadioButton();
			this.rbKuendigungsfristBenutzerdefiniert = new System.Windows.Forms.RadioButton();
			this.edKuendigungsfristBenutzerdefiniert = new System.Windows.Forms.TextBox();
			this.labelBenutzerdefiniert = new System.Windows.Forms.Label();
			this.flowLayoutPanel3 = new System.Windows.Forms.FlowLayoutPanel();
			this.label4 = new System.Windows.Forms.Label();
			this.rbKuendigungPerMonatsende = new System.Windows.Forms.RadioButton();
			this.rbKuendigungPerQuartalsende = new System.Windows.Forms.RadioButton();
			this.rbKuendigungPerHalbjahresende = new System.Windows.Forms.RadioButton();
			this.label5 = new System.Windows.Forms.Label();
			this.labelKuendigungsverzichtVermieter = new System.Windows.Forms.Label();
			this.flpKuendigungsverzichtMieter = new System.Windows.Forms.FlowLayoutPanel();
			this.rbKuendigungsverzichtNein = new System.Windows.Forms.RadioButton();
			this.rbKuendigungsverzichtJa = new System.Windows.Forms.RadioButton();
			this.edKuendigungsverzichtFrist = new System.Windows.Forms.TextBox();
			this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
			this.rbBefristet = new System.Windows.Forms.RadioButton();
			this.gbBefristet = new System.Windows.Forms.GroupBox();
			this.tlpBefristet = new System.Windows.Forms.TableLayoutPanel();
			this.flpShowVorzeitigeKuendigungMieter = new System.Windows.Forms.FlowLayoutPanel();
			this.label13 = new System.Windows.Forms.Label();
			this.edVorzeitigeKuendigungAbMieter = new System.Windows.Forms.TextBox();
			this.label14 = new System.Windows.Forms.Label();
			this.edVorzeitigeKuendigungFristMieter = new System.Windows.Forms.TextBox();
			this.label15 = new System.Windows.Forms.Label();
			this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
			this.label23 = new System.Windows.Forms.Label();
			this.edBefristetBeginntAm = new System.Windows.Forms.TextBox();
			this.label25 = new System.Windows.Forms.Label();
			this.edBefristetDauerJahre = new System.Windows.Forms.NumericUpDown();
			this.label6 = new System.Windows.Forms.Label();
			this.edBefristetDauerMonate = new System.Windows.Forms.NumericUpDown();
			this.label7 = new System.Windows.Forms.Label();
			this.edBefristetDauerTage = new System.Windows.Forms.NumericUpDown();
			this.label8 = new System.Windows.Forms.Label();
			this.flpShowVorzeitigeKuendigungVermieter = new System.Windows.Forms.FlowLayoutPanel();
			this.label10 = new System.Windows.Forms.Label();
			this.edVorzeitigeKuendigungAbVermieter = new System.Windows.Forms.TextBox();
			this.label11 = new System.Windows.Forms.Label();
			this.edVorzeitigeKuendigungFristVermieter = new System.Windows.Forms.TextBox();
			this.label12 = new System.Windows.Forms.Label();
			this.cbVorzeitigeKuendigungMieter = new System.Windows.Forms.CheckBox();
			this.cbVorzeitigeKuendigungVermieter = new System.Windows.Forms.CheckBox();
			this.rbUnbefristet = new System.Windows.Forms.RadioButton();
			this.rbKuendigungsfrist6Monatig = new System.Windows.Forms.RadioButton();
			this.tableLayoutPanel12.SuspendLayout();
			this.gbKuendigungsgrund.SuspendLayout();
			this.gbUnbefristet.SuspendLayout();
			this.tlpUnbefristet.SuspendLayout();
			this.flpKuendigungsverzichtVermieter.SuspendLayout();
			this.flowLayoutPanel2.SuspendLayout();
			this.flowLayoutPanel3.SuspendLayout();
			this.flpKuendigungsverzichtMieter.SuspendLayout();
			this.tlpMain.SuspendLayout();
			this.gbBefristet.SuspendLayout();
			this.tlpBefristet.SuspendLayout();
			this.flpShowVorzeitigeKuendigungMieter.SuspendLayout();
			this.flowLayoutPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.edBefristetDauerJahre)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edBefristetDauerMonate)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edBefristetDauerTage)).BeginInit();
			this.flpShowVorzeitigeKuendigungVermieter.SuspendLayout();
			this.SuspendLayout();
			// 
			// tableLayoutPanel12
			// 
			this.tableLayoutPanel12.AutoSize = true;
			this.tableLayoutPanel12.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanel12.ColumnCount = 2;
			this.tableLayoutPanel12.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel12.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel12.Controls.Add(this.edKuendigungsgrund2, 0, 1);
			this.tableLayoutPanel12.Controls.Add(this.edKuendigungsgrund1, 1, 0);
			this.tableLayoutPanel12.Controls.Add(this.labelKuendigungsgrund, 0, 0);
			this.tableLayoutPanel12.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel12.Location = new System.Drawing.Point(3, 16);
			this.tableLayoutPanel12.Name = "tableLayoutPanel12";
			this.tableLayoutPanel12.RowCount = 2;
			this.tableLayoutPanel12.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel12.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel12.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel12.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel12.Size = new System.Drawing.Size(802, 52);
			this.tableLayoutPanel12.TabIndex = 0;
			// 
			// edKuendigungsgrund2
			// 
			this.tableLayoutPanel12.SetColumnSpan(this.edKuendigungsgrund2, 2);
			this.edKuendigungsgrund2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.edKuendigungsgrund2.Location = new System.Drawing.Point(3, 29);
			this.edKuendigungsgrund2.Name = "edKuendigungsgrund2";
			this.edKuendigungsgrund2.Size = new System.Drawing.Size(796, 20);
			this.edKuendigungsgrund2.TabIndex = 2;
			// 
			// edKuendigungsgrund1
			// 
			this.edKuendigungsgrund1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.edKuendigungsgrund1.Location = new System.Drawing.Point(207, 3);
			this.edKuendigungsgrund1.Name = "edKuendigungsgrund1";
			this.edKuendigungsgrund1.Size = new System.Drawing.Size(592, 20);
			this.edKuendigungsgrund1.TabIndex = 1;
			// 
			// labelKuendigungsgrund
			// 
			this.labelKuendigungsgrund.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.labelKuendigungsgrund.AutoSize = true;
			this.labelKuendigungsgrund.Location = new System.Drawing.Point(3, 6);
			this.labelKuendigungsgrund.Name = "labelKuendigungsgrund";
			this.labelKuendigungsgrund.Size = new System.Drawing.Size(198, 13);
			this.labelKuendigungsgrund.TabIndex = 0;
			this.labelKuendigungsgrund.Text = "Vereinbarter wichtiger Kündigungsgrund:";
			// 
			// gbKuendigungsgrund
			// 
			this.gbKuendigungsgrund.AutoSize = true;
			this.gbKuendigungsgrund.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.gbKuendigungsgrund.Controls.Add(this.tableLayoutPanel12);
			this.gbKuendigungsgrund.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbKuendigungsgrund.Location = new System.Drawing.Point(23, 284);
			this.gbKuendigungsgrund.Margin = new System.Windows.Forms.Padding(3, 10, 3, 3);
			this.gbKuendigungsgrund.Name = "gbKuendigungsgrund";
			this.gbKuendigungsgrund.Size = new System.Drawing.Size(808, 71);
			this.gbKuendigungsgrund.TabIndex = 2;
			this.gbKuendigungsgrund.TabStop = false;
			// 
			// gbUnbefristet
			// 
			this.gbUnbefristet.AutoSize = true;
			this.gbUnbefristet.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.gbUnbefristet.Controls.Add(this.tlpUnbefristet);
			this.gbUnbefristet.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbUnbefristet.Location = new System.Drawing.Point(23, 3);
			this.gbUnbefristet.Name = "gbUnbefristet";
			this.gbUnbefristet.Size = new System.Drawing.Size(808, 159);
			this.gbUnbefristet.TabIndex = 0;
			this.gbUnbefristet.TabStop = false;
			this.gbUnbefristet.Text = "Unbefristeter Mietvertrag";
			// 
			// tlpUnbefristet
			// 
			this.tlpUnbefristet.AutoSize = true;
			this.tlpUnbefristet.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tlpUnbefristet.ColumnCount = 2;
			this.tlpUnbefristet.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tlpUnbefristet.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tlpUnbefristet.Controls.Add(this.flpKuendigungsverzichtVermieter, 1, 3);
			this.tlpUnbefristet.Controls.Add(this.labelKuendigungsverzichtMieter, 0, 4);
			this.tlpUnbefristet.Controls.Add(this.label1, 0, 1);
			this.tlpUnbefristet.Controls.Add(this.edUnbefristetBeginntAm, 1, 0);
			this.tlpUnbefristet.Controls.Add(this.label20, 0, 0);
			this.tlpUnbefristet.Controls.Add(this.flowLayoutPanel2, 1, 1);
			this.tlpUnbefristet.Controls.Add(this.flowLayoutPanel3, 1, 2);
			this.tlpUnbefristet.Controls.Add(this.labelKuendigungsverzichtVermieter, 0, 3);
			this.tlpUnbefristet.Controls.Add(this.flpKuendigungsverzichtMieter, 1, 4);
			this.tlpUnbefristet.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tlpUnbefristet.Location = new System.Drawing.Point(3, 16);
			this.tlpUnbefristet.Name = "tlpUnbefristet";
			this.tlpUnbefristet.RowCount = 5;
			this.tlpUnbefristet.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpUnbefristet.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpUnbefristet.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpUnbefristet.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpUnbefristet.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpUnbefristet.Size = new System.Drawing.Size(802, 140);
			this.tlpUnbefristet.TabIndex = 0;
			// 
			// flpKuendigungsverzichtVermieter
			// 
			this.flpKuendigungsverzichtVermieter.AutoSize = true;
			this.flpKuendigungsverzichtVermieter.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.flpKuendigungsverzichtVermieter.Controls.Add(this.rbKuendigungsverzichtVermieterNein);
			this.flpKuendigungsverzichtVermieter.Controls.Add(this.rbKuendigungsverzichtVermieterJa);
			this.flpKuendigungsverzichtVermieter.Controls.Add(this.edKuendigungsverzichtVermieterFrist);
			this.flpKuendigungsverzichtVermieter.Location = new System.Drawing.Point(165, 91);
			this.flpKuendigungsverzichtVermieter.Name = "flpKuendigungsverzichtVermieter";
			this.flpKuendigungsverzichtVermieter.Size = new System.Drawing.Size(214, 20);
			this.flpKuendigungsverzichtVermieter.TabIndex = 8;
			this.flpKuendigungsverzichtVermieter.WrapContents = false;
			// 
			// rbKuendigungsverzichtVermieterNein
			// 
			this.rbKuendigungsverzichtVermieterNein.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.rbKuendigungsverzichtVermieterNein.AutoSize = true;
			this.rbKuendigungsverzichtVermieterNein.Checked = true;
			this.rbKuendigungsverzichtVermieterNein.Location = new System.Drawing.Point(3, 1);
			this.rbKuendigungsverzichtVermieterNein.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.rbKuendigungsverzichtVermieterNein.Name = "rbKuendigungsverzichtVermieterNein";
			this.rbKuendigungsverzichtVermieterNein.Size = new System.Drawing.Size(45, 17);
			this.rbKuendigungsverzichtVermieterNein.TabIndex = 3;
			this.rbKuendigungsverzichtVermieterNein.TabStop = true;
			this.rbKuendigungsverzichtVermieterNein.Text = "nein";
			this.rbKuendigungsverzichtVermieterNein.UseVisualStyleBackColor = true;
			// 
			// rbKuendigungsverzichtVermieterJa
			// 
			this.rbKuendigungsverzichtVermieterJa.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.rbKuendigungsverzichtVermieterJa.AutoSize = true;
			this.rbKuendigungsverzichtVermieterJa.Location = new System.Drawing.Point(54, 1);
			this.rbKuendigungsverzichtVermieterJa.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.rbKuendigungsverzichtVermieterJa.Name = "rbKuendigungsverzichtVermieterJa";
			this.rbKuendigungsverzichtVermieterJa.Size = new System.Drawing.Size(52, 17);
			this.rbKuendigungsverzichtVermieterJa.TabIndex = 4;
			this.rbKuendigungsverzichtVermieterJa.Text = "ja, bis";
			this.rbKuendigungsverzichtVermieterJa.UseVisualStyleBackColor = true;
			// 
			// edKuendigungsverzichtVermieterFrist
			// 
			this.edKuendigungsverzichtVermieterFrist.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.edKuendigungsverzichtVermieterFrist.Location = new System.Drawing.Point(112, 0);
			this.edKuendigungsverzichtVermieterFrist.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.edKuendigungsverzichtVermieterFrist.Name = "edKuendigungsverzichtVermieterFrist";
			this.edKuendigungsverzichtVermieterFrist.Size = new System.Drawing.Size(99, 20);
			this.edKuendigungsverzichtVermieterFrist.TabIndex = 6;
			// 
			// labelKuendigungsverzichtMieter
			// 
			this.labelKuendigungsverzichtMieter.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.labelKuendigungsverzichtMieter.AutoSize = true;
			this.labelKuendigungsverzichtMieter.Location = new System.Drawing.Point(3, 120);
			this.labelKuendigungsverzichtMieter.Name = "labelKuendigungsverzichtMieter";
			this.labelKuendigungsverzichtMieter.Size = new System.Drawing.Size(141, 13);
			this.labelKuendigungsverzichtMieter.TabIndex = 7;
			this.labelKuendigungsverzichtMieter.Text = "Kündigungsverzicht (Mieter):";
			// 
			// label1
			// 
			this.label1.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(3, 32);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(76, 13);
			this.label1.TabIndex = 2;
			this.label1.Text = "Aufkündigung:";
			// 
			// edUnbefristetBeginntAm
			// 
			this.edUnbefristetBeginntAm.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.edUnbefristetBeginntAm.Location = new System.Drawing.Point(165, 3);
			this.edUnbefristetBeginntAm.Name = "edUnbefristetBeginntAm";
			this.edUnbefristetBeginntAm.Size = new System.Drawing.Size(129, 20);
			this.edUnbefristetBeginntAm.TabIndex = 1;
			// 
			// label20
			// 
			this.label20.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.label20.AutoSize = true;
			this.label20.Location = new System.Drawing.Point(3, 6);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(63, 13);
			this.label20.TabIndex = 0;
			this.label20.Text = "Beginnt am:";
			// 
			// flowLayoutPanel2
			// 
			this.flowLayoutPanel2.AutoSize = true;
			this.flowLayoutPanel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.flowLayoutPanel2.Controls.Add(this.label2);
			this.flowLayoutPanel2.Controls.Add(this.rbKuendigungsfrist1Monatig);
			this.flowLayoutPanel2.Controls.Add(this.rbKuendigungsfrist3Monatig);
			this.flowLayoutPanel2.Controls.Add(this.rbKuendigungsfrist6Monatig);
			this.flowLayoutPanel2.Controls.Add(this.rbKuendigungsfristBenutzerdefiniert);
			this.flowLayoutPanel2.Controls.Add(this.edKuendigungsfristBenutzerdefiniert);
			this.flowLayoutPanel2.Controls.Add(this.labelBenutzerdefiniert);
			this.flowLayoutPanel2.Location = new System.Drawing.Point(165, 29);
			this.flowLayoutPanel2.Name = "flowLayoutPanel2";
			this.flowLayoutPanel2.Size = new System.Drawing.Size(634, 20);
			this.flowLayoutPanel2.TabIndex = 3;
			this.flowLayoutPanel2.WrapContents = false;
			// 
			// label2
			// 
			this.label2.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(3, 3);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(73, 13);
			this.label2.TabIndex = 0;
			this.label2.Text = "kann mit einer";
			// 
			// rbKuendigungsfrist1Monatig
			// 
			this.rbKuendigungsfrist1Monatig.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.rbKuendigungsfrist1Monatig.AutoSize = true;
			this.rbKuendigungsfrist1Monatig.Checked = true;
			this.rbKuendigungsfrist1Monatig.Location = new System.Drawing.Point(82, 1);
			this.rbKuendigungsfrist1Monatig.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.rbKuendigungsfrist1Monatig.Name = "rbKuendigungsfrist1Monatig";
			this.rbKuendigungsfrist1Monatig.Size = new System.Drawing.Size(88, 17);
			this.rbKuendigungsfrist1Monatig.TabIndex = 3;
			this.rbKuendigungsfrist1Monatig.TabStop = true;
			this.rbKuendigungsfrist1Monatig.Text = "einmonatigen";
			this.rbKuendigungsfrist1Monatig.UseVisualStyleBackColor = true;
			// 
			// rbKuendigungsfrist3Monatig
			// 
			this.rbKuendigungsfrist3Monatig.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.rbKuendigungsfrist3Monatig.AutoSize = true;
			this.rbKuendigungsfrist3Monatig.Location = new System.Drawing.Point(176, 1);
			this.rbKuendigungsfrist3Monatig.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.rbKuendigungsfrist3Monatig.Name = "rbKuendigungsfrist3Monatig";
			this.rbKuendigungsfrist3Monatig.Size = new System.Drawing.Size(91, 17);
			this.rbKuendigungsfrist3Monatig.TabIndex = 4;
			this.rbKuendigungsfrist3Monatig.Text = "dreimonatigen";
			this.rbKuendigungsfrist3Monatig.UseVisualStyleBackColor = true;
			// 
			// rbKuendigungsfristBenutzerdefiniert
			// 
			this.rbKuendigungsfristBenutzerdefiniert.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.rbKuendigungsfristBenutzerdefiniert.AutoSize = true;
			this.rbKuendigungsfristBenutzerdefiniert.Location = new System.Drawing.Point(381, 3);
			this.rbKuendigungsfristBenutzerdefiniert.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.rbKuendigungsfristBenutzerdefiniert.Name = "rbKuendigungsfristBenutzerdefiniert";
			this.rbKuendigungsfristBenutzerdefiniert.Size = new System.Drawing.Size(14, 13);
			this.rbKuendigungsfristBenutzerdefiniert.TabIndex = 5;
			this.rbKuendigungsfristBenutzerdefiniert.UseVisualStyleBackColor = true;
			// 
			// edKuendigungsfristBenutzerdefiniert
			// 
			this.edKuendigungsfristBenutzerdefiniert.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.edKuendigungsfristBenutzerdefiniert.Location = new System.Drawing.Point(401, 0);
			this.edKuendigungsfristBenutzerdefiniert.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.edKuendigungsfristBenutzerdefiniert.Name = "edKuendigungsfristBenutzerdefiniert";
			this.edKuendigungsfristBenutzerdefiniert.Size = new System.Drawing.Size(90, 20);
			this.edKuendigungsfristBenutzerdefiniert.TabIndex = 6;
			// 
			// labelBenutzerdefiniert
			// 
			this.labelBenutzerdefiniert.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.labelBenutzerdefiniert.AutoSize = true;
			this.labelBenutzerdefiniert.Location = new System.Drawing.Point(497, 3);
			this.labelBenutzerdefiniert.Name = "labelBenutzerdefiniert";
			this.labelBenutzerdefiniert.Size = new System.Drawing.Size(134, 13);
			this.labelBenutzerdefiniert.TabIndex = 2;
			this.labelBenutzerdefiniert.Text = "-monatigen Kündigungsfrist";
			// 
			// flowLayoutPanel3
			// 
			this.flowLayoutPanel3.AutoSize = true;
			this.flowLayoutPanel3.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.flowLayoutPanel3.Controls.Add(this.label4);
			this.flowLayoutPanel3.Controls.Add(this.rbKuendigungPerMonatsende);
			this.flowLayoutPanel3.Controls.Add(this.rbKuendigungPerQuartalsende);
			this.flowLayoutPanel3.Controls.Add(this.rbKuendigungPerHalbjahresende);
			this.flowLayoutPanel3.Controls.Add(this.label5);
			this.flowLayoutPanel3.Location = new System.Drawing.Point(165, 55);
			this.flowLayoutPanel3.MaximumSize = new System.Drawing.Size(600, 0);
			this.flowLayoutPanel3.Name = "flowLayoutPanel3";
			this.flowLayoutPanel3.Size = new System.Drawing.Size(537, 30);
			this.flowLayoutPanel3.TabIndex = 4;
			// 
			// label4
			// 
			this.label4.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(3, 2);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(18, 13);
			this.label4.TabIndex = 0;
			this.label4.Text = "zu";
			// 
			// rbKuendigungPerMonatsende
			// 
			this.rbKuendigungPerMonatsende.AutoSize = true;
			this.rbKuendigungPerMonatsende.Checked = true;
			this.rbKuendigungPerMonatsende.Location = new System.Drawing.Point(27, 0);
			this.rbKuendigungPerMonatsende.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.rbKuendigungPerMonatsende.Name = "rbKuendigungPerMonatsende";
			this.rbKuendigungPerMonatsende.Size = new System.Drawing.Size(122, 17);
			this.rbKuendigungPerMonatsende.TabIndex = 1;
			this.rbKuendigungPerMonatsende.TabStop = true;
			this.rbKuendigungPerMonatsende.Text = "jedem Monatsletzten";
			this.rbKuendigungPerMonatsende.UseVisualStyleBackColor = true;
			// 
			// rbKuendigungPerQuartalsende
			// 
			this.rbKuendigungPerQuartalsende.AutoSize = true;
			this.rbKuendigungPerQuartalsende.Location = new System.Drawing.Point(155, 0);
			this.rbKuendigungPerQuartalsende.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.rbKuendigungPerQuartalsende.Name = "rbKuendigungPerQuartalsende";
			this.rbKuendigungPerQuartalsende.Size = new System.Drawing.Size(143, 17);
			this.rbKuendigungPerQuartalsende.TabIndex = 2;
			this.rbKuendigungPerQuartalsende.Text = "dem Ende jedes Quartals";
			this.rbKuendigungPerQuartalsende.UseVisualStyleBackColor = true;
			// 
			// rbKuendigungPerHalbjahresende
			// 
			this.rbKuendigungPerHalbjahresende.AutoSize = true;
			this.rbKuendigungPerHalbjahresende.Location = new System.Drawing.Point(304, 0);
			this.rbKuendigungPerHalbjahresende.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.rbKuendigungPerHalbjahresende.Name = "rbKuendigungPerHalbjahresende";
			this.rbKuendigungPerHalbjahresende.Size = new System.Drawing.Size(230, 17);
			this.rbKuendigungPerHalbjahresende.TabIndex = 3;
			this.rbKuendigungPerHalbjahresende.Text = "jedem 30.6. oder 31.12. des Kalenderjahres";
			this.rbKuendigungPerHalbjahresende.UseVisualStyleBackColor = true;
			// 
			// label5
			// 
			this.label5.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(3, 17);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(107, 13);
			this.label5.TabIndex = 4;
			this.label5.Text = "aufgekündigt werden";
			// 
			// labelKuendigungsverzichtVermieter
			// 
			this.labelKuendigungsverzichtVermieter.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.labelKuendigungsverzichtVermieter.AutoSize = true;
			this.labelKuendigungsverzichtVermieter.Location = new System.Drawing.Point(3, 94);
			this.labelKuendigungsverzichtVermieter.Name = "labelKuendigungsverzichtVermieter";
			this.labelKuendigungsverzichtVermieter.Size = new System.Drawing.Size(156, 13);
			this.labelKuendigungsverzichtVermieter.TabIndex = 5;
			this.labelKuendigungsverzichtVermieter.Text = "Kündigungsverzicht (Vermieter):";
			// 
			// flpKuendigungsverzichtMieter
			// 
			this.flpKuendigungsverzichtMieter.AutoSize = true;
			this.flpKuendigungsverzichtMieter.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.flpKuendigungsverzichtMieter.Controls.Add(this.rbKuendigungsverzichtNein);
			this.flpKuendigungsverzichtMieter.Controls.Add(this.rbKuendigungsverzichtJa);
			this.flpKuendigungsverzichtMieter.Controls.Add(this.edKuendigungsverzichtFrist);
			this.flpKuendigungsverzichtMieter.Location = new System.Drawing.Point(165, 117);
			this.flpKuendigungsverzichtMieter.Name = "flpKuendigungsverzichtMieter";
			this.flpKuendigungsverzichtMieter.Size = new System.Drawing.Size(214, 20);
			this.flpKuendigungsverzichtMieter.TabIndex = 6;
			this.flpKuendigungsverzichtMieter.WrapContents = false;
			// 
			// rbKuendigungsverzichtNein
			// 
			this.rbKuendigungsverzichtNein.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.rbKuendigungsverzichtNein.AutoSize = true;
			this.rbKuendigungsverzichtNein.Checked = true;
			this.rbKuendigungsverzichtNein.Location = new System.Drawing.Point(3, 1);
			this.rbKuendigungsverzichtNein.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.rbKuendigungsverzichtNein.Name = "rbKuendigungsverzichtNein";
			this.rbKuendigungsverzichtNein.Size = new System.Drawing.Size(45, 17);
			this.rbKuendigungsverzichtNein.TabIndex = 3;
			this.rbKuendigungsverzichtNein.TabStop = true;
			this.rbKuendigungsverzichtNein.Text = "nein";
			this.rbKuendigungsverzichtNein.UseVisualStyleBackColor = true;
			// 
			// rbKuendigungsverzichtJa
			// 
			this.rbKuendigungsverzichtJa.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.rbKuendigungsverzichtJa.AutoSize = true;
			this.rbKuendigungsverzichtJa.Location = new System.Drawing.Point(54, 1);
			this.rbKuendigungsverzichtJa.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.rbKuendigungsverzichtJa.Name = "rbKuendigungsverzichtJa";
			this.rbKuendigungsverzichtJa.Size = new System.Drawing.Size(52, 17);
			this.rbKuendigungsverzichtJa.TabIndex = 4;
			this.rbKuendigungsverzichtJa.Text = "ja, bis";
			this.rbKuendigungsverzichtJa.UseVisualStyleBackColor = true;
			// 
			// edKuendigungsverzichtFrist
			// 
			this.edKuendigungsverzichtFrist.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.edKuendigungsverzichtFrist.Location = new System.Drawing.Point(112, 0);
			this.edKuendigungsverzichtFrist.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.edKuendigungsverzichtFrist.Name = "edKuendigungsverzichtFrist";
			this.edKuendigungsverzichtFrist.Size = new System.Drawing.Size(99, 20);
			this.edKuendigungsverzichtFrist.TabIndex = 6;
			// 
			// tlpMain
			// 
			this.tlpMain.AutoSize = true;
			this.tlpMain.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tlpMain.ColumnCount = 2;
			this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tlpMain.Controls.Add(this.rbBefristet, 0, 1);
			this.tlpMain.Controls.Add(this.gbUnbefristet, 1, 0);
			this.tlpMain.Controls.Add(this.gbBefristet, 1, 1);
			this.tlpMain.Controls.Add(this.gbKuendigungsgrund, 1, 2);
			this.tlpMain.Controls.Add(this.rbUnbefristet, 0, 0);
			this.tlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tlpMain.Location = new System.Drawing.Point(0, 0);
			this.tlpMain.Name = "tlpMain";
			this.tlpMain.RowCount = 3;
			this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpMain.Size = new System.Drawing.Size(834, 358);
			this.tlpMain.TabIndex = 0;
			// 
			// rbBefristet
			// 
			this.rbBefristet.AutoSize = true;
			this.rbBefristet.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rbBefristet.Location = new System.Drawing.Point(3, 168);
			this.rbBefristet.Name = "rbBefristet";
			this.rbBefristet.Size = new System.Drawing.Size(14, 103);
			this.rbBefristet.TabIndex = 4;
			this.rbBefristet.UseVisualStyleBackColor = true;
			// 
			// gbBefristet
			// 
			this.gbBefristet.AutoSize = true;
			this.gbBefristet.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.gbBefristet.Controls.Add(this.tlpBefristet);
			this.gbBefristet.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbBefristet.Location = new System.Drawing.Point(23, 168);
			this.gbBefristet.Name = "gbBefristet";
			this.gbBefristet.Size = new System.Drawing.Size(808, 103);
			this.gbBefristet.TabIndex = 1;
			this.gbBefristet.TabStop = false;
			this.gbBefristet.Text = "Befristeter Mietvertrag";
			// 
			// tlpBefristet
			// 
			this.tlpBefristet.AutoSize = true;
			this.tlpBefristet.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tlpBefristet.ColumnCount = 3; // an empty last column: Mono sizes no column for a control spanning up to the last one
			this.tlpBefristet.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tlpBefristet.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tlpBefristet.Controls.Add(this.flpShowVorzeitigeKuendigungMieter, 1, 2);
			this.tlpBefristet.Controls.Add(this.flowLayoutPanel1, 0, 0);
			this.tlpBefristet.Controls.Add(this.flpShowVorzeitigeKuendigungVermieter, 1, 1);
			this.tlpBefristet.Controls.Add(this.cbVorzeitigeKuendigungMieter, 0, 2);
			this.tlpBefristet.Controls.Add(this.cbVorzeitigeKuendigungVermieter, 0, 1);
			this.tlpBefristet.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tlpBefristet.Location = new System.Drawing.Point(3, 16);
			this.tlpBefristet.Name = "tlpBefristet";
			this.tlpBefristet.RowCount = 3;
			this.tlpBefristet.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpBefristet.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpBefristet.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpBefristet.Size = new System.Drawing.Size(802, 84);
			this.tlpBefristet.TabIndex = 0;
			// 
			// flpShowVorzeitigeKuendigungMieter
			// 
			this.flpShowVorzeitigeKuendigungMieter.AutoSize = true;
			this.flpShowVorzeitigeKuendigungMieter.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.flpShowVorzeitigeKuendigungMieter.Controls.Add(this.label13);
			this.flpShowVorzeitigeKuendigungMieter.Controls.Add(this.edVorzeitigeKuendigungAbMieter);
			this.flpShowVorzeitigeKuendigungMieter.Controls.Add(this.label14);
			this.flpShowVorzeitigeKuendigungMieter.Controls.Add(this.edVorzeitigeKuendigungFristMieter);
			this.flpShowVorzeitigeKuendigungMieter.Controls.Add(this.label15);
			this.flpShowVorzeitigeKuendigungMieter.Dock = System.Windows.Forms.DockStyle.Fill;
			this.flpShowVorzeitigeKuendigungMieter.Location = new System.Drawing.Point(202, 58);
			this.flpShowVorzeitigeKuendigungMieter.Margin = new System.Windows.Forms.Padding(0);
			this.flpShowVorzeitigeKuendigungMieter.Name = "flpShowVorzeitigeKuendigungMieter";
			this.flpShowVorzeitigeKuendigungMieter.Size = new System.Drawing.Size(600, 26);
			this.flpShowVorzeitigeKuendigungMieter.TabIndex = 4;
			this.flpShowVorzeitigeKuendigungMieter.WrapContents = false;
			// 
			// label13
			// 
			this.label13.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.label13.AutoSize = true;
			this.label13.Location = new System.Drawing.Point(3, 6);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(84, 13);
			this.label13.TabIndex = 0;
			this.label13.Text = "nach Ablauf des";
			// 
			// edVorzeitigeKuendigungAbMieter
			// 
			this.edVorzeitigeKuendigungAbMieter.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.edVorzeitigeKuendigungAbMieter.Location = new System.Drawing.Point(93, 3);
			this.edVorzeitigeKuendigungAbMieter.Name = "edVorzeitigeKuendigungAbMieter";
			this.edVorzeitigeKuendigungAbMieter.Size = new System.Drawing.Size(99, 20);
			this.edVorzeitigeKuendigungAbMieter.TabIndex = 7;
			// 
			// label14
			// 
			this.label14.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.label14.AutoSize = true;
			this.label14.Location = new System.Drawing.Point(198, 6);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(110, 13);
			this.label14.TabIndex = 8;
			this.label14.Text = "unter Einhaltung einer";
			// 
			// edVorzeitigeKuendigungFristMieter
			// 
			this.edVorzeitigeKuendigungFristMieter.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.edVorzeitigeKuendigungFristMieter.Location = new System.Drawing.Point(314, 3);
			this.edVorzeitigeKuendigungFristMieter.Name = "edVorzeitigeKuendigungFristMieter";
			this.edVorzeitigeKuendigungFristMieter.Size = new System.Drawing.Size(38, 20);
			this.edVorzeitigeKuendigungFristMieter.TabIndex = 9;
			// 
			// label15
			// 
			this.label15.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.label15.AutoSize = true;
			this.label15.Location = new System.Drawing.Point(358, 6);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(131, 13);
			this.label15.TabIndex = 10;
			this.label15.Text = "monatigen Kündigugnsfrist";
			// 
			// flowLayoutPanel1
			// 
			this.flowLayoutPanel1.AutoSize = true;
			this.flowLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tlpBefristet.SetColumnSpan(this.flowLayoutPanel1, 2);
			this.flowLayoutPanel1.Controls.Add(this.label23);
			this.flowLayoutPanel1.Controls.Add(this.edBefristetBeginntAm);
			this.flowLayoutPanel1.Controls.Add(this.label25);
			this.flowLayoutPanel1.Controls.Add(this.edBefristetDauerJahre);
			this.flowLayoutPanel1.Controls.Add(this.label6);
			this.flowLayoutPanel1.Controls.Add(this.edBefristetDauerMonate);
			this.flowLayoutPanel1.Controls.Add(this.label7);
			this.flowLayoutPanel1.Controls.Add(this.edBefristetDauerTage);
			this.flowLayoutPanel1.Controls.Add(this.label8);
			this.flowLayoutPanel1.Location = new System.Drawing.Point(3, 3);
			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			this.flowLayoutPanel1.Size = new System.Drawing.Size(612, 26);
			this.flowLayoutPanel1.TabIndex = 0;
			// 
			// label23
			// 
			this.label23.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.label23.AutoSize = true;
			this.label23.Location = new System.Drawing.Point(3, 6);
			this.label23.Name = "label23";
			this.label23.Size = new System.Drawing.Size(63, 13);
			this.label23.TabIndex = 0;
			this.label23.Text = "Beginnt am:";
			// 
			// edBefristetBeginntAm
			// 
			this.edBefristetBeginntAm.Location = new System.Drawing.Point(72, 3);
			this.edBefristetBeginntAm.Name = "edBefristetBeginntAm";
			this.edBefristetBeginntAm.Size = new System.Drawing.Size(130, 20);
			this.edBefristetBeginntAm.TabIndex = 1;
			// 
			// label25
			// 
			this.label25.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.label25.AutoSize = true;
			this.label25.Location = new System.Drawing.Point(208, 6);
			this.label25.Name = "label25";
			this.label25.Size = new System.Drawing.Size(95, 13);
			this.label25.TabIndex = 2;
			this.label25.Text = "auf die Dauer von:";
			// 
			// edBefristetDauerJahre
			// 
			this.edBefristetDauerJahre.Location = new System.Drawing.Point(309, 3);
			this.edBefristetDauerJahre.Name = "edBefristetDauerJahre";
			this.edBefristetDauerJahre.Size = new System.Drawing.Size(46, 20);
			this.edBefristetDauerJahre.TabIndex = 3;
			// 
			// label6
			// 
			this.label6.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(361, 6);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(42, 13);
			this.label6.TabIndex = 4;
			this.label6.Text = "Jahren,";
			// 
			// edBefristetDauerMonate
			// 
			this.edBefristetDauerMonate.Location = new System.Drawing.Point(409, 3);
			this.edBefristetDauerMonate.Name = "edBefristetDauerMonate";
			this.edBefristetDauerMonate.Size = new System.Drawing.Size(46, 20);
			this.edBefristetDauerMonate.TabIndex = 5;
			// 
			// label7
			// 
			this.label7.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(461, 6);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(52, 13);
			this.label7.TabIndex = 6;
			this.label7.Text = "Monaten,";
			// 
			// edBefristetDauerTage
			// 
			this.edBefristetDauerTage.Location = new System.Drawing.Point(519, 3);
			this.edBefristetDauerTage.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
			this.edBefristetDauerTage.Name = "edBefristetDauerTage";
			this.edBefristetDauerTage.Size = new System.Drawing.Size(46, 20);
			this.edBefristetDauerTage.TabIndex = 7;
			// 
			// label8
			// 
			this.label8.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(571, 6);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(38, 13);
			this.label8.TabIndex = 8;
			this.label8.Text = "Tagen";
			// 
			// flpShowVorzeitigeKuendigungVermieter
			// 
			this.flpShowVorzeitigeKuendigungVermieter.AutoSize = true;
			this.flpShowVorzeitigeKuendigungVermieter.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.flpShowVorzeitigeKuendigungVermieter.Controls.Add(this.label10);
			this.flpShowVorzeitigeKuendigungVermieter.Controls.Add(this.edVorzeitigeKuendigungAbVermieter);
			this.flpShowVorzeitigeKuendigungVermieter.Controls.Add(this.label11);
			this.flpShowVorzeitigeKuendigungVermieter.Controls.Add(this.edVorzeitigeKuendigungFristVermieter);
			this.flpShowVorzeitigeKuendigungVermieter.Controls.Add(this.label12);
			this.flpShowVorzeitigeKuendigungVermieter.Dock = System.Windows.Forms.DockStyle.Fill;
			this.flpShowVorzeitigeKuendigungVermieter.Location = new System.Drawing.Point(202, 32);
			this.flpShowVorzeitigeKuendigungVermieter.Margin = new System.Windows.Forms.Padding(0);
			this.flpShowVorzeitigeKuendigungVermieter.Name = "flpShowVorzeitigeKuendigungVermieter";
			this.flpShowVorzeitigeKuendigungVermieter.Size = new System.Drawing.Size(600, 26);
			this.flpShowVorzeitigeKuendigungVermieter.TabIndex = 3;
			this.flpShowVorzeitigeKuendigungVermieter.WrapContents = false;
			// 
			// label10
			// 
			this.label10.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(3, 6);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(84, 13);
			this.label10.TabIndex = 0;
			this.label10.Text = "nach Ablauf des";
			// 
			// edVorzeitigeKuendigungAbVermieter
			// 
			this.edVorzeitigeKuendigungAbVermieter.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.edVorzeitigeKuendigungAbVermieter.Location = new System.Drawing.Point(93, 3);
			this.edVorzeitigeKuendigungAbVermieter.Name = "edVorzeitigeKuendigungAbVermieter";
			this.edVorzeitigeKuendigungAbVermieter.Size = new System.Drawing.Size(99, 20);
			this.edVorzeitigeKuendigungAbVermieter.TabIndex = 7;
			// 
			// label11
			// 
			this.label11.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(198, 6);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(110, 13);
			this.label11.TabIndex = 8;
			this.label11.Text = "unter Einhaltung einer";
			// 
			// edVorzeitigeKuendigungFristVermieter
			// 
			this.edVorzeitigeKuendigungFristVermieter.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.edVorzeitigeKuendigungFristVermieter.Location = new System.Drawing.Point(314, 3);
			this.edVorzeitigeKuendigungFristVermieter.Name = "edVorzeitigeKuendigungFristVermieter";
			this.edVorzeitigeKuendigungFristVermieter.Size = new System.Drawing.Size(38, 20);
			this.edVorzeitigeKuendigungFristVermieter.TabIndex = 9;
			// 
			// label12
			// 
			this.label12.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(358, 6);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(131, 13);
			this.label12.TabIndex = 10;
			this.label12.Text = "monatigen Kündigugnsfrist";
			// 
			// cbVorzeitigeKuendigungMieter
			// 
			this.cbVorzeitigeKuendigungMieter.AutoSize = true;
			this.cbVorzeitigeKuendigungMieter.Location = new System.Drawing.Point(3, 61);
			this.cbVorzeitigeKuendigungMieter.Name = "cbVorzeitigeKuendigungMieter";
			this.cbVorzeitigeKuendigungMieter.Size = new System.Drawing.Size(181, 17);
			this.cbVorzeitigeKuendigungMieter.TabIndex = 5;
			this.cbVorzeitigeKuendigungMieter.Text = "vorzeitige Aufkündigung (Mieter):";
			this.cbVorzeitigeKuendigungMieter.UseVisualStyleBackColor = true;
			// 
			// cbVorzeitigeKuendigungVermieter
			// 
			this.cbVorzeitigeKuendigungVermieter.AutoSize = true;
			this.cbVorzeitigeKuendigungVermieter.Location = new System.Drawing.Point(3, 35);
			this.cbVorzeitigeKuendigungVermieter.Name = "cbVorzeitigeKuendigungVermieter";
			this.cbVorzeitigeKuendigungVermieter.Size = new System.Drawing.Size(196, 17);
			this.cbVorzeitigeKuendigungVermieter.TabIndex = 6;
			this.cbVorzeitigeKuendigungVermieter.Text = "vorzeitige Aufkündigung (Vermieter):";
			this.cbVorzeitigeKuendigungVermieter.UseVisualStyleBackColor = true;
			// 
			// rbUnbefristet
			// 
			this.rbUnbefristet.AutoSize = true;
			this.rbUnbefristet.Checked = true;
			this.rbUnbefristet.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rbUnbefristet.Location = new System.Drawing.Point(3, 3);
			this.rbUnbefristet.Name = "rbUnbefristet";
			this.rbUnbefristet.Size = new System.Drawing.Size(14, 159);
			this.rbUnbefristet.TabIndex = 3;
			this.rbUnbefristet.TabStop = true;
			this.rbUnbefristet.UseVisualStyleBackColor = true;
			// 
			// rbKuendigungsfrist6Monatig
			// 
			this.rbKuendigungsfrist6Monatig.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.rbKuendigungsfrist6Monatig.AutoSize = true;
			this.rbKuendigungsfrist6Monatig.Location = new System.Drawing.Point(273, 1);
			this.rbKuendigungsfrist6Monatig.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.rbKuendigungsfrist6Monatig.Name = "rbKuendigungsfrist6Monatig";
			this.rbKuendigungsfrist6Monatig.Size = new System.Drawing.Size(102, 17);
			this.rbKuendigungsfrist6Monatig.TabIndex = 7;
			this.rbKuendigungsfrist6Monatig.Text = "sechsmonatigen";
			this.rbKuendigungsfrist6Monatig.UseVisualStyleBackColor = true;
			// 
			// CtrlVertragsdauer
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.Controls.Add(this.tlpMain);
			this.Name = "CtrlVertragsdauer";
			this.Size = new System.Drawing.Size(834, 358);
			this.tableLayoutPanel12.ResumeLayout(false);
			this.tableLayoutPanel12.PerformLayout();
			this.gbKuendigungsgrund.ResumeLayout(false);
			this.gbKuendigungsgrund.PerformLayout();
			this.gbUnbefristet.ResumeLayout(false);
			this.gbUnbefristet.PerformLayout();
			this.tlpUnbefristet.ResumeLayout(false);
			this.tlpUnbefristet.PerformLayout();
			this.flpKuendigungsverzichtVermieter.ResumeLayout(false);
			this.flpKuendigungsverzichtVermieter.PerformLayout();
			this.flowLayoutPanel2.ResumeLayout(false);
			this.flowLayoutPanel2.PerformLayout();
			this.flowLayoutPanel3.ResumeLayout(false);
			this.flowLayoutPanel3.PerformLayout();
			this.flpKuendigungsverzichtMieter.ResumeLayout(false);
			this.flpKuendigungsverzichtMieter.PerformLayout();
			this.tlpMain.ResumeLayout(false);
			this.tlpMain.PerformLayout();
			this.gbBefristet.ResumeLayout(false);
			this.gbBefristet.PerformLayout();
			this.tlpBefristet.ResumeLayout(false);
			this.tlpBefristet.PerformLayout();
			this.flpShowVorzeitigeKuendigungMieter.ResumeLayout(false);
			this.flpShowVorzeitigeKuendigungMieter.PerformLayout();
			this.flowLayoutPanel1.ResumeLayout(false);
			this.flowLayoutPanel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.edBefristetDauerJahre)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edBefristetDauerMonate)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edBefristetDauerTage)).EndInit();
			this.flpShowVorzeitigeKuendigungVermieter.ResumeLayout(false);
			this.flpShowVorzeitigeKuendigungVermieter.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
		private System.Windows.Forms.RadioButton rbUnbefristet;
		private System.Windows.Forms.RadioButton rbBefristet;
		private System.Windows.Forms.GroupBox gbKuendigungsgrund;
		private System.Windows.Forms.GroupBox gbUnbefristet;
		private System.Windows.Forms.GroupBox gbBefristet;
		private System.Windows.Forms.Label labelKuendigungsgrund;
		private System.Windows.Forms.TableLayoutPanel tlpMain;
		private System.Windows.Forms.Label label20;
		private System.Windows.Forms.TextBox edUnbefristetBeginntAm;
		private System.Windows.Forms.TableLayoutPanel tlpUnbefristet;
		private System.Windows.Forms.TextBox edKuendigungsgrund1;
		private System.Windows.Forms.TextBox edKuendigungsgrund2;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel12;
		private System.Windows.Forms.TextBox edBefristetBeginntAm;
		private System.Windows.Forms.Label label25;
		private System.Windows.Forms.Label label23;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label labelBenutzerdefiniert;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.RadioButton rbKuendigungsfrist1Monatig;
		private System.Windows.Forms.RadioButton rbKuendigungsfrist3Monatig;
		private System.Windows.Forms.RadioButton rbKuendigungsfristBenutzerdefiniert;
		private System.Windows.Forms.TextBox edKuendigungsfristBenutzerdefiniert;
		private System.Windows.Forms.RadioButton rbKuendigungPerMonatsende;
		private System.Windows.Forms.RadioButton rbKuendigungPerQuartalsende;
		private System.Windows.Forms.Label labelKuendigungsverzichtVermieter;
		private System.Windows.Forms.FlowLayoutPanel flpKuendigungsverzichtMieter;
		private System.Windows.Forms.RadioButton rbKuendigungsverzichtNein;
		private System.Windows.Forms.RadioButton rbKuendigungsverzichtJa;
		private System.Windows.Forms.TextBox edKuendigungsverzichtFrist;
		private System.Windows.Forms.NumericUpDown edBefristetDauerJahre;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.NumericUpDown edBefristetDauerMonate;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.NumericUpDown edBefristetDauerTage;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.RadioButton rbKuendigungPerHalbjahresende;
		private System.Windows.Forms.FlowLayoutPanel flpKuendigungsverzichtVermieter;
		private System.Windows.Forms.RadioButton rbKuendigungsverzichtVermieterNein;
		private System.Windows.Forms.RadioButton rbKuendigungsverzichtVermieterJa;
		private System.Windows.Forms.TextBox edKuendigungsverzichtVermieterFrist;
		private System.Windows.Forms.Label labelKuendigungsverzichtMieter;
		private System.Windows.Forms.TableLayoutPanel tlpBefristet;
		private System.Windows.Forms.FlowLayoutPanel flpShowVorzeitigeKuendigungMieter;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.TextBox edVorzeitigeKuendigungAbMieter;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.TextBox edVorzeitigeKuendigungFristMieter;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.FlowLayoutPanel flpShowVorzeitigeKuendigungVermieter;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.TextBox edVorzeitigeKuendigungAbVermieter;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.TextBox edVorzeitigeKuendigungFristVermieter;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.CheckBox cbVorzeitigeKuendigungMieter;
		private System.Windows.Forms.CheckBox cbVorzeitigeKuendigungVermieter;
		private System.Windows.Forms.RadioButton rbKuendigungsfrist6Monatig;
	}
}
