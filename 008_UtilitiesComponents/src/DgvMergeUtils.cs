/*
 * Extension methods that measure, walk and search spans of DataGridView columns and rows, for code
 * that paints one header across several columns. Spans are given either as a start collection
 * index plus a count, with the end clipped to the collection size, or as a start column followed
 * through GetNextColumn for up to the span count. Total widths and heights add up the columns'
 * Width or the rows' Height, while displayed widths and heights add up on-screen cell rectangles
 * from GetCellDisplayRectangle. Alignment helpers turn DataGridViewContentAlignment into
 * StringFormat settings and tests, and SortByDisplayIndex reorders columns so that columns sharing
 * a merged header sit together. No state is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using Utilities.Data;
using Utilities.Optional;

namespace Utilities.Components
{
    public static class DgvMergeUtils
    {
        /// <summary>
        /// Adds the Width of the columns at collection indices colStartIndex up to colStartIndex +
        /// colSpan, by index and not display order. For example, with 5 columns, start 3 and span
        /// 4, the end is clipped to 5, so only columns 3 and 4 are counted. A span of zero or less
        /// gives 0.
        /// </summary>
        public static int GetTotalWidth(this DataGridView dgv, int colStartIndex, int colSpan, bool includeHiddenColumns, bool includeNotDisplayed)
        {
            if (dgv == null)
                throw new ArgumentNullException(nameof(dgv));

            int totalWidth = 0;
            int colEndIndex = Math.Min(colStartIndex + colSpan, dgv.Columns.Count);
            for (int index = colStartIndex; index < colEndIndex; index++)
            {
                if (!includeHiddenColumns && !dgv.Columns[index].Visible)
                    continue;
                // Displayed is false for a column scrolled out of view, so with
                // includeNotDisplayed false only on-screen columns add their width.
                if (!includeNotDisplayed && !dgv.Columns[index].Displayed)
                    continue;

                totalWidth += dgv.Columns[index].Width;
            }

            return totalWidth;
        }

        /// <summary>
        /// Walks from colStart through GetNextColumn, which moves in display order, so the span
        /// follows what the user sees and not collection indices. The do-while always checks the
        /// start column, even for a span of 0 or less. A span of 3 visits three columns, because
        /// the decrement goes 3 to 2 to 1 to 0 before the loop stops. A null colStart gives 0.
        /// </summary>
        public static int GetTotalWidth(this DataGridView dgv, DataGridViewColumn colStart, int colSpan, bool includeHiddenColumns, bool includeNotDisplayed)
        {
            if (dgv == null)
                throw new ArgumentNullException(nameof(dgv));

            DataGridViewColumn col = colStart;
            int totalWidth = 0;
            do
            {
                if (col == null)
                    break;
                if ((includeHiddenColumns || col.Visible) && (includeNotDisplayed || col.Displayed))
                    totalWidth += col.Width;

                // GetNextColumn returns null after the last column, and the null check at the top
                // of the next pass ends the walk early.
                col = dgv.Columns.GetNextColumn(col, DataGridViewElementStates.None, DataGridViewElementStates.None);
            } while (--colSpan > 0);

            return totalWidth;
        }

        /// <summary>
        /// Applies the same visibility and displayed filters to any sequence of columns. The order
        /// of the sequence does not change the sum.
        /// </summary>
        public static int GetTotalWidth(this IEnumerable<DataGridViewColumn> cols, bool includeHiddenColumns, bool includeNotDisplayed)
        {
            return cols.Where(c => (includeHiddenColumns || c.Visible) && (includeNotDisplayed || c.Displayed)).Sum(c => c.Width);
        }

        /// <summary>
        /// Adds only the on-screen part of each column: GetCellDisplayRectangle with cutOverflow
        /// true clips a column that is partly scrolled out and gives zero width for one fully out
        /// of view. The index range is clipped the same way as in GetTotalWidth.
        /// </summary>
        public static int GetDisplayedWidth(this DataGridView dgv, int colStartIndex, int colSpan, bool includeHiddenColumns)
        {
            if (dgv == null)
                throw new ArgumentNullException(nameof(dgv));

            int totalWidth = 0;
            int colEndIndex = Math.Min(colStartIndex + colSpan, dgv.Columns.Count);
            // Row -1 measures the header cell. When column headers are hidden, the row of
            // FirstDisplayedCell is used instead, so a displayed cell must exist in that case.
            int firstDisplayedRow = dgv.ColumnHeadersVisible ? -1 : dgv.FirstDisplayedCell.RowIndex; // could be 0
            for (int index = colStartIndex; index < colEndIndex; index++)
            {
                if (!includeHiddenColumns && !dgv.Columns[index].Visible)
                    continue;
                totalWidth += dgv.GetCellDisplayRectangle(index, firstDisplayedRow, true).Width;
            }
            return totalWidth;
        }

        /// <summary>
        /// Same display-order walk as the column-based GetTotalWidth, but it adds displayed widths
        /// from the chosen row.
        /// </summary>
        public static int GetDisplayedWidth(this DataGridView dgv, DataGridViewColumn colStart, int colSpan, bool includeHiddenColumns)
        {
            if (dgv == null)
                throw new ArgumentNullException(nameof(dgv));

            DataGridViewColumn col = colStart;
            int totalWidth = 0;
            int firstDisplayedRow = dgv.ColumnHeadersVisible ? -1 : dgv.FirstDisplayedCell.RowIndex;
            do
            {
                if (col == null)
                    break;
                if (includeHiddenColumns || col.Visible)
                    totalWidth += dgv.GetCellDisplayRectangle(col.Index, firstDisplayedRow, true).Width;

                col = dgv.Columns.GetNextColumn(col, DataGridViewElementStates.None, DataGridViewElementStates.None);
            } while (--colSpan > 0);

            return totalWidth;
        }

        /// <summary>
        /// Lazily yields the columns in the clipped collection-index range. Because this is an
        /// iterator, the null check on dgv runs only when enumeration starts, not at the call.
        /// </summary>
        public static IEnumerable<DataGridViewColumn> EnumerateColumns(this DataGridView dgv, int colStartIndex, int colSpan, bool includeHiddenColumns)
        {
            if (dgv == null)
                throw new ArgumentNullException(nameof(dgv));

            int colEndIndex = Math.Min(colStartIndex + colSpan, dgv.Columns.Count);
            for (int index = colStartIndex; index < colEndIndex; index++)
            {
                if (!includeHiddenColumns && !dgv.Columns[index].Visible)
                    continue;

                yield return dgv.Columns[index];
            }
        }

        /// <summary>
        /// Starts from colStart.Index and moves through collection indices, not display order as
        /// the other column-based overloads do. Both null checks are deferred until enumeration
        /// begins.
        /// </summary>
        public static IEnumerable<DataGridViewColumn> EnumerateColumns(this DataGridView dgv, DataGridViewColumn colStart, int colSpan, bool includeHiddenColumns)
        {
            if (dgv == null)
                throw new ArgumentNullException(nameof(dgv));
            if (colStart == null)
                throw new ArgumentNullException(nameof(colStart));

            int colEndIndex = Math.Min(colStart.Index + colSpan, dgv.Columns.Count);
            for (int index = colStart.Index; index < colEndIndex; index++)
            {
                if (!includeHiddenColumns && !dgv.Columns[index].Visible)
                    continue;

                yield return dgv.Columns[index];
            }
        }

        public static IEnumerable<DataGridViewColumn> EnumerateColumnsInDisplayOrder(this DataGridView dgv)
        {
            if (dgv == null)
                throw new ArgumentNullException(nameof(dgv));

            // OfType gives a typed sequence over the non-generic column collection. OrderBy sorts
            // all columns, hidden ones included, by DisplayIndex.
            return dgv.Columns.OfType<DataGridViewColumn>().OrderBy(c => c.DisplayIndex);
        }

        /// <summary>
        /// Skip and Take run before the visibility filter, so hidden columns still count toward
        /// colSpan. For example, with display order A, B (hidden), C, a start of 0 and a span of 2
        /// yield only A. This method is not an iterator, so the null check throws at once.
        /// </summary>
        public static IEnumerable<DataGridViewColumn> EnumerateColumnsInDisplayOrder(this DataGridView dgv, int colStartDisplayIndex, int colSpan, bool includeHiddenColumns)
        {
            if (dgv == null)
                throw new ArgumentNullException(nameof(dgv));

            return dgv.EnumerateColumnsInDisplayOrder().Skip(colStartDisplayIndex).Take(colSpan)
                                                        .Where(c => includeHiddenColumns || c.Visible);
        }

        /// <summary>
        /// Uses colStart.DisplayIndex as the number of display-ordered columns to skip, then takes
        /// colSpan of them and filters out hidden ones.
        /// </summary>
        public static IEnumerable<DataGridViewColumn> EnumerateColumnsInDisplayOrder(this DataGridView dgv, DataGridViewColumn colStart, int colSpan, bool includeHiddenColumns)
        {
            if (dgv == null)
                throw new ArgumentNullException(nameof(dgv));
            if (colStart == null)
                throw new ArgumentNullException(nameof(colStart));

            return dgv.EnumerateColumnsInDisplayOrder().Skip(colStart.DisplayIndex).Take(colSpan)
                                                        .Where(c => includeHiddenColumns || c.Visible);
        }

        /// <summary>
        /// Lazily yields the rows in the clipped index range. As with the other iterators, the null
        /// check waits until enumeration begins.
        /// </summary>
        public static IEnumerable<DataGridViewRow> EnumerateRows(this DataGridView dgv, int rowStartIndex, int rowSpan, bool includeHiddenRows)
        {
            if (dgv == null)
                throw new ArgumentNullException(nameof(dgv));

            int rowEndIndex = Math.Min(rowStartIndex + rowSpan, dgv.Rows.Count);
            for (int index = rowStartIndex; index < rowEndIndex; index++)
            {
                if (!includeHiddenRows && !dgv.Rows[index].Visible)
                    continue;

                yield return dgv.Rows[index];
            }
        }

        /// <summary>
        /// Adds the Height of the rows in the clipped index range, leaving out hidden rows unless
        /// includeHiddenRows is true.
        /// </summary>
        public static int GetTotalHeight(this DataGridView dgv, int rowStartIndex, int rowSpan, bool includeHiddenRows)
        {
            if (dgv == null)
                throw new ArgumentNullException(nameof(dgv));

            int totalHeight = 0;
            int rowEndIndex = Math.Min(rowStartIndex + rowSpan, dgv.Rows.Count);
            for (int index = rowStartIndex; index < rowEndIndex; index++)
            {
                if (!includeHiddenRows && !dgv.Rows[index].Visible)
                    continue;

                totalHeight += dgv.Rows[index].Height;
            }

            return totalHeight;
        }

        /// <summary>
        /// Measures each row through GetCellDisplayRectangle with cutOverflow false, so a row that
        /// is partly in view adds its full cell height.
        /// </summary>
        public static int GetDisplayedHeight(this DataGridView dgv, int rowStartIndex, int rowSpan, bool includeHiddenRows)
        {
            if (dgv == null)
                throw new ArgumentNullException(nameof(dgv));

            int totalHeight = 0;
            int rowEndIndex = Math.Min(rowStartIndex + rowSpan, dgv.Rows.Count);
            // Column -1 measures the row header cell. When row headers are hidden, the column of
            // FirstDisplayedCell is used, so a displayed cell must exist in that case.
            int firstDisplayedColumn = dgv.RowHeadersVisible ? -1 : dgv.FirstDisplayedCell.ColumnIndex; // could be 0
            for (int index = rowStartIndex; index < rowEndIndex; index++)
            {
                if (!includeHiddenRows && !dgv.Rows[index].Visible)
                    continue;

                totalHeight += dgv.GetCellDisplayRectangle(firstDisplayedColumn, index, false).Height;
            }

            return totalHeight;
        }

        /// <summary>
        /// Returns the first collection index in the clipped range whose column is Visible, or null
        /// when there is none, including when the range is empty.
        /// </summary>
        public static int? GetFirstVisibleColumn(this DataGridView dgv, int colStartIndex, int colSpan)
        {
            if (dgv == null)
                throw new ArgumentNullException(nameof(dgv));

            int colEndIndex = Math.Min(colStartIndex + colSpan, dgv.Columns.Count);
            for (int index = colStartIndex; index < colEndIndex; index++)
            {
                if (dgv.Columns[index].Visible)
                    return index;
            }

            return null;
        }

        /// <summary>
        /// Walks in display order from startCol and returns the first Visible column within colSpan
        /// steps, or null. The start column is checked even when colSpan is 0 or less.
        /// </summary>
        public static DataGridViewColumn GetFirstVisibleColumn(this DataGridView dgv, DataGridViewColumn startCol, int colSpan)
        {
            if (dgv == null)
                throw new ArgumentNullException(nameof(dgv));
            if (startCol == null)
                throw new ArgumentNullException(nameof(startCol));

            DataGridViewColumn col = startCol;
            do
            {
                if (col == null)
                    break;
                if (col.Visible)
                    return col;

                col = dgv.Columns.GetNextColumn(col, DataGridViewElementStates.None, DataGridViewElementStates.None);
            } while (--colSpan > 0);

            return null;
        }

        /// <summary>
        /// Same as the index-based visible search but tests Displayed, so it finds the first column
        /// currently on screen.
        /// </summary>
        public static int? GetFirstDisplayedColumn(this DataGridView dgv, int colStartIndex, int colSpan)
        {
            if (dgv == null)
                throw new ArgumentNullException(nameof(dgv));

            int colEndIndex = Math.Min(colStartIndex + colSpan, dgv.Columns.Count);
            for (int index = colStartIndex; index < colEndIndex; index++)
            {
                if (dgv.Columns[index].Displayed)
                    return index;
            }

            return null;
        }

        /// <summary>
        /// Unlike the visible-column version, a null startCol is not rejected and simply gives
        /// null.
        /// </summary>
        public static DataGridViewColumn GetFirstDisplayedColumn(this DataGridView dgv, DataGridViewColumn startCol, int colSpan)
        {
            if (dgv == null)
                throw new ArgumentNullException(nameof(dgv));

            DataGridViewColumn col = startCol;
            do
            {
                if (col == null)
                    break;
                if (col.Displayed)
                    return col;

                col = dgv.Columns.GetNextColumn(col, DataGridViewElementStates.None, DataGridViewElementStates.None);
            } while (--colSpan > 0);

            return null;
        }

        public static int? GetLastVisibleColumn(this DataGridView dgv, int colStartIndex, int colSpan)
        {
            if (dgv == null)
                throw new ArgumentNullException(nameof(dgv));

            int colEndIndex = Math.Min(colStartIndex + colSpan, dgv.Columns.Count);
            // Walks backwards from the clipped end. The index >= 0 guard keeps a negative start
            // from reaching a negative index: start -2 with span 4 gives an end of 2, so indices 1
            // and 0 are checked.
            for (int index = colEndIndex - 1; index >= colStartIndex && index >= 0; index--)
            {
                if (dgv.Columns[index].Visible)
                    return index;
            }

            return null;
        }

        /// <summary>
        /// Walks the whole span in display order and keeps the last Visible column seen, so it
        /// returns null only when no column in the span is visible.
        /// </summary>
        public static DataGridViewColumn GetLastVisibleColumn(this DataGridView dgv, DataGridViewColumn startCol, int colSpan)
        {
            if (dgv == null)
                throw new ArgumentNullException(nameof(dgv));

            DataGridViewColumn col = startCol;
            DataGridViewColumn lastCol = null;
            do
            {
                if (col == null)
                    break;
                if (col.Visible)
                    lastCol = col;

                col = dgv.Columns.GetNextColumn(col, DataGridViewElementStates.None, DataGridViewElementStates.None);
            } while (--colSpan > 0);

            return lastCol;
        }

        public static int? GetLastDisplayedColumn(this DataGridView dgv, int colStartIndex, int colSpan)
        {
            if (dgv == null)
                throw new ArgumentNullException(nameof(dgv));

            int colEndIndex = Math.Min(colStartIndex + colSpan, dgv.Columns.Count);
            for (int index = colEndIndex - 1; index >= colStartIndex && index >= 0; index--)
            {
                if (dgv.Columns[index].Displayed)
                    return index;
            }

            return null;
        }

        /// <summary>
        /// Walks the full span in display order and keeps the last Displayed column, or null when
        /// none is on screen.
        /// </summary>
        public static DataGridViewColumn GetLastDisplayedColumn(this DataGridView dgv, DataGridViewColumn startCol, int colSpan)
        {
            if (dgv == null)
                throw new ArgumentNullException(nameof(dgv));

            DataGridViewColumn last = null;
            DataGridViewColumn col = startCol;
            do
            {
                if (col == null)
                    break;
                if (col.Displayed)
                    last = col;

                col = dgv.Columns.GetNextColumn(col, DataGridViewElementStates.None, DataGridViewElementStates.None);
            } while (--colSpan > 0);

            return last;
        }

        /// <summary>
        /// Returns the first Visible row index in the clipped range, or null.
        /// </summary>
        public static int? GetFirstVisibleRow(this DataGridView dgv, int rowStartIndex, int rowSpan)
        {
            if (dgv == null)
                throw new ArgumentNullException(nameof(dgv));

            int rowEndIndex = Math.Min(rowStartIndex + rowSpan, dgv.Rows.Count);
            for (int index = rowStartIndex; index < rowEndIndex; index++)
            {
                if (dgv.Rows[index].Visible)
                    return index;
            }

            return null;
        }

        public static int? GetLastVisibleRow(this DataGridView dgv, int rowStartIndex, int rowSpan)
        {
            if (dgv == null)
                throw new ArgumentNullException(nameof(dgv));

            int rowEndIndex = Math.Min(rowStartIndex + rowSpan, dgv.Rows.Count);
            // Scans backwards with the same negative-index guard as GetLastVisibleColumn.
            for (int index = rowEndIndex - 1; index >= rowStartIndex && index >= 0; index--)
            {
                if (dgv.Rows[index].Visible)
                    return index;
            }

            return null;
        }

        /// <summary>
        /// Builds a new StringFormat that the caller owns and should dispose. NoWrap keeps text on
        /// one line, and LineLimit skips lines that would only partly fit in the layout rectangle.
        /// </summary>
        public static StringFormat GetStringFormat(this DataGridViewContentAlignment alignment)
        {
            return new StringFormat
            {
                Alignment = alignment.ToAlignment(),
                LineAlignment = alignment.ToLineAlignment(),
                FormatFlags = StringFormatFlags.NoWrap | StringFormatFlags.LineLimit
            };
        }

        /// <summary>
        /// Horizontal mapping: Left gives Near, Center gives Center and Right gives Far. Values
        /// outside the nine positions, such as NotSet, fall back to Center.
        /// </summary>
        public static StringAlignment ToAlignment(this DataGridViewContentAlignment alignment)
        {
            switch (alignment)
            {
                case DataGridViewContentAlignment.MiddleLeft: return StringAlignment.Near;
                case DataGridViewContentAlignment.MiddleCenter: return StringAlignment.Center;
                case DataGridViewContentAlignment.MiddleRight: return StringAlignment.Far;

                case DataGridViewContentAlignment.TopLeft: return StringAlignment.Near;
                case DataGridViewContentAlignment.TopCenter: return StringAlignment.Center;
                case DataGridViewContentAlignment.TopRight: return StringAlignment.Far;

                case DataGridViewContentAlignment.BottomLeft: return StringAlignment.Near;
                case DataGridViewContentAlignment.BottomCenter: return StringAlignment.Center;
                case DataGridViewContentAlignment.BottomRight: return StringAlignment.Far;

                default: return StringAlignment.Center;
            }
        }

        /// <summary>
        /// Vertical mapping: Top gives Near, Middle gives Center and Bottom gives Far, with Center
        /// as the fallback.
        /// </summary>
        public static StringAlignment ToLineAlignment(this DataGridViewContentAlignment alignment)
        {
            switch (alignment)
            {
                case DataGridViewContentAlignment.MiddleLeft: return StringAlignment.Center;
                case DataGridViewContentAlignment.MiddleCenter: return StringAlignment.Center;
                case DataGridViewContentAlignment.MiddleRight: return StringAlignment.Center;

                case DataGridViewContentAlignment.TopLeft: return StringAlignment.Near;
                case DataGridViewContentAlignment.TopCenter: return StringAlignment.Near;
                case DataGridViewContentAlignment.TopRight: return StringAlignment.Near;

                case DataGridViewContentAlignment.BottomLeft: return StringAlignment.Far;
                case DataGridViewContentAlignment.BottomCenter: return StringAlignment.Far;
                case DataGridViewContentAlignment.BottomRight: return StringAlignment.Far;

                default: return StringAlignment.Center;
            }
        }

        /// <summary>
        /// This test and the five after it each match one row or column of the nine alignment
        /// positions. NotSet or any other value returns false from all six.
        /// </summary>
        public static bool IsLeft(this DataGridViewContentAlignment alignment)
        {
            switch (alignment)
            {
                case DataGridViewContentAlignment.TopLeft:
                case DataGridViewContentAlignment.MiddleLeft:
                case DataGridViewContentAlignment.BottomLeft:
                    return true;

                default:
                    return false;
            }
        }

        public static bool IsCenter(this DataGridViewContentAlignment alignment)
        {
            switch (alignment)
            {
                case DataGridViewContentAlignment.TopCenter:
                case DataGridViewContentAlignment.MiddleCenter:
                case DataGridViewContentAlignment.BottomCenter:
                    return true;

                default:
                    return false;
            }
        }

        public static bool IsRight(this DataGridViewContentAlignment alignment)
        {
            switch (alignment)
            {
                case DataGridViewContentAlignment.TopRight:
                case DataGridViewContentAlignment.MiddleRight:
                case DataGridViewContentAlignment.BottomRight:
                    return true;

                default:
                    return false;
            }
        }

        public static bool IsTop(this DataGridViewContentAlignment alignment)
        {
            switch (alignment)
            {
                case DataGridViewContentAlignment.TopLeft:
                case DataGridViewContentAlignment.TopCenter:
                case DataGridViewContentAlignment.TopRight:
                    return true;

                default:
                    return false;
            }
        }

        public static bool IsMiddle(this DataGridViewContentAlignment alignment)
        {
            switch (alignment)
            {
                case DataGridViewContentAlignment.MiddleLeft:
                case DataGridViewContentAlignment.MiddleCenter:
                case DataGridViewContentAlignment.MiddleRight:
                    return true;

                default:
                    return false;
            }
        }

        public static bool IsBottom(this DataGridViewContentAlignment alignment)
        {
            switch (alignment)
            {
                case DataGridViewContentAlignment.BottomLeft:
                case DataGridViewContentAlignment.BottomCenter:
                case DataGridViewContentAlignment.BottomRight:
                    return true;

                default:
                    return false;
            }
        }

        // stable sort columns by a preferred display order -> this will group together columns with separate headers
        public static IEnumerable<DataGridViewColumn> SortByDisplayIndex(IEnumerable<DataGridViewColumn> columns, Func<DataGridViewColumn, Option<int>> getPreferredDisplayIndex, Func<DataGridViewColumn, Option<IMergedHeadersInfo>> getMerdedHeader)
        {
            // Each column gets a mutable record holding its sort keys.
            List<DisplayIndexSortInfos> columnsSortInfos = columns.Select(c => new DisplayIndexSortInfos(c)).ToList();

            // phase 1
            int displayIndex = 0;
            foreach (DisplayIndexSortInfos info in columnsSortInfos)
            {
                // A preferred index x becomes (x + 1) * 100; a column without one gets the
                // previous value plus 1, so it stays right after the column before it. For
                // example, preferences none, 2, none, 0 give 1, 300, 301, 100, which sort as 1,
                // 100, 300, 301.
                displayIndex = getPreferredDisplayIndex(info.Column).MapAndReduce(x => (x + 1) * 100, displayIndex + 1);
                info.DisplayIndex = displayIndex;
            }

            // sort by suggested display index
            columnsSortInfos.Sort((x, y) => x.DisplayIndex.CompareTo(y.DisplayIndex));

            // phase 2
            List<IMergedHeadersInfo> headers = new List<IMergedHeadersInfo>();
            // Gives each column a header slot in the order headers first appear in the sorted
            // list. For example, sorted columns A (header h), B (no header), C (header h) get
            // slots 0, 1, 0, and the final order is A, C, B.
            foreach (DisplayIndexSortInfos info in columnsSortInfos)
            {
                getMerdedHeader(info.Column).Pipe(header =>
                {
                    // IndexOf compares with Equals, so every column whose header matches an
                    // earlier one gets that header's slot.
                    int headerDisplayIndex = headers.IndexOf(header);
                    if (headerDisplayIndex == -1)
                    {
                        headers.Add(header);
                        headerDisplayIndex = headers.Count - 1;
                    }
                    info.HeaderDisplayIndex = headerDisplayIndex;
                },
                () =>
                {
                    // The null placeholder gives each column without a merged header its own slot,
                    // so such columns are never grouped with each other.
                    headers.Add(null);
                    info.HeaderDisplayIndex = headers.Count - 1;
                });
            }

            // final sort
            columnsSortInfos.Sort((x, y) =>
            {
                // Orders first by header slot, which keeps each header's columns together, then by
                // the phase 1 index within a slot.
                int c = x.HeaderDisplayIndex.CompareTo(y.HeaderDisplayIndex);
                if (c != 0)
                    return c;
                return x.DisplayIndex.CompareTo(y.DisplayIndex);
            });

            // The projection is lazy, but it reads a list that is already sorted.
            return columnsSortInfos.Select(i => i.Column);
        }

        /// <summary>
        /// Mutable pair of sort keys for one column. Both keys start at -1 until SortByDisplayIndex
        /// sets them.
        /// </summary>
        private sealed class DisplayIndexSortInfos
        {
            public DataGridViewColumn Column { get; }
            public int Index => Column.Index;

            public int DisplayIndex { get; set; }

            public int HeaderDisplayIndex { get; set; }

            public DisplayIndexSortInfos(DataGridViewColumn column)
            {
                this.Column = column;

                this.DisplayIndex = -1;
                this.HeaderDisplayIndex = -1;
            }

        }
    }
}
