using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;
using Utilities.MigraDoc;

namespace Cylanor
{
	/// <summary>
	/// The cost items of the operating-cost clause of the free-rent contracts.
	/// </summary>
	public enum ETyp
	{
		GU1,
		GU2,
		GU3,
		Summe,
		AbschlagPersonal,
		AbschlagVerteilerAnlage,
		AbschlagAllgemeineStromkosten,
		NettoNachGesetz,
		NachGesetzMonatlich,
		AntBetr,
		AntVerteilanlage,
		AntStromallgemein
	}

	public static class Mietzinsanteile
	{
		/// <summary>
		/// The printed label of each cost item; the clause texts are not in the program, so each
		/// label is the item's name.
		/// </summary>
		public static readonly IReadOnlyDictionary<ETyp, string> TYP =
			Enum.GetValues(typeof(ETyp)).Cast<ETyp>().ToDictionary(t => t, t => t.ToString());
	}

	/// <summary>
	/// Row texts made of pieces: plain text, styled text and the row's counter.
	/// </summary>
	public static class PrintMethods
	{
		public abstract class Part
		{
			public abstract void AddTo(Paragraph par, Row row);
		}

		public class Str : Part
		{
			public Str(string text) { Text = text; }
			public string Text { get; }
			public override void AddTo(Paragraph par, Row row) => par.AddText(Text ?? string.Empty);
		}

		public class Styled : Str
		{
			public Styled(Style style, string text) : base(text) { Style = style; }
			public Style Style { get; }
			public override void AddTo(Paragraph par, Row row) => par.AddFormattedText(Text ?? string.Empty, Style.Name);
		}

		/// <summary>
		/// Prints the row's index in its table, so the first row after a heading row counts 1.
		/// </summary>
		public class Zähler : Part
		{
			public override void AddTo(Paragraph par, Row row) => par.AddText(row.Index.ToString(CultureInfo.CurrentCulture));
		}

		public static Part Ptext(Style style, string text) => new Styled(style, text);

		/// <summary>
		/// Writes the pieces (parts or any value as text) into one paragraph of the cell.
		/// </summary>
		public static Paragraph SetCellText(this Row row, int index, params object[] parts)
		{
			var par = row.Cells[index].AddParagraph();
			par.Style = PrintVertrag.DocumentStyles.MDStyle_Text;
			par.Format.Alignment = ParagraphAlignment.Justify;
			foreach (var part in parts)
			{
				if (part is Part p) p.AddTo(par, row);
				else par.AddText(Convert.ToString(part, CultureInfo.CurrentCulture) ?? string.Empty);
			}
			return par;
		}

		/// <summary>
		/// Sets the cell's text; the parts follow in the next cell.
		/// </summary>
		public static Paragraph SetCellText(this Row row, int index, string text, bool autosize, bool isInputText, ParagraphAlignment alignment, Action<Paragraph> initializer, int mergeRight, params Part[] next)
		{
			var par = row.SetCellText(index, text, autosize, isInputText, alignment, initializer, mergeRight);
			row.SetCellText(index + 1, next.Cast<object>().ToArray());
			return par;
		}

		/// <summary>
		/// A heading over the following cost rows, across both columns.
		/// </summary>
		public static void SetBetriebskostenAntGeldwertHeader(this Cell cell, Str text)
		{
			cell.MergeRight = 1;
			cell.Row.SetCellText(cell.Column.Index, text);
		}

		/// <summary>
		/// A cost row in the text column: the symbol, the label, the first word, a blank input field
		/// for the amount, the unit and the remaining words, each word bold where marked.
		/// </summary>
		public static Row AddRowBits(this Table table, (string typ, string unit, string[] words, bool[] bold, SymbolName? symbol) bits)
		{
			var row = table.AddRow();
			var par = row.Cells[1].AddParagraph();
			par.Style = PrintVertrag.DocumentStyles.MDStyle_Text;
			if (bits.symbol.HasValue)
			{
				par.AddCharacter(bits.symbol.Value);
				par.AddTab();
			}
			par.AddText(bits.typ);
			for (int i = 0; i < bits.words.Length; i++)
			{
				var word = par.AddFormattedText(" " + bits.words[i]);
				word.Bold = i < bits.bold.Length && bits.bold[i];
				if (i == 0)
				{
					par.AddText(" ");
					par.AddFormattedTextInput(string.Empty, PrintVertrag.DocumentStyles.MDStyle_Input, 10, ParagraphAlignment.Right);
					par.AddText(" " + bits.unit);
				}
			}
			return row;
		}

		/// <summary>
		/// Adds a table of a numbering and a text column holding the given rows.
		/// </summary>
		public static Table AddTabledRows(this Section sec, params Action<Row>[] rows)
		{
			var table = sec.CreateTable(2, 0);
			table.Columns[0].Width = Unit.FromMillimeter(6);
			table.AddRows(rows);
			new ColumnAttributesList()
				.Append(table.Columns[0], 0, 0, SizeType.Fixed, 1)
				.Append(table.Columns[1], 0, 0, SizeType.Relative, 1)
				.AutoSizeColumns(sec.PageSetup.GetPrintAreaWidth());
			return table;
		}
	}

	public sealed partial class PrintVertrag
	{
		// The inputs of the operating-cost clause, kept for its second form (createDocument2).
		IReadOnlyVersicherungen versicherungen;
		IReadOnlyMietzinsanteile mietzinsanteile;

		/// <summary>
		/// Line heights of the text and of the input lines.
		/// </summary>
		readonly (Unit ZeilenHöhe, Unit ZeilenHöheStaffelmietzins) sizeData = (Unit.FromMillimeter(4), Unit.FromMillimeter(5));

		/// <summary>
		/// A size given as text with its unit, e.g. "11mm".
		/// </summary>
		static Unit GetSizePicaLike(string size) => size;

		public partial class DocumentStyles
		{
			public Style Header => Text.Document.Styles[StyleNames.Header];

			/// <summary>
			/// Sets the minimum line height of the text and of the input text.
			/// </summary>
			public static void SetStyles(DocumentStyles styles, Unit zeilenHoehe, Unit zeilenHoeheEingaben)
			{
				styles.Text.ParagraphFormat.LineSpacingRule = LineSpacingRule.AtLeast;
				styles.Text.ParagraphFormat.LineSpacing = zeilenHoehe;
				styles.InputText.ParagraphFormat.LineSpacingRule = LineSpacingRule.AtLeast;
				styles.InputText.ParagraphFormat.LineSpacing = zeilenHoeheEingaben;
			}
		}
	}
}
