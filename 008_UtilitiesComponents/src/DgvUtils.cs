/*
 * Extension helpers for a DataGridView that size columns, answer virtual-mode cell requests and
 * sort entries. They work out the usable client width and share it over chosen columns by weight,
 * or give a set of columns one common width. They also sort a list with a multi-column comparison
 * and then tint the rows in bands. The cell and sort helpers read the same map of column index to
 * delegate, so both must be built from the same column indexes.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using Utilities.Database;

namespace Utilities.Components
{
    public static class DgvUtils
    {
        /// <summary>
        /// Returns the client width left for cells after subtracting visible row headers and a
        /// fixed scrollbar allowance; on a narrow grid the result can be zero or negative.
        /// </summary>
        public static int GetAvailableWidth(this DataGridView dgv)
        {
            if (dgv == null)
            {
                throw new ArgumentNullException(nameof(dgv));
            }
            var availableWidth = dgv.ClientRectangle.Width;
            if (dgv.RowHeadersVisible)
            {
                availableWidth -= dgv.RowHeadersWidth;
            }
            // One and a half scrollbar widths are reserved whether or not a scrollbar is shown:
            // with 17 this is 17 + 8 = 25, so a 500-pixel client with 40-pixel row headers leaves
            // 435.
            availableWidth -= SystemInformation.VerticalScrollBarWidth + SystemInformation.VerticalScrollBarWidth / 2;
            return availableWidth;
        }
        public static void AutoResizeColumnsToFill(this DataGridView dgv, IEnumerable<DataGridViewColumn> columns, Func<DataGridViewColumn, int> getWeight = null, Func<DataGridViewColumn, int> getMinWidth = null)
        {
            if (dgv == null)
            {
                throw new ArgumentNullException(nameof(dgv));
            }
            if (columns == null)
            {
                throw new ArgumentNullException(nameof(columns));
            }
            var cols = columns.Where(col => col.Visible).ToList();
            if (cols.Count == 0)
            {
                return;
            }
            getWeight = getWeight ?? (col => 1);
            // With no minimum supplied, a column's current width is its floor, so the default call
            // can widen columns but never narrow them.
            getMinWidth = getMinWidth ?? (col => col.Width);
            var totalWeight = cols.Sum(col => getWeight(col));
            // Width already taken by every grid column outside the given sequence, hidden ones
            // included in that sequence, is subtracted before sharing out the rest.
            var fiexidTotalWidth = dgv.Columns.Cast<DataGridViewColumn>().Except(columns).GetTotalWidth(includeHiddenColumns: false, includeNotDisplayed: true);
            var availableWidth = dgv.GetAvailableWidth() - fiexidTotalWidth;
            foreach (var col in cols)
            {
                // Integer share of the remainder: with 335 pixels and weights 1 and 2 the columns
                // get 111 and 223, losing a pixel to truncation, while minimum widths can push the
                // total past the available width.
                var width = availableWidth * getWeight(col) / totalWeight;
                var minWidth = getMinWidth(col);
                if (width > minWidth)
                {
                    col.Width = width;
                }
                else
                {
                    col.Width = minWidth;
                }
            }
        }

        /// <summary>
        /// Sets every visible column in the sequence to the widest of their preferred widths under
        /// the given size mode, each raised to its minimum when one is supplied.
        /// </summary>
        public static void AutoResizeColumnsSameWidth(this DataGridView dgv, IEnumerable<DataGridViewColumn> columns, DataGridViewAutoSizeColumnMode autoSizeColumnMode = DataGridViewAutoSizeColumnMode.AllCells, Func<DataGridViewColumn, int> getMinWidth = null)
        {
            if (dgv == null)
            {
                throw new ArgumentNullException(nameof(dgv));
            }
            if (columns == null)
            {
                throw new ArgumentNullException(nameof(columns));
            }
            var cols = columns.Where(col => col.Visible).ToList();
            if (cols.Count == 0)
            {
                return;
            }
            var maxWidth = cols.Max(col => Math.Max(col.GetPreferredWidth(autoSizeColumnMode, true), getMinWidth != null ? getMinWidth(col) : 0));

            foreach (var col in cols)
            {
                col.Width = maxWidth;
            }
        }

        /// <summary>
        /// Fills a virtual-mode cell request from the entry at the row index using the column's
        /// delegate; negative or out-of-range indexes and columns without a delegate leave e.Value
        /// untouched.
        /// </summary>
        public static void CustomCellValueNeeded<T>(this DataGridView dgv, DataGridViewCellValueEventArgs e, IList<T> entries, IDictionary<int, DataToCellDelegate<T>> dataToCellDelegates)
        {
            if (dgv == null)
            {
                throw new ArgumentNullException(nameof(dgv));
            }
            if (e == null)
            {
                return;
            }
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
            {
                return;
            }
            if (entries == null || e.RowIndex >= entries.Count)
            {
                return;
            }
            var entry = entries[e.RowIndex];
            if (dataToCellDelegates != null && dataToCellDelegates.TryGetValue(e.ColumnIndex, out var dele))
            {
                e.Value = dele(entry);
            }
        }


        /// <summary>
        /// Reorders entries in place through sortFunction using the keys in currentSort, then
        /// colors grid rows; it returns without repainting when nothing is sorted or the list or
        /// sort function is missing.
        /// </summary>
        public static void CustomSort<T>(this DataGridView dgv, DgvCustomSort currentSort, IList<T> entries, IDictionary<int, DataToCellDelegate<T>> dataToCellDelegates, Action<IList<T>, Comparison<T>> sortFunction, Color? rowColor1 = null, Color? rowColor2 = null)
        {
            if (currentSort == null || !currentSort.IsSorted)
            {
                return;
            }
            if (entries == null || sortFunction == null)
            {
                return;
            }
            rowColor1 = rowColor1 ?? Color.White;
            rowColor2 = rowColor2 ?? Color.FromArgb(255, 255, 255, 192);
            // A list implementing IDataClassList has MonitorChanges off for the whole sort and
            // back on in the finally block, even after an early return inside the try.
            var monitor = entries as IDataClassList;
            try
            {
                if (monitor != null)
                {
                    monitor.MonitorChanges = false;
                }
                var sortOrder = currentSort.Items;
                if (sortOrder == null || sortOrder.Count == 0)
                {
                    return;
                }
                if (dataToCellDelegates == null)
                {
                    return;
                }
                // The first nonzero key result wins, reversed for descending keys; null or
                // non-IComparable values sort before comparable ones when ascending and after them
                // when descending.
                sortFunction(entries, (a1, a2) =>
                {

                    foreach (var si in sortOrder)
                    {
                        if (si == null)
                        {
                            continue;
                        }
                        if (si.Column == null)
                        {
                            continue;
                        }
                        if (si.SortOrder == SortOrder.None)
                        {
                            continue;
                        }
                        var multiplier = si.SortOrder == SortOrder.Ascending ? 1 : -1;
                        var index = si.Column.Index;
                        if (dataToCellDelegates.TryGetValue(index, out DataToCellDelegate<T> dele))
                        {
                            var _o1 = dele(a1) as IComparable;
                            var _o2 = dele(a2) as IComparable;
                            var r = _o1 == null ? (_o2 == null ? 0 : -1) : (_o2 == null ? 1 : _o1.CompareTo(_o2));
                            if (r != 0)
                            {
                                return r * multiplier;
                            }
                        }
                    }
                    return 0;
                });
                // Banding follows only the first sort key: rows keep one color while its value
                // repeats and switch on each change, so values A, A, B, C, C give colors 1, 1, 2,
                // 1, 1.
                if (!dataToCellDelegates.TryGetValue(sortOrder[0].Column.Index, out DataToCellDelegate<T> firstColInfo))
                {
                    return;
                }
                object prevValue = null;
                var currentCellColor = rowColor1.Value;
                for (var i = 0; i < entries.Count; i++)
                {
                    var currValue = firstColInfo(entries[i]);
                    if (i != 0 && !Equals(prevValue, currValue))
                    {
                        currentCellColor = currentCellColor == rowColor1.Value ? rowColor2.Value : rowColor1.Value;
                    }
                    dgv.Rows[i].DefaultCellStyle.BackColor = currentCellColor;
                    prevValue = currValue;
                }
            }
            finally
            {
                if (monitor != null)
                {
                    monitor.MonitorChanges = true;
                }
                dgv.Invalidate();
            }
        }
    }
}
