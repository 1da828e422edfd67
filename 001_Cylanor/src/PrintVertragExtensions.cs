using System;
using System.Drawing;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;
using Font = MigraDocCore.DocumentObjectModel.Font;
using PdfSharpCore.Drawing;

namespace Cylanor
{
	public static class PrintVertragExtensions
	{
		/// <summary>
		/// Flags used only when autosize is set; without autosize no substitution flags are passed.
		/// </summary>
		private const Utilities.MigraDoc.SubstituteCharactersFlags StandardSubstituteFlags = Utilities.MigraDoc.SubstituteCharactersFlags.HyphenMinusToMinus | Utilities.MigraDoc.SubstituteCharactersFlags.MaskAutosizedText;

		/// <summary>
		/// Measures with the document's "Normal" font, overridden by any set properties of font; a
		/// null font measures plain Normal text.
		/// </summary>
		public static Unit GetTextHeight(this Document doc, Font font, string text)
		{
			// Cloned so that applying the override never changes the document's Normal style.
			Font extended = doc.Styles["Normal"].Font.Clone();
			if (font != null) extended.ApplyFont(font);
			return extended.GetTextHeight(text);
		}
		/// <summary>
		/// Returns the measured height in points; the width from the measurement is dropped.
		/// </summary>
		public static Unit GetTextHeight(this Font font, string text)
		{
			TextMeasurement tm = new TextMeasurement(XGraphics.CreateMeasureContext(new XSize(1000, 1000), XGraphicsUnit.Point, XPageDirection.Downwards), font);
			XSize sizef = tm.MeasureString(text);
			return Unit.FromPoint(sizef.Height);
		}
		public static Paragraph SetCellText(this Row row, int index, string text, bool autosize = false, bool isInputText = false, ParagraphAlignment alignment = ParagraphAlignment.Left, Action<Paragraph> initializer = null, int mergeRight = 0,
			bool isBold = false, bool bold = false, bool italic = false, int colSpan = 0, bool doAppendSpace = false, bool inputTextMode = false, bool formatNumber = false,
			bool markFormattingCodes = false, bool alignLRJ = false, bool alignLJ = false, Action<Paragraph> formatParagraph = null, Action<Paragraph> doc = null, Unit? spaceAfter = null)
		{
			return row.Cells[index].SetCellText(text, autosize, isInputText, alignment, initializer, mergeRight, isBold, bold, italic, colSpan, doAppendSpace, inputTextMode,
				formatNumber, markFormattingCodes, alignLRJ, alignLJ, formatParagraph, doc, spaceAfter);
		}
		/// <summary>
		/// Input cells get a dotted light gray bottom border and the "CV_Eingaben" style; printed
		/// text uses "CV_Vordruck", bold printed text "CV_VordruckFett", so autosize measures it bold.
		/// </summary>
		/// <remarks>
		/// The callers name some settings differently: inputTextMode and formatNumber (amounts)
		/// print as input text, colSpan merges like mergeRight, formatParagraph and doc run like
		/// initializer, alignLRJ justifies and alignLJ aligns left, isBold and bold set bold,
		/// doAppendSpace sizes the cell to the text plus a space. markFormattingCodes prints the text
		/// as given.
		/// </remarks>
		public static Paragraph SetCellText(this Cell cell, string text, bool autosize = false, bool isInputText = false, ParagraphAlignment alignment = ParagraphAlignment.Left, Action<Paragraph> initializer = null, int mergeRight = 0,
			bool isBold = false, bool bold = false, bool italic = false, int colSpan = 0, bool doAppendSpace = false, bool inputTextMode = false, bool formatNumber = false,
			bool markFormattingCodes = false, bool alignLRJ = false, bool alignLJ = false, Action<Paragraph> formatParagraph = null, Action<Paragraph> doc = null, Unit? spaceAfter = null)
		{
			isInputText |= inputTextMode || formatNumber;
			if (alignLRJ) alignment = ParagraphAlignment.Justify;
			else if (alignLJ) alignment = ParagraphAlignment.Left;
			// The appended space pads a label that is sized to its text.
			if (doAppendSpace) { text += " "; autosize = true; }
			mergeRight = Math.Max(mergeRight, colSpan);
			initializer = initializer ?? formatParagraph ?? doc;
			if (isInputText)
			{
				cell.Borders.Bottom.Visible = true;
				cell.Borders.Bottom.Style = BorderStyle.Dot;
				cell.Borders.Bottom.Color = Colors.LightGray;
			}
			Paragraph p = Utilities.MigraDoc.Utils.AddFormattedText(cell, text, isInputText ? "CV_Eingaben" : isBold || bold ? "CV_VordruckFett" : "CV_Vordruck", autosize, autosize ? StandardSubstituteFlags : 0);
			cell.Format.Alignment = alignment;
			if (isBold || bold) p.Format.Font.Bold = true;
			if (italic) p.Format.Font.Italic = true;
			if (spaceAfter.HasValue) p.Format.SpaceAfter = spaceAfter.Value;
			// Zero or negative leaves the cell unmerged.
			if (mergeRight > 0) cell.MergeRight = mergeRight;
			// Runs last so it can override the alignment and style set above.
			if (initializer != null) initializer(p);
			return p;
		}
	}
}
