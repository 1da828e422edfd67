/*
 * A Windows Forms control for the contract parties: text boxes for landlord, representative,
 * tenant name, birth date and profession, and current address, plus the object address. The object
 * address is either the structured nested CtrlObjektadresse or one free-text house line, picked by
 * two radio buttons. Validation handlers copy the chosen address into the optional CtrlBeiblatt
 * and the door number into the optional CtrlReferenz. ShowEinfamilienhaus decides whether the
 * house choice is offered. XmlSyncFields moves every field to or from an XML part.
 */
#nullable enable

namespace Cylanor
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using System.Windows.Forms;
	using System.Xml;

	public class CtrlVertragsparteien : UserControl, IReadOnlyVertragsparteien
	{
		/// <summary>
		/// Starts false, so the constructor's first call hides the house option until a caller sets
		/// ShowEinfamilienhaus.
		/// </summary>
		private bool mShowEinfamilienhaus;

		private System.ComponentModel.IContainer? components = null;
		private CtrlObjektadresse ctrlObjektadresse;
		private TextBox edDerzeitigeAnschrift;
		private TextBox edMieter;
		private TextBox edVertretenDurch;
		private TextBox edVermieter;
		private Label label10;
		private Label label9;
		private Label label7;
		private Label label6;
		private TableLayoutPanel tlpMain;
		private FlowLayoutPanel flowLayoutPanel1;
		private Label labelKomma1;
		private TextBox edGeburtsdatum;
		private Label labelKomma2;
		private TextBox edBeruf;
		private TextBox edEinfamilienhausadresse;
		private Label labelWohnung;
		private RadioButton rbWohnung;
		private RadioButton rbEinfamilienhaus;

		public CtrlVertragsparteien()
		{
			InitializeComponent();

			// ObjektAdresse an Beiblatt übertragen
			ctrlObjektadresse.DataValidating += (sender, e) =>
			{
				// Both target controls are assigned from outside after construction and may still
				// be null here.
				if (CtrlBeiblatt != null)
				{
					CtrlBeiblatt.Objektadresse.Assign(Objektadresse);
				}
				if (CtrlReferenz != null)
				{
					// Only a validating child named edTuer pushes the door number; other address
					// fields leave CtrlReferenz untouched.
					if (sender is Control control && control.Name == "edTuer")
					{
						CtrlReferenz.Tuernummer = Objektadresse.Tuernummer;
					}
				}
			};
			// EinfamilienhausAdresse an Beiblatt und Referenz übertragen
			edEinfamilienhausadresse.Validating += (sender, e) =>
			{
				if (CtrlBeiblatt != null)
				{
					CtrlBeiblatt.Objektadresse.Assign(edEinfamilienhausadresse.Text);
				}
				if (CtrlReferenz != null)
				{
					// A free-text house address carries no door number, so the one in CtrlReferenz
					// is cleared.
					CtrlReferenz.Tuernummer = string.Empty;
				}
			};

			// Enabled für ctrlObjektadresse und edEinfamilienhausadresse
			// in Abhängigkeit der gewählten Adressart setzen
			rbWohnung.CheckedChanged += OnAdressArtChanged;
			rbEinfamilienhaus.CheckedChanged += OnAdressArtChanged;

			// Visibility runs first because it may force rbWohnung checked; the enabled states are
			// then computed from the final radio state.
			OnShowEinfamilienhausChanged();
			OnAdressArtChanged(this, EventArgs.Empty);
		}

		[AllowNull]
		public CtrlBeiblatt CtrlBeiblatt { get; set; }
		[AllowNull]
		public CtrlReferenz CtrlReferenz { get; set; }

		public string Vermieter { get => edVermieter.Text; set => edVermieter.Text = value; }
		public string MieterName { get => edMieter.Text; set => edMieter.Text = value; }
		public string MieterGeburtsdatum { get => edGeburtsdatum.Text; set => edGeburtsdatum.Text = value; }
		public string MieterBeruf { get => edBeruf.Text; set => edBeruf.Text = value; }
		public string VertretenDurch { get => edVertretenDurch.Text; set => edVertretenDurch.Text = value; }
		public string DerzeitigeAnschrift { get => edDerzeitigeAnschrift.Text; set => edDerzeitigeAnschrift.Text = value; }
		public bool IstEinfamilienhaus => rbEinfamilienhaus.Checked;

		public CtrlObjektadresse Objektadresse => ctrlObjektadresse;
		public string Einfamilienhausadresse => edEinfamilienhausadresse.Text;
		IReadOnlyObjektadresse IReadOnlyVertragsparteien.Objektadresse => ctrlObjektadresse;

        [System.ComponentModel.Browsable(false)]
        public bool ShowEinfamilienhaus
		{
			get => mShowEinfamilienhaus;
			set 
			{
				// Skipping unchanged values avoids a needless relayout of tlpMain.
				if (mShowEinfamilienhaus != value)
				{
					mShowEinfamilienhaus = value;
					OnShowEinfamilienhausChanged();
				}
			}
		}

		private void OnShowEinfamilienhausChanged()
		{
			// Sichtbarkeit setzen und ggf. überspringen...
			labelWohnung.Visible = !mShowEinfamilienhaus;
			rbWohnung.Visible = mShowEinfamilienhaus;
			rbEinfamilienhaus.Visible = mShowEinfamilienhaus;
			edEinfamilienhausadresse.Visible = mShowEinfamilienhaus;

			if (!mShowEinfamilienhaus)
			{
				// Forces the apartment choice so a hidden house radio cannot stay selected;
				// CheckedChanged then updates the enabled states.
				rbWohnung.Checked = true;
			}

			// ...und nachher das Layout korrigieren.
			tlpMain.PerformLayout();
			// ctrlObjektadresse spans two rows. When the option is hidden it moves up to row 4
			// beside labelWohnung and covers rows 4–5. When shown it sits at row 5 beside
			// rbWohnung and covers rows 5–6.
			if (!mShowEinfamilienhaus)
			{
				tlpMain.SetRow(ctrlObjektadresse, tlpMain.GetRow(labelWohnung));
			}
			else
			{
				tlpMain.SetRow(ctrlObjektadresse, tlpMain.GetRow(rbWohnung));
			}
		}

		private void OnAdressArtChanged(Object? sender, System.EventArgs e)
		{
			// Exactly one address input is editable at a time, matching the checked radio.
			ctrlObjektadresse.Enabled = !rbEinfamilienhaus.Checked;
			edEinfamilienhausadresse.Enabled = rbEinfamilienhaus.Checked;
		}

		public void XmlSyncFields(XmlNode? part, XmlDirection dir)
		{
			Utils.XmlSyncFields(part, dir, 
				edDerzeitigeAnschrift, 
				edMieter, edGeburtsdatum, edBeruf, 
				edVermieter, edVertretenDurch,
				edEinfamilienhausadresse);
			// The radio states are synced too, so the apartment or house choice round-trips
			// through XML.
			Utils.XmlSyncFields(part, dir, rbWohnung, rbEinfamilienhaus);
			// The nested address reads and writes its own sub-part named "Adresse" inside part.
			this.Objektadresse.XmlSyncFields(Utils.XmlGetPart(Utils.XmlGetParts(part), "Adresse"), dir);
			// Re-applies the enabled states after the radio values may have been loaded.
			OnAdressArtChanged(this, EventArgs.Empty);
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
			this.tlpMain = new TableLayoutPanel();
			this.labelWohnung = new Label();
			this.label6 = new Label();
			this.rbWohnung = new RadioButton();
			this.label7 = new Label();
			this.label9 = new Label();
			this.label10 = new Label();
			this.edVermieter = new TextBox();
			this.edVertretenDurch = new TextBox();
			this.edDerzeitigeAnschrift = new TextBox();
			this.flowLayoutPanel1 = new FlowLayoutPanel();
			this.edMieter = new TextBox();
			this.labelKomma1 = new Label();
			this.edGeburtsdatum = new TextBox();
			this.labelKomma2 = new Label();
			this.edBeruf = new TextBox();
			this.rbEinfamilienhaus = new RadioButton();
			this.edEinfamilienhausadresse = new TextBox();
			this.ctrlObjektadresse = new CtrlObjektadresse();
			this.tlpMain.SuspendLayout();
			this.flowLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// tlpMain
			// 
			this.tlpMain.AutoSize = true;
			this.tlpMain.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.tlpMain.ColumnCount = 2;
			this.tlpMain.ColumnStyles.Add(new ColumnStyle());
			this.tlpMain.ColumnStyles.Add(new ColumnStyle());
			this.tlpMain.Controls.Add(this.labelWohnung, 0, 4);
			this.tlpMain.Controls.Add(this.label6, 0, 0);
			this.tlpMain.Controls.Add(this.rbWohnung, 0, 5);
			this.tlpMain.Controls.Add(this.label7, 0, 1);
			this.tlpMain.Controls.Add(this.label9, 0, 2);
			this.tlpMain.Controls.Add(this.label10, 0, 3);
			this.tlpMain.Controls.Add(this.edVermieter, 1, 0);
			this.tlpMain.Controls.Add(this.edVertretenDurch, 1, 1);
			this.tlpMain.Controls.Add(this.edDerzeitigeAnschrift, 1, 3);
			this.tlpMain.Controls.Add(this.ctrlObjektadresse, 1, 4);
			this.tlpMain.Controls.Add(this.flowLayoutPanel1, 1, 2);
			this.tlpMain.Controls.Add(this.rbEinfamilienhaus, 0, 7);
			this.tlpMain.Controls.Add(this.edEinfamilienhausadresse, 1, 7);
			this.tlpMain.Location = new System.Drawing.Point(0, 0);
			this.tlpMain.Margin = new Padding(0);
			this.tlpMain.Name = "tlpMain";
			this.tlpMain.RowCount = 8;
			this.tlpMain.RowStyles.Add(new RowStyle());
			this.tlpMain.RowStyles.Add(new RowStyle());
			this.tlpMain.RowStyles.Add(new RowStyle());
			this.tlpMain.RowStyles.Add(new RowStyle());
			this.tlpMain.RowStyles.Add(new RowStyle());
			this.tlpMain.RowStyles.Add(new RowStyle());
			this.tlpMain.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			this.tlpMain.RowStyles.Add(new RowStyle());
			this.tlpMain.Size = new System.Drawing.Size(682, 208);
			this.tlpMain.TabIndex = 0;
			// 
			// labelWohnung
			// 
			this.labelWohnung.AutoSize = true;
			this.labelWohnung.Dock = DockStyle.Top;
			this.labelWohnung.Location = new System.Drawing.Point(3, 109);
			this.labelWohnung.Margin = new Padding(3, 5, 3, 3);
			this.labelWohnung.Name = "labelWohnung";
			this.labelWohnung.Size = new System.Drawing.Size(179, 26);
			this.labelWohnung.TabIndex = 16;
			this.labelWohnung.Text = "Adresse Wohnung:\r\n(PLZ / Ort / Straße)";
			// 
			// label6
			// 
			this.label6.Anchor = AnchorStyles.Left;
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(3, 6);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(54, 13);
			this.label6.TabIndex = 0;
			this.label6.Text = "Vermieter:";
			// 
			// rbWohnung
			// 
			this.rbWohnung.AutoSize = true;
			this.rbWohnung.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
			this.rbWohnung.Checked = true;
			this.rbWohnung.Dock = DockStyle.Top;
			this.rbWohnung.Location = new System.Drawing.Point(3, 143);
			this.rbWohnung.Margin = new Padding(3, 5, 3, 3);
			this.rbWohnung.Name = "rbWohnung";
			this.rbWohnung.Size = new System.Drawing.Size(179, 30);
			this.rbWohnung.TabIndex = 15;
			this.rbWohnung.TabStop = true;
			this.rbWohnung.Text = "Adresse Wohnung:\r\n(PLZ / Ort / Straße)";
			this.rbWohnung.UseVisualStyleBackColor = true;
			// 
			// label7
			// 
			this.label7.Anchor = AnchorStyles.Left;
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(3, 32);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(83, 13);
			this.label7.TabIndex = 2;
			this.label7.Text = "Vertreten durch:";
			// 
			// label9
			// 
			this.label9.Anchor = AnchorStyles.Left;
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(3, 58);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(179, 13);
			this.label9.TabIndex = 4;
			this.label9.Text = "Mieter (Name, Geburtsdatum, Beruf):";
			// 
			// label10
			// 
			this.label10.Anchor = AnchorStyles.Left;
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(3, 84);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(99, 13);
			this.label10.TabIndex = 6;
			this.label10.Text = "derzeitige Anschrift:";
			// 
			// edVermieter
			// 
			this.edVermieter.Location = new System.Drawing.Point(188, 3);
			this.edVermieter.Name = "edVermieter";
			this.edVermieter.Size = new System.Drawing.Size(491, 20);
			this.edVermieter.TabIndex = 1;
			// 
			// edVertretenDurch
			// 
			this.edVertretenDurch.Location = new System.Drawing.Point(188, 29);
			this.edVertretenDurch.Name = "edVertretenDurch";
			this.edVertretenDurch.Size = new System.Drawing.Size(491, 20);
			this.edVertretenDurch.TabIndex = 3;
			// 
			// edDerzeitigeAnschrift
			// 
			this.edDerzeitigeAnschrift.Location = new System.Drawing.Point(188, 81);
			this.edDerzeitigeAnschrift.Name = "edDerzeitigeAnschrift";
			this.edDerzeitigeAnschrift.Size = new System.Drawing.Size(491, 20);
			this.edDerzeitigeAnschrift.TabIndex = 7;
			// 
			// flowLayoutPanel1
			// 
			this.flowLayoutPanel1.AutoSize = true;
			this.flowLayoutPanel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.flowLayoutPanel1.Controls.Add(this.edMieter);
			this.flowLayoutPanel1.Controls.Add(this.labelKomma1);
			this.flowLayoutPanel1.Controls.Add(this.edGeburtsdatum);
			this.flowLayoutPanel1.Controls.Add(this.labelKomma2);
			this.flowLayoutPanel1.Controls.Add(this.edBeruf);
			this.flowLayoutPanel1.Location = new System.Drawing.Point(185, 52);
			this.flowLayoutPanel1.Margin = new Padding(0);
			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			this.flowLayoutPanel1.Size = new System.Drawing.Size(493, 26);
			this.flowLayoutPanel1.TabIndex = 10;
			this.flowLayoutPanel1.WrapContents = false;
			// 
			// edMieter
			// 
			this.edMieter.Location = new System.Drawing.Point(3, 3);
			this.edMieter.Margin = new Padding(3, 3, 0, 3);
			this.edMieter.Name = "edMieter";
			this.edMieter.Size = new System.Drawing.Size(206, 20);
			this.edMieter.TabIndex = 6;
			// 
			// labelKomma1
			// 
			this.labelKomma1.Anchor = AnchorStyles.Left;
			this.labelKomma1.AutoSize = true;
			this.labelKomma1.Location = new System.Drawing.Point(209, 6);
			this.labelKomma1.Margin = new Padding(0, 0, 3, 0);
			this.labelKomma1.Name = "labelKomma1";
			this.labelKomma1.Size = new System.Drawing.Size(10, 13);
			this.labelKomma1.TabIndex = 7;
			this.labelKomma1.Text = ",";
			// 
			// edGeburtsdatum
			// 
			this.edGeburtsdatum.Location = new System.Drawing.Point(225, 3);
			this.edGeburtsdatum.Margin = new Padding(3, 3, 0, 3);
			this.edGeburtsdatum.Name = "edGeburtsdatum";
			this.edGeburtsdatum.Size = new System.Drawing.Size(92, 20);
			this.edGeburtsdatum.TabIndex = 8;
			// 
			// labelKomma2
			// 
			this.labelKomma2.Anchor = AnchorStyles.Left;
			this.labelKomma2.AutoSize = true;
			this.labelKomma2.Location = new System.Drawing.Point(317, 6);
			this.labelKomma2.Margin = new Padding(0, 0, 3, 0);
			this.labelKomma2.Name = "labelKomma2";
			this.labelKomma2.Size = new System.Drawing.Size(10, 13);
			this.labelKomma2.TabIndex = 9;
			this.labelKomma2.Text = ",";
			// 
			// edBeruf
			// 
			this.edBeruf.Location = new System.Drawing.Point(333, 3);
			this.edBeruf.Name = "edBeruf";
			this.edBeruf.Size = new System.Drawing.Size(157, 20);
			this.edBeruf.TabIndex = 10;
			// 
			// rbEinfamilienhaus
			// 
			this.rbEinfamilienhaus.AutoSize = true;
			this.rbEinfamilienhaus.Location = new System.Drawing.Point(3, 185);
			this.rbEinfamilienhaus.Name = "rbEinfamilienhaus";
			this.rbEinfamilienhaus.Size = new System.Drawing.Size(142, 17);
			this.rbEinfamilienhaus.TabIndex = 14;
			this.rbEinfamilienhaus.Text = "Adresse Einfamilienhaus:";
			this.rbEinfamilienhaus.UseVisualStyleBackColor = true;
			// 
			// edEinfamilienhausadresse
			// 
			this.edEinfamilienhausadresse.Location = new System.Drawing.Point(188, 185);
			this.edEinfamilienhausadresse.Name = "edAdresseEinfamilienhaus";
			this.edEinfamilienhausadresse.Size = new System.Drawing.Size(491, 20);
			this.edEinfamilienhausadresse.TabIndex = 12;
			// 
			// ctrlObjektadresse
			// 
			this.ctrlObjektadresse.AutoSize = true;
			this.ctrlObjektadresse.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.ctrlObjektadresse.Dock = DockStyle.Fill;
			this.ctrlObjektadresse.Hausnummer = "";
			this.ctrlObjektadresse.Location = new System.Drawing.Point(185, 104);
			this.ctrlObjektadresse.Margin = new Padding(0);
			this.ctrlObjektadresse.Name = "ctrlObjektadresse";
			this.ctrlObjektadresse.ReadOnly = false;
			this.tlpMain.SetRowSpan(this.ctrlObjektadresse, 2);
			this.ctrlObjektadresse.Size = new System.Drawing.Size(497, 78);
			this.ctrlObjektadresse.Stiege = "";
			this.ctrlObjektadresse.Stock = "";
			this.ctrlObjektadresse.Strasse1 = "";
			this.ctrlObjektadresse.Strasse2 = "";
			this.ctrlObjektadresse.TabIndex = 9;
			this.ctrlObjektadresse.Tuernummer = "";
			// 
			// CtrlVertragsparteien
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.AutoSize = true;
			this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.Controls.Add(this.tlpMain);
			this.Name = "CtrlVertragsparteien";
			this.Size = new System.Drawing.Size(682, 208);
			this.tlpMain.ResumeLayout(false);
			this.tlpMain.PerformLayout();
			this.flowLayoutPanel1.ResumeLayout(false);
			this.flowLayoutPanel1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
