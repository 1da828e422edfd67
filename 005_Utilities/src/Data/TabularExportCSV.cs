/*
 * Writes export data as delimited text through a StreamWriter wrapped around the output stream.
 * Each ExportHeader or ExportCell call writes one field followed by the separator, or by a line
 * break after the last column, so calls must come column by column for each row. Values are
 * formatted with the cell's format string and CultureInfo when they are IFormattable.
 * QuoteCsvValues decides quoting. Dispose flushes and releases the writer.
 */
using System;
using System.IO;
using System.Globalization;
using System.Text;
using System.Reflection;
using log4net;


namespace Utilities.Data
{
	public class TabularExportCSV : TabularExportBase
	{
		private static readonly log4net.ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		public string ColumnSeparator { get; set; } = ";";
		public QuoteCsvValues QuoteCsvValues { get; set; } = QuoteCsvValues.Always;
		public CultureInfo CultureInfo { get; set; } = CultureInfo.CurrentCulture;

		private readonly StreamWriter OutputWriter;

		public TabularExportCSV(ITabularExportSource data, Stream stream, Encoding encoding, bool leaveStreamOpen = true) : base(data, stream, encoding)
		{
			// leaveStreamOpen is passed to the writer, so by default disposing the writer leaves
			// the caller's stream open.
			this.OutputWriter = new StreamWriter(this.OutputStream, this.Encoding, 1024, leaveStreamOpen);
		}

		private string EncodeObject(object obj, string format, QuoteCsvValues quote)
		{
			if (obj == null) { return this.EncodeString(string.Empty, quote); }
			string str = obj.ToString();
			// The format and CultureInfo apply only to IFormattable values with a non-blank
			// format. Otherwise the plain ToString result is used.
			if (!string.IsNullOrWhiteSpace(format))
			{
				if (obj is IFormattable formattable)
				{
					str = formattable.ToString(format, this.CultureInfo);
				}
			}

			return this.EncodeString(str, quote);
		}

		private string EncodeString(string value, QuoteCsvValues quote)
		{
			if (string.IsNullOrEmpty(value)) { value = string.Empty; }
			// The test looks at the text before the Never replacements below.
			bool containsSeparatingCharacters = value.Contains(this.ColumnSeparator) || value.Contains("\"") || value.Contains("\r") || value.Contains("\n");
			if (quote == QuoteCsvValues.Never)
			{
				// In Never mode, separators turn into spaces and double quotes into apostrophes,
				// so the doubling loop below finds no quotes to double.
				value = value.Replace(this.ColumnSeparator, " ");
				value = value.Replace("\"", "'");
			}
			StringBuilder stringBuilder = new StringBuilder();
			foreach (char c in value)
			{
				if (c == '"') { stringBuilder.Append("\"\""); }
				else { stringBuilder.Append(c); }
			}
			value = stringBuilder.ToString();
			// Always quotes every field, even an empty one. IfNeccessary quotes only the fields
			// flagged above: x"y becomes "x""y".
			if (quote == QuoteCsvValues.Always || (containsSeparatingCharacters && quote == QuoteCsvValues.IfNeccessary))
			{
				value = "\"" + value + "\"";
			}
			return value;
		}

		protected override void ExportHeader(int col)
		{
			this.OutputWriter.Write(this.EncodeString(this.Data.GetColHeaderText(col), this.QuoteCsvValues));
			// Reaching the last column ends the line instead of writing a separator.
			if (col >= (this.Data.ColCount - 1)) { this.OutputWriter.WriteLine(); }
			else { this.OutputWriter.Write(this.ColumnSeparator); }
		}

		protected override void ExportStart() { }

		protected override void ExportEnd() { }

		protected override void ExportCell(int col, int row)
		{
			this.OutputWriter.Write(this.EncodeObject(this.Data.GetCellValue(col, row), this.Data.GetFormat(col, row), this.QuoteCsvValues));
			if (col >= (this.Data.ColCount - 1)) { this.OutputWriter.WriteLine(); }
			else { this.OutputWriter.Write(this.ColumnSeparator); }
		}

		bool isDisposed = false;
		protected override void Dispose(bool disposing)
		{
			try
			{
				// The writer is flushed and disposed once, and only on an explicit Dispose.
				// base.Dispose always runs through the finally block.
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
