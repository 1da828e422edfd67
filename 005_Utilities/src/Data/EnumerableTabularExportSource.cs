/*
 * Exposes an in-memory list of items as a tabular export source whose columns are each defined by
 * a title, a value selector, a type, a format and an alignment. The items are copied once in the
 * constructor. Each column added through AddColumn or the chained AppendColumn overloads takes the
 * next column index. A cell value is computed on demand by running that column's selector over the
 * item for the row. Alignment can be overridden per cell, merged column headers can be registered,
 * and helpers sum or enumerate a column's values over a row range.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Utilities.Data
{
    public class EnumerableTabularExportSource<TItem> : ITabularExportSource
    {
        /// <summary>
        /// Snapshot of the constructor's sequence, so later changes to that sequence are not seen;
        /// RowCount is this list's count.
        /// </summary>
        private readonly List<TItem> mData;
        private readonly List<MergedHeadersInfo> mMergedColHeadersInfo =
            new List<MergedHeadersInfo>();
        private readonly List<MergedCellsInfo> mMergedCellsInfo =
            new List<MergedCellsInfo>();
        private readonly List<ColumnInfo> mColumns = new List<ColumnInfo>();
        /// <summary>
        /// Per-cell alignment overrides keyed by (col, row); GetAlignment checks these before the
        /// column's own alignment.
        /// </summary>
        private readonly Dictionary<Point, StringAlignment> CellAlignments = new Dictionary<Point, StringAlignment>();

        public EnumerableTabularExportSource(IEnumerable<TItem> items)
        {
            // Enumerates items once; a null sequence throws ArgumentNullException from the List
            // constructor.
            mData = new List<TItem>(items);
        }

        #region Overrides of ExportSource

        /// <inheritdoc />
        public virtual IMergedHeadersInfo GetMergedRowHeadersInfo(int index) => null;

        /// <inheritdoc />
        public virtual int MergedRowHeadersCount => 0;

        /// <inheritdoc />
        public virtual string GetRowHeaderText(int row) => string.Empty;

        /// <inheritdoc />
        public virtual bool HasRowHeaders => false;

        /// <inheritdoc />
        public virtual bool HasColumnHeaders => true;

        /// <inheritdoc />
        public virtual int ColCount => mColumns.Count;

        /// <inheritdoc />
        public virtual int RowCount => this.Data.Count;

        /// <inheritdoc />
        public virtual string GetColHeaderText(int col) {
            // Only the upper bound is checked: a column past the last gives an empty title, while
            // a negative index throws from the list indexer.
            if (col >= mColumns.Count) {
                return string.Empty;
            }
            return mColumns[col].Title;
        }

        public virtual object GetCellValue(int col, int row) {
            // An out-of-range column or row gives null rather than throwing, which lets GetSum and
            // GetColValues walk past the last row; the selector runs on every call, so values are
            // not cached between reads.
            if (col >= mColumns.Count || row >= mData.Count) {
                return null;
            }
            return mColumns[col].GetValue(mData[row]);
        }

        /// <summary>
        /// The format belongs to the column; the row argument is ignored.
        /// </summary>
        public virtual string GetFormat(int col, int row) {
            if (col >= mColumns.Count) {
                return string.Empty;
            }
            return mColumns[col].Format;
        }

        /// <inheritdoc />
        public virtual int MergedColHeadersCount => mMergedColHeadersInfo.Count;

        /// <inheritdoc />
        public virtual IMergedHeadersInfo GetMergedColHeadersInfo(int index) {
            if (index >= mMergedColHeadersInfo.Count) {
                return null;
            }
            return mMergedColHeadersInfo[index];
        }

        /// <inheritdoc />
        public virtual int MergedCellsCount => mMergedCellsInfo.Count;

        /// <inheritdoc />
        public virtual IMergedCellsInfo GetMergedCellsInfo(int index) {
            if (index >= mMergedCellsInfo.Count) {
                return null;
            }
            return mMergedCellsInfo[index];
        }
        #endregion

        /// <summary>
        /// Exposes the live backing list, so a subclass that adds or removes items changes RowCount
        /// and what each row index refers to.
        /// </summary>
        protected IList<TItem> Data => mData;

        /// <summary>
        /// Returns the new column's index: the first column added gets 0, the second 1, and so on.
        /// </summary>
        public int AddColumn(string title, Func<TItem, object> getValue, Type columnType, string format, StringAlignment alignment = StringAlignment.Near) {
            mColumns.Add(new ColumnInfo(title, getValue, columnType, format, alignment));
            return mColumns.Count - 1;
        }
        /// <summary>
        /// The typed selector is wrapped so its result is boxed to object, and typeof(T) is
        /// recorded as the column type.
        /// </summary>
        public int AddColumn<T>(string title, Func<TItem, T> getValue, string format, StringAlignment alignment = StringAlignment.Near) {
            mColumns.Add(new ColumnInfo(title, item => getValue(item), typeof(T), format, alignment));
            return mColumns.Count - 1;
        }

        /// <summary>
        /// Chainable form of AddColumn; it returns this instead of the index, so the column's
        /// position is the number of columns added before it.
        /// </summary>
        public EnumerableTabularExportSource<TItem> AppendColumn(string title, Func<TItem, object> getValue, Type columnType, string format, StringAlignment alignment = StringAlignment.Near) {
            mColumns.Add(new ColumnInfo(title, getValue, columnType, format, alignment));
            return this;
        }

        /// <summary>
        /// please use the specialized functions if at all possible
        /// </summary>
        [Obsolete("please use the specialized functions if at all possible")]
        public EnumerableTabularExportSource<TItem> AppendColumn<T>(string title, Func<TItem, T> getValue, string format, StringAlignment alignment = StringAlignment.Near) {
            mColumns.Add(new ColumnInfo(title, item => getValue(item), typeof(T), format, alignment));
            return this;
        }

        /// <summary>
        /// The decimal, int and DateTime overloads default to Far alignment, while the string and
        /// general overloads default to Near.
        /// </summary>
        public EnumerableTabularExportSource<TItem> AppendColumn(string title, Func<TItem, decimal> getValue, string format, StringAlignment alignment = StringAlignment.Far) {
            mColumns.Add(new ColumnInfo(title, item => getValue(item), typeof(decimal), format, alignment));
            return this;
        }

        public EnumerableTabularExportSource<TItem> AppendColumn(string title, Func<TItem, int> getValue, string format, StringAlignment alignment = StringAlignment.Far) {
            mColumns.Add(new ColumnInfo(title, item => getValue(item), typeof(int), format, alignment));
            return this;
        }

        public EnumerableTabularExportSource<TItem> AppendColumn(string title, Func<TItem, DateTime> getValue, string format, StringAlignment alignment = StringAlignment.Far) {
            mColumns.Add(new ColumnInfo(title, item => getValue(item), typeof(DateTime), format, alignment));
            return this;
        }
        /// <summary>
        /// Format defaults to an empty string for text columns.
        /// </summary>
        public EnumerableTabularExportSource<TItem> AppendColumn(string title, Func<TItem, string> getValue, string format = "", StringAlignment alignment = StringAlignment.Near) {
            mColumns.Add(new ColumnInfo(title, item => getValue(item), typeof(string), format, alignment));
            return this;
        }

        /// <summary>
        /// Precedence is a SetAlignment override for this exact cell, then the column's alignment,
        /// then Near for columns beyond the defined ones.
        /// </summary>
        public virtual StringAlignment GetAlignment(int col, int row) {
            var pt = new Point(col, row);
            if (CellAlignments.TryGetValue(pt, out var al)) {
                return al;
            }
            if (col < mColumns.Count) {
                return mColumns[col].Alignment;
            }

            return StringAlignment.Near;
        }

        /// <summary>
        /// Unlike the other accessors this one has no bounds check, so an index outside the columns
        /// throws.
        /// </summary>
        public virtual Type GetColumnType(int col) => mColumns[col].ColumnType;

        public virtual void SetAlignment(int col, int row, StringAlignment alignment) {
            var pt = new Point(col, row);
            CellAlignments[pt] = alignment;
        }

        /// <summary>
        /// Accumulates from default(TValue) over the inclusive range startRow..endRow. Cells whose
        /// boxed value is not exactly TValue are skipped, and so are nulls and rows past the data.
        /// For example, int cells 2, 3 and 5 in rows 0 to 2 with (a, b) =&gt; a + b give 10. Asking
        /// for long on the same int column gives 0, because a boxed int does not match long.
        /// </summary>
        public TValue GetSum<TValue>(int col, int startRow, int endRow, Func<TValue, TValue, TValue> adder) where TValue : struct {
            TValue result = default;
            for (int row = startRow; row <= endRow; row++) {
                var value = GetCellValue(col, row);
                if (value is TValue tValue) {
                    result = adder(result, tValue);
                }
            }
            return result;
        }

        /// <summary>
        /// Same walk as the overload above, but it starts from startValue and has no struct
        /// constraint, so reference types such as strings can be accumulated.
        /// </summary>
        public TValue GetSum<TValue>(int col, int startRow, int endRow, Func<TValue, TValue, TValue> adder, TValue startValue) {
            var result = startValue;
            for (int row = startRow; row <= endRow; row++) {
                var value = GetCellValue(col, row);
                if (value is TValue tValue) {
                    result = adder(result, tValue);
                }
            }
            return result;
        }

        /// <summary>
        /// Lazy iterator: nothing is read until it is enumerated. endRow is inclusive, and rows
        /// past the data yield null.
        /// </summary>
        public IEnumerable<object> GetColValues(int col, int startRow, int endRow) {
            for (int row = startRow; row <= endRow; row++) {
                yield return GetCellValue(col, row);
            }
        }

        /// <summary>
        /// colSpan counts columns, so startCol 1 with colSpan 3 covers columns 1 to 3.
        /// </summary>
        public void AddMergedColHeader(int startCol, int colSpan, string text) {
            mMergedColHeadersInfo.Add(new MergedHeadersInfo(startCol, colSpan, text));
        }

        private sealed record ColumnInfo(string Title, Func<TItem, object> GetValue, Type ColumnType, string Format, StringAlignment Alignment = StringAlignment.Near);
    }
}
