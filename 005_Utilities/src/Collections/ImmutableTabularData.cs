using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

namespace Utilities.Collections
{
	/// <summary>
	/// wrapper class for <see cref="ImmutableList{T}"/> with reference semantic
	/// to be used as wrapper for immutable list which are used as internal data of immutable classes
	/// </summary>
	public class ImmutableTabularData : ITabularData
	{
		readonly ImmutableList<Object> mData;

		// make sure thtat the size is correct
		public ImmutableTabularData(int cols = 0, int rows = 0, Object[,]? data = default)
		{
			RowCount = rows;
			ColCount = cols;

			mData = ImmutableList<object>.Empty;

			if (data != null)
			{
				// Cells are stored row by row, so cell (r, c) lives at r * cols + c; e.g. 3
				// columns put row 1, column 2 at index 5.
				var converted = new Object[rows * cols];

				// Only the overlap of the requested size and the array's size is copied; cells
				// outside the array stay null, surplus array cells are dropped.
				int realRows = data.GetUpperBound(0) + 1;
				int realCols = data.GetUpperBound(1) + 1;

				for (int r = 0; r < rows && r < realRows; r++)
				{
					for (int c = 0; c < cols && c < realCols; c++)
					{
						converted[r * cols + c] = data[r, c];
					}
				}

				mData = mData.AddRange(converted);
			}
		}

		// make sure thtat the size is correct
		public ImmutableTabularData(Object[,] data) : this((data ?? throw new ArgumentNullException(nameof(data))).GetUpperBound(1) + 1, data.GetUpperBound(0) + 1, data) { }

		protected virtual int GetIndex(int col, int row) => row * ColCount + col;

		public virtual ImmutableTabularData Clear() => new ImmutableTabularData(0, 0);

		protected ImmutableTabularData(ImmutableTabularData src, int col, int row, Object value)
		{
			if (src == null)
			{
				throw new ArgumentNullException(nameof(src));
			}

			// Setting a cell beyond the current size grows the table to include it.
			ColCount = Math.Max(src.ColCount, col + 1);
			RowCount = Math.Max(src.RowCount, row + 1);

			mData = src.mData;

			// A wider table re-lays out the existing rows so their cells keep their columns.
			if (ColCount != src.ColCount)
			{
				int cols = ColCount;
				mData = ImmutableList<object>.Empty.AddRange(Enumerable.Range(0, src.RowCount * cols).Select(j => j % cols < src.ColCount ? src.GetCellValue(j % cols, j / cols) : null));
			}

			int i = GetIndex(col, row);
			// Pads with nulls up to the target index, since SetItem only replaces existing
			// entries.
			while (i >= mData.Count)
			{
				mData = mData.Add(null);
			}

			mData = mData.SetItem(i, value);
		}

		protected ImmutableTabularData(ImmutableTabularData src, int row, Object?[]? value)
		{
			if (src == null)
			{
				throw new ArgumentNullException(nameof(src));
			}

			// A row longer than the current width widens the whole table; existing rows are
			// re-laid out so their cells keep their columns.
			ColCount = Math.Max(src.ColCount, value == null ? 0 : value.Length);
			RowCount = Math.Max(src.RowCount, row + 1);

			mData = src.mData;

			if (ColCount != src.ColCount)
			{
				int cols = ColCount;
				mData = ImmutableList<object>.Empty.AddRange(Enumerable.Range(0, src.RowCount * cols).Select(j => j % cols < src.ColCount ? src.GetCellValue(j % cols, j / cols) : null));
			}

			if (value == null)
			{
				return;
			}

			// Pads to one past the end of this row under the new width, so all cells of the row
			// exist before being set.
			int i = (row + 1) * ColCount;
			while (i >= mData.Count)
			{
				mData = mData.Add(null);
			}

			for (int c = 0; c < value.Length; c++)
			{
				mData = mData.SetItem(row * ColCount + c, value[c]);
			}
		}

		public virtual bool HasRowHeaders => false;
		public virtual string GetRowHeaderText(int row) => string.Empty;

		public virtual bool HasColumnHeaders => false;
		public virtual string GetColHeaderText(int col) => string.Empty;

		public virtual Object? GetCellValue(int col, int row)
		{
			var index = GetIndex(col, row);
			// Cells never set past the end of the stored data read as null instead of throwing.
			if (index >= mData.Count)
			{
				return null;
			}

			return mData[index];
		}

		public virtual ImmutableTabularData SetCellValue(int col, int row, Object value) => new ImmutableTabularData(this, col, row, value);

		public virtual ImmutableTabularData SetRowValues(int row, params Object?[]? values) => new ImmutableTabularData(this, row, values);

		public virtual ImmutableTabularData SetRowValues<T>(int row, IEnumerable<T> values) => SetRowValues(row, values.Cast<Object>().ToArray());

		/// <summary>
		/// Returns the single type shared by the non-null cells of the column, or object if types
		/// differ or all cells are null.
		/// </summary>
		public virtual Type GetColumnType(int col)
		{
			Type? colType = null;
			for (int row = 0; row < RowCount; row++)
			{
				var cellType = GetCellValue(col, row)?.GetType();
				if (colType == null)
				{
					colType = cellType;
				}
				else if (cellType != null && colType != cellType)
				{
					return typeof(object);
				}
			}

			return colType ?? typeof(object);
		}

		public virtual int ColCount { get; }

		public virtual int RowCount { get; }
	}
}
