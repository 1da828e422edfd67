/*
 * Builds a printable licence-information document and adds table, input-field, cell-text and
 * indent helpers for other report code. The PrintLizenzInfos constructor does all the work up
 * front: it sets up page layout, defines the LI_ styles that derive from one another, adds a
 * footer and a title, then appends the EULA and licensor texts from Labels, one paragraph per
 * line. Print only hands the finished Document to the shared print-or-save routine. The
 * CreateTable overloads all end in the cols/rows version, so every table they create starts with
 * hidden borders and zero-width columns.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Shapes;
using MigraDocCore.DocumentObjectModel.Tables;

using Utilities.MigraDoc;

namespace Cylanor
{
	public static class MigraDocHelperFunctions
	{
		/// <summary>
		/// Calls the cols/rows overload without the callback, sets the padding, and only then runs
		/// initialize, so the callback sees the padding and can change it.
		/// </summary>
		public static Table CreateTable(this Section sec, int cols, int rows, Unit topPadding, Action<Table> initialize = null)
		{
			if (sec == null) throw new ArgumentNullException(nameof(sec));
			var table = CreateTable(sec, cols, rows);
			table.TopPadding = topPadding;
			initialize?.Invoke(table);
			return table;
		}

		public static Table CreateTable(this Section sec, int cols, int rows, Unit topPadding, Unit bottomPadding, Action<Table> initialize = null)
		{
			if (sec == null) throw new ArgumentNullException(nameof(sec));
			var table = CreateTable(sec, cols, rows);
			table.TopPadding = topPadding;
			table.BottomPadding = bottomPadding;
			initialize?.Invoke(table);
			return table;
		}

		/// <summary>
		/// The named forms some callers use: logicalCols or columnCount give the column count,
		/// spaceBefore or borderWidth the top padding, column0Width the first column's width, and
		/// borders other than 0 make the borders visible.
		/// </summary>
		public static Table CreateTable(this Section sec, int logicalCols = 0, Unit? spaceBefore = null, Unit? column0Width = null, int columnCount = 0, int borders = 0, Unit? borderWidth = null)
		{
			// A null sec is rejected by the cols/rows overload. Whichever column count is larger
			// wins, and the table gets no rows.
			var table = CreateTable(sec, Math.Max(logicalCols, columnCount), 0);
			// spaceBefore takes priority over borderWidth. If both are null, the padding already
			// on the table stays.
			table.TopPadding = spaceBefore ?? borderWidth ?? table.TopPadding;
			// The Count check skips the width when both counts were 0 and the table has no
			// columns.
			if (column0Width.HasValue && table.Columns.Count > 0) table.Columns[0].Width = column0Width.Value;
			table.Borders.Visible = borders != 0;
			return table;
		}

		/// <summary>
		/// Here borders is the top padding; physicalAttributes are not used.
		/// </summary>
		public static Table CreateTable(this Section sec, int cols, int rows, Unit borders, object physicalAttributes)
		{
			// This resolves to the topPadding overload, so borders becomes TopPadding and no
			// callback runs.
			return CreateTable(sec, cols, rows, borders);
		}

		public static Table CreateTable(this Section sec, int cols, int rows, Action<Table> initialize = null)
		{
			// Every table from here gets hidden borders and a -1 mm bottom padding. Callers
			// override these through initialize, which runs last.
			if (sec == null) throw new ArgumentNullException(nameof(sec));
			var table = sec.AddTable();
			table.BottomPadding = Unit.FromMillimeter(-1);
			table.Borders.Visible = false;
			for (int i = 0; i < cols; i++)
			{
				// Columns start at zero width and need a width set later, for example by
				// column0Width or SetText with autosize.
				var col = table.AddColumn(Unit.Zero);
				col.LeftPadding = Unit.FromMillimeter(1);
				col.RightPadding = Unit.FromMillimeter(1);
			}

			for (int i = 0; i < rows; i++) table.AddRow();
			initialize?.Invoke(table);
			return table;
		}

		public static Table CreateTable(this TextFrame textFrame, int cols, int rows = 0, Action<Table> initialize = null)
		{
			if (textFrame == null) throw new ArgumentNullException(nameof(textFrame));
			var table = textFrame.AddTable();
			table.BottomPadding = Unit.FromMillimeter(-1);
			table.Borders.Visible = false;
			// Unlike the Section version, these columns get no 1 mm left and right padding.
			for (int i = 0; i < cols; i++) table.AddColumn(Unit.Zero);

			for (int i = 0; i < rows; i++) table.AddRow();
			initialize?.Invoke(table);
			return table;
		}

		/// <summary>
		/// chars and width are the names some callers give minLen.
		/// </summary>
		public static void AddFormattedTextInput(this Paragraph par, Style baseStyle, string text, int minLen = 0, ParagraphAlignment alignment = ParagraphAlignment.Left, int chars = 0, int width = 0)
		{
			// The largest of the three lengths is used; for example minLen 5, chars 0 and width 8
			// pad to 8 characters.
			AddFormattedTextInput(par, text, baseStyle.Name, Math.Max(minLen, Math.Max(chars, width)), alignment);
		}

		public static void AddFormattedTextInput(this Paragraph par, string text, string baseStyle, int minLen, ParagraphAlignment alignment)
		{
			if (par == null) throw new ArgumentNullException(nameof(par));
			if (text == null) throw new ArgumentNullException(nameof(text));
			// Clones the style's font so the dotted underline stays off the shared style.
			var font = par.Document.Styles[baseStyle].Font.Clone();
			font.Underline = Underline.Dotted;
			// Each side of the underlined run starts with one en space. The switch pads with more
			// en spaces up to minLen; Justify gets no extra padding.
			string spaceBefore = '\u2002'.ToString(CultureInfo.CurrentCulture);
			string spaceAfter = '\u2002'.ToString(CultureInfo.CurrentCulture);
			switch (alignment)
			{
				case ParagraphAlignment.Left:
					// Left: with minLen 10 and "abc", the run gets 1 leading and 1 + 7 trailing en
					// spaces.
					spaceAfter += new string('\u2002', Math.Max(minLen - text.Length, 0));
					break;
				case ParagraphAlignment.Right:
					spaceBefore += new string('\u2002', Math.Max(minLen - text.Length, 0));
					break;
				case ParagraphAlignment.Center:
					// Center: with minLen 10 and "abc", spaceAfter becomes 1 + 7/2 = 4 characters,
					// and spaceBefore becomes 1 + (10 - 4 - 3) = 4.
					spaceAfter += new string('\u2002', Math.Max(minLen - text.Length, 0) / 2);
					spaceBefore += new string('\u2002', Math.Max(minLen - spaceAfter.Length - text.Length, 0));
					break;
			}
			//fügt einen breiten vor der Eingabe in selbem stil ein um die unterstreichung weiter runter zu setzen
			par.AddFormattedText('\u2002'.ToString(CultureInfo.CurrentCulture), baseStyle);
			par.AddFormattedText(spaceBefore + text + spaceAfter, font);
			//fügt am ende ein weiteres leerzeichen in andersartigem format hinzu. Dies erzeugt dort ein Text Highlight
			par.AddFormattedText('\u2002'.ToString(CultureInfo.CurrentCulture), baseStyle);
		}

		public static Paragraph SetText(this Cell cell, IReadOnlyList<Style> styles, IReadOnlyList<string> texte, bool autosize, bool isInput, ParagraphAlignment alignment, Style autoSizeStyle)
			=> SetText(cell, texte, styles.Select(i => i.Name).ToArray(), autosize, isInput, alignment, autoSizeStyle.Name);

		public static Paragraph SetText(this Cell cell, IReadOnlyList<string> texte, IReadOnlyList<string> styles, bool autosize, bool isInput, ParagraphAlignment alignment, string autoSizeStyle)
		{
			if (cell == null) throw new ArgumentNullException(nameof(cell));
			if (texte == null) throw new ArgumentNullException(nameof(texte));
			if (styles == null) throw new ArgumentNullException(nameof(styles));
			var par = cell.AddParagraph();
			var text = string.Empty;
			// styles is read at the same index as texte, so it needs at least texte.Count entries;
			// extra styles are ignored.
			for (int i = 0; i < texte.Count; i++)
			{
				string t = texte[i];
				string s = styles[i];
				par.AddFormattedText(t, s);
				text += t;
			}

			if (isInput)
			{
				cell.Borders.Bottom.Visible = true;
				cell.Borders.Bottom.Style = BorderStyle.Dot;
				cell.Borders.Bottom.Color = Colors.LightGray;
			}

			if (autosize)
			{
				// Measures the joined text in the autoSizeStyle font, not the per-segment styles,
				// and adds 3 mm. This sets the width of the whole column, so the last autosized
				// cell in a column decides it.
				cell.Column.Width = Utilities.MigraDoc.Utils.GetTextWidth(cell.Document, cell.Document.Styles[autoSizeStyle].Font, text);
				cell.Column.Width += Unit.FromMillimeter(3);
			}

			cell.Format.Alignment = alignment;
			return par;
		}

		public static void SetIndent(this Paragraph par)
		{
			if (par == null) throw new ArgumentNullException(nameof(par));
			// With both values at 3.5 mm, the first line starts at the margin and wrapped lines
			// align 3.5 mm in.
			SetIndent(par, Unit.FromMillimeter(3.5), Unit.FromMillimeter(3.5));
		}

		public static void SetIndent(this Paragraph par, Unit spacing, Unit reverseSpacing)
		{
			if (par == null) throw new ArgumentNullException(nameof(par));
			// Hanging indent: the first line starts at spacing minus reverseSpacing. The tab stop
			// at spacing lines up text after a tab with the wrapped lines.
			par.Format.FirstLineIndent = -1 * reverseSpacing;
			par.Format.LeftIndent = spacing;
			par.Format.AddTabStop(spacing);
		}
	}

	public class PrintLizenzInfos
	{
		public Document Document { get; protected set; }

		const string StyleNameTitle = "LI_Titel";
		const string StyleNameHeadingBase = "LI_Ueberschrift";
		const string StyleNameHeading1 = "LI_Ueberschrift1";
		const string StyleNameText = "LI_Text";
		const string StyleNameSmallText = "LI_SmallText";
		const string StyleNameFooter = "LI_Footer";
		const string StyleNameFooterGray = "LI_FooterGray";

		/// <summary>
		/// These shared fonts are always cloned before being assigned, so no style holds the static
		/// instance.
		/// </summary>
		static readonly Font TextFont = new Font("Trebuchet MS", Unit.FromPoint(10));
		static readonly Font TitleFont = new Font("Trebuchet MS", Unit.FromPoint(20));

		public PrintLizenzInfos()
		{
			var doc = new Document();
			Document = doc;
			var section = doc.AddSection();
			doc.FootnoteLocation = FootnoteLocation.BottomOfPage;
			// The footer sits at the page edge; the 10 mm added to the bottom margins below keeps
			// body text clear of it.
			section.PageSetup.FooterDistance = Unit.FromMillimeter(0);
			// The default and section page setups are separate objects, so each gets the standard
			// setup followed by the extra 10 mm.
			Utilities.MigraDoc.Utils.SetStandardPageSetup(doc.DefaultPageSetup);
			var defaultPageSetup = doc.DefaultPageSetup;
			defaultPageSetup.BottomMargin += Unit.FromMillimeter(10);
			Utilities.MigraDoc.Utils.SetStandardPageSetup(section.PageSetup);
			var sectionPageSetup = section.PageSetup;
			sectionPageSetup.BottomMargin += Unit.FromMillimeter(10);

			Utilities.MigraDoc.Utils.SetStandardStyles(doc.Styles);
			// Normal is overridden after the standard styles, and LI_Text inherits it, so LI_Text
			// is black 10 pt.
			doc.Styles["Normal"].Font = TextFont.Clone();
			doc.Styles["Normal"].Font.Color = Colors.Black;
			Utilities.MigraDoc.Utils.AddStyle(doc, StyleNameText, "Normal", s => { }, false);
			// Derives from LI_Text, so the result is 10 - 2 = 8 pt.
			Utilities.MigraDoc.Utils.AddStyle(doc, StyleNameSmallText, StyleNameText, s =>
			{
				s.Font.Size -= 2;
			}, false);
			Utilities.MigraDoc.Utils.AddStyle(doc, StyleNameFooter, "Footer", s =>
			{
				Utilities.MigraDoc.Utils.SetStandardTabulators(s.ParagraphFormat, doc.DefaultPageSetup, true);
			}, false);
			// Inherits the footer's tab setup but sets its tabulators again and greys the font.
			Utilities.MigraDoc.Utils.AddStyle(doc, StyleNameFooterGray, StyleNameFooter, s =>
			{
				s.Font.Color = Colors.DarkGray;
				Utilities.MigraDoc.Utils.SetStandardTabulators(s.ParagraphFormat, doc.DefaultPageSetup, true);
			}, false);
			Utilities.MigraDoc.Utils.AddStyle(doc, StyleNameHeading1, "Heading2", s =>
			{
				// Section headings are 12 pt bold and centred. KeepWithNext keeps a heading on the
				// same page as the first paragraph after it.
				s.Font = TextFont.Clone();
				s.Font.Bold = true;
				s.Font.Color = Colors.Black;
				s.Font.Size += Unit.FromPoint(2);
				s.ParagraphFormat.Alignment = ParagraphAlignment.Center;
				s.ParagraphFormat.SpaceBefore = Unit.FromMillimeter(5);
				s.ParagraphFormat.SpaceAfter = Unit.FromMillimeter(2);
				s.ParagraphFormat.KeepTogether = true;
				s.ParagraphFormat.KeepWithNext = true;
			}, false);
			Utilities.MigraDoc.Utils.AddStyle(doc, StyleNameTitle, "Heading1", s =>
			{
				s.Font = TitleFont.Clone();
				s.Font.Bold = true;
				s.Font.Color = Colors.Black;
				s.ParagraphFormat.Alignment = ParagraphAlignment.Center;
				s.ParagraphFormat.KeepTogether = true;
				s.ParagraphFormat.KeepWithNext = true;
			}, false);

			// The tabs place "Seite" plus the page number, then the grey label, at the footer
			// style's tab stops.
			Utilities.MigraDoc.Utils.AddParagraph(section.Footers.Primary, StyleNameFooter, par =>
			{
				par.AddTab();
				par.AddText("Seite ");
				par.AddPageField();
				par.AddTab();
				par.AddFormattedText("DRAVOTIX Qualitätssoftware", StyleNameFooterGray);
			});

			// The document has one section, so the Append methods, which write to LastSection, add
			// below this title.
			section.AddParagraph().AddFormattedText("CYLANOR Lizenzinformationen", StyleNameTitle);
			AppendEula();
			AppendLizenzgeber();
		}

		protected static Unit GetTextHeight(Font font, string text)
			=> Unit.FromPoint((double)new TextMeasurement(PdfSharpCore.Drawing.XGraphics.CreateMeasureContext(new PdfSharpCore.Drawing.XSize(1000, 1000), PdfSharpCore.Drawing.XGraphicsUnit.Point, PdfSharpCore.Drawing.XPageDirection.Downwards), font).MeasureString(text, UnitType.Point).Height);

		private PrintLizenzInfos AppendEula()
		{
			Utilities.MigraDoc.Utils.AppendParagraph(Document.LastSection, StyleNameHeading1, par =>
			{
				// The paragraph takes the heading style's spacing, centring and keep rules, while
				// the run itself is formatted as LI_Text.
				par.AddFormattedText("EULA", StyleNameText);
				par.Format.Alignment = ParagraphAlignment.Center;
			});
			// Listing "\r\n" first makes a CRLF one break rather than two. StringSplitOptions.None
			// keeps blank lines as empty justified paragraphs.
			string[] blocks = Labels.Eula.Split(new[] { "\r\n", "\n", "\r" }, StringSplitOptions.None);
			for (int blockIndex = 0; blockIndex < blocks.Length; blockIndex++)
			{
				string block = blocks[blockIndex];
				Utilities.MigraDoc.Utils.AppendParagraph(Document.LastSection, StyleNameText, par =>
				{
					par.AddFormattedText(block, StyleNameText);
					par.Format.Alignment = ParagraphAlignment.Justify;
				});
			}
			return this;
		}

		private PrintLizenzInfos AppendLizenzgeber()
		{
			Utilities.MigraDoc.Utils.AppendParagraph(Document.LastSection, StyleNameHeading1, par =>
			{
				par.AddFormattedText("Lizenzgeber", StyleNameText);
				par.Format.Alignment = ParagraphAlignment.Center;
			});
			string[] blocks = Labels.Lizenzgeber.Split(new[] { "\r\n", "\n", "\r" }, StringSplitOptions.None);
			for (int blockIndex = 0; blockIndex < blocks.Length; blockIndex++)
			{
				string block = blocks[blockIndex];
				// Licensor lines go through AddParagraph, whereas the EULA lines use
				// AppendParagraph.
				Utilities.MigraDoc.Utils.AddParagraph(Document.LastSection, StyleNameText, par =>
				{
					par.AddFormattedText(block, StyleNameText);
					par.Format.Alignment = ParagraphAlignment.Justify;
				});
			}
			return this;
		}

		public bool Print(PrintMode mode)
			=> Utilities.MigraDoc.Utils.PrintOrSave(Document, mode, "Lizenzinformationen.pdf", null, null);
	}
}
