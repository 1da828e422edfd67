/*
 * Writes the data as a SpreadsheetML workbook in the office spreadsheet XML namespace. ExportStart
 * writes the declaration, the styles and the opening worksheet and table tags, and ExportEnd
 * closes them. ExportHeader and ExportCell each write one Cell, opening a Row at column 0 and
 * closing it after the last column. The expected sequence is therefore start, every column of each
 * row in turn, then end. ExportData picks the cell's data type from the value's runtime type.
 */
using System;
using System.IO;
using System.Text;
using System.Globalization;

namespace Utilities.Data
{
	public class TabularExportExcelXml : TabularExportBase
	{
		private readonly StreamWriter OutputWriter;

		public TabularExportExcelXml(ITabularExportSource data, Stream outputStream, Encoding encoding, bool leaveStreamOpen = true) : base(data, outputStream, encoding)
		{
			// leaveStreamOpen is passed to the writer, so by default disposing it leaves the
			// output stream open.
			this.OutputWriter = new StreamWriter(this.OutputStream, this.Encoding, 1024, leaveStreamOpen);
		}

		protected static string EncodeObject(object value)
		{
			if (value != null) { return EncodeString(value.ToString()); }
			else { return EncodeString(string.Empty); }
		}

		/// <summary>
		/// Only &amp;, &lt; and &gt; are escaped, which is enough for text between tags, the only
		/// place this class uses it. Null or empty input gives an empty string.
		/// </summary>
		protected static string EncodeString(string text)
		{
			if (string.IsNullOrEmpty(text)) { return string.Empty; }
			StringBuilder result = new StringBuilder();
			foreach (char c in text)
			{
				switch (c)
				{
					case '&': result.Append("&amp;"); break;
					case '<': result.Append("&lt;"); break;
					case '>': result.Append("&gt;"); break;
					default: result.Append(c); break;
				}
			}
			return result.ToString();
		}

		/// <summary>
		/// Tab indents that match the nesting depth of Row and Cell inside Workbook, Worksheet and
		/// Table.
		/// </summary>
		private static readonly string indentRow = new string('\t', 3);
		private static readonly string indentCell = new string('\t', 4);
		protected override void ExportHeader(int col)
		{
			// The header row is opened at column 0 and closed at the last column, in the same way
			// as data rows.
			if (col == 0) { this.OutputWriter.WriteLine(indentRow + "<ss:Row>"); }
			this.OutputWriter.WriteLine(indentCell + "<ss:Cell>");
			this.OutputWriter.Write("<ss:Data ss:Type=\"String\">");
			this.OutputWriter.Write(EncodeString(this.Data.GetColHeaderText(col)));
			this.OutputWriter.Write("</ss:Data>");
			this.OutputWriter.WriteLine("</ss:Cell>");
			if (col == (this.Data.ColCount - 1)) { this.OutputWriter.WriteLine(indentRow + "</ss:Row>"); }
		}

		protected override void ExportStart()
		{
			// The declared encoding comes from Encoding.WebName, uppercased, so it names the
			// encoding the writer actually uses.
			this.OutputWriter.WriteLine("<?xml version=\"1.0\" encoding=\"{0}\" ?>", Encoding.WebName.ToUpperInvariant());
			this.OutputWriter.WriteLine("<ss:Workbook xmlns:ss=\"urn:schemas-microsoft-com:office:spreadsheet\">");
			this.OutputWriter.WriteLine("\t<ss:Styles>");
			this.OutputWriter.WriteLine("\t\t<ss:Style ss:ID=\"Default\" ss:Name=\"Normal\">");
			this.OutputWriter.WriteLine("\t\t\t<ss:Alignment ss:Vertical=\"Bottom\"/>");
			this.OutputWriter.WriteLine("\t\t\t<ss:Borders/>");
			this.OutputWriter.WriteLine("\t\t\t<ss:Font/>");
			this.OutputWriter.WriteLine("\t\t\t<ss:Interior/>");
			this.OutputWriter.WriteLine("\t\t\t<ss:NumberFormat/>");
			this.OutputWriter.WriteLine("\t\t\t<ss:Protection/>");
			this.OutputWriter.WriteLine("\t\t</ss:Style>");
			this.OutputWriter.WriteLine("\t\t<ss:Style ss:ID=\"21\">");
			this.OutputWriter.WriteLine("\t\t\t<ss:NumberFormat ss:Format=\"Short Date\"/>");
			this.OutputWriter.WriteLine("\t\t</ss:Style>");
			this.OutputWriter.WriteLine("\t</ss:Styles>");
			this.OutputWriter.WriteLine("\t<ss:Worksheet ss:Name=\"Sheet1\">");
			this.OutputWriter.WriteLine("\t\t<ss:Table>");
		}

		protected override void ExportEnd()
		{
			this.OutputWriter.WriteLine("\t\t</ss:Table>");
			this.OutputWriter.WriteLine("\t</ss:Worksheet>");
			this.OutputWriter.WriteLine("</ss:Workbook>");
		}

		protected virtual string ExportData(object obj)
		{
			// null becomes an empty String cell rather than an omitted cell, which keeps column
			// positions aligned.
			if (obj == null) { return "<ss:Data ss:Type=\"String\"></ss:Data>"; }
			var invariant = CultureInfo.InvariantCulture;
			if (obj is string str)
			{
				return string.Format(invariant, "<ss:Data ss:Type=\"String\">{0}</ss:Data>", EncodeString(str));
			}
			else if ((obj is byte) || (obj is sbyte) || (obj is short) || (obj is int) || (obj is long) ||
					(obj is ushort) || (obj is uint) || (obj is ulong))
			{
				// Integer types are written as Number using invariant formatting.
				return string.Format(invariant, "<ss:Data ss:Type=\"Number\">{0}</ss:Data>", obj);
			}
			else if (obj is decimal dec)
			{
				return string.Format(invariant, "<ss:Data ss:Type=\"Number\">{0}</ss:Data>", dec);
			}
			else if (obj is float || obj is double)
			{
				// float is widened to double, and the invariant culture keeps '.' as the decimal
				// point.
				double dbl = Convert.ToDouble(obj, invariant);
				return string.Format(invariant, "<ss:Data ss:Type=\"Number\">{0}</ss:Data>", dbl);
			}
			else if (obj is DateTime dt)
			{
				// The date and the time of day are both written.
				return string.Format(invariant, "<ss:Data ss:Type=\"DateTime\">{0:yyyy-MM-dd'T'HH:mm:ss.fff}</ss:Data>", dt);
			}
			// Any other type is written escaped through ToString.
			return string.Format(invariant, "<ss:Data ss:Type=\"String\">{0}</ss:Data>", EncodeString(Convert.ToString(obj, invariant)));
		}

		protected override void ExportCell(int col, int row)
		{
			if (col == 0) { this.OutputWriter.WriteLine(indentRow + "<ss:Row>"); }
			this.OutputWriter.WriteLine(indentCell + "<ss:Cell>");
			// ExportData is virtual, so the type and format choice can be changed per value
			// without touching the row and cell framing.
			this.OutputWriter.Write(this.ExportData(this.Data.GetCellValue(col, row)));
			this.OutputWriter.WriteLine("</ss:Cell>");
			// Only col == ColCount - 1 closes the row, so the last column must be exported for
			// each row.
			if (col == (this.Data.ColCount - 1)) { this.OutputWriter.WriteLine(indentRow + "</ss:Row>"); }
		}

		bool isDisposed = false;
		protected override void Dispose(bool disposing)
		{
			try
			{
				// The writer is flushed and disposed once, and only on explicit disposal. The base
				// class is always disposed through finally.
				if (this.isDisposed || !disposing) { return; }
				if (this.OutputWriter != null)
				{
					this.OutputWriter.Flush();
					this.OutputWriter.Dispose();
				}
				this.isDisposed = true;
			}
			finally
			{
				base.Dispose(disposing);
			}
		}
	}
}
