using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Linq.Expressions;
using System.Security.Permissions;
using System.Windows.Forms;
using Utilities.Booking;
using Utilities.Collections;
using Utilities.Conversions;
using Utilities.Data;
using Utilities.Database;
using Utilities.Optional;
using Utilities.Reflection;
using Utilities.Resources;
using Utilities.Threading;

namespace Utilities.Components;

/// <summary>
/// Basisklasse für DataGridView-Steuerelemente.
/// </summary>
/// <typeparam name="TEntry">Typ der Objekte in der Liste, die im <see cref="DataGridView"/> angezeigt werden.</typeparam>
/// <typeparam name="TEntries">Typ der Liste, enthält alle anzuzeigenden Objekte.</typeparam>
public abstract class DgvBase<TEntry, TEntries> : UserControl, IDgvBase
    where TEntries : IEnumerable<TEntry> {
    private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod()!.DeclaringType);

    #region MODIFIED-promity
    private bool mModified;

    /// <summary>
    /// Gesetzt, wenn der Inhalt nicht mehr mit dem gespeicherten Inhalt übereinstimmt.
    /// </summary>
    [Browsable(false)]
    public bool Modified {
        get { return mModified; }
        protected set {
            if (mModified != value) {
                mModified = value;
                OnModifiedChanged(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// Occurs when the value of the <see cref="Modified"/> property has changed.
    /// </summary>
    public event EventHandler? ModifiedChanged;

    /// <summary>
    /// Raises the <see cref="ModifiedChanged"/> event.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
    protected virtual void OnModifiedChanged(object sender, EventArgs e) {
        ModifiedChanged?.Invoke(sender, e);
    }
    #endregion MODIFIED-promity


    #region ModifiedRows-promity

    private readonly HashSet<TEntry> modifiedRows = [];

    /// <summary>
    /// Liste der Zeilen, die seit dem letzten Laden bzw. dem Zurücksetzen von <see cref="Modified"/> verändert wurden.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public IReadOnlyCollection<TEntry> ModifiedRows {
        // A snapshot is returned, so callers can enumerate it while more rows are being marked.
        get { return modifiedRows.ToImmutableList(); }
    }

    /// <summary>
    /// Markiert einen Eintrag <paramref name="rowIndex"/> als verändert.
    /// </summary>
    /// <param name="rowIndex">Index des Eintrags in der Liste.</param>
    public void AddModifiedRow(int rowIndex) {
        // Only an index below the current count is marked. A negative index is not checked here,
        // so it goes straight to GetItem.
        if (GetCount is null || GetItem is null) return;
        if (rowIndex < GetCount()) {
            modifiedRows.Add(GetItem(rowIndex));
            Modified = true;
        }
    }

    /// <summary>
    /// Markiert einen Eintrag in der Liste als verändert.
    /// </summary>
    /// <param name="entry">Der veränderte Eintrag.</param>
    public void AddModifiedRow(TEntry entry) {
        if (Entries is null) return;
        // Only entries contained in the current list are tracked. Contains uses the default
        // equality for TEntry.
        if (Entries.Contains(entry)) {
            modifiedRows.Add(entry);
            Modified = true;
        }
    }

    /// <summary>
    /// Entfernt alle Einträge aus der Liste der veränderten Zeilen.
    /// </summary>
    public void ClearModifiedRows() {
        modifiedRows.Clear();
        Modified = false;
    }

    #endregion ModifiedRows-promity

    #region IGNORE-MODIFICATIONS-promity
    private readonly HashSet<int> ignoreModifications = [];

    /// <summary>
    /// Liste der Spalten-Indizes, die das <see cref="Modified"/>-Flag nicht setzen.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public IReadOnlyCollection<int> IgnoreModificationsForColumns {
        get { return ignoreModifications.ToImmutableList(); }
    }

    /// <summary>
    /// Legt fest, dass das <see cref="Modified"/>-Flag von einer bestimmten Spalte nicht
    /// verändert wird.
    /// </summary>
    /// <param name="index">Index der Spalte.</param>
    /// <param name="doIgnore">Gesetzt, wenn Änderungen ignoriert werden sollen.</param>
    public void SetIgnoreModificationsForColumn(int index, bool doIgnore = true) {
        // The index refers to a column position, so it only stays correct while the columns are
        // not reordered.
        if (doIgnore) ignoreModifications.Add(index);
        else ignoreModifications.Remove(index);
    }
    #endregion IGNORE-MODIFICATIONS-promity

    #region RowColors

    private Color mRowColor1 = DgvDefaultValues.RowColor1;
    private Color mRowColor2 = DgvDefaultValues.RowColor2;

    /// <summary>
    /// Zeilenfarbe 1.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public Color RowColor1 {
        get {
            return mRowColor1;
        }
        set {
            if (mRowColor1 != value) {
                mRowColor1 = value;
                dgvEntries.Invalidate();
            }
        }
    }

    /// <summary>
    /// Zeilenfarbe 2.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public Color RowColor2 {
        get {
            return mRowColor2;
        }
        set {
            if (mRowColor2 != value) {
                mRowColor2 = value;
                dgvEntries.Invalidate();
            }
        }
    }
    #endregion RowColors

    #region INVALIDATED
    protected override void OnInvalidated(System.Windows.Forms.InvalidateEventArgs e) {
        base.OnInvalidated(e);
        // Also invalidate the data grid views.
        dgvEntries.Invalidate();
        // The sums grid is only repainted while it is visible.
        if (ShowSummen) {
            dgvSummen.Invalidate();
        }
    }
    #endregion INVALIDATED

    private bool mEnableSwapping = true;

    /// <summary>
    /// Allow swapping of rows.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool EnableSwapping {
        get {
            return mEnableSwapping;
        }
        set {
            if (mEnableSwapping != value) {
                mEnableSwapping = value;
                OnSelectionChanged(this, EventArgs.Empty);
            }
        }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool EnableAdding {
        get => btAddRow.Enabled;
        set => btAddRow.Enabled = value;
    }

    private bool mEnableInserting = true;

    /// <summary>
    /// Allow inserting of rows.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool EnableInserting {
        get {
            return mEnableInserting;
        }
        set {
            if (mEnableInserting != value) {
                mEnableInserting = value;
                OnSelectionChanged(this, EventArgs.Empty);
            }
        }
    }

    private bool mEnableRemoving = true;

    /// <summary>
    /// Allow removing of rows.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool EnableRemoving {
        get {
            return mEnableRemoving;
        }
        set {
            if (mEnableRemoving != value) {
                mEnableRemoving = value;
                OnSelectionChanged(this, EventArgs.Empty);
            }
        }
    }

    protected virtual void SetButtonVisibility() {
        bool addRow = mAddEntry is not null;
        bool insertRow = mInsertEntry is not null;
        bool removeRow = mRemoveEntry is not null;
        bool editRow = mEditEntry is not null;
        bool swapRows = mSwapEntries is not null;

        btAddRow.Visible = addRow;
        btInsertRowAbove.Visible = insertRow;
        btInsertRowBelow.Visible = insertRow;
        btRemoveRow.Visible = removeRow;
        btEditRow.Visible = editRow;
        btMoveRowUp.Visible = swapRows;
        btMoveRowDown.Visible = swapRows;
        // The insert buttons do not count here, so the panel stays hidden if only an insert
        // delegate is set.
        flpButtons.Visible = addRow || removeRow || swapRows || editRow;
    }

    #region InsertRow

    [NonSerialized]
    private Func<int, bool>? mInsertEntry;

    public void SetInsertEntry(Func<int, bool>? value) {
        if (mInsertEntry != value) {
            mInsertEntry = value;
            SetButtonVisibility();
        }
    }

    /// <summary>
    /// Inserts a new row above the selected one.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
    protected virtual void OnInsertRowAbove(object sender, EventArgs? e) {
        if (mInsertEntry is not null) {
            int i = GetSelectedRow();
            if (i >= 0) {
                if (mInsertEntry(i)) {
                    this.Invalidate();
                }
            }
        }
    }

    /// <summary>
    /// Inserts a new row below the selected one.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
    protected virtual void OnInsertRowBelow(object sender, EventArgs? e) {
        if (mInsertEntry is not null) {
            int i = GetSelectedRow();
            if (i >= 0) {
                if (mInsertEntry(i + 1)) {
                    this.Invalidate();
                }
            }
        }
    }

    #endregion InsertRow

    #region AddRow

    [NonSerialized]
    private Func<bool>? mAddEntry;

    public void SetAddEntry(Func<bool>? value) {
        if (mAddEntry != value) {
            mAddEntry = value;
            SetButtonVisibility();
        }
    }

    /// <summary>
    /// Appends a new row at the end.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
    protected virtual void OnAddRow(object? sender, EventArgs? e) {
        if (mAddEntry is not null) {
            if (mAddEntry()) {
                // Adding, removing and editing a row all reapply the group colouring for the
                // current sort, but they do not sort again. A new entry therefore stays where it
                // was inserted until the next sort.
                if (CurrentSort.Items.Any()) {
                    OnAfterSorting(CurrentSort.Items);
                }

                this.Invalidate();
            }
        }
    }

    #endregion AddRow

    #region RemoveRow

    [NonSerialized]
    private Func<int, bool>? mRemoveEntry;

    public void SetRemoveEntry(Func<int, bool>? value) {
        if (mRemoveEntry != value) {
            mRemoveEntry = value;
            SetButtonVisibility();
        }
    }

    /// <summary>
    /// Removes the selected row.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
    protected virtual void OnRemoveRow(object? sender, EventArgs? e) {
        if (mRemoveEntry is null) return;

        int selectedRowIndex = SelectedRow;
        if (selectedRowIndex >= 0 && selectedRowIndex < dgvEntries.RowCount) {
            // The delegate receives the grid row index. That equals the list index because the
            // grid is virtual and maps row r to GetItem(r).
            if (mRemoveEntry(selectedRowIndex)) {
                if (CurrentSort.Items.Any()) {
                    OnAfterSorting(CurrentSort.Items);
                }

                this.Invalidate();
            }
        }
    }

    #endregion RemoveRow

    #region EditRow
    [NonSerialized]
    private Func<int, bool>? mEditEntry;

    public void SetEditEntry(Func<int, bool>? value) {
        if (mEditEntry != value) {
            mEditEntry = value;
            SetButtonVisibility();
        }
    }

    /// <summary>
    /// Edits the selected row.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
    protected virtual void OnEditRow(object? sender, EventArgs? e) {
        if (mEditEntry is null) return;

        int selectedRowIndex = SelectedRow;
        if (selectedRowIndex >= 0 && selectedRowIndex < dgvEntries.RowCount) {
            if (mEditEntry(selectedRowIndex)) {
                if (CurrentSort.Items.Any()) {
                    OnAfterSorting(CurrentSort.Items);
                }

                this.Invalidate();
            }
        }
    }

    #endregion EditRow


    #region MoveRow

    [NonSerialized]
    private Func<int, int, bool>? mSwapEntries;

    public void SetSwapEntries(Func<int, int, bool>? value) {
        if (mSwapEntries != value) {
            mSwapEntries = value;
            SetButtonVisibility();
        }
    }

    /// <summary>
    /// Move the selected row up.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
    protected virtual void OnMoveRowUp(object? sender, EventArgs? e) {
        if (mSwapEntries is null) return;

        // swap the entries, then update selection
        int selectedRowIndex = SelectedRow;
        if (RowCanMoveUp(selectedRowIndex)) {
            // Rows are swapped in the list first. The selection follows only when the delegate
            // returns true, so on failure the same row stays selected.
            if (mSwapEntries(selectedRowIndex - 1, selectedRowIndex)) {
                SelectedRow = selectedRowIndex - 1;
            }
        }
    }

    /// <summary>
    /// Checks if a row can be moved upwards.
    /// </summary>
    /// <param name="row">Index of the row to be moved.</param>
    protected bool RowCanMoveUp(int row) {
        // Do not allow moving if swapping is prohibited
        if (!mEnableSwapping) return false;

        // if no row is selected:
        if (row == -1) return false;

        // if first selected row: no up move
        return row >= 1 && row < dgvEntries.RowCount;
    }

    /// <summary>
    /// Move the selected row down.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
    protected virtual void OnMoveRowDown(object? sender, EventArgs? e) {
        if (mSwapEntries is null) return;

        // swap the entries, then update selection
        int selectedRowIndex = SelectedRow;
        if (RowCanMoveDown(selectedRowIndex)) {
            if (mSwapEntries(selectedRowIndex, selectedRowIndex + 1)) {
                SelectedRow = selectedRowIndex + 1;
            }
        }
    }

    /// <summary>
    /// Checks if a row can be moved downwards.
    /// </summary>
    /// <param name="row">Index of the row to be moved.</param>
    protected bool RowCanMoveDown(int row) {
        // Do not allow moving if swapping is prohibited
        if (!mEnableSwapping) return false;

        // if no row is selected:
        if (row == -1) return false;

        // if last selected row: prohibit down move
        return row >= 0 && row < dgvEntries.RowCount - 1;
    }

    #endregion MoveRow

    #region Summen
    private bool mShowSummen = true;

    /// <summary>
    /// Zeilen mit den Summen anzeigen.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool ShowSummen {
        get {
            return mShowSummen;
        }
        set {
            mShowSummen = value;
            dgvSummen.Visible = value;
        }
    }
    #endregion Summen

    #region INITIAL VALUES

    /// <summary>
    /// Zeilen mit den ursprünglichen Werten anzeigen.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool ShowInitialValues {
        get {
            return mShowInitialValues;
        }
        set {
            mShowInitialValues = value;
            dgvInitialValues.Visible = value;
        }
    }

    private bool mShowInitialValues;

    #endregion INITIAL VALUES

    #region DATSOURCE

    /// <summary>
    /// Wandelt den Wert <paramref name="value"/> in <see langword="null"/> um,
    /// falls <paramref name="value"/> und <paramref name="nullValue"/> identisch sind.
    /// </summary>
    /// <typeparam name="T">Typ des Wertes.</typeparam>
    /// <param name="value">Wert.</param>
    /// <param name="nullValue">Wert, der durch <see langword="null"/> ersetzt werden soll.</param>
    /// <returns><paramref name="value"/>, außer wenn die Werte gleich sind, dann <see langword="null"/>.</returns>
    protected T? ZeroToNull<T>(T value, T nullValue)
        where T : struct => EqualityComparer<T>.Default.Equals(value, nullValue) ? (T?)null : value;

    private TEntries EmptyEntries {
        get;
    }

    private TEntries mEntries;

    /// <summary>
    /// Die Daten, die im <see cref="DataGridView"/>-Steuerelement dargestellt und bearbeitet werden.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public TEntries Entries {
        get => mEntries;
        set {
            // A new list triggers the work below only when it is a different reference. Assigning
            // the same list again keeps the modified rows and the subscriptions.
            if (!ReferenceEquals(mEntries, value)) {
                // The old list has to be unlinked before the field changes, because afterwards the
                // ListChanged handler could no longer be removed from it.
                UnlinkEntries();

                mEntries = value;

                // Replacing the list always resets the change tracking and sets Modified to false.
                ClearModifiedRows();

                // The helper functions have to match the new list before OnEntriesChanged, because
                // that method reads GetCount and sorts.
                SetHelperFunctions();

                // While the control is being disposed, no events are raised and the new list is
                // not subscribed to.
                if (!this.Disposing) {
                    OnEntriesChanged(this, EventArgs.Empty);

                    LinkEntries();
                }
            }
        }
    }

    private void UnlinkEntries() {
        // The empty placeholder list passed to the constructor is never subscribed to, so it is
        // also never unsubscribed.
        if (mEntries is not null && !ReferenceEquals(mEntries, EmptyEntries)) {
            if (mEntries is IBindingList bindingList) {
                bindingList.ListChanged -= OnEntriesListChanged;
            }
        }
    }

    private void LinkEntries() {
        if (mEntries is not null && !ReferenceEquals(mEntries, EmptyEntries)) {
            if (mEntries is IBindingList bindingList) {
                bindingList.ListChanged += OnEntriesListChanged;
            }

            if (mEntries is IDataClassList entries) {
                // monitor changes of the linked entries
                entries.MonitorChanges = true;
            }
        }
    }

    /// <summary>
    /// GetCount is always assigned, even for a null list, where it returns 0. GetItem stays null in
    /// that case, which is why callers check GetItem for null.
    /// </summary>
    [MemberNotNull(nameof(GetCount))]
    protected virtual void SetHelperFunctions() {
        try {
            // SortEntries is cleared first, so a sort function from the previous list never
            // survives. A function set through SetSortFunction is also lost when the entries
            // change.
            SortEntries = null;

            if (mEntries is null) {
                GetItem = null;
                GetCount = () => 0;

                return;
            }

            if (mEntries is List<TEntry> list)
                SortEntries = list.Sort;

            // A data class list that is also a List<TEntry> uses its own Sort, because this check
            // runs second.
            if (mEntries is IDataClassList<TEntry> dataClassList)
                SortEntries = dataClassList.Sort;

            // The order of the cases sets the cost. Indexed lists give O(1) access, while
            // collections and plain enumerables fall back to ElementAt, which can be O(n) per
            // cell. The default case also counts with Count() on every call.
            switch (mEntries) {
                case IList<TEntry> list2:
                    GetItem = index => list2[index];
                    GetCount = () => list2.Count;
                    break;
                case IReadOnlyList<TEntry> list3:
                    GetItem = index => list3[index];
                    GetCount = () => list3.Count;
                    break;
                case ICollection<TEntry> collection:
                    GetItem = index => mEntries.ElementAt(index);
                    GetCount = () => collection.Count;
                    break;
                case IReadOnlyCollection<TEntry> collection:
                    GetItem = index => mEntries.ElementAt(index);
                    GetCount = () => collection.Count;
                    break;
                default:
                    GetItem = index => mEntries.ElementAt(index);
                    // fallback: count the entries with LINQ on each call
                    GetCount = () => mEntries.Count();
                    log.Warn("Muss Linq-Funktionen als Fallback für DgvBase verwenden!");
                    break;
            }
        } finally {
            // The finally block also runs after the null-list return, and that case is excluded
            // from the warning by the null check.
            if (mEntries is not null && SortEntries is null)
                log.Warn("konnte SortEntries() nicht automatisch setzen");
        }
    }

    /// <summary>
    /// This handler rebuilds the virtual grid after any change to the list. The row count comes
    /// from GetCount and falls back to 0 when there are no entries.
    /// </summary>
    private void OnEntriesListChanged(object? sender, ListChangedEventArgs args) {
        // User-added rows stay off, so RowCount always equals the entry count and no extra new-row
        // placeholder appears.
        dgvEntries.AllowUserToAddRows = false;
        int count = Entries is not null && GetCount is not null ? GetCount() : 0;

        dgvEntries.SuspendLayout();
        try {
            // If the list shrank by more than one row, the row count is first reset to zero, so
            // the grid drops all rows and asks for the values again. Example: 10 rows shrinking to
            // 5 go through 0 first, while 10 rows shrinking to 9 are set to 9 directly.
            if (count + 1 < dgvEntries.RowCount) {
                dgvEntries.RowCount = 0;
            }

            dgvEntries.RowCount = count;

            if (dgvEntries.RowCount == 0) {
                btRemoveRow.Enabled = false;
            }

            if (Entries is not null) {
                AutoSizeColumns();
            }
        } finally {
            dgvEntries.ResumeLayout();
        }

        dgvEntries.Invalidate();

        // The sums are refreshed only once the sync helper exists. The constructor assigns DgvSync
        // only at its end, so an earlier call skips the sums.
        if (dgvSummen is not null && DgvSync is not null) {
            DisplaySums();
        }
    }

    /// <summary>
    /// Occurs when <see cref="Entries"/> was replaced.
    /// </summary>
    public event EventHandler? EntriesChanged;

    /// <summary>
    /// Raises the <see cref="EntriesChanged"/> event, refreshes the rows and sorts the entries.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="args">An <see cref="EventArgs"/> that contains the event data.</param>
    protected virtual void OnEntriesChanged(object sender, EventArgs args) {
        EntriesChanged?.Invoke(sender, args);
        // A Reset notification is simulated so the grid rebuilds its rows right after the
        // EntriesChanged handlers have run. After that the list is sorted by the current sort
        // order.
        OnEntriesListChanged(sender, new DataClassListChangedEventArgs(ListChangedType.Reset, -1,
            default(OptionalValueStruct<PropertyChangedEventArgs>), default(OptionalValueStruct<object>)));
        Sort();
    }
    #endregion DATASOURCE

    #region CREATE

    protected abstract void CreateColumns();

    #endregion CREATE

    #region LINQ
    protected Action<Comparer<TEntry>>? SortEntries {
        get; private set;
    }


    private bool mDisableSorting;

    /// <summary>
    /// Sortierung ist deaktiviert.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool DisableSorting {
        get { return mDisableSorting; }
        set {
            if (mDisableSorting != value) {
                mDisableSorting = value;
                if (!mDisableSorting) {
                    // Turning sorting back on clears the current sort, so the previous order is
                    // not reapplied.
                    CurrentSort?.Clear();
                }
            }
        }
    }


    public void SetSortFunction(Action<Comparer<TEntry>>? sortEntries) {
        this.SortEntries = sortEntries;
    }

    #endregion LINQ

    #region RowCount/SelectedRow

    private int currentlySelectedRow = -1;

    protected Func<int> GetCount {
        get; private set;
    }

    protected Func<int, TEntry> GetItem {
        get; private set;
    }

    protected Func<int, int> GetIndentLevel {
        get; private set;
    }

    protected bool GetIsExpanded(int rowIndex) {
        _ = GetIndentLevel;
        return true;
    }

    public void SetIndentBehavior(Func<int, int> getIndentLevel) {
        GetIndentLevel = getIndentLevel;
    }

    /// <summary>
    /// Gets the index of the selected <see cref="DataGridViewRow"/>
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public int SelectedRow {
        get {
            return GetSelectedRow();
        }
        set {
            SetSelectedRow(value);
        }
    }

    private void SetSelectedRow(int value) {
        // Out-of-range indexes are ignored silently. The column stays as it was, or becomes the
        // first displayed column when there is no current cell.
        if (value < 0) return;
        if (value >= dgvEntries.RowCount) return;

        var c = dgvEntries.CurrentCell;
        int columnIndex = c is null ? dgvEntries.FirstDisplayedScrollingColumnIndex : c.ColumnIndex;
        dgvEntries.CurrentCell = dgvEntries[columnIndex, value];
        OnSelectionChanged(this, EventArgs.Empty);
    }

    private int GetSelectedRow() {
        if (dgvEntries.SelectedCells is not null && dgvEntries.SelectedCells.Count > 0) {
            // MultiSelect is off and SelectionMode is CellSelect, so at most one selected cell
            // determines the row.
            return dgvEntries.SelectedCells[0].RowIndex;
        }
        return -1;
    }

    /// <summary>
    /// Gets the <typeparamref name="TEntry"/> object data of the selected <see cref="DataGridViewRow"/>.
    /// </summary>
    public Option<TEntry> GetSelectedRowValue() {
        if (GetItem is null) {
            return None.Value;
        }

        int idx = GetSelectedRow();

        if (idx == -1) {
            return None.Value;
        }

        return GetItem(idx);
    }

    private bool isDisposed;

    protected override void Dispose(bool disposing) {
        try {
            // Cleanup runs only once and only for disposing calls. The base class is always
            // called.
            if (isDisposed || !disposing) {
                return;
            }

            // disconnect from data class list to prevent crashes due to concurrent modification
            UnlinkEntries();

            components?.Dispose();

            isDisposed = true;
        } finally {
            base.Dispose(disposing);
        }
    }

    #endregion RowCount/SelectedRow

    #region COLUMNTREE

    private ColumnsTree? mColumnsTree;

    /// <summary>
    /// Exposes a tree structure with each column's <see cref="DataGridViewColumn"/>.<see cref="DataGridViewColumn.HeaderText"/>.<br/>
    /// Each node has a tag that contains all columns below it.
    /// </summary>
    public ColumnsTree ColumnsTree {
        get {
            if (mColumnsTree is null) {
                mColumnsTree = CreateColumnsTree();
            }

            return mColumnsTree;
        }
    }

    /// <summary>
    /// Returns a tree structure with each column's HeaderText.<br/>
    /// Each node has a tag that contains all columns below it.
    /// </summary>
    /// <returns>The first node of the tree.</returns>
    protected virtual ColumnsTree CreateColumnsTree() {
        var root = new ColumnsTree(dgvEntries);

        ColumnsTreeNode current = root;
        IMergedHeadersInfo? currentMergeInfo = null;

        foreach (DataGridViewColumn column in dgvEntries.Columns) {
            // Consecutive columns sharing one merge info are grouped under one node. Each group
            // node lists its columns, and every column also gets a leaf node.
            IMergedHeadersInfo? mergeInfo = MergedHeaders.GetMergeInfo(column.Index);
            if (mergeInfo is null) {
                // column without merged header: add to root
                currentMergeInfo = null;
                current = root;
            } else {
                // continue with (merged column) node:
                if (currentMergeInfo != mergeInfo) {
                    currentMergeInfo = mergeInfo;
                    current = new ColumnsTreeNode(mergeInfo.Text);
                    root.Add(current);
                }
            }

            if (current != root) {
                current.AddColumn(column);
            }

            current.Add(new ColumnsTreeNode(column.HeaderText, column));

        }

        return root;
    }
    #endregion COLUMNTREE

    #region COLUMNHEADER/SORT

    /// <summary>
    /// Setzt die Sortierung außerhalb des Modus <see cref="DisableSorting"/>,
    /// so dass die Liste standardmäßig sortiert dargestellt wird.
    /// </summary>
    protected virtual DgvCustomSort GetStandardSorting() {
        return new();
    }

    /// <summary>
    /// Returns the columns that can be sorted.
    /// </summary>
    protected virtual IEnumerable<DataGridViewColumn> GetSortableColumns() {
        return
            from DataGridViewColumn c in dgvEntries.Columns
            where c is not DataGridViewButtonColumn
            where c.SortMode != DataGridViewColumnSortMode.NotSortable
            select c;
    }

    /// <summary>
    /// Returns a column's <see cref="DataGridViewColumn.HeaderText"/> with merged column group (if any) as a prefix.
    /// </summary>
    /// <param name="column"><see cref="DataGridViewColumn"/></param>
    /// <exception cref="ArgumentNullException"><paramref name="column"/> is <see langword="null"/>.</exception>
    protected virtual string GetColumnTitleForSorting(DataGridViewColumn column) {
        if (column is null) throw new ArgumentNullException(nameof(column));

        string prefix = string.Empty;

        var mergeInfo = MergedHeaders.GetMergeInfo(column.Index);
        if (mergeInfo is not null && !string.IsNullOrEmpty(mergeInfo.Text)) {
            prefix = mergeInfo.Text + ": ";
        }

        if (!string.IsNullOrEmpty(column.HeaderText)) {
            return prefix + column.HeaderText;
        }

        if (!string.IsNullOrEmpty(column.ToolTipText)) {
            return prefix + column.ToolTipText;
        }

        return string.Empty;
    }

    /// <summary>
    /// Can be overriden to return a modified <see cref="DgvCustomSort"/>.
    /// </summary>
    /// <param name="ctrl">Optional control to edit the sorting.</param>
    public virtual DgvCustomSort InitSorting(DgvEditCustomSort? ctrl) {
        var sorting = GetStandardSorting();

        if (ctrl is not null) {
            IEnumerable<DataGridViewColumn> columns = GetSortableColumns();
            ctrl.SetColumns(columns, sorting, GetColumnTitleForSorting);
            SetSorting(ctrl.CurrentSort);
        } else {
            SetSorting(sorting);
        }

        return sorting;
    }


    /// <summary>
    /// Returns an export source for the entries. Hidden columns are only included if <paramref name="exportHiddenColumns"/> is set,
    /// the columns in <see cref="ExcludeFromExport"/> are never included.
    /// </summary>
    public virtual ITabularExportSource GetExportSource(bool exportHiddenColumns)
        => new ExportSourceColumnFilter(new DgvExportSource(dgvEntries, MergedHeaders),
            from column in dgvEntries.Columns.Cast<DataGridViewColumn>()
            where exportHiddenColumns || column.Visible
            where !ExcludeFromExport.Contains(column)
            select column.Index
            );

    protected List<DataGridViewColumn> ExcludeFromExport = [];

    #endregion COLUMNHEADER/SORT

    #region SPECIFIC COLUMNS

    protected TColumn CreateColumn<TColumn>(
        Expression<Func<TColumn>> columnProperty,
        string header,
        DataToCellDelegate? dataToCell,
        CellToDataDelegate? cellToData,
        Type valueType,
        DataGridViewContentAlignment alignment = DataGridViewContentAlignment.TopLeft,
        Image? cellImage = null,
        Action<TColumn>? initialize = null
    ) where TColumn : DataGridViewColumn, new() {
        return CreateColumn(
            columnProperty.GetPropertyName(),
            header,
            dataToCell,
            cellToData,
            valueType,
            alignment,
            cellImage,
            initialize
        );
    }

    protected TColumn CreateColumn<TColumn>(
        string name,
        string header,
        DataToCellDelegate? dataToCell,
        CellToDataDelegate? cellToData,
        Type valueType,
        DataGridViewContentAlignment alignment = DataGridViewContentAlignment.TopLeft,
        Image? cellImage = null,
        Action<TColumn>? initialize = null
    ) where TColumn : DataGridViewColumn, new() {
        var column = new TColumn();
        column.Name = name;
        column.HeaderText = header;
        // A column without a setter is read-only, and cells in it never reach CellToDataDelegates.
        column.ReadOnly = (cellToData is null);
        column.ValueType = valueType;

        column.CellTemplate.Style.Alignment = alignment;

        // The delegates and images are stored under the index the column receives when it is
        // added. Removing or reordering columns afterwards would misalign these dictionaries,
        // because every lookup uses Column.Index.
        int index = dgvEntries.Columns.Add(column);

        if (dataToCell is not null) {
            // Dictionary.Add throws if a delegate already exists at this index, so each index can
            // be set up only once.
            DataToCellDelegates.Add(index, dataToCell);
        }

        if (cellToData is not null) {
            CellToDataDelegates.Add(index, cellToData);
        }

        if (cellImage is not null) {
            // Unlike the delegates, an image replaces any earlier image at the same index.
            CellImages[index] = cellImage;
        }

        if (initialize is not null) {
            initialize(column);
        }

        return column;
    }

    protected TColumn CreateColumn<TColumn, TCellValue>(
        Expression<Func<TColumn>> columnProperty,
        string header,
        Func<TEntry, TCellValue>? dataToCell,
        Action<TEntry, TCellValue>? cellToData,
        DataGridViewContentAlignment alignment = DataGridViewContentAlignment.TopLeft,
        Image? cellImage = null,
        TCellValue nullValue = default,
        Action<TColumn>? initialize = null
    ) where TColumn : DataGridViewColumn, new() {
        return CreateColumn(
            columnProperty.GetPropertyName(),
            header,
            dataToCell,
            cellToData,
            alignment,
            cellImage,
            nullValue,
            initialize
        );
    }

    protected TColumn CreateStringColumn<TColumn>(
        Expression<Func<TColumn>> columnProperty,
        string header,
        Func<TEntry, string?>? dataToCell,
        Action<TEntry, string?>? cellToData,
        DataGridViewContentAlignment alignment = DataGridViewContentAlignment.TopLeft,
        Image? cellImage = null,
        string? nullValue = "",
        Action<TColumn>? initialize = null
    ) where TColumn : DataGridViewColumn, new() {
        return CreateStringColumn(
            columnProperty.GetPropertyName(),
            header,
            dataToCell,
            cellToData,
            alignment,
            cellImage,
            nullValue,
            initialize
        );
    }

    protected TColumn CreateColumn<TColumn, TCellValue>(
        string name,
        string header,
        Func<TEntry, TCellValue>? dataToCell,
        Action<TEntry, TCellValue>? cellToData,
        DataGridViewContentAlignment alignment = DataGridViewContentAlignment.TopLeft,
        Image? cellImage = null,
        TCellValue nullValue = default,
        Action<TColumn>? initialize = null
    ) where TColumn : DataGridViewColumn, new() {
        // A cell value that is null or of the wrong type is replaced by nullValue before the
        // setter sees it. The cast therefore cannot fail, except when nullValue is null and
        // TCellValue is a non-nullable value type.
        CellToDataDelegate? c2d = null;
        if (cellToData is not null) {
            c2d = delegate (TEntry entry, object data) {
                if (data is null) data = nullValue;
                if (data is not TCellValue _) data = nullValue;
                cellToData(entry, (TCellValue)data);
            };
        }

        DataToCellDelegate? d2c = null;
        if (dataToCell is not null) {
            d2c = delegate (TEntry entry) {
                return dataToCell(entry);
            };
        }

        return CreateColumn(
            name,
            header,
            d2c,
            c2d,
            typeof(TCellValue),
            alignment,
            cellImage,
            initialize
        );
    }

    protected TColumn CreateStringColumn<TColumn>(
        string name,
        string header,
        Func<TEntry, string?>? dataToCell,
        Action<TEntry, string?>? cellToData,
        DataGridViewContentAlignment alignment = DataGridViewContentAlignment.TopLeft,
        Image? cellImage = null,
        string? nullValue = "",
        Action<TColumn>? initialize = null
    ) where TColumn : DataGridViewColumn, new() {

        CellToDataDelegate? c2d = null;
        if (cellToData is not null) {
            // Null becomes nullValue, which defaults to an empty string, so setters receive ""
            // instead of null unless another nullValue is passed. Any non-null value is cast
            // directly to string.
            c2d = delegate (TEntry entry, object data) {
                if (data is null) data = nullValue;
                cellToData(entry, (string?)data);
            };
        }

        DataToCellDelegate? d2c = null;
        if (dataToCell is not null) {
            d2c = delegate (TEntry entry) { return dataToCell(entry); };
        }

        return CreateColumn(
            name,
            header,
            d2c,
            c2d,
            typeof(string),
            alignment,
            cellImage,
            initialize
        );
    }

    protected TColumn CreateCheckBoxColumn<TColumn, TCellValue>(
        Expression<Func<TColumn>> columnProperty,
        string header,
        Func<TEntry, TCellValue> dataToCell,
        Action<TEntry, TCellValue> cellToData,
        TCellValue trueValue,
        TCellValue falseValue,
        OptionalValueStruct<TCellValue> indeterminateValue = default,
        bool threeState = false,
        DataGridViewContentAlignment alignment = DataGridViewContentAlignment.TopCenter,
        int? minimumWidth = null,
        int? width = null,
        Action<TColumn>? initialize = null
    ) where TColumn : DataGridViewCheckBoxColumn, new() {
        return CreateCheckBoxColumn(
            columnProperty.GetPropertyName(),
            header,
            dataToCell,
            cellToData,
            trueValue,
            falseValue,
            indeterminateValue,
            threeState,
            alignment,
            minimumWidth,
            width,
            initialize
        );
    }

    protected TColumn CreateCheckBoxColumn<TColumn, TCellValue>(
        string name,
        string header,
        Func<TEntry, TCellValue> dataToCell,
        Action<TEntry, TCellValue> cellToData,
        TCellValue trueValue,
        TCellValue falseValue,
        OptionalValueStruct<TCellValue> indeterminateValue = default,
        bool threeState = false,
        DataGridViewContentAlignment alignment = DataGridViewContentAlignment.TopCenter,
        int? minimumWidth = null,
        int? width = null,
        Action<TColumn>? initialize = null
    ) where TColumn : DataGridViewCheckBoxColumn, new() {

        // The image and the initializer are deliberately not passed on. The initializer then runs
        // once, after the check box settings, so it can override them.
        TColumn column = CreateColumn(
            name, header, dataToCell, cellToData, alignment, (Image?)null, default, (Action<TColumn>?)null
        );

        // Without explicit values, the minimum width is 25 and the width equals the minimum width.
        column.MinimumWidth = minimumWidth ?? 25;
        column.Width = width ?? column.MinimumWidth;

        column.TrueValue = trueValue;
        column.FalseValue = falseValue;

        if (indeterminateValue.HasValue) {
            column.IndeterminateValue = indeterminateValue.Value!;
        }

        column.ThreeState = threeState;

        if (initialize is not null) {
            initialize(column);
        }

        return column;
    }

    /// <summary>
    /// Creates the columns for voucher date, type and number and, if <paramref name="addMergedHeader"/> is set,
    /// a merged header above them.
    /// </summary>
    protected virtual void CreateVoucherColumns(
        [NotNull] out DataGridViewTextBoxColumn colVoucherDate,
        [NotNull] out DataGridViewTextBoxColumn colVoucherType,
        [NotNull] out DataGridViewTextBoxColumn colVoucherNumber,
        Func<TEntry, DateOnly> getVoucherDate,
        Func<TEntry, string> getVoucherType,
        Func<TEntry, string> getVoucherNumber,
        Action<TEntry, DateOnly>? setVoucherDate = null,
        Action<TEntry, string>? setVoucherType = null,
        Action<TEntry, string>? setVoucherNumber = null,
        VoucherColumnsOptions? options = null,
        bool addMergedHeader = true) {

        options ??= VoucherColumnsOptions.Default;


        colVoucherDate = CreateColumn<DataGridViewTextBoxColumn, DateOnly>(
            name: $"col{options.ColumnNameInfix}VoucherDate",
            header: options.VoucherDateHeaderText,
            dataToCell: getVoucherDate,
            cellToData: setVoucherDate,
            alignment: options.VoucherDateAlignment,
            initialize: col => col.DefaultCellStyle.Format = Formats.date
        );

        colVoucherType = CreateColumn<DataGridViewTextBoxColumn, string?>(
            name: $"col{options.ColumnNameInfix}VoucherType",
            header: options.VoucherTypeHeaderText,
            dataToCell: getVoucherType,
            cellToData: setVoucherType,
            alignment: options.VoucherTypeAlignment
        );

        colVoucherNumber = CreateColumn<DataGridViewTextBoxColumn, string?>(
            name: $"col{options.ColumnNameInfix}VoucherNumber",
            header: options.VoucherNumberHeaderText,
            dataToCell: getVoucherNumber,
            cellToData: setVoucherNumber,
            alignment: options.VoucherNumberAlignment
        );

        if (addMergedHeader) {
            // The merged header spans three columns starting at the date column, which relies on
            // the three columns being created consecutively.
            MergedHeaders.Add(colVoucherDate.Index, 3,
                options.MergedHeaderText, DataGridViewContentAlignment.MiddleCenter);
        }
    }

    /// <summary>
    /// Creates the voucher columns from a voucher. The values can only be edited
    /// if <see cref="VoucherColumnsOptions.ReadOnly"/> is not set and the voucher is an <see cref="IMutableVoucher"/>.
    /// </summary>
    protected virtual void CreateVoucherColumns(
        [NotNull] out DataGridViewTextBoxColumn colVoucherDate,
        [NotNull] out DataGridViewTextBoxColumn colVoucherType,
        [NotNull] out DataGridViewTextBoxColumn colVoucherNumber,
        Func<TEntry, IVoucher> getVoucher,
        VoucherColumnsOptions? options = null,
        bool addMergedHeader = true) {

        options ??= VoucherColumnsOptions.Default;

        // A setter exists only when options.ReadOnly is false. Otherwise the column becomes
        // read-only. A voucher that is not an IMutableVoucher silently ignores the new value.
        Action<TEntry, DateOnly>? setVoucherDate = null;
        if (!options.ReadOnly) {
            setVoucherDate = (entry, value) => {
                if (getVoucher(entry) is IMutableVoucher voucher) {
                    voucher.Date = value;
                }
            };
        }

        Action<TEntry, string>? setVoucherType = null;
        if (!options.ReadOnly) {
            setVoucherType = (entry, value) => {
                if (getVoucher(entry) is IMutableVoucher voucher) {
                    ((IMutableVoucherId)voucher).Type = value;
                }
            };
        }

        Action<TEntry, string>? setVoucherNumber = null;
        if (!options.ReadOnly) {
            setVoucherNumber = (entry, value) => {
                if (getVoucher(entry) is IMutableVoucher voucher) {
                    ((IMutableVoucherId)voucher).Number = value;
                }
            };
        }

        CreateVoucherColumns(
            colVoucherDate: out colVoucherDate,
            colVoucherType: out colVoucherType,
            colVoucherNumber: out colVoucherNumber,
            getVoucherDate: entry => getVoucher(entry).Date,
            getVoucherType: entry => ((IVoucherId)getVoucher(entry)).Type,
            getVoucherNumber: entry => ((IVoucherId)getVoucher(entry)).Number,
            setVoucherDate: setVoucherDate,
            setVoucherType: setVoucherType,
            setVoucherNumber: setVoucherNumber,
            options: options,
            addMergedHeader: addMergedHeader
        );
    }

    protected record VoucherColumnsOptions(
        string VoucherDateHeaderText,
        DataGridViewContentAlignment VoucherDateAlignment,
        string VoucherTypeHeaderText,
        DataGridViewContentAlignment VoucherTypeAlignment,
        string VoucherNumberHeaderText,
        DataGridViewContentAlignment VoucherNumberAlignment,
        string MergedHeaderText,
        string ColumnNameInfix = "",
        bool ReadOnly = true
    ) {
        public static VoucherColumnsOptions Default { get; } = new(
            VoucherDateHeaderText: Resources.Solnero.Labels.voucherDate_abbr,
            VoucherDateAlignment: DataGridViewContentAlignment.MiddleRight,

            VoucherTypeHeaderText: Resources.Solnero.Labels.voucherType_abbr,
            VoucherTypeAlignment: DataGridViewContentAlignment.MiddleLeft,

            VoucherNumberHeaderText: Resources.Solnero.Labels.voucherNumber_abbr,
            VoucherNumberAlignment: DataGridViewContentAlignment.MiddleLeft,

            MergedHeaderText: Resources.Solnero.Labels.voucher
        );
    }

    /// <summary>
    /// Creates the columns for account type and account number and, if <paramref name="addMergedHeader"/> is set,
    /// a merged header above them.
    /// </summary>
    protected virtual void CreateAccountIdColumns(
        [NotNull] out DataGridViewTextBoxColumn colAccountType,
        [NotNull] out DataGridViewTextBoxColumn colAccountNumber,
        Func<TEntry, int> getAccountType,
        Func<TEntry, int> getAccountNumber,
        Action<TEntry, int>? setAccountType = null,
        Action<TEntry, int>? setAccountNumber = null,
        AccountIdColumnsOptions? options = null,
        bool addMergedHeader = true) {

        options ??= AccountIdColumnsOptions.Default;

        colAccountType = CreateColumn<DataGridViewTextBoxColumn, int>(
            name: $"col{options.ColumnNameInfix}AccountType",
            header: options.AccountTypeHeaderText,

            dataToCell: getAccountType,
            cellToData: setAccountType,

            alignment: options.AccountTypeAlignment

        );

        colAccountNumber = CreateColumn<DataGridViewTextBoxColumn, int>(
            name: $"col{options.ColumnNameInfix}AccountNumber",
            header: options.AccountNumberHeaderText,

            dataToCell: getAccountNumber,
            cellToData: setAccountNumber,

            alignment: options.AccountNumberAlignment,

            initialize: col => col.DefaultCellStyle.Format = Resources.Solnero.Formats.konto
        );

        if (addMergedHeader) {
            MergedHeaders.Add(colAccountType.Index, 2,
                text: options.MergedHeaderText,
                alignment: DataGridViewContentAlignment.MiddleCenter);
        }
    }

    /// <summary>
    /// Creates the columns for account type and account number from a combined account id.
    /// <br/>
    /// The columns are only editable if <paramref name="setAccountId"/> is set.
    /// </summary>
    protected virtual void CreateAccountIdColumns(
        [NotNull] out DataGridViewTextBoxColumn colAccountType,
        [NotNull] out DataGridViewTextBoxColumn colAccountNumber,
        Func<TEntry, KontoArtNummer> getAccountId,
        Action<TEntry, KontoArtNummer>? setAccountId = null,
        AccountIdColumnsOptions? options = null,
        bool addMergedHeader = true) {

        options ??= AccountIdColumnsOptions.Default;

        CreateAccountIdColumns(
            colAccountType: out colAccountType,
            colAccountNumber: out colAccountNumber,
            getAccountType: entry => getAccountId(entry).Art,
            getAccountNumber: entry => getAccountId(entry).Nummer,
            setAccountType: setAccountId is null ? null : (entry, value) => setAccountId(entry, new KontoArtNummer(value, getAccountId(entry).Nummer)),
            setAccountNumber: setAccountId is null ? null : (entry, value) => setAccountId(entry, new KontoArtNummer(getAccountId(entry).Art, value)),
            options: options,
            addMergedHeader: addMergedHeader
        );
    }

    protected record AccountIdColumnsOptions(
        string AccountTypeHeaderText,
        DataGridViewContentAlignment AccountTypeAlignment,
        string AccountNumberHeaderText,
        DataGridViewContentAlignment AccountNumberAlignment,
        string MergedHeaderText,
        string ColumnNameInfix = "",
        bool ReadOnly = true
            ) {
        public static AccountIdColumnsOptions Default { get; } = new(
            AccountTypeHeaderText: Resources.Solnero.Labels.accountType_abbr,
            AccountTypeAlignment: DataGridViewContentAlignment.MiddleCenter,

            AccountNumberHeaderText: Resources.Solnero.Labels.accountNumber_abbr,
            AccountNumberAlignment: DataGridViewContentAlignment.MiddleRight,

            MergedHeaderText: Resources.Solnero.Labels.account
        );
    }

    protected virtual void CreateBookingAmountColumns(
        [NotNull] out DataGridViewTextBoxColumn colDebit,
        [NotNull] out DataGridViewTextBoxColumn colCredit,
        Func<TEntry, decimal> getDebit,
        Func<TEntry, decimal> getCredit,
        Action<TEntry, decimal>? setDebit = null,
        Action<TEntry, decimal>? setCredit = null,
        BookingAmountColumnsOptions? options = null,
        bool addMergedHeader = true) {

        options ??= BookingAmountColumnsOptions.Default;

        colDebit = CreateColumn<DataGridViewTextBoxColumn, decimal>(
            name: $"col{options.ColumnNameInfix}Debit",
            header: options.DebitHeaderText,

            dataToCell: getDebit,
            cellToData: setDebit,

            alignment: options.Alignment,

            initialize: col => col.DefaultCellStyle!.Format = Formats.amountOfMoney
        );

        colCredit = CreateColumn<DataGridViewTextBoxColumn, decimal>(
            name: $"col{options.ColumnNameInfix}Credit",
            header: options.CreditHeaderText,

            dataToCell: getCredit,
            cellToData: setCredit,

            alignment: options.Alignment,

            initialize: col => col.DefaultCellStyle!.Format = Formats.amountOfMoney
        );

        if (addMergedHeader) {
            MergedHeaders.Add(colDebit.Index, 2,
                options.MergedHeaderText, DataGridViewContentAlignment.MiddleCenter);
        }
    }

    protected virtual void CreateBookingAmountColumns(
        [NotNull] out DataGridViewTextBoxColumn colDebit,
        [NotNull] out DataGridViewTextBoxColumn colCredit,
        [NotNull] out DataGridViewTextBoxColumn colBalance,
        Func<TEntry, decimal> getDebit,
        Func<TEntry, decimal> getCredit,
        Func<TEntry, decimal> getBalance,
        Action<TEntry, decimal>? setDebit = null,
        Action<TEntry, decimal>? setCredit = null,
        Action<TEntry, decimal>? setBalance = null,
        BookingAmountColumnsOptions? options = null,
        bool addMergedHeader = true) {

        options ??= BookingAmountColumnsOptions.Default;

        // Debit and credit are created without their own merged header, so the single header below
        // can span all three columns.
        CreateBookingAmountColumns(
            colDebit: out colDebit,
            colCredit: out colCredit,
            getDebit: getDebit,
            getCredit: getCredit,
            setDebit: setDebit,
            setCredit: setCredit,
            options: options,
            addMergedHeader: false
        );

        // This ??= applies only when a caller passes null explicitly, because the parameter is not
        // optional. The default balance is debit minus credit, so debit 100 and credit 30 give a
        // balance of 70.
        getBalance ??= entry => getDebit(entry) - getCredit(entry);

        colBalance = CreateColumn<DataGridViewTextBoxColumn, decimal>(
            name: $"col{options.ColumnNameInfix}Balance",
            header: options.BalanceHeaderText,

            dataToCell: getBalance,
            cellToData: setBalance,

            alignment: options.Alignment,
            initialize: col => col.DefaultCellStyle.Format = Resources.Solnero.Formats.saldo
        );

        if (addMergedHeader) {
            MergedHeaders.Add(colDebit.Index, 3,
                options.MergedHeaderText, DataGridViewContentAlignment.MiddleCenter);
        }
    }

    protected virtual void CreateBookingAmountColumns(
        [NotNull] out DataGridViewTextBoxColumn colDebit,
        [NotNull] out DataGridViewTextBoxColumn colCredit,
        Func<TEntry, BookingSum> getAmounts,
        BookingAmountColumnsOptions? options = null,
        bool addMergedHeader = true) {

        options ??= BookingAmountColumnsOptions.Default;

        CreateBookingAmountColumns(
            colDebit: out colDebit,
            colCredit: out colCredit,
            getDebit: (TEntry entry) => getAmounts(entry).Debit,
            getCredit: (TEntry entry) => getAmounts(entry).Credit,
            setDebit: null,
            setCredit: null,
            options: options,
            addMergedHeader: addMergedHeader
        );
    }

    protected virtual void CreateBookingAmountColumns(
        [NotNull] out DataGridViewTextBoxColumn colDebit,
        [NotNull] out DataGridViewTextBoxColumn colCredit,
        [NotNull] out DataGridViewTextBoxColumn colBalance,
        Func<TEntry, BookingSum> getAmounts,
        BookingAmountColumnsOptions? options = null,
        bool addMergedHeader = true) {

        options ??= BookingAmountColumnsOptions.Default;

        CreateBookingAmountColumns(
            colDebit: out colDebit,
            colCredit: out colCredit,
            colBalance: out colBalance,

            getDebit: entry => getAmounts(entry).Debit,
            getCredit: entry => getAmounts(entry).Credit,
            getBalance: entry => getAmounts(entry).Balance,

            setDebit: null,
            setCredit: null,
            setBalance: null,

            options: options,
            addMergedHeader: addMergedHeader
        );
    }

    protected record BookingAmountColumnsOptions(
        string DebitHeaderText,
        string CreditHeaderText,
        string BalanceHeaderText,
        DataGridViewContentAlignment Alignment,
        string MergedHeaderText,
        string ColumnNameInfix = "",
        bool ReadOnly = true
            ) {
        public static BookingAmountColumnsOptions Default { get; } = new(
            DebitHeaderText: Resources.Solnero.Labels.debit,
            CreditHeaderText: Resources.Solnero.Labels.credit,
            BalanceHeaderText: Resources.Solnero.Labels.balance,
            Alignment: DataGridViewContentAlignment.MiddleRight,
            MergedHeaderText: Resources.Labels.amounts
        );
    }

    protected void CreateBookingLogColumns(
        [NotNull] out DataGridViewTextBoxColumn colCreationUserId,
        [NotNull] out DataGridViewTextBoxColumn colCreationDate,
        [NotNull] out DataGridViewTextBoxColumn colTransactionId,
        Func<TEntry, string?> getCreationUserId,
        Func<TEntry, DateTime?> getCreationDate,
        Func<TEntry, int> getTransactionId,
        Action<TEntry, string?>? setCreationUserId = null,
        Action<TEntry, DateTime?>? setCreationDate = null,
        Action<TEntry, int>? setTransactionId = null,
        BookingLogColumnsOptions? options = null,
        bool addMergedHeader = true) {

        options ??= BookingLogColumnsOptions.Default;

        colCreationUserId = CreateColumn<DataGridViewTextBoxColumn, string?>(
            name: $"col{options.ColumnNameInfix}CreationUserId",
            header: options.CreationUserHeaderText,

            dataToCell: getCreationUserId,
            cellToData: setCreationUserId,

            alignment: options.CreationUserAlignment
        );

        colCreationDate = CreateColumn<DataGridViewTextBoxColumn, DateTime?>(
            name: $"col{options.ColumnNameInfix}CreationDate",
            header: options.CreationDateHeaderText,

            dataToCell: getCreationDate,
            cellToData: setCreationDate,

            alignment: options.CreationDateAlignment,
            initialize: col => col.DefaultCellStyle.Format = Formats.date
        );

        colTransactionId = CreateColumn<DataGridViewTextBoxColumn, int>(
            name: $"col{options.ColumnNameInfix}TransactionId",
            header: options.TransactionIdHeaderText,

            dataToCell: getTransactionId,
            cellToData: setTransactionId,

            alignment: options.TransactionIdAlignment
        );

        if (addMergedHeader) {
            // The merged header covers only the first two columns, user and date, so the
            // transaction id column stays outside it.
            MergedHeaders.Add(colCreationUserId.Index, 2,
                options.MergedHeaderText, DataGridViewContentAlignment.MiddleCenter);
        }
    }

    protected record BookingLogColumnsOptions(
        string CreationUserHeaderText,
        DataGridViewContentAlignment CreationUserAlignment,
        string CreationDateHeaderText,
        DataGridViewContentAlignment CreationDateAlignment,
        string TransactionIdHeaderText,
        DataGridViewContentAlignment TransactionIdAlignment,
        string MergedHeaderText,
        string ColumnNameInfix = "",
        bool ReadOnly = true
            ) {
        public static BookingLogColumnsOptions Default { get; } = new(
            CreationUserHeaderText: "User",
            CreationUserAlignment: DataGridViewContentAlignment.MiddleLeft,
            CreationDateHeaderText: Labels.date,
            CreationDateAlignment: DataGridViewContentAlignment.MiddleRight,
            TransactionIdHeaderText: Resources.Solnero.Labels.accountingRecordNumber,
            TransactionIdAlignment: DataGridViewContentAlignment.MiddleRight,
            MergedHeaderText: "Eingabe"
        );
    }

    private record IndentationState(int RowIndex, bool HasChildren, bool Expanded);

    protected delegate object DataToCellDelegate(TEntry entry);

    protected delegate void CellToDataDelegate(TEntry entry, object data);

    protected Dictionary<int, DataToCellDelegate> DataToCellDelegates {
        get;
    } = [];

    protected Dictionary<int, CellToDataDelegate> CellToDataDelegates {
        get;
    } = [];

    protected Dictionary<int, Image> CellImages {
        get;
    } = [];

    /// <summary>
    /// Custom parsers per column index, used to parse the values entered into the cells of the column.
    /// </summary>
    protected Dictionary<int, TryParseDelegate<object, object>> CustomParsers {
        get;
    } = [];
    #endregion SPECIFIC COLUMNS


    #region CURRENCY BACK-INSERT / REVERT

    /// <summary>
    /// When set to <see langword="true"/> (the default) and no sorted column is marked for row coloring,
    /// the rows are colored in groups by the values of the first sorted column after sorting.
    /// </summary>
    public bool ForceRowColoring {
        get; set;
    } = true;
    #endregion CURRENCY BACK-INSERT / REVERT

    #region SORTING

    /// <summary>
    /// Is invoked <b>before</b> the list is sorted.
    /// </summary>
    public event CancelEventHandler? BeforeSorting;

    /// <summary>
    /// Raises the <see cref="BeforeSorting"/> event.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
    protected virtual void OnBeforeSorting(object? sender, CancelEventArgs? e) {
        BeforeSorting?.Invoke(sender, e!);
    }

    /// <summary>
    /// Is invoked <b>after</b> the list is sorted.
    /// </summary>
    public event EventHandler? AfterSorting;

    /// <summary>
    /// Raises the <see cref="AfterSorting"/> event.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
    protected virtual void OnAfterSorting(object? sender, EventArgs? e) {
        AfterSorting?.Invoke(sender, e!);
    }

    /// <summary>
    /// Sort does nothing when there is no sort function, when sorting is disabled, when no sort is
    /// active, or when there are no entries. It is called on every change to the sort order and
    /// after the entries are replaced.
    /// </summary>
    public virtual void Sort() {
        if (SortEntries is null) return;

        if (DisableSorting ||
            CurrentSort is null || !CurrentSort.IsSorted) return;

        if (Entries is null) return;

        // Subscribers to BeforeSorting can cancel the sort by setting Cancel. In that case the
        // entries keep their current order and no AfterSorting event is raised.
        var eventArgs = new CancelEventArgs(false);
        OnBeforeSorting(this, eventArgs);
        if (eventArgs.Cancel) {
            return;
        }

        var monitor = Entries as IDataClassList;
        var oldCell = dgvEntries.CurrentCell;
        try {
            // avoid data base operations because the entries are already saved in the same order
            if (monitor is not null) {
                monitor.MonitorChanges = false;
            }

            var sortOrder = CurrentSort.Items;
            if (sortOrder is null || sortOrder.Count == 0) return;

            if (this.DataToCellDelegates is null) {
                log.Error("dataToCellDelegates == null");
                return;
            }

            var comparer = new EntryComparer(DataToCellDelegates, sortOrder);

            // Any pending edit is committed before reordering. Otherwise the edited value would be
            // pushed into whichever entry ends up at that row index.
            dgvEntries.EndEdit();
            // avoid event RowEnter while sorting since data is currenty rebuilt
            // which leads to unexpected sorting operations
            // see https://stackoverflow.com/a/2944940
            dgvEntries.CurrentCell = null;

            SortEntries?.Invoke(comparer);

            // This overload recolours the row groups. The overload in the finally block raises the
            // AfterSorting event, and it runs even when sorting stopped early after BeforeSorting
            // succeeded.
            OnAfterSorting(sortOrder);
        } finally {
            // restore database sync
            if (monitor is not null) {
                monitor.MonitorChanges = true;
            }

            //refresh DataGridView
            OnAfterSorting(this, EventArgs.Empty);

            // reset current cell to old cell
            dgvEntries.CurrentCell = oldCell;
        }
    }

    protected virtual bool RowEqualsPreviousRow(int rowIndex, ref object?[]? previousValues, IReadOnlyList<DataToCellDelegate> getters) {
        if (getters is null) throw new ArgumentNullException(nameof(getters));
        if (GetItem is null) throw new InvalidOperationException("GetItem() was not initialized");

        object[] currentValues = new object[getters.Count];
        try {
            for (int i = 0; i < currentValues.Length; i++) {
                // The values are read before any early return, because the finally block stores
                // them as previousValues for the next row.
                currentValues[i] = getters[i].Invoke(GetItem(rowIndex));
            }

            // first row is treated as equal, so it keeps the first color
            if (rowIndex == 0) {
                return true;
            }

            // without previousValues, only consider first row equal
            if (previousValues is null) {
                return false;
            }

            for (int i = 0; i < currentValues.Length; i++) {
                if (!object.Equals(previousValues[i], currentValues[i])) {
                    // differ in at least one column, so not equal
                    return false;
                }
            }

            // no discrepancies found: are equal!
            return true;
        } finally {
            // previousValues is overwritten in the finally block, so it always holds this row's
            // values for the next call, even when the method returns early. A caller must walk the
            // rows in order, starting at row 0, for the comparison to mean "previous row".
            previousValues = currentValues;
        }
    }

    protected virtual void OnAfterSorting(IEnumerable<DgvCustomSortInfo> sortOrder) {
        // sortOrder is enumerated several times here, so a deferred query would be evaluated again
        // on each use.
        if (GetCount is null) throw new InvalidOperationException("GetCount() was not initialized");

        // do nothing to keep original order
        if (!sortOrder.Any()) return;

        // use the sorted columns marked for row coloring
        IReadOnlyList<DataToCellDelegate> rowColoringColumnGetters =
            sortOrder.Where(i => i.UseForRowColoring)
            .Select(i => this.DataToCellDelegates.TryGetValue(i.Column.Index, out var d) ? d : null)
            .WhereNotNull()
            .ToArray();

        // If no sorted column is marked for row colouring, ForceRowColoring falls back to the
        // first sorted column. If that column has no getter, the colours are left unchanged.
        if (rowColoringColumnGetters.Count == 0) {
            // if no row coloring is desired (this.ForceRowColoring==false), return
            if (!this.ForceRowColoring) {
                return;
            }

            // else, use first sorted column...
            if (!DataToCellDelegates.TryGetValue(sortOrder.First().Column.Index, out var d)) {
                return;
            }

            if (d is null) return;

            rowColoringColumnGetters = new[] { d };
        }

        // fill other row with same color as previous row
        object?[]? previousValues = null;
        // The colour is toggled before it is applied whenever a row differs from the previous one.
        // Starting at RowColor1 while row 0 is reported as equal is what keeps the first row in
        // RowColor1.
        Color nextRowColor = this.RowColor1;
        // GetCount() is evaluated on every pass, and each row's background, selection back colour
        // and both fore colours are set explicitly. Row r keeps the colour of row r-1 while the
        // colouring columns are equal, otherwise it flips between RowColor1 and RowColor2.
        // Example: with values A, A, B, B, A the rows get colours 1, 1, 2, 2, 1. Row 0 always
        // counts as equal, so the first group always starts with RowColor1.
        for (int r = 0; r < GetCount() && r < dgvEntries.RowCount; r++) {
            var currentRow = dgvEntries.Rows[r];

            if (!RowEqualsPreviousRow(r, ref previousValues, rowColoringColumnGetters)) {
                nextRowColor = (nextRowColor == this.RowColor1) ? this.RowColor2 : this.RowColor1;
            }

            currentRow.DefaultCellStyle.BackColor = nextRowColor;
            currentRow.DefaultCellStyle.SelectionBackColor = nextRowColor;
            currentRow.DefaultCellStyle.SelectionForeColor = Color.Black;
            currentRow.DefaultCellStyle.ForeColor = Color.Black;
        }
    }

    /// <summary>
    /// This comparer compares entries by the displayed cell values, taken from the DataToCell
    /// delegates of the sorted columns. The sort order is copied into an immutable list at
    /// construction, so later changes to CurrentSort do not affect a comparer that is already in
    /// use.
    /// </summary>
    protected class EntryComparer : Comparer<TEntry> {
        private readonly IDictionary<int, DataToCellDelegate> dataToCellDelegates;
        private readonly IImmutableList<DgvCustomSortInfo> sortOrder;

        public EntryComparer(IDictionary<int, DataToCellDelegate> dataToCellDelegates, IEnumerable<DgvCustomSortInfo> sortOrder) {
            this.dataToCellDelegates = dataToCellDelegates;
            this.sortOrder = sortOrder.ToIImmutableList();
        }

        /// <summary>
        /// The comparison is lexicographic over sortOrder, and the first column with a non-zero
        /// result decides. Columns without a DataToCell delegate are skipped. When all columns tie,
        /// the result is 0, and the relative order then depends on the stability of the sort
        /// function.
        /// </summary>
        public override int Compare(TEntry? x, TEntry? y) {
            foreach (var p in this.sortOrder) {
                if (p is null) {
                    log.Error("p == null");
                    continue;
                }

                if (p.Column is null) {
                    log.Error("p.Column == null");
                    continue;
                }

                // Columns with SortOrder.None stay in the list but never affect the order.
                if (p.SortOrder == SortOrder.None) continue;

                int factor = ((p.SortOrder == SortOrder.Ascending) ? 1 : -1);
                if (dataToCellDelegates.TryGetValue(p.Column.Index, out var d)) {
                    if (d is null) continue;

                    object? val1 = d(x!);
                    object? val2 = d(y!);

                    // A null value sorts before any non-null value when ascending, and after it
                    // when descending. When both values are null, or either one is not
                    // IComparable, the comparison falls through to the next sort column.
                    if (val1 is null && val2 is not null) return -1 * factor;
                    if (val1 is not null && val2 is null) return factor;

                    // CompareTo receives values of whatever types the getter returns. The getters
                    // of one column are expected to return mutually comparable types, because
                    // otherwise IComparable implementations usually throw.
                    if (val1 is IComparable valc1 && val2 is IComparable valc2) {
                        int n = valc1.CompareTo(valc2);
                        if (0 != n) {
                            return n * factor;
                        }
                    }
                }
            }

            return 0;
        }
    }

    #endregion SORTING

    #region CELL EDITING / FOCUS

    private bool mReadOnly;

    /// <summary>
    /// Gets or sets a value indicating whether the user can edit the control's cells.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool ReadOnly {
        get {
            return mReadOnly;
        }
        set {
            if (mReadOnly != value) {
                mReadOnly = value;
                dgvEntries.ReadOnly = value;
                // The sums grid always stays read-only, whatever ReadOnly is set to.
                dgvSummen.ReadOnly = true;
                OnReadOnlyChanged(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// Occurs when the <see cref="ReadOnly"/> property value changes.
    /// </summary>
    public event EventHandler? ReadOnlyChanged;

    /// <summary>
    /// Called when the <see cref="ReadOnly"/> property changes.
    /// Raises the <see cref="ReadOnlyChanged"/> event
    /// </summary>
    protected virtual void OnReadOnlyChanged(object sender, EventArgs e) {
        ReadOnlyChanged?.Invoke(sender, e);
    }

    /// <summary>
    /// Gets and sets a value indicating whether the row headers of the displayed DataGridView are visible.
    /// </summary>
    public bool RowHeadersVisible {
        get { return dgvEntries.RowHeadersVisible; }
        set {
            dgvEntries.RowHeadersVisible = value;
            dgvSummen.RowHeadersVisible = value;
        }
    }

    #endregion CELL EDITING / FOCUS

    #region TOOLTIP
    public ToolTipEx ToolTips {
        get;
    }
    #endregion TOOLTIP

    public DgvBase(TEntries emptyEntries)
        : this(emptyEntries, true) {
    }

    public DgvBase(TEntries emptyEntries, bool callCreateColumns) {
        InitializeComponent();

        ToolTips = new ToolTipEx();
        // InitializeComponent never creates a container, so it is created here to dispose the tool
        // tips along with the control.
        components ??= new Container();
        components.Add(ToolTips);

        // The empty list must be stored before the helpers are set, so that linking can recognise
        // it and skip it.
        EmptyEntries = emptyEntries;
        mEntries = emptyEntries;
        SetHelperFunctions();

        ShowInitialValues = false;

        using (LayoutSuspenderHelper.CreateLayoutSuspenders(new Control[] { this, tlpEntries }, false, false)) {
            SetButtonVisibility();

            ButtonUtils.SetTextAndImage(btAddRow, string.Empty, Bitmaps.add, OnAddRow, ToolTips, Labels.addRow);
            ButtonUtils.SetTextAndImage(btInsertRowAbove, string.Empty, Bitmaps.table_row_insert, OnInsertRowAbove, ToolTips, Labels.insertRowAboveSelectedRow);
            ButtonUtils.SetTextAndImage(btInsertRowBelow, string.Empty, Bitmaps.table_row_insert, OnInsertRowBelow, ToolTips, Labels.insertRowAboveSelectedRow);
            ButtonUtils.SetTextAndImage(btRemoveRow, string.Empty, Bitmaps.delete, OnRemoveRow, ToolTips, Labels.removeSelectedRow);
            ButtonUtils.SetTextAndImage(btEditRow, string.Empty, Bitmaps.pencil, OnEditRow, ToolTips, Labels.editSelectedRow);
            ButtonUtils.SetTextAndImage(btMoveRowUp, string.Empty, Bitmaps.bullet_arrow_up, OnMoveRowUp, ToolTips, Labels.moveSelectedRowUp);
            ButtonUtils.SetTextAndImage(btMoveRowDown, string.Empty, Bitmaps.bullet_arrow_down, OnMoveRowDown, ToolTips, Labels.moveSelectedRowDown);

            using (LayoutSuspenderHelper.CreateLayoutSuspenders(new Control[] { dgvSummen, dgvEntries }, false, true)) {
                dgvEntries.RowHeadersVisible = false;
                dgvEntries.ColumnHeadersHeight = 20;
                dgvEntries.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.EnableResizing;

                // The initial sort is empty and shadowed. The painter and the merged headers are
                // created after it, because the painter reads the sort through GetSorting.
                SetSorting(new DgvCustomSort(), true);
                CustomPainter = new DgvMultiSortHeaderPainter(GetSorting);
                MergedHeaders = new DgvMergedHeaders(dgvEntries, -1, CustomPainter, true, false);

                ControlUtils.SetStyle(dgvEntries, ControlStyles.OptimizedDoubleBuffer, true);

                // Virtual mode means the grid holds no values. Every cell is read through
                // CellValueNeeded and written through CellValuePushed.
                dgvEntries.VirtualMode = true;
                dgvEntries.CellValueNeeded += OnCellValueNeeded;
                dgvEntries.CellValuePushed += OnCellValuePushed;
                dgvEntries.CellParsing += OnCellParsing;

                dgvEntries.EditMode = DataGridViewEditMode.EditOnEnter;
                dgvEntries.AllowUserToAddRows = false;
                dgvEntries.SelectionMode = DataGridViewSelectionMode.CellSelect;
                dgvEntries.MultiSelect = false;

                dgvEntries.DataError += OnDataError;
                dgvEntries.RowPostPaint += OnRowPostPaint;
                dgvEntries.CellPainting += OnCellPainting;
                dgvEntries.KeyPress += OnCellKeyPress;
                dgvEntries.KeyDown += OnCellKeyDown;
                dgvEntries.KeyUp += OnCellKeyUp;
                dgvEntries.PreviewKeyDown += OnCellPreviewKeyDown;
                dgvEntries.CurrentCellChanged += OnCurrentCellChanged;
                dgvEntries.CellFormatting += OnCellFormatting;
                dgvSummen.CellFormatting += OnCellFormatting;
                dgvEntries.SelectionChanged += OnSelectionChanged;
                dgvEntries.Scroll += OnScroll;
                dgvEntries.CurrentCellDirtyStateChanged += OnCurrentCellDirtyStateChanged;
                dgvEntries.ColumnHeaderMouseClick += OnColumnHeaderMouseClick;
                dgvEntries.CellDoubleClick += OnCellContentDoubleClick;
                dgvEntries.CellContentClick += OnCellContentClick;
                dgvEntries.CellContextMenuStripNeeded += OnCellContextMenuStripNeeded;

                // Derived classes can skip this call and create the columns later, for example
                // once their own fields are set up.
                if (callCreateColumns) {
                    CreateColumns();
                }

                // The sync helper is created after the columns exist, so it sees the final column
                // layout.
                DgvSync = new DgvSyncHorizontally(dgvEntries, [dgvSummen, dgvInitialValues], false);

                dgvSummen.ReadOnly = true;
                dgvInitialValues.ReadOnly = true;
            }
        }
    }

    #region EVENTARGS

    #region Current cell

    /// <summary>
    /// Occurs when the <see cref="DataGridView.CurrentCell"/> property was changed.
    /// </summary>
    public event EventHandler? CurrentCellChanged;

    /// <summary>
    /// Is called when the <see cref="DataGridView.CurrentCell"/> property was changed.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
    protected virtual void OnCurrentCellChanged(object? sender, EventArgs? e) {
        CurrentCellChanged?.Invoke(sender, e!);
    }

    #endregion Current cell

    #region KeyDown/Up

    /// <summary>
    /// Occurs when a key is pressed while the control has focus.
    /// </summary>
    public event KeyEventHandler? CellKeyDown;

    /// <summary>
    /// Is called when a key is pressed while the control has focus. Raises the <see cref="CellKeyDown"/> event.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
    protected virtual void OnCellKeyDown(object? sender, KeyEventArgs? e) {
        CellKeyDown?.Invoke(sender, e!);
        if (e is null || e.Handled) return;

        if (dgvEntries.CurrentCell is DataGridViewCheckBoxCell cell) {
            if (cell.ReadOnly) return;

            if (e.KeyCode == Keys.Add || e.KeyCode == Keys.Oemplus) {
                cell.Value = cell.TrueValue;
                dgvEntries.EndEdit();
                e.Handled = true;
                // After setting a check box with + or -, the next row is selected. On the last
                // row, the current cell is reset so the grid repaints and leaves edit mode.
                if (cell.RowIndex + 1 < dgvEntries.RowCount) {
                    dgvEntries.CurrentCell = dgvEntries[cell.ColumnIndex, cell.RowIndex + 1];
                } else {
                    dgvEntries.CurrentCell = null;
                    dgvEntries.CurrentCell = cell;
                }
            }

            if (e.KeyCode == Keys.Subtract || e.KeyCode == Keys.OemMinus) {
                cell.Value = cell.FalseValue;
                dgvEntries.EndEdit();
                e.Handled = true;
                if (cell.RowIndex + 1 < dgvEntries.RowCount) {
                    dgvEntries.CurrentCell = dgvEntries[cell.ColumnIndex, cell.RowIndex + 1];
                } else {
                    dgvEntries.CurrentCell = null;
                    dgvEntries.CurrentCell = cell;
                }
            }
        }
    }

    /// <summary>
    /// Occurs when a key is released while the control has focus.
    /// </summary>
    public event KeyEventHandler? CellKeyUp;

    /// <summary>
    /// Is called when a key is released while the control has focus. Raises the <see cref="CellKeyUp"/> event.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
    protected virtual void OnCellKeyUp(object? sender, KeyEventArgs? e) {
        CellKeyUp?.Invoke(sender, e!);
    }

    #endregion KeyDown/Up

    #region PreviewKeyDown
    /// <summary>
    /// Occurs before the <see cref="CellKeyDown"/> event when a key is pressed while focus is on this control.
    /// </summary>
    public event PreviewKeyDownEventHandler? CellPreviewKeyDown;

    /// <summary>
    /// Is called when before the <see cref="CellKeyDown"/> event when a key is pressed while focus is on this control. Raises the <see cref="CellPreviewKeyDown"/> event.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">An <see cref="PreviewKeyDownEventArgs"/> that contains the event data.</param>
    protected virtual void OnCellPreviewKeyDown(object? sender, PreviewKeyDownEventArgs? e) {
        CellPreviewKeyDown?.Invoke(sender, e!);
    }
    #endregion PreviewKeyDown

    #region KeyPress
    /// <summary>
    /// Occurs after the <see cref="CellKeyDown"/> event and before the <see cref="CellKeyUp"/> event when a character key is pressed
    /// while focus is on the <see cref="DataGridView"/>.
    /// </summary>
    public event KeyPressEventHandler? CellKeyPress;

    /// <summary>
    /// Is called only when a character key is pressed and focus is on the <see cref="DataGridView"/>.
    /// Raises the <see cref="CellKeyPress"/> event.
    /// </summary>
    protected virtual void OnCellKeyPress(object? sender, KeyPressEventArgs? e) {
        CellKeyPress?.Invoke(sender, e!);
    }
    #endregion KeyPress

    public bool EndEdit() {
        return dgvEntries.EndEdit();
    }

    public bool EndOrCancelEdit() {
        return dgvEntries.EndEdit() || dgvEntries.CancelEdit();
    }

    public bool EndEdit(DataGridViewDataErrorContexts context) {
        return dgvEntries.EndEdit(context);
    }

    #region Painting

    /// <summary>
    /// Invalidates the row of the current cell while scrolling.
    /// </summary>
    protected virtual void OnScroll(object sender, ScrollEventArgs e) {
        var cell = dgvEntries.CurrentCell;
        if (cell is not null) {
            dgvEntries.InvalidateRow(cell.RowIndex);
        }
    }

    /// <summary>
    /// Draws a frame line above and below the row of the current cell.
    /// </summary>
    protected virtual void OnRowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e) {
        if (e is null) {
            return;
        }

        if (dgvEntries.CurrentCell is null) {
            return;
        }

        if (dgvEntries.CurrentCell.RowIndex == e.RowIndex) {
            // A 2-pixel line above and below marks the current row. The bounds are inset by one
            // pixel so the line stays inside the row.
            using (var pen = new Pen(Brushes.Black, 2f)) {
                Rectangle bounds = e.RowBounds;
                bounds.X += 1;
                bounds.Y += 1;
                bounds.Width -= 2;
                bounds.Height -= 2;
                e.Graphics.DrawLine(pen, bounds.Location, new Point(bounds.Right, bounds.Top));
                e.Graphics.DrawLine(pen, new Point(bounds.Left, bounds.Bottom), new Point(bounds.Right, bounds.Bottom));
            }
        }
    }

    protected virtual void OnCellFormatting(object sender, DataGridViewCellFormattingEventArgs e) {
    }

    /// <summary>
    /// Paints the image of the column (see <see cref="CellImages"/>) centered into button cells.
    /// </summary>
    protected virtual void OnCellPainting(object sender, DataGridViewCellPaintingEventArgs e) {
        if (e is null) {
            return;
        }

        if (e.RowIndex < 0 || e.ColumnIndex < 0) {
            return;
        }

        if (dgvEntries[e.ColumnIndex, e.RowIndex] is DataGridViewButtonCell) {
            if (!CellImages.TryGetValue(e.ColumnIndex, out var image)) {
                return;
            }

            Rectangle bounds = e.CellBounds;
            e.PaintBackground(bounds, false);
            e.PaintContent(bounds);

            // The image is drawn in the cell with a margin of 2 pixels, centred without scaling
            // when the cell is larger, and shrunk to fit when it is smaller.
            bounds = new Rectangle(bounds.X + 2, bounds.Y + 2, bounds.Width - 1 - 4, bounds.Height - 1 - 4);
            if (bounds.Width > image.Width) {
                bounds.X = e.CellBounds.X + (e.CellBounds.Width - image.Width) / 2;
                bounds.Width = image.Width;
            }

            if (bounds.Height > image.Height) {
                bounds.Y = e.CellBounds.Y + (e.CellBounds.Height - image.Height) / 2;
                bounds.Height = image.Height;
            }

            e.Graphics.DrawImage(image, bounds);
            e.Handled = true;
        }
    }

    protected virtual void OnDataError(object sender, DataGridViewDataErrorEventArgs e) {
        log.Warn("DataError: " + Newtonsoft.Json.JsonConvert.SerializeObject(e, Newtonsoft.Json.Formatting.Indented));
    }

    /// <summary>
    /// Commits changes of check box cells immediately.
    /// </summary>
    protected virtual void OnCurrentCellDirtyStateChanged(object sender, EventArgs e) {
        // A check box change is committed immediately, so the value is pushed on click and not
        // only when the cell is left.
        if (dgvEntries.CurrentCell is DataGridViewCheckBoxCell) {
            dgvEntries.EndEdit();
        }
    }

    #endregion Painting

    #region SelectionChanged

    /// <summary>
    /// Occurs when a cell in the <see cref="DataGridView"/> cell selection changes.
    /// </summary>
    public event EventHandler? SelectionChanged;

    /// <summary>
    /// Is called when a cell in the <see cref="DataGridView"/> cell selection changes.
    /// Raises the <see cref="SelectionChanged"/> event.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
    protected virtual void OnSelectionChanged(object sender, EventArgs e) {
        SelectionChanged?.Invoke(sender, e);

        // The buttons depend on the current cell. Without one, removing is disabled whatever
        // EnableRemoving says, and the move buttons follow RowCanMoveUp and RowCanMoveDown.
        bool haveRows = (dgvEntries.RowCount > 0);
        // The previously selected row is repainted so its frame line disappears.
        if (currentlySelectedRow >= 0 && currentlySelectedRow < dgvEntries.RowCount) {
            dgvEntries.InvalidateRow(currentlySelectedRow);
        }
        var cell = dgvEntries.CurrentCell;

        if (cell is not null) {
            currentlySelectedRow = cell.RowIndex;
            dgvEntries.InvalidateRow(currentlySelectedRow);
            btRemoveRow.Enabled = mEnableRemoving;
        } else {
            currentlySelectedRow = -1;
            btRemoveRow.Enabled = false && mEnableRemoving;
        }

        btInsertRowAbove.Enabled = haveRows && cell is not null;
        btInsertRowBelow.Enabled = haveRows && cell is not null;
        btMoveRowUp.Enabled = haveRows && RowCanMoveUp(currentlySelectedRow);
        btMoveRowDown.Enabled = haveRows && RowCanMoveDown(currentlySelectedRow);
    }

    [Browsable(false)]
    public bool HasSelection {
        get {
            return dgvEntries.SelectedCells is not null && dgvEntries.SelectedCells.Count > 0;
        }
    }

    public virtual void ClearSelection()
    {
        dgvEntries.ClearSelection();
    }
    #endregion SelectionChanged

    #region CellDoubleClick

    /// <summary>
    /// Is invoked when a cell is double clicked.
    /// </summary>
    public event DataGridViewCellEventHandler? CellDoubleClicked;

    /// <summary>
    /// Is called when a cell is double clicked. Raises the <see cref="CellDoubleClicked"/> event.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="args">An <see cref="DataGridViewCellEventArgs"/> that contains the event data.</param>
    protected virtual void OnCellContentDoubleClick(object sender, DataGridViewCellEventArgs args) {
        if (args is null) {
            return;
        }
        if (args.RowIndex < 0 || args.ColumnIndex < 0) {
            return;
        }

        CellDoubleClicked?.Invoke(sender, args);
    }

    #endregion CellDoubleClick

    #region CellContentClick

    /// <summary>
    /// Is invoked when content of cell (button!) is clicked.
    /// </summary>
    public event DataGridViewCellEventHandler? CellClicked;

    /// <summary>
    /// Is invoked when content of button cell is clicked.
    /// </summary>
    public event DataGridViewCellEventHandler? ButtonCellClicked;

    /// <summary>
    /// Raises the <see cref="CellClicked"/> event.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">An <see cref="DataGridViewCellEventArgs"/> that contains the event data.</param>
    protected virtual void OnCellClicked(object sender, DataGridViewCellEventArgs e) {
        CellClicked?.Invoke(sender, e);
    }

    /// <summary>
    /// Raises the <see cref="ButtonCellClicked"/> event.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
    protected virtual void OnButtonCellClicked(object sender, DataGridViewCellEventArgs e) {
        ButtonCellClicked?.Invoke(sender, e);
    }

    /// <summary>
    /// Is called when the content of a cell is clicked.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">An <see cref="DataGridViewCellEventArgs"/> that contains the event data.</param>
    protected virtual void OnCellContentClick(object sender, DataGridViewCellEventArgs e) {
        if (e is null) {
            return;
        }
        if (e.RowIndex < 0 || e.ColumnIndex < 0) {
            return;
        }

        OnCellClicked(sender, e);

        if (dgvEntries[e.ColumnIndex, e.RowIndex] is DataGridViewButtonCell btn) {
            OnButtonCellClicked(btn, e);
        }
    }
    #endregion CellContentClick

    #region CELLCONTEXTMENU

    public DgvBaseCellContextMenuStripNeededEventHandler<TEntry>? ContextMenuNeeded {
        get; set;
    }

    /// <summary>
    /// Invokes <see cref="ContextMenuNeeded"/> and uses its context menu for the cell.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="args">An <see cref="DataGridViewCellContextMenuStripNeededEventArgs"/> that contains the event data.</param>
    protected virtual void OnCellContextMenuStripNeeded(object? sender, DataGridViewCellContextMenuStripNeededEventArgs? args) {
        if (args is null) {
            return;
        }
        if (args.RowIndex < 0 || args.ColumnIndex < 0) {
            return;
        }

        if (GetCount is null || GetItem is null) return;

        OptionalValueStruct<TEntry> entry = default;
        // Rows beyond the entry count get an empty entry, and the handler decides the menu.
        // Without a handler, the grid's default menu applies.
        if (Entries is not null && args.RowIndex < GetCount()) {
            entry = GetItem(args.RowIndex);
        }

        if (ContextMenuNeeded is not null) {
            var e2 = new DgvBaseCellContextMenuStripNeededEventArgs<TEntry>(args, entry);
            ContextMenuNeeded(sender, e2);
            args.ContextMenuStrip = e2.ContextMenuStrip;
        }
    }

    #endregion CELLCONTEXTMENU

    #region COLUMN HEADER CLICK
    protected virtual void OnColumnHeaderMouseClick(object? sender, DataGridViewCellMouseEventArgs? e) {
        if (e is null) {
            return;
        }

        if (SortEntries is null || DisableSorting) {
            // sorting requires a sort function
            return;
        }

        int index = e.ColumnIndex;
        if (dgvEntries.Columns[index].SortMode == DataGridViewColumnSortMode.NotSortable) {
            return;
        }

        // A click while the column is being resized does not count as a sort request.
        if (Cursor.Current == Cursors.SizeWE) {
            return;
        }

        var column = dgvEntries.Columns[index];

        // sort only desired columns
        if (!DataToCellDelegates.TryGetValue(index, out var d)) {
            return;
        }

        // check if a delegate exists if the column can continue
        if (d is null) return;

        // keep sorting
        CurrentSort?.ToggleOrder(column, e.Button != MouseButtons.Left, (ModifierKeys & Keys.Shift) != 0);
    }
    #endregion COLUMN HEADER CLICK

    #region PARSING
    private void OnCellParsing(object? sender, DataGridViewCellParsingEventArgs? e) {
        if (e is null) {
            return;
        }
        // A custom parser replaces the value only when it returns true. When it returns false or
        // throws a FormatException, the standard parsing of the grid is applied.
        if (CustomParsers.TryGetValue(e.ColumnIndex, out var customParser) && customParser is not null) {
            object value2;
            try {
                if (customParser(e.Value, out value2)) {
                    e.Value = value2;
                    e.ParsingApplied = true;
                }
            } catch (FormatException) {
                e.ParsingApplied = false;
            }
        }
    }
    #endregion PARSING

    #region SHOW DATA
    /// <summary>
    /// Returns the column's values up to <paramref name="rowCount"/> starting with the <paramref name="firstRowIndex"/>.
    /// </summary>
    /// <param name="columnIndex">Index of the column.</param>
    /// <param name="firstRowIndex">Index of the first row.</param>
    /// <param name="rowCount">Maximum number of rows.</param>
    public IReadOnlyCollection<object> GetColumnValues(int columnIndex, int firstRowIndex, int rowCount) {
        var values = new List<object>(dgvEntries.RowCount);

        if (GetItem is null) {
            return values;
        }

        // missing delegates: no data to show, return the list as is
        if (!DataToCellDelegates.TryGetValue(columnIndex, out var dataToCell)) {
            return values;
        }

        if (dataToCell is null) return values;

        for (int rowIndex = 0; rowIndex < rowCount; rowIndex++) {
            // The range is clipped to the grid rows, so rowCount may reach past the end. The list
            // is empty when the column has no getter.
            if (firstRowIndex + rowIndex >= dgvEntries.RowCount)
                break;
            var entry = GetItem(firstRowIndex + rowIndex);
            if (entry is not null) {
                values.Add(dataToCell(entry));
            } else {
                log.Warn($"GetItem({firstRowIndex + rowIndex}) return null!");
            }
        }

        return values;
    }

    /// <summary>
    /// Returns the column's values.
    /// </summary>
    /// <param name="columnIndex">Index of the column.</param>
    public IReadOnlyCollection<object> GetColumnValues(int columnIndex) {
        return GetColumnValues(columnIndex, 0, dgvEntries.RowCount);
    }

    protected virtual void OnCellValueNeeded(object? sender, DataGridViewCellValueEventArgs? e) {
        if (e is null) {
            return;
        }
        if (e.RowIndex < 0 || e.ColumnIndex < 0) {
            return;
        }
        if (GetCount is null || GetItem is null) return;

        if (Entries is null || e.RowIndex >= GetCount())
            return;

        var entry = GetItem(e.RowIndex);
        if (DataToCellDelegates.TryGetValue(e.ColumnIndex, out var d)) {
            if (d is not null) {
                e.Value = d(entry);
            }
        }
    }

    public event DataGridViewCellValueEventHandler? AfterCellValuePushed;

    protected virtual void OnAfterCellValuePushed(object? sender, DataGridViewCellValueEventArgs? e) {
        AfterCellValuePushed?.Invoke(sender, e!);
    }

    protected virtual void OnCellValuePushed(object? sender, DataGridViewCellValueEventArgs? e) {
        if (e is null) {
            return;
        }

        // entry has changed
        if (e.RowIndex < 0 || e.ColumnIndex < 0) {
            return;
        }

        if (GetCount is null || GetItem is null) return;

        // The event arguments are copied before the entry is changed. Subscribers see the pushed
        // value, and AfterCellValuePushed is raised only when a setter exists.
        DataGridViewCellValueEventArgs eventArgs = new DataGridViewCellValueEventArgs(e.ColumnIndex, e.RowIndex) {
            Value = e.Value
        };

        if (Entries is null || e.RowIndex >= GetCount())
            return;

        var entry = GetItem(e.RowIndex);

        if (CellToDataDelegates.TryGetValue(e.ColumnIndex, out var d) && d is not null) {
            d(entry, e.Value);
            // Edits in columns registered through SetIgnoreModificationsForColumn still reach the
            // entry, but they neither mark the row nor set Modified.
            if (!ignoreModifications.Contains(e.ColumnIndex)) {
                modifiedRows.Add(entry);
                this.Modified = true;
            }

            OnAfterCellValuePushed(sender, eventArgs);
        }
    }

    public void SetCustomParser(int columnIndex, TryParseDelegate<object, object>? parser) {
        if (parser is null && CustomParsers.ContainsKey(columnIndex)) {
            CustomParsers.Remove(columnIndex);
        }
        if (parser is not null) {
            CustomParsers[columnIndex] = parser;
        }
    }

    public void SetCustomParser(DataGridViewColumn column, TryParseDelegate<object, object> parser) {
        if (column is null) throw new ArgumentNullException(nameof(column));
        SetCustomParser(column.Index, parser);
    }

    public DataGridViewColumn GetColumn(int columnIndex) {
        return dgvEntries.Columns[columnIndex];
    }
    #endregion SHOW DATA

    #endregion EVENTARGS

    #region INCLUDE SUMS

    public virtual void DisplaySums() {
        if (dgvSummen.RowCount <= 0) {
            dgvSummen.Rows.Add();
        }
    }
    #endregion INCLUDE SUMS

    #region AUTO COLUMN WIDTH

    /// <summary>
    /// Is called after the entries have changed. Can be overridden to adjust the column widths.
    /// </summary>
    public virtual void AutoSizeColumns() {
    }
    #endregion AUTO COLUMN WIDTH

    #region AUTO HEIGHT

    /// <summary>
    /// Resizes the height of the control to fit its content.
    /// </summary>
    public void AutoResizeHeight() {
        this.Height = GetPreferedHeight();
    }

    /// <summary>
    /// Gets the prefered height with all rows.
    /// </summary>
    public virtual int GetPreferedHeight() {
        // The height outside the entries grid is kept, so the result is the height of all rows
        // plus the header height plus the space of the other controls.
        int bordersAndHeaderHeight = this.Height - dgvEntries.Height;
        return dgvEntries.Rows.OfType<DataGridViewRow>().Sum(i => i.Height) + dgvEntries.ColumnHeadersHeight + bordersAndHeaderHeight;
    }

    /// <summary>
    /// Gets the prefered height with a given number of rows.
    /// </summary>
    public virtual int GetPreferedHeight(int rowCount, int extraHeight = 3) {
        int bordersAndHeaderHeight = this.Height - dgvEntries.Height;
        // The estimate uses the template row height. Example: 10 rows of 22 pixels, a 20-pixel
        // header, 3 pixels extra and 64 pixels of borders give 307.
        return dgvEntries.RowTemplate.Height * rowCount + dgvEntries.ColumnHeadersHeight + extraHeight + bordersAndHeaderHeight;
    }

    public void ResizeHeight(int rowCount, int extraHeight = 3) {
        this.Height = GetPreferedHeight(rowCount, extraHeight);
    }
    #endregion AUTO HEIGHT

    #region IDgvBase

    public int RowCount => dgvEntries.RowCount;

    public int ColumnCount => dgvEntries.ColumnCount;

    public DataGridViewColumn GetSumColumn(int columnIndex) {
        return dgvSummen.Columns[columnIndex];
    }

    public DataGridViewColumn GetInitialValuesColumn(int columnIndex) {
        return dgvInitialValues.Columns[columnIndex];
    }

    DataGridView IDgvBase.DgvEntries => dgvEntries;

    public AggregationTypes GetSupportedAggregationTypes(int columnIndex) {
        return AggregationUtils.GetSupportedAggregationTypes(dgvEntries.Columns[columnIndex].ValueType);
    }

    public Option<object> Aggregate(int columnIndex, AggregationType aggregationType, int firstRowIndex, int rowCount) {
        if (aggregationType == AggregationType.None)
            return None.Value;
        // Null values are left out before aggregating, so they do not count towards averages or
        // counts.
        var columnValues = GetColumnValues(columnIndex, firstRowIndex, rowCount).WhereNotNull();

        var column = dgvEntries.Columns[columnIndex];
        return AggregationUtils.Aggregate(columnValues, aggregationType, column.ValueType);
    }
    #endregion IDgvBase

    #region MERGED HEADERS

    /// <summary>
    /// Returns the sum of the columns' <see cref="DataGridViewColumn.Width"/> from
    /// <paramref name="firstColumnIndex"/> to <paramref name="lastColumnIndex"/>.
    /// </summary>
    /// <param name="firstColumnIndex">Index of the first column.</param>
    /// <param name="lastColumnIndex">Index of the last column.</param>
    public int GetColumnWidthSum(int firstColumnIndex, int lastColumnIndex) {
        int w = 0;
        // The last index is clamped to the final column, so lastColumnIndex may exceed the column
        // count. If firstColumnIndex is greater than lastColumnIndex, the result is 0.
        for (int i = firstColumnIndex; i <= Math.Min(dgvEntries.Columns.Count - 1, lastColumnIndex); i++) {
            w += dgvEntries.Columns[i].Width;
        }
        return w;
    }

    /// <summary>
    /// Gets the merged column headers (group headers) painted above the column headers.
    /// </summary>
    protected DgvMergedHeaders MergedHeaders {
        get;
    }
    #endregion

    #region Sort

    /// <summary>
    /// Sets the sorting configuration and sorts the list.
    /// If <paramref name="shadow"/> is not set, a clone of <paramref name="sort"/> is used.
    /// </summary>
    [MemberNotNull(nameof(CurrentSort))]
    public void SetSorting(DgvCustomSort sort, bool shadow = true) {
        if (sort is null) throw new ArgumentNullException(nameof(sort));

        if (CurrentSort is not null) {
            CurrentSort.SortOrderChanged -= OnSortOrderChanged;
        }

        // With shadow set, which is the default, the caller's object becomes the live sort, and
        // its later changes re-sort the grid. Otherwise a clone decouples it.
        CurrentSort = shadow ? sort : sort.Clone();
        CurrentSort.SortOrderChanged += OnSortOrderChanged;

        // Setting a sort always sorts immediately, and the previous sort is unsubscribed first, so
        // only one sort object drives the grid at a time.
        OnSortOrderChanged(CurrentSort, EventArgs.Empty);
    }

    /// <summary>
    /// Gets the sorting configuration, <b>including the current sort order.</b>
    /// </summary>
    /// <remarks>
    /// To create a sorting configuration which is not linked to the visual state of the <see cref="DgvBase{TEntry, TEntries}"/>,
    /// use <see cref="DgvCustomSort.Clone"/>.
    /// </remarks>
    public virtual DgvCustomSort GetSorting() {
        return CurrentSort;
    }

    protected virtual void OnSortOrderChanged(object? sender, EventArgs e) {
        Sort();
        dgvEntries.Invalidate();
    }

    protected DgvCustomSort CurrentSort {
        get; set;
    }

    /// <summary>
    /// The painter of the column headers, used by <see cref="MergedHeaders"/>.
    /// </summary>
    protected DgvMultiSortHeaderPainter CustomPainter {
        get;
    }

    #endregion Sort

    protected DgvSyncHorizontally DgvSync { get; }

    #region Component Designer generated code

    private IContainer? components;
    private TableLayoutPanel tlpEntries;
    protected DataGridView dgvEntries;
    protected DataGridView dgvSummen;
    private FlowLayoutPanel flpButtons;
    private Button btAddRow;
    private Button btRemoveRow;
    private Button btMoveRowUp;
    private Button btMoveRowDown;
    protected DataGridView dgvInitialValues;
    private Button btInsertRowAbove;
    private Button btInsertRowBelow;
    private Button btEditRow;

    private void InitializeComponent() {
        tlpEntries = new TableLayoutPanel();
        dgvInitialValues = new DataGridView();
        dgvEntries = new DataGridView();
        dgvSummen = new DataGridView();
        flpButtons = new FlowLayoutPanel();
        btAddRow = new Button();
        btInsertRowAbove = new Button();
        btInsertRowBelow = new Button();
        btRemoveRow = new Button();
        btMoveRowUp = new Button();
        btMoveRowDown = new Button();
        btEditRow = new Button();
        tlpEntries.SuspendLayout();
        ((ISupportInitialize)dgvInitialValues).BeginInit();
        ((ISupportInitialize)dgvEntries).BeginInit();
        ((ISupportInitialize)dgvSummen).BeginInit();
        flpButtons.SuspendLayout();
        this.SuspendLayout();
        // 
        // tlpEntries
        // 
        tlpEntries.ColumnCount = 2;
        tlpEntries.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
        tlpEntries.ColumnStyles.Add(new ColumnStyle());
        tlpEntries.Controls.Add(dgvInitialValues, 0, 0);
        tlpEntries.Controls.Add(dgvEntries, 0, 1);
        tlpEntries.Controls.Add(dgvSummen, 0, 2);
        tlpEntries.Controls.Add(flpButtons, 1, 1);
        tlpEntries.Dock = DockStyle.Fill;
        tlpEntries.Location = new Point(0, 0);
        tlpEntries.Margin = new Padding(3, 1, 3, 3);
        tlpEntries.Name = "tlpEntries";
        tlpEntries.RowCount = 3;
        tlpEntries.RowStyles.Add(new RowStyle());
        tlpEntries.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
        tlpEntries.RowStyles.Add(new RowStyle());
        tlpEntries.Size = new Size(601, 348);
        tlpEntries.TabIndex = 3;
        // 
        // dgvInitialValues
        // 
        dgvInitialValues.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        dgvInitialValues.Location = new Point(0, 1);
        dgvInitialValues.Margin = new Padding(0, 1, 0, 0);
        dgvInitialValues.Name = "dgvInitialValues";
        dgvInitialValues.Size = new Size(562, 31);
        dgvInitialValues.TabIndex = 129;
        // 
        // dgvEntries
        // 
        dgvEntries.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        dgvEntries.Dock = DockStyle.Fill;
        dgvEntries.Location = new Point(0, 32);
        dgvEntries.Margin = new Padding(0);
        dgvEntries.Name = "dgvEntries";
        dgvEntries.Size = new Size(562, 284);
        dgvEntries.TabIndex = 0;
        // 
        // dgvSummen
        // 
        dgvSummen.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        dgvSummen.Location = new Point(0, 317);
        dgvSummen.Margin = new Padding(0, 1, 0, 0);
        dgvSummen.Name = "dgvSummen";
        dgvSummen.Size = new Size(562, 31);
        dgvSummen.TabIndex = 1;
        // 
        // flpButtons
        // 
        flpButtons.AutoSize = true;
        flpButtons.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        flpButtons.Controls.Add(btAddRow);
        flpButtons.Controls.Add(btInsertRowAbove);
        flpButtons.Controls.Add(btInsertRowBelow);
        flpButtons.Controls.Add(btRemoveRow);
        flpButtons.Controls.Add(btMoveRowUp);
        flpButtons.Controls.Add(btMoveRowDown);
        flpButtons.Controls.Add(btEditRow);
        flpButtons.FlowDirection = FlowDirection.TopDown;
        flpButtons.Location = new Point(565, 35);
        flpButtons.Name = "flpButtons";
        flpButtons.Size = new Size(33, 203);
        flpButtons.TabIndex = 128;
        // 
        // btAddRow
        // 
        btAddRow.AutoSize = true;
        btAddRow.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        btAddRow.Dock = DockStyle.Fill;
        btAddRow.Location = new Point(3, 3);
        btAddRow.Name = "btAddRow";
        btAddRow.Size = new Size(27, 23);
        btAddRow.TabIndex = 0;
        btAddRow.TabStop = false;
        btAddRow.Text = "+";
        btAddRow.UseVisualStyleBackColor = true;
        // 
        // btInsertRowAbove
        // 
        btInsertRowAbove.AutoSize = true;
        btInsertRowAbove.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        btInsertRowAbove.Dock = DockStyle.Fill;
        btInsertRowAbove.Location = new Point(3, 32);
        btInsertRowAbove.Name = "btInsertRowAbove";
        btInsertRowAbove.Size = new Size(27, 23);
        btInsertRowAbove.TabIndex = 1;
        btInsertRowAbove.TabStop = false;
        btInsertRowAbove.Text = "i";
        btInsertRowAbove.UseVisualStyleBackColor = true;
        // 
        // btInsertRowBelow
        // 
        btInsertRowBelow.AutoSize = true;
        btInsertRowBelow.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        btInsertRowBelow.Dock = DockStyle.Fill;
        btInsertRowBelow.Location = new Point(3, 61);
        btInsertRowBelow.Name = "btInsertRowBelow";
        btInsertRowBelow.Size = new Size(27, 23);
        btInsertRowBelow.TabIndex = 2;
        btInsertRowBelow.TabStop = false;
        btInsertRowBelow.Text = "i";
        btInsertRowBelow.UseVisualStyleBackColor = true;
        // 
        // btRemoveRow
        // 
        btRemoveRow.AutoSize = true;
        btRemoveRow.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        btRemoveRow.Dock = DockStyle.Fill;
        btRemoveRow.Location = new Point(3, 90);
        btRemoveRow.Name = "btRemoveRow";
        btRemoveRow.Size = new Size(27, 23);
        btRemoveRow.TabIndex = 3;
        btRemoveRow.TabStop = false;
        btRemoveRow.Text = "-";
        btRemoveRow.UseVisualStyleBackColor = true;
        // 
        // btMoveRowUp
        // 
        btMoveRowUp.AutoSize = true;
        btMoveRowUp.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        btMoveRowUp.Dock = DockStyle.Fill;
        btMoveRowUp.Location = new Point(3, 119);
        btMoveRowUp.Name = "btMoveRowUp";
        btMoveRowUp.Size = new Size(27, 23);
        btMoveRowUp.TabIndex = 4;
        btMoveRowUp.TabStop = false;
        btMoveRowUp.Text = "/\\";
        btMoveRowUp.UseVisualStyleBackColor = true;
        // 
        // btMoveRowDown
        // 
        btMoveRowDown.AutoSize = true;
        btMoveRowDown.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        btMoveRowDown.Dock = DockStyle.Fill;
        btMoveRowDown.Location = new Point(3, 148);
        btMoveRowDown.Name = "btMoveRowDown";
        btMoveRowDown.Size = new Size(27, 23);
        btMoveRowDown.TabIndex = 5;
        btMoveRowDown.TabStop = false;
        btMoveRowDown.Text = "\\/";
        btMoveRowDown.UseVisualStyleBackColor = true;
        // 
        // btEditRow
        // 
        btEditRow.AutoSize = true;
        btEditRow.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        btEditRow.Dock = DockStyle.Fill;
        btEditRow.Location = new Point(3, 177);
        btEditRow.Name = "btEditRow";
        btEditRow.Size = new Size(27, 23);
        btEditRow.TabIndex = 6;
        btEditRow.TabStop = false;
        btEditRow.Text = "e";
        btEditRow.UseVisualStyleBackColor = true;
        // 
        // DgvBase
        // 
        this.AutoScaleDimensions = new SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.Controls.Add(tlpEntries);
        this.Name = "DgvBase";
        this.Size = new Size(601, 348);
        tlpEntries.ResumeLayout(false);
        tlpEntries.PerformLayout();
        ((ISupportInitialize)dgvInitialValues).EndInit();
        ((ISupportInitialize)dgvEntries).EndInit();
        ((ISupportInitialize)dgvSummen).EndInit();
        flpButtons.ResumeLayout(false);
        flpButtons.PerformLayout();
        this.ResumeLayout(false);
    }

    #endregion
}
