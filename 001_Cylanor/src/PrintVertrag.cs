/*
 * Builds the print layout of a rental contract as a MigraDoc document, one block after another.
 * The constructor creates the document with a single section, page margins, styles and a page
 * footer. Each public Append method writes into Document.LastSection and returns the same
 * instance, so calls can be chained, and the blocks appear in the order of the calls. Headings and
 * numbered paragraphs share per-level counters. GetText picks resource texts by contract type and
 * application area, falling back to more general keys when a specific one is missing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Utilities;
using Utilities.MigraDoc;
using Utilities.Optional;
using Utilities.Strings;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Shapes;
using MigraDocCore.DocumentObjectModel.Tables;
using System.Linq;

namespace Cylanor
{
	public sealed partial class PrintVertrag
	{
		/// <summary>
		/// Keeps the contract type, application area and serial number, then builds the document
		/// that every Append method writes into. The footer has one line: a tab, "Seite" with the
		/// page field, another tab and a gray label.
		/// </summary>
		public PrintVertrag(string mvArt, Anwendungsbereich anwendungsbereich, string seriennummer)
		{
			MietvertragArt = mvArt;
			Anwendungsbereich = anwendungsbereich;
			Seriennummer = seriennummer;

			var doc = new Document();
			Document = doc;
			var sec = doc.AddSection();

			doc.FootnoteLocation = FootnoteLocation.BottomOfPage;
			sec.PageSetup.FooterDistance = Unit.FromMillimeter(0);

			// The document default and the section get the same setup and the same extra 10 mm
			// bottom margin, so the section does not differ from the default.
			doc.DefaultPageSetup.SetStandardPageSetup();
			doc.DefaultPageSetup.BottomMargin += Unit.FromMillimeter(10);
			sec.PageSetup.SetStandardPageSetup();
			sec.PageSetup.BottomMargin += Unit.FromMillimeter(10);

			Styles = new DocumentStyles(doc);

			sec.Footers.Primary.AddParagraph(Styles.Footer, par =>
			{
				par.AddTab();
				par.AddText("Seite ");
				par.AddPageField();
				par.AddTab();
				par.AddFormattedText(Styles.FooterGray, "DRAVOTIX Qualitätssoftware");
			});

			// Measures only a single sample line in the footer font, not the laid-out footer
			// paragraph.
			FooterHeight = doc.GetTextHeight(Styles.Footer.Font, "Seite 1");
		}

		public Document Document { get; }
		public string MietvertragArt { get; }
		public Anwendungsbereich Anwendungsbereich { get; }
		public string Seriennummer { get; }
		public Unit FooterHeight { get; }
		public DocumentStyles Styles { get; }

		/// <summary>
		/// Allowed values of MietvertragArt. GetText and AppendVertragsparteien splice the value
		/// into resource keys, and AppendVertragsdaten compares it with MV_Geschaeft.
		/// </summary>
		public const string MV_Angemessen = "Angemessen";
		public const string MV_KategorieD = "KatD";
		public const string MV_Richtwert = "Richtwert";
		public const string MV_Geschaeft = "Geschaeft";

		#region  Helper functions

		/// <summary>
		/// Numberings holds the last number issued per heading level, and HeadingCount holds how
		/// many headings each level has had so far.
		/// </summary>
		readonly Dictionary<int, int> Numberings = new Dictionary<int, int>();
		readonly Dictionary<int, int> HeadingCount = new Dictionary<int, int>();

		/// <summary>
		/// Counts the heading at its level and uses that count as argument {0} of the format text,
		/// so the third level-1 heading with "{0}. Text" reads "3. Text". It then resets the
		/// numbering of the same level to 0 but leaves other levels untouched. Styles.Headings must
		/// contain an entry for the level.
		/// </summary>
		Paragraph AddHeading(Paragraph par, string text, int level)
		{
			if (HeadingCount.ContainsKey(level))
				HeadingCount[level]++;
			else
				HeadingCount[level] = 1;

			text = string.Format(CultureInfo.CurrentCulture, text, HeadingCount[level]);
			par.AddText(text);
			par.Style = Styles.Headings[level].Name;
			par.Format.KeepTogether = true;
			par.Format.KeepWithNext = true;
			Numberings[level] = 0;

			return par;
		}

		Paragraph AddHeading(Section sec, string text, int level)
		{
			return AddHeading(sec.AddParagraph(), text, level);
		}

		/// <summary>
		/// Returns None for a level that has never been numbered or headed.
		/// </summary>
		Option<int> GetNumbering(int level)
		{
			if (Numberings.ContainsKey(level))
				return Numberings[level];

			return None.Value;
		}

		int IncNumbering(int level, int incBy = 1)
		{
			// A level without an entry counts as 0. For an unused level with incBy 2 the result is
			// 2. Right after AddHeading the default step gives 1.
			Numberings[level] = GetNumbering(level).Reduce(0) + incBy;
			return Numberings[level];
		}

		int AddNumbering(Paragraph par, int level, int incBy = 1)
		{
			var num = IncNumbering(level, incBy);
			// Writes the number followed by a period, for example "4.", in the Text style and
			// formatted with the current culture.
			par.AddFormattedText(Styles.Text, num.ToString(CultureInfo.CurrentCulture) + ".");

			return num;
		}

		#endregion  Helper functions

		/// <summary>
		/// Lays out the title as a four-column table. Row one spans all columns. The first two
		/// cells of row two merge down across rows three and four and carry the title. Row three
		/// shows the door number label and the door number. The subtitle paragraph follows below
		/// the table.
		/// </summary>
		public PrintVertrag AppendTitle(IReadOnlyReferenz referenz)
		{
			if (referenz == null)
				throw new ArgumentNullException(nameof(referenz));

			var sec = Document.LastSection;
			var maxWidth = sec.PageSetup.GetPrintAreaWidth();

			var tbl = sec.CreateTable();
			tbl.AddColumn(maxWidth / 3);
			tbl.AddColumn(maxWidth / 3);
			// The three thirds plus 20 mm add up to the print width. For a 170 mm print area this
			// gives about 56.7, 56.7, 36.7 and 20 mm.
			tbl.AddColumn(maxWidth / 3 - Unit.FromMillimeter(20));
			tbl.AddColumn(Unit.FromMillimeter(20));

			tbl.AppendRow(row =>
			{
				row.Cells[0].MergeRight = 3;
				var par = row.Cells[0].AddParagraph();
				par.Format.Alignment = ParagraphAlignment.Center;
				par.AddFormattedText(Styles.BoldText, MigraDocPrintTexte.TitelPrefix);
				par.AddLineBreak();
				par.AddLineBreak();
			});

			tbl.AppendRow(row =>
			{
				row.Cells[0].MergeDown = 2;
				row.Cells[1].MergeDown = 2;
				row.Cells[0].VerticalAlignment = VerticalAlignment.Top;
				row.Cells[1].VerticalAlignment = VerticalAlignment.Top;
				row.Cells[2].VerticalAlignment = VerticalAlignment.Center;

				var title = GetText("TitelMitteOben");
				row.Cells[1].AddParagraph(Styles.Title, par =>
				{
					par.AddFormattedText(Styles.Title, title);
				});
			});

			tbl.AppendRow(row =>
			{
				row.Cells[2].AddParagraph(string.Empty, par =>
				{
					par.Format.Alignment = ParagraphAlignment.Right;
					par.AddFormattedText(MigraDocPrintTexte.TitelRechtsTuernummer, TextFormat.Bold);
				});

				row.SetCellText(3, referenz.Tuernummer,
					isBold: true,
					alignment: ParagraphAlignment.Center);
			});

			// Row two merges two rows down, so this empty row has to exist to end that span.
			tbl.AppendRow(row => { });

			string subtitle = GetText("TitelMitteUnten");

			sec.AddParagraph(Styles.BoldText, par =>
			{
				par.Format.Alignment = ParagraphAlignment.Center;
				par.AddFormattedText(Styles.BoldText, subtitle);
				par.AddLineBreak();
				par.AddLineBreak();
				par.AddFormattedText(Styles.BoldText, "Stand: 18.12.2025");
				par.AddLineBreak();
			});

			return this;
		}

		/// <summary>
		/// Tries three keys in turn: base, contract type, suffix and area; then base, contract type
		/// and suffix; then base and suffix. For base "TitelMitteOben", type "KatD" and
		/// Teilanwendungsbereich, the first key is "TitelMitteObenKatD_Teilanwendung". Any other
		/// area adds no area suffix, so the first two keys are the same. The result is null when no
		/// key is found.
		/// </summary>
		string GetText(string baseName, string postFix = "")
		{
			var postFixApplicationArea = string.Empty;

			if (Anwendungsbereich == Anwendungsbereich.Vollanwendungsbereich)
				postFixApplicationArea = "_Vollanwendung";
			else if (Anwendungsbereich == Anwendungsbereich.Teilanwendungsbereich)
				postFixApplicationArea = "_Teilanwendung";
			else if (Anwendungsbereich == Anwendungsbereich.Vollausnahmebereich)
				postFixApplicationArea = "_Vollausnahme";

			return MigraDocPrintTexte.ResourceManager.GetString(baseName + MietvertragArt + postFix + postFixApplicationArea, CultureInfo.CurrentCulture) ??
				MigraDocPrintTexte.ResourceManager.GetString(baseName + MietvertragArt + postFix, CultureInfo.CurrentCulture) ??
				MigraDocPrintTexte.ResourceManager.GetString(baseName + postFix, CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// The arguments are checked first, so null still throws, but a contract type other than
		/// MV_Geschaeft returns without adding anything. The table has five columns, and the
		/// remaining width goes to the second, borderless column.
		/// </summary>
		public PrintVertrag AppendVertragsdaten(IReadOnlyVertreter vertreter, IReadOnlyReferenz referenz)
		{
			if (vertreter == null)
				throw new ArgumentNullException(nameof(vertreter));

			if (referenz == null)
				throw new ArgumentNullException(nameof(referenz));

			var istGeschaeft = MietvertragArt == MV_Geschaeft;

			if (!istGeschaeft)
				return this;

			var sec = Document.LastSection;

			var tbl = sec.CreateTable();

			var maxWidth = sec.PageSetup.GetPrintAreaWidth();

			// With a 170 mm print area the second column gets 170 − 75 − 27 − 25 − 3 = 40 mm.
			var firstColWidth = Unit.FromMillimeter(75);
			var thirdColWidth = Unit.FromMillimeter(27);
			var fourthColWidth = Unit.FromMillimeter(25);
			var lastColWidth = Unit.FromMillimeter(3);

			tbl.AddColumn(firstColWidth);
			tbl.AddColumn(maxWidth - firstColWidth - thirdColWidth - fourthColWidth - lastColWidth).Borders.Visible = false;
			tbl.AddColumn(thirdColWidth);
			tbl.AddColumn(fourthColWidth);
			tbl.AddColumn(lastColWidth);

			tbl.AddRow(row =>
			{
				row.TopPadding = Unit.FromMillimeter(2);
				row.Cells[0].AddParagraph(Styles.Text, par =>
				{
					par.AddFormattedText(Styles.Text, GetText("VertragImmobilientreuhaender"));
				});
				if (istGeschaeft)
				{
					row.Cells[1].AddParagraph().AddFormattedText(Styles.Text, MigraDocPrintTexte.VertragGebuehrenvermerk);
				}
			});

			tbl.AddRow(row =>
			{
				row.Cells[0].AddParagraph(Styles.InputText, par =>
				{
					par.AddFormattedText(Styles.InputText, vertreter.Vertreter1);
					par.AddLineBreak();
					par.AddFormattedText(Styles.InputText, vertreter.Vertreter2);
					par.AddLineBreak();
					par.AddFormattedText(Styles.InputText, vertreter.Vertreter3);
					par.AddLineBreak();
					par.AddFormattedText(Styles.InputText, vertreter.Vertreter4);
					par.AddLineBreak();
					par.AddFormattedText(Styles.InputText, vertreter.Zusatztext1);
					par.AddLineBreak();
					par.AddFormattedText(Styles.InputText, vertreter.Zusatztext2);
				});
				// Spans this row and the next two, so the representative block sits beside the
				// number, the fee and the signature rows.
				row.Cells[0].MergeDown = 2;

				row.SetCellText(2, MigraDocPrintTexte.VertragAufschreibungsnummer);
				row.SetCellText(3, referenz.Aufschreibungsnummer,
					isBold: true);
			});

			tbl.AddRow(row =>
			{

				if (istGeschaeft)
				{
					row.Cells[2].AddParagraph(Styles.Text, par =>
					{
						par.AddFormattedText(Styles.Text, MigraDocPrintTexte.VertragSelbstberechneteGebuehr);
					});
					var cell = row.Cells[3];
					// The pattern gives digit grouping and exactly two decimals, for example
					// 1234.5 becomes 1,234.50 with English separators.
					cell.SetCellText(ToString(referenz.Gebuehr, "#,##0.00"),
						isBold: true,
						alignment: ParagraphAlignment.Right);
					cell.VerticalAlignment = VerticalAlignment.Center;
				}
			});

			tbl.AddRow(row =>
			{
				var cc = row.Cells[2];
				// Merges the label and value columns so the date and signature text gets both
				// widths.
				cc.MergeRight = 1;

				cc.AddParagraph(string.Empty, par =>
				{
					par.AddLineBreak();
					par.AddFormattedText(Styles.Text, MigraDocPrintTexte.VertragDatumUndUnterschrift);
					par.AddLineBreak();
					par.AddFormattedText(Styles.InputText, referenz.Datum.ToString("dd.MM.yyyy", CultureInfo.CurrentCulture, ""));
					par.AddLineBreak();
					par.AddFormattedText(Styles.Text, "");
				});
			});

			// The 3 mm last column spans every row and holds a frame 35 mm tall, so the merged
			// rows together are at least that tall.
			tbl.WithCell(0, tbl.Columns.Count - 1, cell =>
			{
				cell.MergeDown = tbl.Rows.Count - 1;

				var frame = cell.AddTextFrame();
				frame.Width = Unit.FromMillimeter(1);
				frame.Height = Unit.FromMillimeter(35);
			});

			// Top, bottom, the left side of column 0 and the right side of column 4 together draw
			// an outer box. Inner lines are not set here.
			tbl.Rows[0].Borders.Top.Visible = true;
			tbl.Rows[tbl.Rows.Count - 1].Borders.Bottom.Visible = true;

			foreach (Row row in tbl.Rows)
			{
				row.Cells[0].Borders.Left.Visible = true;
				row.Cells[4].Borders.Right.Visible = true;
			}

			return this;
		}

		/// <summary>
		/// Writes three two-column tables: the landlord, the representative with the tenant, and
		/// the address. Each table uses an auto-fit label column and a fill value column, sized to
		/// the print area width.
		/// </summary>
		public PrintVertrag AppendVertragsparteien(IReadOnlyVertragsparteien vertragsparteien)
		{
			if (vertragsparteien == null)
				throw new ArgumentNullException(nameof(vertragsparteien));

			var sec = Document.LastSection;
			var tbl = sec.CreateTable(logicalCols: 2);
			tbl.AddRow();

			var rows = new Action<Row>[]
			{
				row =>
				{
					row.SetCellText(0, MigraDocPrintTexte.VertragsparteienZwischen,
						true);
					row.SetCellText(1, vertragsparteien.Vermieter,
						isBold: true);
				},
				row => row.SetCellText(0, MigraDocPrintTexte.VertragsparteienAlsVermieter,
					colSpan: 1)
			};

			tbl.AddRows(rows);

			new ColumnAttributesList()
				.Append(tbl.Columns[0], Unit.Zero, Unit.Zero, SizeType.AutoFit)
				.Append(tbl.Columns[1], Unit.Zero, Unit.Zero, SizeType.Fill)
				.AutoSizeColumns(sec.PageSetup.GetPrintAreaWidth());

			// Tables after the first start 1.5 mm lower than the one above them.
			tbl = sec.CreateTable(logicalCols: 2, spaceBefore: Unit.FromMillimeter(1.5));

			rows = new Action<Row>[]
			{
				row =>
				{
					row.SetCellText(0, MigraDocPrintTexte.VertragsparteienVertretenDurch,
						true);
					row.SetCellText(1, vertragsparteien.VertretenDurch,
						isBold: true);
				},
				row =>
				{
					// Reads the resource directly, without GetText's fallbacks, so a contract type
					// without its own key gets no label text.
					row.SetCellText(0,
						MigraDocPrintTexte.ResourceManager.GetString(
							"VertragsparteienMieter" + MietvertragArt, CultureInfo.CurrentCulture),
						colSpan: 1);
				},
				row =>
				{
					// Drops blank fields before joining, so a name and a job without a birth date
					// give "Name, Beruf" without an empty gap.
					var texts = new[]
						{ vertragsparteien.MieterName, vertragsparteien.MieterGeburtsdatum, vertragsparteien.MieterBeruf }
						.Where(i => !string.IsNullOrWhiteSpace(i));

					row.SetCellText(0, texts.JoinAsString(", "), isBold: true, colSpan: 1);
				}
			};

			tbl.AddRows(rows);

			new ColumnAttributesList()
				.Append(tbl.Columns[0], Unit.Zero, Unit.Zero, SizeType.AutoFit)
				.Append(tbl.Columns[1], Unit.Zero, Unit.Zero, SizeType.Fill)
				.AutoSizeColumns(sec.PageSetup.GetPrintAreaWidth());

			tbl = sec.CreateTable(logicalCols: 2, spaceBefore: Unit.FromMillimeter(1.5));
			rows = new Action<Row>[]
			{
				row =>
				{
					row.SetCellText(0, MigraDocPrintTexte.VertragsparteienDerzeitigeAnschrift,
						true);
					row.SetCellText(1, vertragsparteien.DerzeitigeAnschrift,
						isBold: true);
				},
				row => row.SetCellText(0,
					MigraDocPrintTexte.VertragsparteienMietvertragGeschlossen, colSpan: 1)
			};
			tbl.AddRows(rows);

			new ColumnAttributesList()
				.Append(tbl.Columns[0], Unit.Zero, Unit.Zero, SizeType.AutoFit)
				.Append(tbl.Columns[1], Unit.Zero, Unit.Zero, SizeType.Fill)
				.AutoSizeColumns(sec.PageSetup.GetPrintAreaWidth());

			return this;
		}

		readonly Unit MietzinsInputWidth = Unit.FromMillimeter(20);
		readonly Unit MietzinsSpacerWidth = Unit.FromMillimeter(5);
		readonly Unit UnterschriftHeight = Unit.FromMillimeter(50);
		private int BetriebskostenanteilNummer;
	}
}
