/*
 * Binds a DataGridView in virtual mode to a read-only list of entries, reading and writing cells
 * through per-column delegates that CreateCol registers under each new column's index. A
 * DgvCustomSort, replaced through SetSorting and toggled by header clicks, triggers Sort. Sort
 * reorders Entries through the supplied sort function and bands row colors by the first sort key.
 * When Entries is an IBindingList, its change events adjust the row count, repaint rows or re-sort
 * on reset, handled on the grid's thread. Pushed edits flag their entry in a set that Modified
 * reports and ResetModified clears.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using Utilities.Data;
using Utilities.Database;

namespace Utilities.Components
{
    public class DgvVirtualModeWithCustomSort<T>
    {
        /// <summary>
        /// Starts as an empty array so Count can be read before any list is assigned.
        /// </summary>
        private IReadOnlyList<T> mEntries = ImmutableArray<T>.Empty;
        public IReadOnlyList<T> Entries
        {
            get => mEntries;
            // Assigning a different list moves the ListChanged subscription from the old
            // IBindingList to the new one, resizes the grid (null gives zero rows) and re-sorts;
            // assigning the same instance does nothing even if its contents changed.
            set
            {
                if (!ReferenceEquals(mEntries, value))
                {
                    if (mEntries is IBindingList bindingList)
                    {
                        bindingList.ListChanged -= Entries_ListChanged;
                    }
                    mEntries = value;
                    if (mEntries is IBindingList newBindingList)
                    {
                        newBindingList.ListChanged += Entries_ListChanged;
                    }
                    dgv.RowCount = mEntries?.Count ?? 0;
                    Sort();
                }
            }
        }

        /// <summary>
        /// When raised off the grid's thread, the handler re-posts itself to that thread with
        /// BeginInvoke and returns, so the grid is only touched from its own thread.
        /// </summary>
        void Entries_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (dgv.InvokeRequired)
            {
                var newdele = new ListChangedEventHandler(Entries_ListChanged);
                dgv.BeginInvoke(newdele, sender, e);
                return;
            }
            switch (e.ListChangedType)
            {
                case ListChangedType.Reset:
                    dgv.RowCount = mEntries.Count;
                    // A reset raised while Sort is reordering the list would otherwise start
                    // another sort from inside the first one.
                    if (!isSorting)
                    {
                        Sort();
                    }
                    break;
                case ListChangedType.ItemAdded:
                case ListChangedType.ItemDeleted:
                    dgv.RowCount = mEntries.Count;
                    dgv.Invalidate();
                    break;
                case ListChangedType.ItemMoved:
                    dgv.InvalidateRow(e.OldIndex);
                    dgv.InvalidateRow(e.NewIndex);
                    break;
                case ListChangedType.ItemChanged:
                    dgv.InvalidateRow(e.NewIndex);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Entries whose cells were written through a cell-to-data delegate; keys use T's equality,
        /// so equal entries share one flag.
        /// </summary>
        private readonly Dictionary<T, bool> modifiedRows = new Dictionary<T, bool>();

        private readonly Action<IReadOnlyList<T>, Comparison<T>> sortFunction;

        private readonly DataGridView dgv;

        private readonly Dictionary<int, DataToCellDelegate<T>> dataToCellDelegates;

        private readonly Dictionary<int, CellToDataDelegate<T>> cellToDataDelegates;

        /// <summary>
        /// With shadow true the grid shares the caller's sort object, so the caller's later changes
        /// to it re-sort the grid; with false a clone is kept and the caller's object stays
        /// detached. The handler moves off the previous sort object and the new order is applied at
        /// once.
        /// </summary>
        [MemberNotNull(nameof(currentSort))]
        public void SetSorting(DgvCustomSort sort, bool shadow = true)
        {
            if (sort == null)
            {
                throw new ArgumentNullException(nameof(sort));
            }
            if (currentSort != null)
            {
                currentSort.SortOrderChanged -= OnSortOrderChanged;
            }
            if (shadow)
            {
                currentSort = sort;
            }
            else
            {
                currentSort = sort.Clone();
            }
            currentSort.SortOrderChanged += OnSortOrderChanged;
            OnSortOrderChanged(currentSort, EventArgs.Empty);
        }

        private DgvCustomSort currentSort;

        private readonly DgvMergedHeaders mergedHeaders;
        private readonly DgvMultiSortHeaderPainter customPainter;

        /// <summary>
        /// Never returns null, so the header painter given this method always has a sort object to
        /// draw from.
        /// </summary>
        protected DgvCustomSort GetSorting()
        {
            return currentSort ?? EmptySortOrder;
        }
        protected virtual void OnSortOrderChanged(object sender, EventArgs e)
        {
            Sort();
            dgv.Invalidate();
        }

        /// <summary>
        /// Fallback returned by GetSorting while currentSort is null.
        /// </summary>
        private readonly DgvCustomSort EmptySortOrder = new DgvCustomSort();

        /// <summary>
        /// Without a sort function, header clicks are ignored and Sort never reorders anything.
        /// </summary>
        public DgvVirtualModeWithCustomSort(DataGridView dgv, Action<IReadOnlyList<T>, Comparison<T>> sortFunction = null, DataGridViewSelectionMode selectionMode = DataGridViewSelectionMode.FullRowSelect, bool rowheadersVisible = false) : base()
        {

            if (dgv == null)
            {
                throw new ArgumentNullException(nameof(dgv));
            }
            this.dgv = dgv;
            using (LayoutSuspenderHelper.CreateLayoutSuspender(dgv))
            {
                dgv.AllowUserToAddRows = false;
                dgv.VirtualMode = true;
                this.sortFunction = sortFunction;
                dataToCellDelegates = new Dictionary<int, DataToCellDelegate<T>>();
                cellToDataDelegates = new Dictionary<int, CellToDataDelegate<T>>();

                // Headers start short; AddMergedHeader raises them to at least 40 pixels.
                dgv.ColumnHeadersHeight = 10;
                dgv.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.EnableResizing;
                dgv.RowHeadersVisible = rowheadersVisible;
                // Runs before the painter exists and sorts against the empty initial Entries.
                SetSorting(new DgvCustomSort());
                customPainter = new DgvMultiSortHeaderPainter(GetSorting);
                mergedHeaders = new DgvMergedHeaders(dgv, -1, customPainter); ;
                ControlUtils.SetStyle(dgv, ControlStyles.OptimizedDoubleBuffer, true);
                dgv.CellValueNeeded += CellValueNeeded;
                dgv.CellValuePushed += CellValuePushed;
                dgv.EditMode = DataGridViewEditMode.EditOnEnter;
                dgv.SelectionMode = selectionMode;
                dgv.MultiSelect = false;
                dgv.ColumnHeaderMouseClick += ColumnHeaderMouseClick;
            }
        }

        public DataGridViewTextBoxColumn CreateCol(string controlName, string headerText, DataToCellDelegate<T> dataToCell, CellToDataDelegate<T> cellToData, Type valueType, DataGridViewContentAlignment alignment = DataGridViewContentAlignment.TopLeft, string format = null)
        {
            return CreateCol<DataGridViewTextBoxColumn>(controlName, headerText, dataToCell, cellToData, valueType, alignment, format);
        }

        /// <summary>
        /// The index returned by Columns.Add keys both delegates, so cells are matched to delegates
        /// by column position; a column without cellToData is read-only and never marks entries
        /// modified.
        /// </summary>
        public TColumn CreateCol<TColumn>(string controlName, string headerText, DataToCellDelegate<T> dataToCell, CellToDataDelegate<T> cellToData, Type valueType, DataGridViewContentAlignment alignment = DataGridViewContentAlignment.TopLeft, string format = null) where TColumn : DataGridViewColumn, new()
        {
            var col = new TColumn()
            {
                Name = controlName,
                HeaderText = headerText,
                ReadOnly = cellToData == null,
                ValueType = valueType
            };
            col.CellTemplate.Style.Alignment = alignment;
            if (!string.IsNullOrEmpty(format))
            {
                col.DefaultCellStyle.Format = format;
            }
            var n = dgv.Columns.Add(col);
            dataToCellDelegates.Add(n, dataToCell);
            if (cellToData != null)
            {
                cellToDataDelegates.Add(n, cellToData);
            }
            return col;
        }

        public IMergedHeadersInfo AddMergedHeader(DataGridViewColumn col, int count, string text, Image image = null)
        {
            if (col == null)
            {
                throw new ArgumentNullException(nameof(col));
            }
            return AddMergedHeader(col.Index, count, text, image);
        }


        public IMergedHeadersInfo AddMergedHeader(int index, int count, string text, Image image = null)
        {
            // Merged headers need a taller header row, so the height is raised to 40 pixels when
            // lower and never reduced.
            if (dgv.ColumnHeadersHeight < 40)
            {
                dgv.ColumnHeadersHeight = 40;
            }
            var mergeInfo = mergedHeaders.Add(index, count, text, DataGridViewContentAlignment.MiddleCenter);
            if (image != null)
            {
                mergeInfo.Image = image;
            }
            return mergeInfo;
        }

        public void ResetModified()
        {
            modifiedRows.Clear();
        }

        /// <summary>
        /// True once any entry has been written through a cell since the last ResetModified.
        /// </summary>
        public bool Modified => modifiedRows.Values.Any(i => i);

        public event DataGridViewCellValueEventHandler OnBeforeCellValueNeeded;

        public event DataGridViewCellValueEventHandler OnAfterCellValueNeeded;

        /// <summary>
        /// OnBeforeCellValueNeeded fires for every request, but OnAfterCellValueNeeded only when
        /// the row and column indexes fall inside Entries.
        /// </summary>
        protected virtual void CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            OnBeforeCellValueNeeded?.Invoke(sender, e);
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
            {
                return;
            }
            if (Entries == null || e.RowIndex >= Entries.Count)
            {
                return;
            }
            var entry = Entries[e.RowIndex];
            if (dataToCellDelegates.TryGetValue(e.ColumnIndex, out DataToCellDelegate<T> dele))
            {
                e.Value = dele(entry);
            }
            OnAfterCellValueNeeded?.Invoke(sender, e);
        }



        public event DataGridViewCellValueEventHandler OnBeforeCellValuePushed;

        public event DataGridViewCellValueEventHandler OnAfterCellValuePushed;
        /// <summary>
        /// Writes the edited value into the entry through the column's cell-to-data delegate and
        /// flags the entry; as with reads, the after event is skipped for out-of-range indexes.
        /// </summary>
        void CellValuePushed(object sender, DataGridViewCellValueEventArgs e)
        {
            OnBeforeCellValuePushed?.Invoke(sender, e);
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
            {
                return;
            }
            if (Entries == null || e.RowIndex >= Entries.Count)
            {
                return;
            }
            var entry = Entries[e.RowIndex];
            if (cellToDataDelegates.TryGetValue(e.ColumnIndex, out CellToDataDelegate<T> dele))
            {
                dele(entry, e.Value);
                modifiedRows[entry] = true;
            }
            OnAfterCellValuePushed?.Invoke(sender, e);
        }

        void ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.ColumnIndex < 0 || e.ColumnIndex >= dgv.Columns.Count)
            {
                return;
            }
            if (sortFunction == null)
            {
                return;
            }
            var index = e.ColumnIndex;
            var col = dgv.Columns[index];
            // Whether Shift is held and whether a button other than the left one was used are
            // passed to ToggleOrder; any SortOrderChanged it raises reaches Sort through
            // OnSortOrderChanged.
            var local_shiftIsPressed = (Control.ModifierKeys & Keys.Shift) != 0;
            currentSort?.ToggleOrder(col, e.Button != MouseButtons.Left, local_shiftIsPressed);
        }

        private bool isSorting = false;

        private void Sort(Color? _rowColor1 = null, Color? _rowColor2 = null)
        {
            if (currentSort == null || !currentSort.IsSorted)
            {
                return;
            }
            if (Entries == null || sortFunction == null)
            {
                return;
            }
            var rowColor1 = _rowColor1 ?? Color.White;
            // Defaults give white for the first band and a light yellow for the second, the same
            // colors as the utility sort helper.
            var rowColor2 = _rowColor2 ?? Color.FromArgb(255, 255, 255, 192);
            var monitor = Entries as IDataClassList;
            try
            {
                // Set before the list is touched and cleared in the finally block, so reset events
                // handled synchronously on this thread during the sort skip the re-sort in
                // Entries_ListChanged.
                isSorting = true;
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
                // Compares by each sort column in turn and returns the first nonzero result,
                // negated for descending. A value that is null or not IComparable sorts before any
                // comparable value; two such values count as equal for that key.
                sortFunction(Entries, (a1, a2) =>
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
                        // For a descending key the product with -1 moves null and non-comparable
                        // values after the comparable ones.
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
                // Banding uses the first sort key even when the comparison skipped it; first-key
                // values 3, 3, 5, 5, 7 give rows white, white, yellow, yellow, white.
                if (!dataToCellDelegates.TryGetValue(sortOrder[0].Column.Index, out DataToCellDelegate<T> firstColInfo))
                {
                    return;
                }
                object prevValue = null;
                var currentCellColor = rowColor1;
                for (var i = 0; i < Entries.Count; i++)
                {
                    var currValue = firstColInfo(Entries[i]);
                    if (i != 0 && !Equals(prevValue, currValue))
                    {
                        currentCellColor = currentCellColor == rowColor1 ? rowColor2 : rowColor1;
                    }
                    // Grid row i is colored for entry i, so the row count set from Entries must
                    // cover Entries.Count here.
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
                // Repainting happens on every exit, early returns included, because it sits in the
                // finally block.
                dgv.Invalidate();
                isSorting = false;
            }
        }
    }
}
