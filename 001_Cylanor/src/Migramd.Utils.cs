using System;
using System.Drawing;
using MigraDoc.DocumentObjectModel;
using MigraDoc.DocumentObjectModel.Tables;

namespace Cylanor
{
	public static class PrintVertragExtensions
	{
		/// <summary>
		/// Flags used only when autosize is set; without autosize no substitution flags are passed.
		/// </summary>
		private const Utilities.MigraDoc.SubstituteCharactersFlags StandardSubstituteFlags = (Utilities.MigraDoc.SubstituteCharactersFlags)0x30000005;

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
			TextMeasurement tm = new TextMeasurement(font);
			SizeF sizef = tm.MeasureString(text);
			return Unit.FromPoint(sizef.Height);
		}
		public static Paragraph SetCellText(this Row row, int index, string text, bool autosize, bool isInputText, ParagraphAlignment alignment, Action<Paragraph> initializer = null, int mergeRight = 0)
		{
			return row.Cells[index].SetCellText(text, autosize, isInputText, alignment, initializer, mergeRight);
		}
		/// <summary>
		/// Input cells get a dotted light gray bottom border and the "CV_Eingaben" style; printed
		/// text uses "CV_Vordruck".
		/// </summary>
		public static Paragraph SetCellText(this Cell cell, string text, bool autosize, bool isInputText, ParagraphAlignment alignment, Action<Paragraph> initializer = null, int mergeRight = 0)
		{
			if (isInputText)
			{
				cell.Borders.Bottom.Visible = true;
				cell.Borders.Bottom.Style = BorderStyle.Dot;
				cell.Borders.Bottom.Color = Colors.LightGray;
			}
			Paragraph p = Utilities.MigraDoc.Utils.AddFormattedText(cell, text, isInputText ? "CV_Eingaben" : "CV_Vordruck", autosize, autosize ? StandardSubstituteFlags : 0);
			cell.Format.Alignment = alignment;
			// Zero or negative leaves the cell unmerged.
			if (mergeRight > 0) cell.MergeRight = mergeRight;
			// Runs last so it can override the alignment and style set above.
			if (initializer != null) initializer(p);
			return p;
		}
	}
}
