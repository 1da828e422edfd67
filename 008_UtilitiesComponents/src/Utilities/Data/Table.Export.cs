/*
 * Exports an ITabularExportSource to a CSV, XML or Excel stream, choosing the writer from the file
 * extension, and drives a save-file dialog for interactive export. TabularExportClosedXml builds
 * an in-memory ClosedXML workbook with one worksheet. It writes one header row, or two when merged
 * column groups exist, and then the body rows. The workbook is saved to the output stream only
 * when the exporter is disposed. Headers and rows are written either in bulk through InsertData
 * (UseRange) or through base ExportHeaders/ExportRows together with the ExportHeader and
 * ExportCell overrides here, which convert each value by its type.
 */
using ClosedXML.Excel;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Utilities.Collections;
using Utilities.Resources;

namespace Utilities.Data
{
	public static class TabluarExportUtils
	{
		/// <summary>
		/// The extension is compared case-insensitively. ".csv" gives a CSV writer with the system
		/// default encoding, and ".xml" gives an Excel XML writer in UTF-8. Any other value, null
		/// included, gives a ClosedXML workbook in range mode, with the sheet named sheetName or
		/// the localized table label.
		/// </summary>
		public static TabularExportBase CreateExporter(this ITabularExportSource src, Stream stream, string ext, string sheetName = null)
		{
			if (String.Equals(ext, ".csv", StringComparison.OrdinalIgnoreCase))
				return new TabularExportCSV(src, stream, Encoding.Default, true);
			if (String.Equals(ext, ".xml", StringComparison.OrdinalIgnoreCase))
				return new TabularExportExcelXml(src, stream, Encoding.UTF8, true);

			return new TabularExportClosedXml(src, stream, sheetName ?? Labels.table) { UseRange = true };
		}

		public static void ExportExcel(this ITabularExportSource src, string title, IWin32Window parentForm = null)
		{
			if (src == null)
				return;

			// The default file name is the title plus .xlsx, and the filter comes from resources.
			var f = new SaveFileDialog();
			f.Filter = FileDialogFilters.Excel;
			f.FilterIndex = 1;
			f.FileName = title + ".xlsx";
			f.Title = string.Format(CultureInfo.CurrentCulture, WindowTitles.saveAsExcelFmt, title);
			// The using block disposes the dialog whether or not the user confirms.
			using (f)
			{
				if (f.ShowDialog(parentForm) == DialogResult.OK)
				{
					try
					{
						// The nested usings dispose the exporter before the stream. For the
						// ClosedXML writer, that disposal is what saves the workbook, so the file
						// must still be open at that point.
						using (var stm = File.Open(f.FileName, FileMode.Create))
						using (TabularExportBase export = src.CreateExporter(stm, Path.GetExtension(f.FileName), title))
						{
							export.Export();
						}
					}
					catch (Exception ex)
					{
						// Failures while opening, exporting or saving are shown in a message box
						// with the file name and the exception text, and are not rethrown.
						MessageBox.Show(
							string.Format(CultureInfo.CurrentCulture, Messages.couldNotCreateNamedFileWithInfo, f.FileName, ex.Message),
							WindowTitles.errorCreatingFile,
							MessageBoxButtons.OK,
							MessageBoxIcon.Error
							);
					}
				}
			}
		}
	}

	/// <summary>
	/// Sheet rows and columns here are 1-based. Data's 0-based column and row indexes are shifted
	/// by ColumnsStartIndex and BodyRowsStartIndex.
	/// </summary>
	public class TabularExportClosedXml : TabularExportBase
	{
		#region Private fields

		private readonly XLWorkbook Workbook;
		private readonly IXLWorksheet Worksheet;

		private bool isDisposed;

		#endregion

		#region Public properties

		protected int HeaderRowsStartIndex { get { return 1; } }
		/// <summary>
		/// The body starts at row 2 when there is a single header row. It starts at row 3 when any
		/// merged column group adds a second header row.
		/// </summary>
		protected int BodyRowsStartIndex 
		{
			get 
			{
				int merged = 0;
				if (Data.MergedColHeadersCount > 0)
					merged = 1;
				return HeaderRowsStartIndex + 1 + merged;
			}
		}
		protected int ColumnsStartIndex { get { return 1; } }
		public CultureInfo CultureInfo { get; set; } = CultureInfo.CurrentCulture;

		#endregion

		#region Construction and initialization

		/// <summary>
		/// Nothing is written to stream here; the workbook stays in memory until Dispose saves it.
		/// </summary>
		public TabularExportClosedXml(ITabularExportSource data, Stream stream, string sheetName) : base(data, stream, Encoding.Default)
		{
			this.Workbook = new XLWorkbook();
			this.Worksheet = this.Workbook.Worksheets.Add(sheetName);
		}

		#endregion

		#region Private methods

		/// <summary>
		/// This marks the columns covered by a merged group. It is filled while group headers are
		/// written and read later to decide whether a column's own header goes in the second row.
		/// </summary>
		private readonly Dictionary<int, bool> HeaderColIsMerged = new Dictionary<int, bool>();

		#endregion

		#region Public methods

		public override void Export()
		{
			base.Export();
		}

		#endregion


		public bool UseRange { get; set; }

		/// <summary>
		/// The range covers column col of the body, from BodyRowsStartIndex down to
		/// BodyRowsStartIndex + RowCount.
		/// </summary>
		protected IXLRange GetDataColumnRange(int col)
		{
			return Worksheet.Range(
				BodyRowsStartIndex, 
				ColumnsStartIndex + col, 
				BodyRowsStartIndex + Data.RowCount,
				ColumnsStartIndex + col);
		}

		protected override void ExportRows()
		{
			if(UseRange)
			{
				// Each item from EnumWrapper is one row array, inserted from the top-left body
				// cell downward.
				Worksheet.Cell(BodyRowsStartIndex, ColumnsStartIndex).InsertData(new EnumWrapper(Data));

				for (int i = 0; i < Data.ColCount; i++)
				{
					Type colType = Data.GetColumnType(i);
					// Date and time columns take the first row's format for the whole column, so
					// per-row formats are not applied in range mode.
					if (colType == typeof(DateTime))
						GetDataColumnRange(i).Style.DateFormat.Format = Data.GetFormat(i, 0);
					else if (colType == typeof(TimeSpan))
						GetDataColumnRange(i).Style.DateFormat.Format = Data.GetFormat(i, 0);
				}

				// Returning here skips base.ExportRows.
				return;
			}

			base.ExportRows();
		}
		protected virtual void ExportHeadersNoneMerged()
		{
			// The header is a single row spanning every data column, styled as one range.
			IXLRange headerRange = Worksheet.Range(
				HeaderRowsStartIndex,
				ColumnsStartIndex,
				HeaderRowsStartIndex,
				ColumnsStartIndex + Data.ColCount - 1);

			headerRange.Style.Fill.BackgroundColor = XLColor.LightGray;
			headerRange.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
			headerRange.Style.Alignment.Vertical = XLAlignmentVerticalValues.Center;
			headerRange.Style.Font.Bold = true;

			List<string> headerTexts = new List<string>();
			for (int c = 0; c < Data.ColCount; c++)
			{
				headerTexts.Add( Data.GetColHeaderText(c) );
			}

			// AsSingleton wraps the array so that InsertData writes the texts across one row.
			Worksheet.Cell(HeaderRowsStartIndex, ColumnsStartIndex)
				.InsertData(EnumerableUtils.AsSingleton(headerTexts.ToArray()));

		}

		protected virtual void ExportHeadersSomeMerged()
		{
			// The header is built as a two-row grid. Row 0 holds group titles and standalone
			// headers, and row 1 holds the headers of grouped columns. Unused slots stay as empty
			// strings.
			string[][] headerValues = new string[2][];
			for (int r = 0; r < headerValues.Length; r++)
			{
				headerValues[r] = new string[Data.ColCount];
				for (int c = 0; c < Data.ColCount; c++)
				{
					headerValues[r][c] = string.Empty;
				}
			}

			for (int c = 0; c < Data.ColCount; c++)
			{
				headerValues[0][c] = Data.GetColHeaderText(c);
			}
			// Example: headers A, B, C with a group G over columns 1..2 give row 0 = [A, G, C] and
			// row 1 = ["", B, C].
			for (int m = 0; m < Data.MergedColHeadersCount; m++)
			{
				IMergedHeadersInfo info = Data.GetMergedColHeadersInfo(m);
				for (int c = info.ColumnStartIndex; c <= info.ColumnEndIndex; c++)
				{
					// This is recorded so the later pass can tell grouped columns from standalone
					// ones.
					HeaderColIsMerged[c] = true;
					headerValues[1][c] = headerValues[0][c];
				}
				headerValues[0][info.ColumnStartIndex] = info.Text;
			}

			Worksheet.Cell(HeaderRowsStartIndex, ColumnsStartIndex).InsertData(headerValues);

			// Each group's title is merged across its columns in the first header row.
			for (int m = 0; m < Data.MergedColHeadersCount; m++)
			{
				IMergedHeadersInfo info = Data.GetMergedColHeadersInfo(m);
				if(info != null)
				{
					Worksheet.Range(
						HeaderRowsStartIndex,
						ColumnsStartIndex + info.ColumnStartIndex,
						HeaderRowsStartIndex,
						ColumnsStartIndex + info.ColumnEndIndex
					).Merge();
				}
			}

			// A standalone column is merged down over both header rows. A grouped column keeps its
			// title above it, and only its own second-row cell gets wrap text when the header
			// contains a newline.
			for (int c = 0; c < Data.ColCount; c++)
			{
				string colText = Data.GetColHeaderText(c);
				bool colWasMerged;
				if (!HeaderColIsMerged.TryGetValue(c, out colWasMerged))
					colWasMerged = false;

				if (colWasMerged)
				{
					if (colText.Contains("\n"))
					{ 
						Worksheet.Cell(HeaderRowsStartIndex + 1, ColumnsStartIndex + c).Style.Alignment.WrapText = true;
					}
				}
				else
				{
					if (colText.Contains("\n"))
					{
						Worksheet.Cell(HeaderRowsStartIndex, ColumnsStartIndex + c).Style.Alignment.WrapText = true;
					}

					Worksheet.Range(
						HeaderRowsStartIndex,
						ColumnsStartIndex + c,
						HeaderRowsStartIndex + 1,
						ColumnsStartIndex + c
					).Merge();
				}
			}

			// The styling covers both header rows across all data columns.
			IXLRange headerRange = Worksheet.Range(
				HeaderRowsStartIndex,
				ColumnsStartIndex,
				HeaderRowsStartIndex+1,
				ColumnsStartIndex + Data.ColCount - 1);

			headerRange.Style.Fill.BackgroundColor = XLColor.LightGray;
			headerRange.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
			headerRange.Style.Alignment.Vertical = XLAlignmentVerticalValues.Center;
			headerRange.Style.Font.Bold = true;
		}

		/// <summary>
		/// In range mode, one of the two bulk methods writes the whole header block. Otherwise the
		/// group titles are written and merged first. HeaderColIsMerged is filled before
		/// base.ExportHeaders, so ExportHeader can consult it.
		/// </summary>
		protected override void ExportHeaders()
		{
			if (UseRange)
			{
				if (Data.MergedColHeadersCount == 0)
					ExportHeadersNoneMerged();
				else
					ExportHeadersSomeMerged();

				return;
			}

			for (int m = 0; m < Data.MergedColHeadersCount; m++)
			{
				IMergedHeadersInfo info = Data.GetMergedColHeadersInfo(m);
				for (int c = info.ColumnStartIndex; c <= info.ColumnEndIndex; c++)
				{
					HeaderColIsMerged[c] = true;
				}

				IXLCell mergedCell = Worksheet.Cell(HeaderRowsStartIndex, ColumnsStartIndex + info.ColumnStartIndex);

				mergedCell.Value = info.Text;
				mergedCell.Style.Fill.BackgroundColor = XLColor.LightGray;
				mergedCell.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
				mergedCell.Style.Alignment.Vertical = XLAlignmentVerticalValues.Center;
				mergedCell.Style.Font.Bold = true;

				Worksheet.Range(
					HeaderRowsStartIndex,
					ColumnsStartIndex + info.ColumnStartIndex,
					HeaderRowsStartIndex,
					ColumnsStartIndex + info.ColumnEndIndex
					).Merge();

			}

			base.ExportHeaders();
		}

		/// <summary>
		/// With no groups at all, the header goes in row 1. A grouped column's header goes in row 2
		/// under its group title. A standalone column's header goes in row 1 and is merged down
		/// over row 2. A newline in the text turns on wrap text.
		/// </summary>
		protected override void ExportHeader(int col)
		{
			string headerText = Data.GetColHeaderText(col);

			if (Data.MergedColHeadersCount == 0)
			{
				IXLCell headerCell = Worksheet.Cell(HeaderRowsStartIndex, ColumnsStartIndex + col);

				headerCell.Value = headerText;
				headerCell.Style.Fill.BackgroundColor = XLColor.LightGray;
				headerCell.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
				headerCell.Style.Alignment.Vertical = XLAlignmentVerticalValues.Center;
				headerCell.Style.Font.Bold = true;
				if (headerText.Contains("\n"))
				{
					headerCell.Style.Alignment.WrapText = true;
				}

				return;
			}
			
			bool colWasMerged;
			if (!HeaderColIsMerged.TryGetValue(col, out colWasMerged))
				colWasMerged = false;

			if (colWasMerged)
			{
				IXLCell headerCell = Worksheet.Cell(HeaderRowsStartIndex+1, ColumnsStartIndex + col);

				headerCell.Value = headerText;
				headerCell.Style.Fill.BackgroundColor = XLColor.LightGray;
				headerCell.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
				headerCell.Style.Alignment.Vertical = XLAlignmentVerticalValues.Center;
				headerCell.Style.Font.Bold = true;
				if (headerText.Contains("\n"))
				{
					headerCell.Style.Alignment.WrapText = true;
				}
			}
			else
			{
				IXLCell headerCell = Worksheet.Cell(HeaderRowsStartIndex, ColumnsStartIndex + col);

				headerCell.Value = headerText;
				headerCell.Style.Fill.BackgroundColor = XLColor.LightGray;
				headerCell.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
				headerCell.Style.Alignment.Vertical = XLAlignmentVerticalValues.Center;
				headerCell.Style.Font.Bold = true;
				if (headerText.Contains("\n"))
				{
					headerCell.Style.Alignment.WrapText = true;
				}

				Worksheet.Range(
					HeaderRowsStartIndex,
					ColumnsStartIndex + col,
					HeaderRowsStartIndex+1,
					ColumnsStartIndex + col
					).Merge();
			}
		}

		protected override void ExportStart()
		{
		}

		/// <summary>
		/// This runs after every cell is written, so autofit measures the final contents. Vertical
		/// justify is applied before the columns and rows are sized.
		/// </summary>
		protected override void ExportEnd()
		{
			Worksheet.Cells().Style.Alignment.Vertical = XLAlignmentVerticalValues.Justify;
			Worksheet.Columns().AdjustToContents();
			Worksheet.Rows().AdjustToContents();
		}

		/// <summary>
		/// The value is converted by runtime type. A ulong above Int64.MaxValue makes
		/// Convert.ToInt64 throw an OverflowException.
		/// </summary>
		protected override void ExportCell(int col, int row)
		{
			// Null becomes an empty string, so it falls through to the final text branch.
			var cellObj = Data.GetCellValue(col, row) ?? string.Empty;
			IXLCell outCell = Worksheet.Cell(BodyRowsStartIndex + row, ColumnsStartIndex + col);

			if(cellObj is DateTime dt)
			{
				outCell.Value = dt;
				outCell.Style.DateFormat.Format = Data.GetFormat(col, row);
			}
			else if(cellObj is TimeSpan ts)
			{ 
				outCell.Value = ts;
				outCell.Style.DateFormat.Format = Data.GetFormat(col, row);
			}
			else if(cellObj is long || cellObj is int || cellObj is short || cellObj is sbyte || cellObj is ulong || cellObj is uint || cellObj is ushort || cellObj is byte)
			{
				outCell.Value = Convert.ToInt64(cellObj, CultureInfo.InvariantCulture);
			}
			else if(cellObj is decimal dec)
			{
				outCell.Value = dec;
			}
			else if(cellObj is double || cellObj is float)
			{
				// NaN, infinity and magnitudes beyond the decimal range are written as text.
				double dbl = Convert.ToDouble(cellObj, CultureInfo.InvariantCulture);
				// Example: 1e30 is above decimal.MaxValue (about 7.9e28) and is stored as text in
				// CultureInfo, while 0.1f becomes the decimal 0.1.
				if (double.IsNaN(dbl) || double.IsInfinity(dbl) || Math.Abs(dbl) >= (double)decimal.MaxValue)
					outCell.Value = Convert.ToString(cellObj, CultureInfo);
				else
					outCell.Value = Convert.ToDecimal(cellObj, CultureInfo.InvariantCulture);
			}
			else if(cellObj is bool b)
			{
				// Booleans are written as check and cross marks, as EnumWrapper does in range
				// mode.
				outCell.Value = b ? "✓" : "✗";
			}
			else if (cellObj is IFormattable formattable)
			{
				// A non-empty format from Data is applied in this exporter's CultureInfo; without
				// one, the value's own ToString is used.
				string format = Data.GetFormat(col, row);
				if (!string.IsNullOrEmpty(format))
				{
					cellObj = formattable.ToString(format, CultureInfo);
				}

				outCell.Value = cellObj.ToString();
			}
			else
			{
				outCell.Value = cellObj.ToString();
			}
		}

		#region Overrides

		/// <summary>
		/// Disposal performs the save. The workbook is written to OutputStream and released once
		/// only, and base disposal runs even if saving throws. A call with disposing false saves
		/// nothing.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			try
			{
				if (isDisposed || !disposing)
					return;

				if (Workbook != null)
				{
					Workbook.SaveAs(this.OutputStream);
					Workbook.Dispose();
				}
				
				isDisposed = true;
			}
			finally
			{
				base.Dispose(disposing);
			}
		}

		#endregion


		/// <summary>
		/// Each enumeration rebuilds every row as an object array, turning nulls into empty strings
		/// and booleans into marks, for InsertData.
		/// </summary>
		private class EnumWrapper : IEnumerable
		{
			private readonly ITabularExportSource Source;

			public EnumWrapper(ITabularExportSource source)
			{
				Source = source;
			}

			public IEnumerator GetEnumerator()
			{
				var list = new List<object[]>();
				for (int r = 0; r < Source.RowCount; r++)
				{
					var rowArr = new object[Source.ColCount];
					for (int c = 0; c < Source.ColCount; c++)
					{
						rowArr[c] = Source.GetCellValue(c, r) ?? string.Empty;

						if (rowArr[c] is bool b)
						{
							rowArr[c] = b ? "✓" : "✗";
						}
					}
					list.Add(rowArr);
				}
				return list.GetEnumerator();
			}
		}
	}
}
