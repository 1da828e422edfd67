/*
 * Writes an ITabularExportSource into an Excel workbook through OpenXmlExcelDocument, which
 * receives the output stream when it is constructed. Export first places the merged group titles
 * in the first header row and records which columns they cover, then hands over to the base
 * export. The ExportHeader and ExportCell overrides put column headers in row 1 or 2 and body
 * values from BodyRowsStartIndex onward, choosing an insert method by value type. Dispose disposes
 * the document once; the start and end hooks do nothing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Linq;

using Utilities.Resources;

namespace Utilities.Data
{
	public class TabularExportOpenXml : TabularExportBase
	{
		#region Private fields

		private readonly OpenXmlExcelDocument Document;

		private bool isDisposed;

		#endregion

		#region Public properties

		protected int HeaderRowsStartIndex { get { return 1; } }
		/// <summary>
		/// The body starts at row 2 with one header row, or at row 3 when merged groups add a
		/// second header row.
		/// </summary>
		protected int BodyRowsStartIndex 
		{ 
			get
			{
				if (this.Data.MergedColHeadersCount > 0)
					return 3;
				return 2;
			}
		}
		public CultureInfo CultureInfo { get; set; } = CultureInfo.CurrentCulture;

		#endregion

		#region Construction and initialization

		public TabularExportOpenXml(ITabularExportSource data, Stream stream, string sheetName) : base(data, stream, Encoding.Default)
		{
			// The document takes the output stream directly.
			this.Document = new OpenXmlExcelDocument(stream, sheetName);
		}

		#endregion

		#region Private methods

		/// <summary>
		/// This is filled in Export before base.Export runs, so ExportHeader can tell grouped
		/// columns from standalone ones.
		/// </summary>
		private readonly Dictionary<int, bool> HeaderColIsMerged = new Dictionary<int, bool>();

		#endregion

		#region Public methods

		public override void Export()
		{
			for (int m = 0; m < Data.MergedColHeadersCount; m++)
			{
				IMergedHeadersInfo info = Data.GetMergedColHeadersInfo(m);
				for (int c = info.ColumnStartIndex; c <= info.ColumnEndIndex; c++)
				{
					HeaderColIsMerged[c] = true;
				}

				// The group title goes in the first header row at the group's first column, and
				// the cells across the group are then merged.
				Document.InsertText(info.ColumnStartIndex, HeaderRowsStartIndex, info.Text, OpenXmlExcelDocument.StyleHeadingIndex, false);
				Document.MergeCells(info.ColumnStartIndex, HeaderRowsStartIndex, info.ColumnEndIndex, HeaderRowsStartIndex);
			}

			base.Export();
		}

		#endregion

		protected override void ExportHeader(int col)
		{
			string headerText = Data.GetColHeaderText(col);

			// With no groups there is a single header row, so no merging is needed.
			if (Data.MergedColHeadersCount == 0)
			{
				Document.InsertText(
					col,
					HeaderRowsStartIndex,
					headerText,
					headerText.Contains("\n")
						? OpenXmlExcelDocument.StyleWrappedHeadingIndex
						: OpenXmlExcelDocument.StyleHeadingIndex,
					false
				);
				return;
			}

			bool colWasMerged;
			if (!HeaderColIsMerged.TryGetValue(col, out colWasMerged))
				colWasMerged = false;

			// A grouped column's header sits in the second row, below its group title.
			if (colWasMerged)
			{
				Document.InsertText(
					col,
					HeaderRowsStartIndex+1,
					headerText,
					headerText.Contains("\n")
						? OpenXmlExcelDocument.StyleWrappedHeadingIndex
						: OpenXmlExcelDocument.StyleHeadingIndex,
					false
				);
			}
			else
			{
				Document.InsertText(
					col,
					HeaderRowsStartIndex,
					headerText,
					headerText.Contains("\n")
						? OpenXmlExcelDocument.StyleWrappedHeadingIndex
						: OpenXmlExcelDocument.StyleHeadingIndex,
					false
				);

				// A standalone column is merged down over both header rows, so when groups exist
				// every column fills rows 1 and 2 one way or the other.
				Document.MergeCells(
					col,
					HeaderRowsStartIndex,
					col,
					HeaderRowsStartIndex + 1);
			}
		}

		protected override void ExportStart()
		{
		}

		protected override void ExportEnd()
		{
		}

		/// <summary>
		/// The values are dispatched by type in the same way as the ClosedXML writer: integer types
		/// go to Int64, DateTime and TimeSpan keep the source's format, and null becomes an empty
		/// string.
		/// </summary>
		protected override void ExportCell(int col, int row)
		{
			var cellObj = Data.GetCellValue(col, row) ?? string.Empty;

			if(cellObj is DateTime dt)
			{
				Document.InsertDateTime(col, BodyRowsStartIndex + row, dt, Data.GetFormat(col, row));
			}
			else if(cellObj is TimeSpan ts)
			{
				Document.InsertTimeSpan(col, BodyRowsStartIndex + row, ts, Data.GetFormat(col, row));
			}
			else if (cellObj is long || cellObj is int || cellObj is short || cellObj is sbyte || cellObj is ulong || cellObj is uint || cellObj is ushort || cellObj is byte)
			{
				Document.InsertInteger(col, BodyRowsStartIndex + row, Convert.ToInt64(cellObj, CultureInfo.InvariantCulture));
			}
			else if (cellObj is decimal dec)
			{
				Document.InsertDecimal(col, BodyRowsStartIndex + row, dec);
			}
			else if (cellObj is double || cellObj is float)
			{
				double dbl = Convert.ToDouble(cellObj, CultureInfo.InvariantCulture);
				// NaN, infinity and values beyond the decimal range are inserted as text formatted
				// in CultureInfo; for example, 1e30 is stored as text.
				if (double.IsNaN(dbl) || double.IsInfinity(dbl) || Math.Abs(dbl) >= (double)decimal.MaxValue)
					Document.InsertText(col, BodyRowsStartIndex + row, Convert.ToString(cellObj, CultureInfo), null, true);
				else
					Document.InsertDecimal(col, BodyRowsStartIndex + row, Convert.ToDecimal(cellObj, CultureInfo.InvariantCulture));
			}
			else if(cellObj is bool b)
			{
				Document.InsertText(col, BodyRowsStartIndex + row, b ? "✓" : "✗", null, false);
			}
			else if (cellObj is IFormattable formattable)
			{
				string format = Data.GetFormat(col, row);
				if (!string.IsNullOrEmpty(format))
				{
					cellObj = formattable.ToString(format, CultureInfo);
				}

				Document.InsertText(col, BodyRowsStartIndex + row, cellObj.ToString(), null, true);
			}
			else
			{
				Document.InsertText(col, BodyRowsStartIndex + row, cellObj.ToString(), null, true);
			}
		}

		#region Overrides

		/// <summary>
		/// The document is disposed only once and only when disposing is true; base disposal runs
		/// in any case.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			try
			{
				if (isDisposed || !disposing)
					return;

				Document?.Dispose();

				isDisposed = true;
			}
			finally
			{
				base.Dispose(disposing);
			}
		}

		#endregion
	}
}
