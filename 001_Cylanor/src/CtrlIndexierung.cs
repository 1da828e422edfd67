/*
 * A WinForms user control for entering an index series name, a base month and an index value, with
 * an optional download that fills in the value. On load, a fixed suffix of the owner's
 * registration serial number decides whether the side panel shows an upgrade note with a mail link
 * or a download button. The download fetches the 2020 consumer price index CSV and a code list
 * through WebClient and parses both with CsvReader into maps keyed by YearMonth. It asks before
 * using preliminary months, then converts the 2020 value into the chosen older series through
 * fixed chaining factors. The parse methods read the column names and URLs that the constructor
 * sets, so those must be set before either method is called.
 */
#define TRACE
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using LumenWorks.Framework.IO.Csv;
using Utilities;
using Utilities.Strings;

namespace Cylanor {
	public class CtrlIndexierung: CtrlBase, IReadOnlyIndexierung {
		/// <summary>
		/// Lets Dispose release the components container only on the first disposing call.
		/// </summary>
		private bool isDisposed;
		private IContainer? components;

		[Browsable(false)]
		public Uri? DownloadUrlVPI10 { get; protected set; }

		[Browsable(false)]
		public Uri? DownloadUrlVPI15 { get; protected set; }

		[Browsable(false)]
		public Uri? DownloadUrlVPI20 { get; protected set; }

		[Browsable(false)]
		public string? DownloadColumnMonat { get; protected set; }

		/// <summary>
		/// The type column is the first header that equals any of these names.
		/// </summary>
		[Browsable(false)]
		public ImmutableArray<string> DownloadColumnArt { get; protected set; }

		[Browsable(false)]
		public string? DownloadColumnWert { get; protected set; }

		/// <summary>
		/// Group 1 is the four-digit year and group 2 the two-digit month; a code with only a year
		/// does not match, because the pattern needs six digits.
		/// </summary>
		[Browsable(false)]
		public string? DownloadColumnMonatRegex { get; protected set; }

		/// <summary>
		/// Tried only when the monthly pattern fails; a yearly-average row is stored under month 0.
		/// </summary>
		[Browsable(false)]
		public string? DownloadColumnMonatRegexYearlyAverage { get; protected set; }

		/// <summary>
		/// Only rows whose type column equals this exact value are kept.
		/// </summary>
		[Browsable(false)]
		public string? DownloadColumnArtFilter { get; protected set; }


		/// <summary>
		/// The code list whose names mark months as preliminary.
		/// </summary>
		[Browsable(false)]
		public Uri? DownloadCodesUrl { get; protected set; }

		[Browsable(false)]
		public string? DownloadCodesColumnCode { get; protected set; }

		[Browsable(false)]
		public string? DownloadCodesColumnName { get; protected set; }

		/// <summary>
		/// Position i names the series whose chaining factor sits at position i in each factor
		/// table. For example, "VPI15" is at 13 and "VPI20" at 14, matching the base columns that
		/// Verketten accepts.
		/// </summary>
		private readonly string[] IndexNames = { string.Empty, "KHI", "LHI38", "LHI45", "VPI I", "VPI II", "VPI66", "VPI76", "VPI86", "VPI96", "VPI00", "VPI05", "VPI10", "VPI15", "VPI20" };

		/// <summary>
		/// 	Die Verkettungsfaktoren ausgehend vom VPI2010, in der Reihenfolge der Indexbezeichnungen.
		/// </summary>
		private static readonly decimal[] VerkettungsfaktorenVPI10 = { 0, 43.8550M, 43.2200M, 50.8850M, 5.7910M, 5.8100M, 4.5450M, 2.5900M, 1.6660M, 1.2740M, 1.2110M, 1.0950M, 1.0M, 0.0M,    0.0M,    0.0M,    0.0M,    0.0M,    0.0M,    0.0M,    0.0M,    0.0M,    0.0M,    0.0M,    0.0M  };

		/// <summary>
		/// 	Die Verkettungsfaktoren ausgehend vom VPI2015, in der Reihenfolge der Indexbezeichnungen.
		/// </summary>
		private static readonly decimal[] VerkettungsfaktorenVPI15 = { 0, 48.5330M, 47.8300M, 56.3130M, 6.4090M, 6.4300M, 5.0300M, 2.8660M, 1.8440M, 1.4100M, 1.3400M, 1.2120M, 1.1070M, 1.0M,    0.0M,    0.0M,    0.0M,    0.0M,    0.0M,    0.0M,    0.0M,    0.0M,    0.0M,    0.0M,    0.0M  };

		/// <summary>
		/// 	Die Verkettungsfaktoren ausgehend vom VPI2020, in der Reihenfolge der Indexbezeichnungen.
		/// </summary>
		private static readonly decimal[] VerkettungsfaktorenVPI20 = { 0, 52.5170M, 51.7560M, 60.9350M, 6.9350M, 6.9580M, 5.4430M, 3.1010M, 1.9950M, 1.526M, 1.4500M, 1.3120M, 1.1980M, 1.082M, 1.0000M, 0.0M,    0.0M,    0.0M,    0.0M,    0.0M,    0.0M,    0.0M,    0.0M,    0.0M,    0.0M  };

		/// <summary>
		/// Overwrites positions 1 to 24 with the value at sourceCol times that position's factor,
		/// rounded to one decimal with Math.Round's default to-even midpoint rule. Only base
		/// columns 12, 13 and 14 are handled; any other column returns false and leaves the list
		/// unchanged. The list needs at least 25 entries. Positions past the named series get 0.
		/// Example: values[14] = 100.0 with source 14 gives values[1] = 5251.7 and values[13] =
		/// 108.2.
		/// </summary>
		private static bool Verketten(IList<decimal> values, int sourceCol) {
			if(values is null)
				throw new ArgumentNullException(nameof(values));

			if(sourceCol == 12) {
				var source = values[12];
				for(var i = 1; i <= 24; ++i)
					values[i] = Math.Round(source * VerkettungsfaktorenVPI10[i], 1);
				return true;
			} else if(sourceCol == 13) {
				var source = values[13];
				for(var i = 1; i <= 24; ++i)
					values[i] = Math.Round(source * VerkettungsfaktorenVPI15[i], 1);
				return true;
			} else if(sourceCol == 14) {
				var source = values[14];
				for(var i = 1; i <= 24; ++i)
					values[i] = Math.Round(source * VerkettungsfaktorenVPI20[i], 1);
				return true;
			}
			return false;
		}

		/// <summary>
		/// 	Initializes a new instance of the <see cref="CtrlIndexierung"/> class.
		/// </summary>
		public CtrlIndexierung() {
			// Must run first, because the lines below use the controls it creates.
			InitializeComponent();

			#region Download-Links mit Teilen befüllen, Name der CSV-Spalte mit dem Bezugszeitraum ermitteln

			DownloadUrlVPI10 = new Uri("https://data.statistik.gv.at/data/OGD_vpi10_VPI_2010_1.csv");
			DownloadUrlVPI15 = new Uri("https://data.statistik.gv.at/data/OGD_vpi15_VPI_2015_1.csv");
			// An app setting can override the 2020 URL; only this series is downloaded by the
			// button.
			DownloadUrlVPI20 = new Uri(System.Configuration.ConfigurationManager.AppSettings["DownloadUrlVPI20"] ?? "https://data.statistik.gv.at/data/OGD_vpi20_VPI_2020_1.csv");
			DownloadColumnMonat = "C-VPIZR-0";
			DownloadColumnArt = ImmutableCollectionsMarshal.AsImmutableArray(new[] { "C-VPI5NEU-0", "C-VPI5-0", "C-VPI4-0" });
			DownloadColumnWert = "F-VPIMZBM";
			DownloadColumnMonatRegex = @"VPIZR-(\d\d\d\d)(\d\d)";
			DownloadColumnMonatRegexYearlyAverage = @"VPIZR-(\d\d\d\d)";
			DownloadColumnArtFilter = "VPI-0";

			// Also overridable by app setting, like the 2020 value URL.
			DownloadCodesUrl = new Uri(System.Configuration.ConfigurationManager.AppSettings["DownloadCodesUrl"] ?? "https://data.statistik.gv.at/data/OGD_vpi10_VPI_2010_1_C-VPIZR-0.csv");
			DownloadCodesColumnCode = "code";
			DownloadCodesColumnName = "name";
			#endregion

			SetDecimalValidator(edIndexzahl, "eine gültige Indexzahl", "0.00", null, null);

			#region Bezugsmonat validieren
			edBezugsmonat.Validating += OnYearMonthValidating;
			edBezugsmonat.Validated += OnYearMonthValidated;
			#endregion

			// Writes the combo box text, since Indexbezeichnung maps straight onto it.
			Indexbezeichnung = "VPI20";
		}

		protected override void Dispose(bool disposing) {
			try {
				if(disposing && !isDisposed) {
					components?.Dispose();
				}
				// Marked as disposed even when disposing is false; the finally block still calls
				// base.Dispose if disposal throws.
				isDisposed = true;
			} finally {
				base.Dispose(disposing);
			}
		}

		/// <summary>
		/// 	Die Bezeichnung des Index
		/// </summary>
		[Browsable(false)]
		public string Indexbezeichnung {
			get {
				// Free text typed into the combo box is returned as is; the download step
				// upper-cases and trims it before lookup.
				return cmbIndex.Text;
			}

			set {
				cmbIndex.Text = value;
			}
		}

		[Browsable(false)]
		public YearMonth? Bezugsmonat {
			get {
				// Blank and unparsable text both give null, so callers cannot tell them apart.
				if(string.IsNullOrWhiteSpace(edBezugsmonat.Text))
					return null;

				if(YearMonth.TryParse(edBezugsmonat.Text, out var result, CultureInfo.CurrentCulture))
					return result;

				return null;
			}

			set {
				edBezugsmonat.Text = value.ToString("MM.yyyy", CultureInfo.CurrentCulture, "");
			}
		}

		[Browsable(false)]
		public decimal? Indexzahl {
			get {
				if(string.IsNullOrWhiteSpace(edIndexzahl.Text))
					return null;

				// Parses with the current culture, like the setter formats, so the decimal
				// separator follows the user's settings.
				if(decimal.TryParse(edIndexzahl.Text, out var val))
					return val;

				return null;
			}

			set {
				edIndexzahl.Text = value.ToString("0.00", CultureInfo.CurrentCulture, "");
			}
		}

		public void XmlSyncFields(XmlNode part, XmlDirection dir) {
			Utils.XmlSyncFields(part, dir,
				cmbIndex,
				edIndexzahl,
				edBezugsmonat
			);
		}

		protected override void OnLoad(EventArgs e) {
			base.OnLoad(e);

			// Outside a running form owned by MainForm, the designer's placeholder panel stays
			// unchanged.
			if(DesignMode)
				return;

			var f = FindForm();
			if(f == null)
				return;

			if(!(f.Owner is MainForm mainForm))
				return;

			// A null serial number compares as an empty string, which leads to the download button
			// below.
			if((mainForm.Registration.Seriennummer?.SafeSubstring(6)??"") == "DRAVOTIX") {
				linkLabel1.Text = "Holen Sie sich ein Upgrade und nutzen Sie die Möglichkeit Indexzahlen für den angegebenen Bezugsmonat automatisch ausfüllen zu lassen.\n\nHier anfragen: ";
				// Taken before the link text is appended, so the link area covers exactly the
				// appended text.
				var index = linkLabel1.Text.Length;
				const string LINK = "Kontakt zum DRAVOTIX Team";
				linkLabel1.Text += LINK;
				linkLabel1.Links.Clear();
				linkLabel1.Links.Add(index, LINK.Length, "mailto:support@dravotix.example?subject=CYLANOR: Anfrage für Index-Funktion");
				linkLabel1.LinkClicked += (sender, args) => {
					Process.Start(args.Link.LinkData.ToString());
				};
				// Mono's LinkLabel shifts the clip of its text by the padding twice, which cuts the text's
				// left and top edge, so the panel takes the padding. Mono's TableLayout leaves a control
				// that spans all rows out of the row heights, so the rows get the height the text needs
				// with Mono's fonts (plus the panel's padding and border).
				if(Type.GetType("Mono.Runtime") != null) {
					panelInfo.Padding = linkLabel1.Padding;
					linkLabel1.MinimumSize = new Size(linkLabel1.MinimumSize.Width - linkLabel1.Padding.Horizontal, 0);
					linkLabel1.Padding = Padding.Empty;
					tableLayoutPanel1.MinimumSize = new Size(0, linkLabel1.GetPreferredSize(linkLabel1.MinimumSize).Height + panelInfo.Padding.Vertical + 2);
				}
				// Keeps the note; every other case falls through and swaps the note for the
				// download button.
				return;
			}
			// Replaces the yellow, bordered note with a plain panel that holds only the button.
			panelInfo.Controls.Clear();
			panelInfo.BackColor = SystemColors.Control;
			panelInfo.BorderStyle = BorderStyle.None;

			var btnDl = new Button() { Text = "Indexzahl\nherunterladen", AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink };
			btnDl.Click += OnDownloadClick;
			panelInfo.Controls.Add(btnDl);
		}

		private void OnDownloadClick(object sender, EventArgs e) {
			Trace.WriteLine("starting dl");
			if(!YearMonth.TryParse(edBezugsmonat.Text, out var bezugsmonat, CultureInfo.CurrentCulture)) {
				MessageBox.Show("Der Bezungsmonat muss im Format yyyy.MM oder MM.yyyy (beliebige Trennzeichen) eingegeben werden.");
				return;
			}

			// Example: " vpi15" becomes "VPI15" and maps to position 13.
			var index = Array.IndexOf(IndexNames, Indexbezeichnung.ToUpper(CultureInfo.InvariantCulture).Trim());
			if(index == -1) {
				MessageBox.Show(@"Die Indexbezeichnung entspricht keiner der für den Download verfügbaren Indexbezeichnungen");
				return;
			}

			// Only the 2020 series is fetched whatever series is chosen; older series are derived
			// from it by chaining.
			var werteVPI20 = GetIndexwerteFromStatistikAt(DownloadUrlVPI20!);

			// A failed code list yields null, which only skips the preliminary-value question
			// below.
			var codesVPI20 = GetCodesFromStatistikAt();

			// A failed download or a missing month is only traced; the user sees no message.
			if(werteVPI20 == null) {
				Trace.WriteLine("werteVPI20 == null");
				return;
			}

			if(!werteVPI20.ContainsKey(bezugsmonat)) {
				Trace.WriteLine("!werteVPI20.ContainsKey(ym)");
				return;
			}

			if(codesVPI20 != null) {
				if(codesVPI20.ContainsKey(bezugsmonat)) {
					// The Value of the pair is the preliminary flag from the code list.
					if(codesVPI20[bezugsmonat].Value) {
						// vorläufig
						if(MessageBox.Show($"Die Werte für den Monat {bezugsmonat.ToShortString()} sind vorläufige Werte. {Environment.NewLine}{Environment.NewLine}Trotzdem herunterladen?", "Vorläufige Werte", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) {
							return;
						}
					}
				}
			}

			// Builds 25 zero entries so Verketten can fill positions 1 to 24, with the 2020 value
			// at its base position 14.
			var raw = new List<decimal> {0};
			for(var i = 1; i <= 24; ++i)
				raw.Add(decimal.Zero);
			raw[14] = werteVPI20[bezugsmonat];
			Verketten(raw, 14);
			// Example: a 2020 value of 110.0 with "VPI15" chosen gives round(110.0 × 1.082, 1) =
			// 119.0.
			Indexzahl = raw[index];
		}

		/// <summary>
		/// Posts an empty form to the code list URL and reads a semicolon-separated CSV with a
		/// header row. Returns null on a WebException or when a needed column is missing. A
		/// repeated code makes Dictionary.Add throw, and that exception is not caught here.
		/// </summary>
		public Dictionary<YearMonth, KeyValuePair<string, bool>>? GetCodesFromStatistikAt() {
			using(var wc = new WebClient()) {
				var values = new System.Collections.Specialized.NameValueCollection();
				var result = new Dictionary<YearMonth, KeyValuePair<string, bool>>();

				byte[] resp;
				try {
					resp = wc.UploadValues(DownloadCodesUrl!, values);
				} catch(WebException ex) {
					Trace.WriteLine(ex.Message);
					return null;
				}
				using(var stream = new MemoryStream(resp)) {
					// The false argument turns off byte order mark detection, so the text is read
					// as UTF-8.
					using(TextReader tr = new StreamReader(stream, false)) {
						using(var reader = new CsvReader(tr, true, ';')) {
							var headers = reader.GetFieldHeaders();

							var colcode = Array.FindIndex(headers, s => s == DownloadCodesColumnCode);
							var colname = Array.FindIndex(headers, s => s == DownloadCodesColumnName);
							if(colcode < 0 || colname < 0)
								return null;

							while(reader.ReadNextRecord()) {
								// The code column is matched with the same month pattern that the
								// value CSV uses.
								var mMonat = Regex.Match(reader[colcode], DownloadColumnMonatRegex!);
								if(mMonat != null && mMonat.Success) {
									if(int.TryParse(mMonat.Groups[1].Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out var year)) {
										if(int.TryParse(mMonat.Groups[2].Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out var month)) {
											var name = reader[colname];
											// A name whose upper-case form contains "(VORL" marks
											// the month as preliminary.
											var vorlaeufig = name.ToUpper(CultureInfo.InvariantCulture).Contains("(VORL"); // Vorläufige Werte, VORL
											result.Add(new YearMonth(year, month), new KeyValuePair<string, bool>(name, vorlaeufig));
										}
									}
								} else {
									// When the yearly pattern also fails, group 1 is empty,
									// TryParse fails and the row is skipped.
									mMonat = Regex.Match(reader[colcode], DownloadColumnMonatRegexYearlyAverage!);
									if(int.TryParse(mMonat.Groups[1].Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out var year)) {
										var name = reader[colname];
										var vorlaeufig = name.ToUpper(CultureInfo.InvariantCulture).Contains("(VORL"); // Vorläufige Werte, VORL
										result.Add(new YearMonth(year, 0), new KeyValuePair<string, bool>(name, vorlaeufig));
									}
								}
							}
						}
					}
				}
				return result;
			}
		}

		/// <summary>
		/// Returns month-to-value pairs for the overall index rows, or null on a WebException, a
		/// regex timeout or missing columns. Other exceptions propagate, including the one from a
		/// repeated month. The ServicePointManager settings are process-wide, so they also apply to
		/// every later connection in the process.
		/// </summary>
		public Dictionary<YearMonth, decimal>? GetIndexwerteFromStatistikAt(Uri downloadUrl) {
			ServicePointManager.Expect100Continue = true;
			ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

			using(var wc = new WebClient()) {
				var values = new System.Collections.Specialized.NameValueCollection();
				try {
					var resp = wc.UploadValues(downloadUrl, values);
					var result = new Dictionary<YearMonth, decimal>();
					using(var reader = new CsvReader(new StreamReader(new MemoryStream(resp), false), true, ';')) {
						var count = reader.FieldCount;
						var headers = reader.GetFieldHeaders();

						var colmonat = Array.FindIndex(headers, s => s == DownloadColumnMonat);
						// Any of the accepted type header names will do, since the header names
						// differ between files.
						var colart = Array.FindIndex(headers, s => DownloadColumnArt.Contains(s));
						var colwert = Array.FindIndex(headers, s => s == DownloadColumnWert);
						// Missing columns are traced and no values are returned.
						if(colmonat < 0 || colart < 0 || colwert < 0) {
							Trace.WriteLine("colMonat = " + colmonat);
							Trace.WriteLine("colArt = " + colart);
							Trace.WriteLine("colWert = " + colwert);
							return null;
						}

						while(reader.ReadNextRecord()) {
							var mMonat = Regex.Match(reader[colmonat], DownloadColumnMonatRegex!);
							if(mMonat != null && mMonat.Success) {
								// Rows for other index types share the same months and would
								// otherwise collide in the dictionary.
								if(reader[colart] == DownloadColumnArtFilter) {
									if(int.TryParse(mMonat.Groups[1].Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out var year)) {
										if(int.TryParse(mMonat.Groups[2].Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out var month)) {
											// The data writes its values with a decimal comma,
											// whatever the user's settings.
											if(decimal.TryParse(reader[colwert], NumberStyles.Number, CultureInfo.GetCultureInfo("de-AT"), out var v))
												result.Add(new YearMonth(year, month), v);
										}
									}
								}
							} else { // Jahresdurchschnitt
								// Yearly averages go under month 0, so they never collide with a
								// real month.
								mMonat = Regex.Match(reader[colmonat], DownloadColumnMonatRegexYearlyAverage!);
								if(mMonat != null && mMonat.Success && reader[colart] == DownloadColumnArtFilter) {

									if(int.TryParse(mMonat.Groups[1].Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out var year)) {
										if(decimal.TryParse(reader[colwert], NumberStyles.Number, CultureInfo.GetCultureInfo("de-AT"), out var v))
											result.Add(new YearMonth(year, 0), v);
									}
								}
							}
						}
					}

					return result;
				} catch(Exception ex) when(ex is WebException || ex is RegexMatchTimeoutException) {
					Trace.WriteLine(ex.Message);
					return null;
				}
			}
		}

#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.label1 = new System.Windows.Forms.Label();
			this.edIndexzahl = new System.Windows.Forms.TextBox();
			this.labelIndex = new System.Windows.Forms.Label();
			this.labelBezugsmonat = new System.Windows.Forms.Label();
			this.cmbIndex = new System.Windows.Forms.ComboBox();
			this.edBezugsmonat = new System.Windows.Forms.TextBox();
			this.panelInfo = new System.Windows.Forms.Panel();
			this.linkLabel1 = new System.Windows.Forms.LinkLabel();
			this.tableLayoutPanel1.SuspendLayout();
			this.panelInfo.SuspendLayout();
			this.SuspendLayout();
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.AutoSize = true;
			this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanel1.ColumnCount = 3;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel1.Controls.Add(this.label1, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.edIndexzahl, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.labelIndex, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.labelBezugsmonat, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.cmbIndex, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.edBezugsmonat, 1, 1);
			this.tableLayoutPanel1.Controls.Add(this.panelInfo, 2, 0);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 3;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.Size = new System.Drawing.Size(638, 79);
			this.tableLayoutPanel1.TabIndex = 0;
			// 
			// label1
			// 
			this.label1.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(3, 59);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(55, 13);
			this.label1.TabIndex = 4;
			this.label1.Text = "Indexzahl:";
			// 
			// edIndexzahl
			// 
			this.edIndexzahl.Location = new System.Drawing.Point(241, 56);
			this.edIndexzahl.Name = "edIndexzahl";
			this.edIndexzahl.Size = new System.Drawing.Size(59, 20);
			this.edIndexzahl.TabIndex = 5;
			// 
			// labelIndex
			// 
			this.labelIndex.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.labelIndex.AutoSize = true;
			this.labelIndex.Location = new System.Drawing.Point(3, 7);
			this.labelIndex.Name = "labelIndex";
			this.labelIndex.Size = new System.Drawing.Size(36, 13);
			this.labelIndex.TabIndex = 0;
			this.labelIndex.Text = "Index:";
			// 
			// labelBezugsmonat
			// 
			this.labelBezugsmonat.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.labelBezugsmonat.AutoSize = true;
			this.labelBezugsmonat.Location = new System.Drawing.Point(3, 33);
			this.labelBezugsmonat.Name = "labelBezugsmonat";
			this.labelBezugsmonat.Size = new System.Drawing.Size(232, 13);
			this.labelBezugsmonat.TabIndex = 2;
			this.labelBezugsmonat.Text = "Bezugsmonat (Indexbasis) in der Form MM.JJJJ:";
			// 
			// cmbIndex
			// 
			this.cmbIndex.FormattingEnabled = true;
			this.cmbIndex.Items.AddRange(new object[] {
				"VPI20",
				"VPI15",
				"VPI10",
				"VPI05",
				"VPI00",
				"VPI96",
				"VPI86",
				"VPI76",
				"VPI66",
				"VPI II",
				"VPI I",
				"LHI45",
				"LHI38",
				"KHI"});
			this.cmbIndex.Location = new System.Drawing.Point(241, 3);
			this.cmbIndex.MaxDropDownItems = 10;
			this.cmbIndex.Name = "cmbIndex";
			this.cmbIndex.Size = new System.Drawing.Size(94, 21);
			this.cmbIndex.TabIndex = 1;
			// 
			// edBezugsmonat
			// 
			this.edBezugsmonat.Location = new System.Drawing.Point(241, 30);
			this.edBezugsmonat.Name = "edBezugsmonat";
			this.edBezugsmonat.Size = new System.Drawing.Size(94, 20);
			this.edBezugsmonat.TabIndex = 3;
			// 
			// panelInfo
			// 
			this.panelInfo.AutoSize = true;
			this.panelInfo.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.panelInfo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			this.panelInfo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelInfo.Controls.Add(this.linkLabel1);
			this.panelInfo.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelInfo.Location = new System.Drawing.Point(338, 0);
			this.panelInfo.Margin = new System.Windows.Forms.Padding(0);
			this.panelInfo.MinimumSize = new System.Drawing.Size(300, 60);
			this.panelInfo.Name = "panelInfo";
			this.tableLayoutPanel1.SetRowSpan(this.panelInfo, 3);
			this.panelInfo.Size = new System.Drawing.Size(300, 79);
			this.panelInfo.TabIndex = 6;
			// 
			// linkLabel1
			// 
			this.linkLabel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.linkLabel1.LinkColor = System.Drawing.Color.Red;
			this.linkLabel1.Location = new System.Drawing.Point(0, 0);
			this.linkLabel1.Margin = new System.Windows.Forms.Padding(5);
			this.linkLabel1.MinimumSize = new System.Drawing.Size(300, 0);
			this.linkLabel1.Name = "linkLabel1";
			this.linkLabel1.Padding = new System.Windows.Forms.Padding(5);
			this.linkLabel1.Size = new System.Drawing.Size(300, 77);
			this.linkLabel1.TabIndex = 0;
			this.linkLabel1.TabStop = true;
			this.linkLabel1.Text = "labelInfo";
			this.linkLabel1.VisitedLinkColor = System.Drawing.Color.Red;
			// 
			// CtrlIndexierung
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.Controls.Add(this.tableLayoutPanel1);
			this.Name = "CtrlIndexierung";
			this.Size = new System.Drawing.Size(638, 79);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.panelInfo.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		/// <summary>
		/// OnLoad either keeps panelInfo's link note or empties it and adds the download button;
		/// the designer has it span all three rows of the table.
		/// </summary>
		private System.Windows.Forms.Panel panelInfo;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label labelBezugsmonat;
		private System.Windows.Forms.TextBox edBezugsmonat;
		private System.Windows.Forms.ComboBox cmbIndex;
		private System.Windows.Forms.TextBox edIndexzahl;
		private System.Windows.Forms.Label labelIndex;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.LinkLabel linkLabel1;
	}
}
