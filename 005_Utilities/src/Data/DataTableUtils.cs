/*
 * Extension helpers for ADO.NET data objects and WinForms grids. They read primary key values and
 * do typed get and set on rows and row views, falling back to a default when the stored value is
 * not of the requested type. They also fold a DataView column with a caller-supplied adder, fetch
 * the DataRow bound behind a grid row, copy a DataGridView into a new DataTable, and write a
 * DataTable as CSV text with EncodeCSV quoting each field.
 */
using System;
using System.Data;
using System.Collections.Generic;

namespace Utilities.Data
{

	public static class DataTableUtils
	{
		/// <summary>
		/// Values come back in the order of Table.PrimaryKey. A table without a primary key gives
		/// an empty list.
		/// </summary>
		public static IList<object> GetPrimaryKeyValues(this DataRow dataRow)
		{
			if (dataRow == null) { throw new ArgumentNullException("dataRow"); }
			List<object> valueList = new List<object>();
			foreach (DataColumn column in dataRow.Table.PrimaryKey)
			{
				valueList.Add(dataRow[column.Ordinal]);
			}
			return valueList;
		}
		public static IList<object> GetPrimaryKeyValues(this DataRowView dataRowView)
		{
			if (dataRowView == null) { throw new ArgumentNullException("dataRowView"); }
			return dataRowView.Row.GetPrimaryKeyValues();
		}
		#region DataRow

		public static TValue GetValue<TValue>(this DataRow row, string colName, TValue defaultValue)
		{
			if (row == null) { throw new ArgumentNullException("row"); }
			if (colName == null) { throw new ArgumentNullException("colName"); }
			// The is test performs no conversion. An int stored in the column and read as
			// GetValue<long>(col, 0L) returns 0L, and DBNull also returns the default.
			if (row[colName] is TValue) { return (TValue)row[colName]; }
			return defaultValue;
		}
		public static void SetValue<TValue>(this DataRow row, string colName, TValue newValue)
		{
			if (row == null) { throw new ArgumentNullException("row"); }
			if (colName == null) { throw new ArgumentNullException("colName"); }
			// The value is handed to the DataRow indexer as given.
			row[colName] = newValue;
		}
		public static TValue GetValue<TValue>(this DataRow row, int colIndex, TValue defaultValue)
		{
			if (row == null) { throw new ArgumentNullException("row"); }
			// An out-of-range index is not caught here, so the indexer's exception propagates.
			if (row[colIndex] is TValue) { return (TValue)row[colIndex]; }
			return defaultValue;
		}
		public static void SetValue<TValue>(this DataRow row, int colIndex, TValue newValue)
		{
			if (row == null) { throw new ArgumentNullException("row"); }
			row[colIndex] = newValue;
		}

		#endregion

		#region DataRowView

		public static TValue GetValue<TValue>(this DataRowView row, string colName, TValue defaultValue)
		{
			if (row == null) { throw new ArgumentNullException("row"); }
			if (colName == null) { throw new ArgumentNullException("colName"); }
			// Same type test as the DataRow overloads, read through the row view's indexer.
			if (row[colName] is TValue) { return (TValue)row[colName]; }
			return defaultValue;
		}
		public static void SetValue<TValue>(this DataRowView row, string colName, TValue newValue)
		{
			if (row == null) { throw new ArgumentNullException("row"); }
			if (colName == null) { throw new ArgumentNullException("colName"); }
			row[colName] = newValue;
		}
		public static TValue GetValue<TValue>(this DataRowView row, int colIndex, TValue defaultValue)
		{
			if (row == null) { throw new ArgumentNullException("row"); }
			if (row[colIndex] is TValue) { return (TValue)row[colIndex]; }
			return defaultValue;
		}
		public static void SetValue<TValue>(this DataRowView row, int colIndex, TValue newValue)
		{
			if (row == null) { throw new ArgumentNullException("row"); }
			row[colIndex] = newValue;
		}

		#endregion

		#region DataView

		public static TValue ColumnSum<TValue>(this DataView view, string colName, Func<TValue, TValue, TValue> adder, TValue startValue)
		{
			if (view == null) { throw new ArgumentNullException("view"); }
			if (colName == null) { throw new ArgumentNullException("colName"); }
			// The name is resolved to an ordinal once, and the index overload does the summing.
			return view.ColumnSum(view.Table.Columns[colName].Ordinal, adder, startValue);
		}

		public static TValue ColumnSum<TValue>(this DataView view, int colIndex, Func<TValue, TValue, TValue> adder, TValue startValue)
		{
			if (view == null) { throw new ArgumentNullException("view"); }
			TValue ret = startValue;
			// Enumerating the view visits only the rows its filter admits, in its sort order. An
			// empty view returns startValue unchanged.
			foreach (DataRowView rowView in view)
			{
				// Values that are not exactly TValue, DBNull included, are skipped. With values 2,
				// DBNull and 3 and a start of 0, the result is 5.
				if (rowView[colIndex] is TValue value)
				{
					ret = adder(ret, value);
				}
			}
			return ret;
		}

		/// <summary>
		/// Only boxed decimal values count, so a column holding int values sums to startValue.
		/// </summary>
		public static decimal ColumnSum(this DataView view, int colIndex, decimal startValue)
		{
			return view.ColumnSum(colIndex, (decimal currentSum, decimal additionalValue) => { return currentSum + additionalValue; }, startValue);
		}

		public static int ColumnSum(this DataView view, int colIndex, int startValue)
		{
			return view.ColumnSum(colIndex, (int currentSum, int additionalValue) => { return currentSum + additionalValue; }, startValue);
		}

		#endregion

		#region DataGridViewRow

		/// <summary>
		/// Returns null when drv is null or when its row is not a TRow.
		/// </summary>
		public static TRow GetDataRow<TRow>(this DataRowView drv) where TRow : DataRow
		{
			TRow ret = null;
			if (drv != null)
			{
				ret = drv.Row as TRow;
			}
			return ret;
		}

		public static TRow GetDataRow<TRow>(this System.Windows.Forms.DataGridViewRowCollection rows, int rowIndex) where TRow : DataRow
		{
			if (rows == null) { throw new ArgumentNullException("rows"); }
			TRow dataRow = null;
			{
				// A grid that is not bound to DataRowView items gives null. An invalid rowIndex
				// throws from the collection indexer.
				DataRowView drv = rows[rowIndex].DataBoundItem as DataRowView;
				if (drv != null) { dataRow = drv.Row as TRow; }
			}
			return dataRow;
		}

		public static TRow GetDataRow<TRow>(this System.Windows.Forms.DataGridView dgv, int rowIndex) where TRow : DataRow
		{
			if (dgv == null) { throw new ArgumentNullException("dgv"); }
			return dgv.Rows.GetDataRow<TRow>(rowIndex);
		}

		#endregion

		public static DataTable ToDataTable(this System.Windows.Forms.DataGridView view, string name, bool cloneValues)
		{
			// singleTypeColumns defaults to true in both short overloads.
			return ToDataTable(view, name, cloneValues, true);
		}

		public static DataTable ToDataTable(this System.Windows.Forms.DataGridView view, string name)
		{
			return ToDataTable(view, name, false, true);
		}

		public static DataTable ToDataTable(this System.Windows.Forms.DataGridView view, string name, bool cloneValues, bool singleTypeColumns)
		{
			if (view == null) { throw new ArgumentNullException("view"); }
			if (name == null) { throw new ArgumentNullException("name"); }
			// The invariant locale keeps later culture-dependent table operations independent of
			// the machine's settings.
			DataTable ret = new DataTable(name) { Locale = System.Globalization.CultureInfo.InvariantCulture };

			foreach (System.Windows.Forms.DataGridViewColumn column in view.Columns)
			{
				// With singleTypeColumns the column takes the grid column's ValueType; otherwise
				// it is object so that any cell value fits.
				DataColumn col = new DataColumn(column.Name, singleTypeColumns ? column.ValueType : typeof(object));
				col.AllowDBNull = true;
				col.Caption = column.HeaderText;
				ret.Columns.Add(col);
			}

			foreach (System.Windows.Forms.DataGridViewRow row in view.Rows)
			{
				// The grid's placeholder row for new entries is not exported.
				if (row.IsNewRow) { continue; }
				var rowValues = new object[ret.Columns.Count];
				foreach (System.Windows.Forms.DataGridViewCell cell in row.Cells)
				{
					// Cells are placed by ColumnIndex, which lines up with the table columns added
					// above in the grid's column order.
					rowValues[cell.ColumnIndex] = cloneValues ? Cloner.Clone<object>(cell.Value) : cell.Value;
				}
				// DataTable.Rows.Add converts each value to its column's type and throws when a
				// value does not fit.
				ret.Rows.Add(rowValues);
			}

			return ret;
		}

		/// <summary>
		/// Converts a <see cref="DataTable"/> to a CSV formatted string with the supplied separator.
		/// </summary>
		/// <param name="table"></param>
		/// <param name="separator"></param>
		/// <returns></returns>
		public static string ToCsv(this DataTable table, char separator)
		{
			if (table == null) { throw new ArgumentNullException("table"); }

			string csv = string.Empty;

			for (int h = 0; h < table.Columns.Count; h++)
			{
				csv += EncodeCSV(table.Columns[h].ColumnName, separator);
				// A separator goes only between fields, never after the last one.
				if (h + 1 < table.Columns.Count) { csv += separator; }
			}
			csv += Environment.NewLine;

			for (int r = 0; r < table.Rows.Count; r++)
			{
				// Reading a deleted row's values throws DeletedRowInaccessibleException, so such
				// rows are skipped.
				if (table.Rows[r].RowState == DataRowState.Deleted) { continue; }
				for (int c = 0; c < table.Columns.Count; c++)
				{
					object obj = table.Rows[r][c];
					if (obj is DateTime dateTime)
					{
						string format = "yyyy-MM-dd";
						// A value at exactly midnight is written as a date only; any other time of
						// day adds HH:mm:ss.
						if (dateTime.TimeOfDay != TimeSpan.Zero) { format += " HH:mm:ss"; }
						csv += EncodeCSV(dateTime.ToString(format, System.Globalization.CultureInfo.InvariantCulture), separator);
					}
					else
					{
						// Other values use ToString. DBNull gives an empty field, and numbers
						// follow the current culture.
						csv += EncodeCSV(obj.ToString(), separator);
					}
					if (c + 1 < table.Columns.Count) { csv += separator; }
				}
				csv += Environment.NewLine;
			}
			return csv;
		}
		/// <summary>
		/// A field is quoted when it holds a quote, the separator or a line break.
		/// Embedded quotes are doubled: a"b becomes "a""b".
		/// </summary>
		static string EncodeCSV(string value, char separator)
		{
			string text = string.Empty;
			bool quote = false;

			for (int i = 0; i < value.Length; i++)
			{
				if (value[i] == '"')
				{
					text += "\"\"";
					quote = true;
				}
				else
				{
					text += value[i];
					// With ';' as separator, a;b is kept as is but quoted, giving "a;b".
					if (value[i] == separator)
					{
						quote = true;
					}
					// check for new line
					if (value[i] == '\r' || value[i] == '\n')
					{
						quote = true;
					}
				}
			}

			if (quote)
			{
				text = "\"" + text + "\"";
			}
			return text;
		}
	}
}
