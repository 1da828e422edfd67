/*
 * Adds an addendum sheet and the output routines to the contract printer. The nested style class
 * registers named MigraDoc styles on the document, and AppendBeiblatt uses them for titles, form
 * text and filled-in values. AppendBeiblatt adds a new page with a title, address tables, optional
 * numbered house rules read from resources, an inventory list and a signature block, and returns
 * the instance for chaining. Print lays out whatever has been appended so far, then saves, prints
 * or previews it according to the chosen mode.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Resources;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;
using MigraDocCore.Rendering;
using MigraDoc.Rendering.Printing;
using MigraDoc.RtfRendering;
using PdfSharpCore.Pdf;
using Utilities;
using Utilities.MigraDoc;
using Utilities.Strings;
using DO = MigraDocCore.DocumentObjectModel;
using Document = MigraDocCore.DocumentObjectModel.Document;
using Paragraph = MigraDocCore.DocumentObjectModel.Paragraph;
using SizeType = Utilities.MigraDoc.SizeType;
using Table = MigraDocCore.DocumentObjectModel.Tables.Table;
using Unit = MigraDocCore.DocumentObjectModel.Unit;

namespace Cylanor {

	public sealed partial class PrintVertrag {

		public partial class DocumentStyles {

			/// <summary>
			/// These are shared static templates, so every style that uses one takes a Clone; a
			/// change to one style's font then leaves the template and the other styles unchanged.
			/// </summary>
			private static readonly Font TextFont = new Font("Trebuchet MS", Unit.FromPoint(8.0));
			private static readonly Font InputFont = new Font("Arial Unicode MS", Unit.FromPoint(8.0));
			private static readonly Font TitleFont = new Font("Trebuchet MS", Unit.FromPoint(20.0));
			private const string MDStyle_Title = "CV_Titel";
			private const string MDStyle_HeadingBase = "CV_Ueberschrift";
			private const string MDStyle_Heading1 = "CV_Ueberschrift1";
			private const string MDStyle_Footer = "CV_Footer";
			private const string MDStyle_FooterGray = "CV_FooterGray";
			/// <summary>
			/// Only the text and input style names are internal, so code outside this class can
			/// refer to those two styles by name.
			/// </summary>
			internal const string MDStyle_Text = "CV_Vordruck";
			private const string MDStyle_TextBold = "CV_VordruckFett";
			private const string MDStyle_TextStrikeThrough = "CV_VordruckDurchgestrichen";
			internal const string MDStyle_Input = "CV_Eingaben";
			private const string MDStyle_SmallText = "CV_SmallText";

			public Style Text { get; }
			public Style BoldText { get; }
			public Style StrikeThroughText { get; }
			public Style InputText { get; }
			public Style SmallText { get; }

			public Style Title { get; }
			public Style Heading1 { get; }
			public IReadOnlyList<Style> Headings { get; }

			public Style Footer { get; }
			public Style FooterGray { get; }

			/// <summary>
			/// The order of AddStyle calls matters because each style names a base that must
			/// already be registered. For example, SmallText derives from MDStyle_Text, and
			/// FooterGray derives from MDStyle_Footer.
			/// </summary>
			public DocumentStyles(Document doc) {
				doc.Styles.SetStandardStyles();
				doc.Styles[StyleNames.Normal].Font = TextFont.Clone();
				doc.Styles[StyleNames.Normal].Font.Color = Colors.Black;

				Text = doc.AddStyle(MDStyle_Text, doc.Styles.Normal, s => { });

				SmallText = doc.AddStyle(MDStyle_SmallText, MDStyle_Text, s => {
					// The size is relative to the inherited size, so the 8 pt base text becomes 6
					// pt.
					s.Font.Size -= 2;
				});

				Footer = doc.AddStyle(MDStyle_Footer, DO.StyleNames.Footer, s => {
					// clear: false keeps any tab stops inherited from the built-in footer style
					// and adds the standard ones.
					s.ParagraphFormat.SetStandardTabulators(doc.DefaultPageSetup, clear: false);
				});
				FooterGray = doc.AddStyle(MDStyle_FooterGray, MDStyle_Footer, s => {
					s.Font.Color = Colors.DarkGray;
					s.ParagraphFormat.SetStandardTabulators(doc.DefaultPageSetup, clear: false);
				});

				BoldText = doc.AddStyle(MDStyle_TextBold, MDStyle_Text, s => s.Font.Bold = true);

				StrikeThroughText = doc.AddStyle(MDStyle_TextStrikeThrough, MDStyle_Text, s => s.Font.Strikethrough = DO.Strikethrough.Single);

				InputText = doc.AddStyle(MDStyle_Input, doc.Styles.Normal, s => {
					s.Font = InputFont.Clone();
					s.Font.Color = Colors.MidnightBlue;
				});

				// The style is based on the built-in Heading2 for its outline behaviour, but its
				// font is swapped for the body text font made bold. KeepWithNext stops a heading
				// from being left alone at the bottom of a page.
				Heading1 = doc.AddStyle(MDStyle_Heading1, StyleNames.Heading2, s => {
					s.Font = TextFont.Clone();
					s.Font.Bold = true;
					s.Font.Color = Colors.Black;
					s.ParagraphFormat.Alignment = ParagraphAlignment.Center;
					s.ParagraphFormat.SpaceBefore = Unit.FromMillimeter(3);
					s.ParagraphFormat.SpaceAfter = Unit.FromMillimeter(2);
					s.ParagraphFormat.KeepTogether = true;
					s.ParagraphFormat.KeepWithNext = true;
				});

				Title = doc.AddStyle(MDStyle_Title, StyleNames.Heading1, s => {
					s.Font = TitleFont.Clone();
					s.Font.Bold = true;
					s.Font.Color = Colors.Black;
					s.ParagraphFormat.Alignment = ParagraphAlignment.Center;
					s.ParagraphFormat.KeepTogether = true;
					s.ParagraphFormat.KeepWithNext = true;
				});

				// Title is at index 0 and Heading1 is at index 1.
				Headings = new[] { Title, Heading1 };
			}
		}

		/// <summary>
		/// This is the width of the number column in the house-rules table.
		/// </summary>
		private static readonly Unit NumberingColumnWidth = Unit.FromMillimeter(6);

		public PrintVertrag AppendBeiblatt(IReadOnlyBeiblatt beiblatt) {
			if (beiblatt == null) throw new ArgumentNullException(nameof(beiblatt));

			// The addendum always starts on a new page.
			Document.LastSection.AddPageBreak();

			Document.LastSection.AddParagraph(Styles.Title, "Beiblatt");
			Document.LastSection.AddParagraph(Styles.Text, par => {
				par.AddFormattedText(Styles.Text, "zu dem am ");
				// The contract date is printed as dd.MM.yyyy, or as an empty string when no date
				// is set.
				par.AddFormattedTextInput(Styles.InputText, NullableUtils.ToString(beiblatt.Datum, "dd.MM.yyyy", CultureInfo.CurrentCulture, ""), 14, ParagraphAlignment.Center);
				// The noun in the sentence depends on the contract type: MV_Geschaeft gives "den
				// Mietgegenstand", and any other type gives "die Wohnung".
				var art = MietvertragArt == MV_Geschaeft ? "den Mietgegenstand" : "die Wohnung";
				string text = string.Format(CultureInfo.CurrentCulture, "geschlossenen Mietvertrag über {0} im Hause", art);
				par.AddFormattedText(text);
			});

			{
				// The first column has zero width, and the street goes in the third column.
				// AutoSizeColumns then spreads the print-area width over the two Fill columns.
				var tbl = Document.LastSection.CreateTable(3).WithColumn(0, _ => { _.Width = 0; }).AppendRow(row => {
					row.SetCellText(2, beiblatt.Strasse1, false, true);
				});

				new ColumnAttributesList()
					.Append(tbl.Columns[0], 0, 0, SizeType.FixedWidth, 1)
					.Append(tbl.Columns[1], 0, 0, SizeType.Fill, 1)
					.Append(tbl.Columns[2], 0, 0, SizeType.Fill, 1)
					.AutoSizeColumns(Utilities.MigraDoc.Utils.GetPrintAreaWidth(Document.LastSection.PageSetup));
			}

			{
				// Labels and values alternate in the ten columns. The value columns 3, 5, 7 and 9
				// are set to 10 mm and kept FixedWidth. The label columns size to their text
				// (Auto), and column 1, which holds the second street line, takes the remaining
				// width.
				var tbl = Document.LastSection.CreateTable(10, column0Width: Unit.FromMillimeter(1.5));
				tbl.Columns[0].Width = 0;
				tbl.Columns[1].Width = Unit.FromMillimeter(10);

				Utilities.MigraDoc.Utils.AddRow(tbl, row => {
					row.SetCellText(1, beiblatt.Strasse2, false, true);
					row.SetCellText(2, MigraDocPrintTexte.MietgegenstandText2a, true, false);
					row.SetCellText(3, beiblatt.Hausnummer, false, true, ParagraphAlignment.Center);

					tbl.Columns[3].Width = Unit.FromMillimeter(10);
					row.SetCellText(4, MigraDocPrintTexte.MietgegenstandText2b, true, false);
					row.SetCellText(5, beiblatt.Stiege, false, true, ParagraphAlignment.Center);

					tbl.Columns[5].Width = Unit.FromMillimeter(10);
					row.SetCellText(6, MigraDocPrintTexte.MietgegenstandText2c, true, false);
					row.SetCellText(7, beiblatt.Stock, false, true, ParagraphAlignment.Center);

					tbl.Columns[7].Width = Unit.FromMillimeter(10);
					row.SetCellText(8, MigraDocPrintTexte.MietgegenstandText2d, true, false);
					row.SetCellText(9, beiblatt.Tuernummer, false, true, ParagraphAlignment.Center);

					tbl.Columns[9].Width = Unit.FromMillimeter(10);
				});

				new ColumnAttributesList()
					.Append(tbl.Columns[0], 0, 0, SizeType.FixedWidth, 1)
					.Append(tbl.Columns[1], 0, 0, SizeType.Fill, 1)
					.Append(tbl.Columns[2], 0, 0, SizeType.Auto, 1)
					.Append(tbl.Columns[3], 0, 0, SizeType.FixedWidth, 1)
					.Append(tbl.Columns[4], 0, 0, SizeType.Auto, 1)
					.Append(tbl.Columns[5], 0, 0, SizeType.FixedWidth, 1)
					.Append(tbl.Columns[6], 0, 0, SizeType.Auto, 1)
					.Append(tbl.Columns[7], 0, 0, SizeType.FixedWidth, 1)
					.Append(tbl.Columns[8], 0, 0, SizeType.Auto, 1)
					.Append(tbl.Columns[9], 0, 0, SizeType.FixedWidth, 1)
					.AutoSizeColumns(Utilities.MigraDoc.Utils.GetPrintAreaWidth(Document.LastSection.PageSetup));
			}

			ResourceManager resources = MigraDocPrintTexte.ResourceManager;

			if (beiblatt.HausordnungDrucken) {
				AddHeading(Document.LastSection, "Hausordnung", 1);
				Document.LastSection.AddParagraph(Styles.Text, par => {
					par.AddFormattedText(Styles.Text, "zu deren Einhaltung sich der Mieter verpflichtet");
				});

				Table tbl = Document.LastSection.CreateTable(2);
				tbl.BottomPadding = Styles.Text.ParagraphFormat.SpaceAfter;
				tbl.Columns[0].Width = NumberingColumnWidth;
				tbl.Columns[1].Width = Unit.FromMillimeter(10);
				// The loop reads resource keys BeiblattAbsatz1, BeiblattAbsatz2 and so on, and
				// stops at the first key that returns null or throws. Each string it finds becomes
				// one numbered row; if keys 1 to 12 exist, 12 rows are added and the loop ends at
				// 13.
				for (var i = 1; true; i++) {
					try {
						string text = resources.GetString("BeiblattAbsatz" + i.ToString(CultureInfo.InvariantCulture), CultureInfo.CurrentCulture);
						if (text == null) break;
						// A single resource entry can span several lines. Each line becomes its
						// own justified paragraph inside the same cell.
						var text_pars = Regex.Split(text, Environment.NewLine);
						Utilities.MigraDoc.Utils.AddRow(tbl, row => {
							// The row number comes from IncNumbering and is followed by a period,
							// for example "3.".
							row.SetCellText(0, IncNumbering(1, 1).ToString(CultureInfo.CurrentCulture) + ".", false, false);
							foreach (string t in text_pars) {
								row.Cells[1].AddParagraph(Styles.Text, par => {
									par.Format.Alignment = ParagraphAlignment.Justify;
									par.AddFormattedText(Styles.Text, t);
								});
							}
						});
					} catch {
						break;
					}
				}

				new ColumnAttributesList()
					.Append(tbl.Columns[0], 0, 0, SizeType.FixedWidth, 1)
					.Append(tbl.Columns[1], 0, 0, SizeType.Fill, 1)
					.AutoSizeColumns(Utilities.MigraDoc.Utils.GetPrintAreaWidth(Document.LastSection.PageSetup));
			}

			{
				// The inventory section is always added, even when the inventory text is empty.
				string text = beiblatt.Inventar;
				AddHeading(Document.LastSection, "Inventarliste", 1);
				Document.LastSection.AddParagraph(Styles.Text, par => {
					par.AddFormattedText(Styles.Text, "Mitvermietetes Inventar");
				});
				Document.LastSection.AddParagraph(Styles.InputText, par => {
					par.AddFormattedText(Styles.InputText, text);
				});
			}

			// The signature block uses the place and date stored on the addendum.
			AppendUnterschrift(beiblatt.Ort, beiblatt.Datum, false, null);

			return this;
		}

		public bool Print(PrintMode mode) {
			// A single DocumentRenderer is prepared once and shared: the PDF renderer uses it for
			// layout, and the print documents reuse it. The PDF renderer works on a clone of the
			// document. Rendering runs in every mode because the print dialog needs PageCount.
			var documentRenderer = new DocumentRenderer(Document);
			var pdfRenderer = new PdfDocumentRenderer(unicode: true) {
				Document = Document.Clone(),
				DocumentRenderer = documentRenderer
			};
			documentRenderer.PrepareDocument();
			pdfRenderer.RenderDocument();

			var mvtext = MietvertragArt;
			// The contract type is used in the suggested file name. For MV_Angemessen, it is
			// replaced by "frei" when the scope is a partial or a full exemption.
			if (MietvertragArt == MV_Angemessen) {
				if (Anwendungsbereich == Anwendungsbereich.Teilanwendungsbereich || Anwendungsbereich == Anwendungsbereich.Vollausnahmebereich) mvtext = "frei";
			}
			string rtftext = string.Empty;
			// The RTF filter is offered only when the serial number's substring from index 6
			// differs from the fixed comparison string.
			if (Seriennummer.SafeSubstring(6) != "DRAVOTIX") rtftext = "|RTF-Dateien|*.rtf";
			switch (mode) {
				case PrintMode.PDF: {
					using (var saveFileDialog = new SaveFileDialog() { FileName = $"Mietvertrag ({mvtext}).pdf", Filter = "PDF-Dateien|*.pdf" + rtftext + "|Alle Dateien|*.*", RestoreDirectory = true }) {
						if (saveFileDialog.ShowDialog() == DialogResult.OK) {
							// The chosen extension decides the output. ".pdf" saves the rendered
							// PDF, ".rtf" renders the document with the RTF renderer into the same
							// folder, and any other extension returns false. Cancelling the dialog
							// falls through and returns true.
							if (string.Equals(Path.GetExtension(saveFileDialog.FileName), ".pdf", StringComparison.OrdinalIgnoreCase)) {
								pdfRenderer.Save(saveFileDialog.FileName);
								return true;
							} else if (string.Equals(Path.GetExtension(saveFileDialog.FileName), ".rtf", StringComparison.OrdinalIgnoreCase)) {
								new RtfDocumentRenderer().Render(Document, saveFileDialog.FileName, Path.GetDirectoryName(saveFileDialog.FileName));
								return true;
							} else {
								return false;
							}
						}
					}
					return true;
				}
				case PrintMode.Quick: {
					using (var printDocument = new MigraDocPrintDocument() {
						Renderer = documentRenderer,
						PrinterSettings = new PrinterSettings(),
					}) {
						printDocument.Print();
					}
					return true;
				}
				case PrintMode.PrintDialog: {
					using (var printDialog = new PrintDialog() { AllowCurrentPage = false, AllowSelection = false, AllowSomePages = true, AllowPrintToFile = false }) {
						// The page range runs from 1 to the rendered page count, and the whole
						// range is preselected.
						printDialog.PrinterSettings.MinimumPage = 1;
						printDialog.PrinterSettings.MaximumPage = pdfRenderer.PageCount;
						printDialog.PrinterSettings.FromPage = printDialog.PrinterSettings.MinimumPage;
						printDialog.PrinterSettings.ToPage = printDialog.PrinterSettings.MaximumPage;
						if (printDialog.ShowDialog() == DialogResult.OK) {
							// Copies are handled by the loop below rather than by the printer.
							// Copies is reset to 1, and Print is called once per requested copy,
							// so 3 copies produce three separate one-copy jobs.
							short copies = printDialog.PrinterSettings.Copies;
							printDialog.PrinterSettings.Copies = 1;
							using (var printDocument = new MigraDocPrintDocument() {
								Renderer = documentRenderer,
								PrinterSettings = printDialog.PrinterSettings
							}) {
								for (int i = 0; i < copies; i++) {
									printDocument.Print();
								}
							}
							return true;
						}
					}
					return true;
				}
				case PrintMode.PrintPreview: {
					// The preview receives the live document, not the PDF rendered above.
					using (var preview = new FormPdfPrintPreview(null, null) { Document = Document }) {
						preview.ShowDialog();
					}
					return true;
				}
			}
			// Only a mode not handled by the switch reaches this line.
			return false;
		}

		/// <summary>
		/// The count is formatted in the current culture, and "e" is appended when the count is
		/// above 1. For example, (1, "X") gives "1 X" and (3, "X") gives "3 Xe"; a count of 0 or
		/// less also gets no suffix.
		/// </summary>
		internal static KeyValuePair<int, string> AnzahlText(int anzahl, string text) {
			return new KeyValuePair<int, string>(anzahl, anzahl.ToString(CultureInfo.CurrentCulture) + " " + text + (anzahl > 1 ? "e" : ""));
		}
	}
}
