/*
 * Couples two WinForms combo boxes into a start/end range selector over the rows of a DataTable.
 * The behavior keeps its own copy of the table and runs it through a chain of filter events:
 * ordering, then standard, then separate start and end filters. It binds the results as DataViews
 * to the start and end boxes. Committing a start choice rebuilds the end list and, depending on
 * Flags, moves the end selection; an end choice can move the start. GetBereich turns the selection
 * into the values from start through end in list order, and optional per-box type-ahead selects
 * items by typed display-text prefixes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Utilities.Data;
using Utilities.Optional;

namespace Utilities.Components
{
    public abstract partial class SelectorBehaviorForDataTable<TDataTable, TValue>
        : INotifyPropertyChanged
        where TDataTable : DataTable
        where TValue : IComparable<TValue>, IEquatable<TValue>
    {
        /// <summary>
        /// Column read from each row as the item's value; it serves as ValueMember and is used by
        /// GetValue/FindValue lookups, the default sort and the range comparisons.
        /// </summary>
        public abstract string ValueMemberName { get; }
        /// <summary>
        /// Column whose text is shown in the boxes and searched by FindDisplayText during
        /// type-ahead.
        /// </summary>
        public abstract string DisplayMemberName { get; }
    }

    public partial class SelectorBehaviorForDataTable<TDataTable, TValue>
        : INotifyPropertyChanged
        where TDataTable : DataTable
        where TValue : IComparable<TValue>, IEquatable<TValue>
    {
        private RangeSelectorFlags mFlags;
        /// <summary>
        /// Changing the flags rebuilds both lists, because StartSetsEndEntries decides whether the
        /// end list is cut to values at or above the start; assigning the same value does nothing.
        /// </summary>
        public RangeSelectorFlags Flags
        {
            get => mFlags;
            set
            {
                if (mFlags != value)
                {
                    mFlags = value;
                    UpdateFilter(true, true);
                }
            }
        }

        /// <summary>
        /// Row equality used by both FindRow overloads; the constructor sets a
        /// DataRowKeyEqualityComparer.
        /// </summary>
        public IEqualityComparer<DataRow> Comparer { get; set; }

        public ComboBox ComboBoxStart { get; }
        public ComboBox ComboBoxEnd { get; }

        private TDataTable mEntries = null;
        /// <summary>
        /// Setting a different table unbinds the boxes first, then disposes the old views and
        /// table, and stores a copy, so the behavior owns and disposes only its copy. The finally
        /// block rebinds and refilters even if disposal throws. Setting null clears the table,
        /// after which UpdateFilter returns without touching the lists.
        /// </summary>
        public virtual TDataTable Entries
        {
            get => mEntries;
            set
            {
                if (ReferenceEquals(mEntries, value) == false)
                {
                    try
                    {
                        UnsetDataSources();
                        if (mEntries != null)
                        {
                            mEntriesVon?.Dispose();
                            mEntriesBis?.Dispose();
                            mEntries.Dispose();
                        }
                        mEntries = (TDataTable)value?.Copy();
                    }
                    finally
                    {
                        SetDataSources();
                        UpdateFilter(true, true);
                    }
                }
            }
        }
        private DataView mEntriesVon;
        /// <summary>
        /// Filtered view for the start box; the setter rebinds the box through SetDataSource,
        /// keeping its selected value where possible.
        /// </summary>
        public virtual DataView EntriesVon
        {
            get => mEntriesVon;
            protected set
            {
                if (ReferenceEquals(mEntriesVon, value) == false)
                {
                    mEntriesVon = value;
                    SetDataSource(ComboBoxStart, mEntriesVon);
                }
            }
        }
        private DataView mEntriesBis;
        /// <summary>
        /// Filtered view for the end box, rebound the same way as EntriesVon.
        /// </summary>
        public virtual DataView EntriesBis
        {
            get => mEntriesBis;
            protected set
            {
                if (ReferenceEquals(mEntriesBis, value) == false)
                {
                    mEntriesBis = value;
                    SetDataSource(ComboBoxEnd, mEntriesBis);
                }
            }
        }

        /// <summary>
        /// Rebinding resets the selection, so the current value is read before DataSource changes
        /// and reselected by value afterwards. When no value was read, or the value is missing from
        /// the new view, the first item is selected instead; an empty list leaves nothing selected.
        /// Example: the box shows 7 and the new view holds 5..9, so 7 stays selected; if the new
        /// view holds only 8..9, 8 is selected.
        /// </summary>
        protected virtual void SetDataSource(ComboBox cmb, DataView view)
        {
            if (cmb != null)
            {
                var value = GetValue(cmb).ReduceAllowingNull(InvalidValue);
                cmb.DataSource = view;
                if (value == null)
                {
                    if (cmb.Items.Count > 0) cmb.SelectedIndex = 0;
                }
                else
                {
                    FindValueOrNone(cmb, value)
                        .Pipe(drv => cmb.SelectedItem = drv, () => 
                              {
                                if (cmb.Items.Count > 0) cmb.SelectedIndex = 0;
                              });
                }
            }
        }

        private delegate void SetDataSourcesDelegate();
        /// <summary>
        /// Binds both boxes to the current views and member names. When called off the UI thread it
        /// re-enters itself through ComboBoxStart.Invoke and returns, so the binding runs on the
        /// thread that owns the controls.
        /// </summary>
        protected virtual void SetDataSources()
        {
            if (ComboBoxStart.InvokeRequired)
            {
                var dlg = new SetDataSourcesDelegate(SetDataSources);
                ComboBoxStart.Invoke(dlg);
                return;
            }

            if (ComboBoxStart != null)
            {
                ComboBoxStart.DataSource = EntriesVon;
                ComboBoxStart.ValueMember = ValueMemberName;
                ComboBoxStart.DisplayMember = DisplayMemberName;
            }
            if (ComboBoxEnd != null)
            {
                ComboBoxEnd.DataSource = EntriesBis;
                ComboBoxEnd.ValueMember = ValueMemberName;
                ComboBoxEnd.DisplayMember = DisplayMemberName;
            }
        }

        private delegate void UnsetDataSourcesDelegate();
        /// <summary>
        /// Detaches both boxes from their views, marshalled to the UI thread the same way as
        /// SetDataSources.
        /// </summary>
        protected virtual void UnsetDataSources()
        {
            if (ComboBoxStart.InvokeRequired)
            {
                var dlg = new UnsetDataSourcesDelegate(UnsetDataSources);
                ComboBoxStart.Invoke(dlg);
                return;
            }

            if (ComboBoxStart != null) ComboBoxStart.DataSource = null;
            if (ComboBoxEnd != null) ComboBoxEnd.DataSource = null;
        }

        /// <summary>
        /// Value that Von and Bis report when a box has no usable selection; GetBereich also
        /// compares against it.
        /// </summary>
        public TValue InvalidValue { get; set; }

        /// <summary>
        /// Setting Von or Bis selects the item whose value column equals the value; a null or
        /// unknown value leaves the selection unchanged.
        /// </summary>
        public virtual TValue Von { get => GetValue(ComboBoxStart).ReduceAllowingNull(InvalidValue); set => SetValue(ComboBoxStart, value); }
        public virtual TValue Bis { get => GetValue(ComboBoxEnd).ReduceAllowingNull(InvalidValue); set => SetValue(ComboBoxEnd, value); }

        /// <summary>
        /// True only when the start box has a selected row whose value cell is a TValue, unlike
        /// Von, which falls back to InvalidValue.
        /// </summary>
        public virtual bool VonIsValid { get => GetValue(ComboBoxStart).IsSome; }

        public virtual bool BisIsValid { get => GetValue(ComboBoxEnd).IsSome; }

        /// <summary>
        /// Gives None for a missing box, no selection, an empty list, an item that is not a
        /// DataRowView, or a value cell that is not a TValue, such as DBNull.
        /// </summary>
        protected virtual Option<TValue> GetValue(ComboBox cmb)
        {
            if (cmb == null) return None.Value;
            if ((cmb.SelectedIndex < 0) || (cmb.Items.Count == 0)) return None.Value;
            if (cmb.Items[cmb.SelectedIndex] is DataRowView drv && 
                drv[ValueMemberName] is TValue val) return val;
            return None.Value;
        }

        /// <summary>
        /// Returns true only when a matching item was found and selected. A new start value also
        /// rebuilds only the end list and applies the Flags rules to the end box, the same steps as
        /// a user commit on the start box minus the Validated event; a new end value triggers
        /// nothing further.
        /// </summary>
        protected virtual bool SetValue(ComboBox cmb, TValue value)
        {
            if ((cmb == null) || (value == null)) return false;
            return FindValueOrNone(cmb, value).MapAndReduce(v => 
            {
                cmb.SelectedItem = v;
                if (cmb == ComboBoxStart)
                {
                    UpdateFilter(false, true);
                    UpdateSelection(cmb);
                }
                return true;
            }, false);
        }

        /// <summary>
        /// Yields values in list order from the selected start item up to and including the first
        /// item equal to Bis; if Bis is never met, the walk runs to the end of the list. Example:
        /// items 1,2,3,4,5 with start 2 and end 4 give 2,3,4. With no end box and a start value
        /// other than InvalidValue, only the start value is produced. As an iterator, it reads Von
        /// and Bis when enumeration begins, not when the method is called, and it yields nothing
        /// without a start selection.
        /// </summary>
        public virtual System.Collections.Generic.IEnumerable<TValue> GetBereich()
        {
            var von = Von;
            var bis = Bis;
            if ((von == null) || (ComboBoxStart.SelectedIndex < 0)) yield break;

            if ((ComboBoxEnd == null) && System.Collections.Comparer.Default.Compare(von, InvalidValue) != 0)
            {
                yield return von;
                yield break;
            }

            for (int i = ComboBoxStart.SelectedIndex; i < ComboBoxStart.Items.Count; ++i)
            {
                if (ComboBoxStart.Items[i] is DataRowView drv)
                {
                    TValue value = (TValue)drv[ValueMemberName];
                    yield return value;
                    if ((bis != null) && EqualityComparer<TValue>.Default.Equals(value, bis)) yield break;
                }
            }
        }

        /// <summary>
        /// With useManuelleAuswahl the range goes through ShowManuelleAuswahl so the user can pick
        /// a subset; otherwise it is returned unchanged.
        /// </summary>
        public virtual System.Collections.Generic.IEnumerable<TValue> GetBereich(bool useManuelleAuswahl)
        {
            var list = GetBereich();
            if (!useManuelleAuswahl) return list;
            return ShowManuelleAuswahl(list);
        }

        public virtual System.Collections.Generic.IEnumerable<TValue> ShowManuelleAuswahl(System.Collections.Generic.IEnumerable<TValue> list)
        {
            // Shows a modal dialog that lists the values; any result other than OK gives an empty
            // sequence, and OK gives the dialog's selection.
            using (var view = new DialogSelectEntries(list.Cast<object>(), null))
            {
                if (view.ShowDialog() != DialogResult.OK) return Utilities.Collections.EnumerableUtils.AsEmpty<TValue>();
                return view.GetSelectionAsEnumerable<TValue>();
            }
        }
    }

    public partial class SelectorBehaviorForDataTable<TDataTable, TValue>
        : INotifyPropertyChanged
        where TDataTable : DataTable
        where TValue : IComparable<TValue>, IEquatable<TValue>
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public event EventHandler VonChanged;
        public event EventHandler BisChanged;
        public event EventHandler Validated;

        protected virtual void OnPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        /// <summary>
        /// Wired to the start box's SelectedValueChanged; raises PropertyChanged for Von first,
        /// then VonChanged with the box as sender.
        /// </summary>
        protected virtual void OnVonChanged(object sender, EventArgs args)
        {
            OnPropertyChanged(nameof(Von));
            VonChanged?.Invoke(sender, args);
        }

        /// <summary>
        /// Wired to the end box's SelectedValueChanged; raises PropertyChanged for Bis first, then
        /// BisChanged.
        /// </summary>
        protected virtual void OnBisChanged(object sender, EventArgs args)
        {
            OnPropertyChanged(nameof(Bis));
            BisChanged?.Invoke(sender, args);
        }

        /// <summary>
        /// Raised after a user commit on either box, once the filter and selection sync have run.
        /// </summary>
        protected virtual void OnValidated(object sender, EventArgs args)
        {
            Validated?.Invoke(sender, args);
        }

        public event EventHandler RefreshEntries;
        /// <summary>
        /// Wired to the refresh button's Click; the behavior reloads nothing itself, and any reload
        /// is left to RefreshEntries handlers.
        /// </summary>
        public virtual void OnRefreshEntries(object sender, EventArgs args)
        {
            RefreshEntries?.Invoke(sender, args);
        }
    }

    public partial class SelectorBehaviorForDataTable<TDataTable, TValue>
        : INotifyPropertyChanged
        where TDataTable : DataTable
        where TValue : IComparable<TValue>, IEquatable<TValue>
    {
        /// <summary>
        /// One second in ticks: keystrokes further apart than this start a new search prefix
        /// instead of extending it.
        /// </summary>
        protected const long AutoCompleteTimeout = TimeSpan.TicksPerSecond;

        /// <summary>
        /// Per-box type-ahead state: typed prefix, time of the last key and last selected item. A
        /// null entry means type-ahead was disabled, and every handler returns early for it.
        /// </summary>
        protected System.Collections.Generic.Dictionary<ComboBox, AutoCompleteInfos>
            AutoCompleteInfos { get; } =
            new System.Collections.Generic.Dictionary<ComboBox, AutoCompleteInfos>();

        /// <summary>
        /// Replaces the built-in append completion with the handlers below; each call adds the
        /// handlers again and resets the box's state.
        /// </summary>
        protected virtual void EnableCustomAutoComplete(ComboBox cmb)
        {
            if (cmb == null) throw new ArgumentNullException(nameof(cmb));

            AutoCompleteInfos[cmb] = new AutoCompleteInfos();

            cmb.AutoCompleteMode = AutoCompleteMode.None;
            cmb.AutoCompleteSource = AutoCompleteSource.ListItems;

            cmb.KeyDown += AutoCompleteKeyDown;
            cmb.KeyPress += AutoCompleteKeyPress;
            cmb.DropDownClosed += AutoCompleteDropDownClosed;
            cmb.SelectedValueChanged += AutoCompleteSelectedValueChanged;
            cmb.SelectionChangeCommitted += AutoCompleteSelectedValueChanged;
        }

        /// <summary>
        /// Restores Append completion and unhooks the handlers; the dictionary entry is set to null
        /// rather than removed.
        /// </summary>
        protected virtual void DisableCustomAutoComplete(ComboBox cmb)
        {
            if (cmb == null) throw new ArgumentNullException(nameof(cmb));

            AutoCompleteInfos[cmb] = null;

            cmb.AutoCompleteMode = AutoCompleteMode.Append;

            cmb.KeyDown -= AutoCompleteKeyDown;
            cmb.KeyPress -= AutoCompleteKeyPress;
            cmb.DropDownClosed -= AutoCompleteDropDownClosed;
            cmb.SelectedValueChanged -= AutoCompleteSelectedValueChanged;
            cmb.SelectionChangeCommitted -= AutoCompleteSelectedValueChanged;
        }

        /// <summary>
        /// Down opens the list even without type-ahead state. Delete clears the prefix, selects the
        /// first item and marks the key handled so the box does not delete text itself.
        /// </summary>
        protected virtual void AutoCompleteKeyDown(object sender, KeyEventArgs e)
        {
            if (e == null) return;

            if (sender is ComboBox cmb == false) return;

            if ((e.KeyCode == Keys.Down) && (cmb.DroppedDown == false))
            {
                cmb.DroppedDown = true;
            }

            if (AutoCompleteInfos.TryGetValue(cmb, out var autoCompleteInfos) == false) return;
            if (autoCompleteInfos == null) return;

            if (e.KeyCode == Keys.Delete)
            {
                autoCompleteInfos.MatchingText = string.Empty;
                autoCompleteInfos.Timestamp = DateTime.Now.Ticks;
                if (cmb.Items.Count > 0) cmb.SelectedIndex = 0;
                InvalidateItems(cmb);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Backspace within the timeout shortens the prefix by one character and searches again;
        /// after the timeout, or with one character or fewer left, it clears the prefix and selects
        /// the first item. Other control characters are ignored. A printable key starts a new
        /// prefix after the timeout and otherwise extends it. Example: 'b' then 'e' within a second
        /// searches 'be'; a pause and then 'x' searches 'x'. The prefix is stored only on a match;
        /// with no match the first item is selected and the old prefix kept.
        /// </summary>
        protected virtual void AutoCompleteKeyPress(object sender, KeyPressEventArgs e)
        {
            if (e == null) return;

            if (sender is ComboBox cmb == false) return;

            if (AutoCompleteInfos.TryGetValue(cmb, out var autoCompleteInfos) == false) return;
            if (autoCompleteInfos == null) return;

            if (e.KeyChar == '\b')
            {
                var timestamp = DateTime.Now;
                if (((timestamp.Ticks - autoCompleteInfos.Timestamp) > SelectorBehaviorForDataTable<TDataTable, TValue>.AutoCompleteTimeout) ||
                    (autoCompleteInfos.MatchingText.Length <= 1))
                {
                    autoCompleteInfos.MatchingText = string.Empty;
                    if (cmb.Items.Count > 0) cmb.SelectedIndex = 0;
                }
                else
                {
                    autoCompleteInfos.MatchingText = autoCompleteInfos.MatchingText.Remove(autoCompleteInfos.MatchingText.Length - 1);
                    var drv = FindDisplayText(cmb, autoCompleteInfos.MatchingText, true);
                    if (drv != null)
                    {
                        cmb.SelectedItem = drv;
                    }
                    else if (cmb.Items.Count > 0) cmb.SelectedIndex = 0;
                }
                autoCompleteInfos.Timestamp = DateTime.Now.Ticks;
                InvalidateItems(cmb);
            }
            else if (char.IsControl(e.KeyChar))
            {
                return;
            }
            else
            {
                if ((e.KeyChar != 27) && (e.KeyChar != '\r') &&
                    (cmb.DroppedDown == false) && (cmb.AutoCompleteMode != AutoCompleteMode.Append))
                {
                    cmb.DroppedDown = true;
                }

                var newMatchingText = ((DateTime.Now.Ticks - autoCompleteInfos.Timestamp) > SelectorBehaviorForDataTable<TDataTable, TValue>.AutoCompleteTimeout) ?
                                          new string(e.KeyChar, 1) :
                                          autoCompleteInfos.MatchingText + new string(e.KeyChar, 1);
                // Case-insensitive prefix test on the display column; the first item in list order
                // wins.
                var drv = FindDisplayText(cmb, newMatchingText, true);
                if (drv != null)
                {
                    cmb.SelectedItem = drv;
                    autoCompleteInfos.MatchingText = newMatchingText;
                }
                else if (cmb.Items.Count > 0) cmb.SelectedIndex = 0;
                // The timestamp is refreshed whether or not an item matched, so continued typing
                // keeps extending the prefix.
                autoCompleteInfos.Timestamp = DateTime.Now.Ticks;
                InvalidateItems(cmb);
            }
        }

        /// <summary>
        /// When the list closes, reapplies the item last recorded by
        /// AutoCompleteSelectedValueChanged.
        /// </summary>
        protected virtual void AutoCompleteDropDownClosed(object sender, EventArgs e)
        {
            if (sender is ComboBox cmb == false) return;

            if (AutoCompleteInfos.TryGetValue(cmb, out var autoCompleteInfos) == false) return;
            if (autoCompleteInfos == null) return;

            if (autoCompleteInfos.SelectedItem != null)
            {
                cmb.SelectedItem = autoCompleteInfos.SelectedItem;
            }
        }

        /// <summary>
        /// Records every selection change, including those made by type-ahead, for
        /// AutoCompleteDropDownClosed.
        /// </summary>
        protected virtual void AutoCompleteSelectedValueChanged(object sender, EventArgs e)
        {
            if (sender is ComboBox cmb == false) return;

            if (AutoCompleteInfos.TryGetValue(cmb, out var autoCompleteInfos) == false) return;
            if (autoCompleteInfos == null) return;

            autoCompleteInfos.SelectedItem = cmb.SelectedItem;
        }

        /// <summary>
        /// Hook called after each type-ahead change; it does nothing here and can be overridden.
        /// </summary>
        protected virtual void InvalidateItems(ComboBox cmb)
        {
        }
    }

    public partial class SelectorBehaviorForDataTable<TDataTable, TValue>
        : INotifyPropertyChanged
        where TDataTable : DataTable
        where TValue : IComparable<TValue>, IEquatable<TValue>
    {
        /// <summary>
        /// The start box is required and the end box optional. Flags is assigned while no table is
        /// stored yet, so its UpdateFilter call returns immediately. Start commits refilter the end
        /// list and sync the end; end commits only sync the start. After binding and the first
        /// filter pass, the start box selects the first row and the end box the last, so the
        /// initial range spans the whole list.
        /// </summary>
        protected SelectorBehaviorForDataTable(ComboBox comboBoxStart, ComboBox comboBoxEnd, 
                                               Button refreshButton, RangeSelectorFlags flags,
                                               TDataTable entries, TValue invalidValue)
        {
            if (comboBoxStart == null) throw new ArgumentNullException(nameof(comboBoxStart));

            Comparer = new DataRowKeyEqualityComparer();

            Flags = flags;

            mEntries = entries;
            ComboBoxStart = comboBoxStart;
            ComboBoxEnd = comboBoxEnd;
            InvalidValue = invalidValue;

            // For a BindableAndParseableComboBox the commit handler is attached to
            // SelectedValueOrTextChanged instead of SelectionChangeCommitted.
            if (ComboBoxStart is BindableAndParseableComboBox cmb1)
            {
                cmb1.ValidatingSetsSelectedIndex = true;
                cmb1.SelectedValueOrTextChanged += CmbVonSelectionChangeCommitted;
            }
            else ComboBoxStart.SelectionChangeCommitted += CmbVonSelectionChangeCommitted;
            if (ComboBoxEnd != null)
            {
                if (ComboBoxEnd is BindableAndParseableComboBox cmb2)
                {
                    cmb2.ValidatingSetsSelectedIndex = true;
                    cmb2.SelectedValueOrTextChanged += CmbBisSelectionChangeCommitted;
                }
                else ComboBoxEnd.SelectionChangeCommitted += CmbBisSelectionChangeCommitted;
            }

            Entries = entries;

            ComboBoxStart.DisplayMember = DisplayMemberName;
            ComboBoxStart.ValueMember = ValueMemberName;
            ComboBoxStart.DataSource = EntriesVon;
            ComboBoxStart.AutoCompleteSource = AutoCompleteSource.ListItems;
            ComboBoxStart.AutoCompleteMode = AutoCompleteMode.Append;

            ComboBoxStart.SelectedValueChanged += OnVonChanged;

            if (ComboBoxEnd != null)
            {
                ComboBoxEnd.DisplayMember = DisplayMemberName;
                ComboBoxEnd.ValueMember = ValueMemberName;
                ComboBoxEnd.DataSource = EntriesBis;
                ComboBoxEnd.AutoCompleteSource = AutoCompleteSource.ListItems;
                ComboBoxEnd.AutoCompleteMode = AutoCompleteMode.Append;

                ComboBoxEnd.SelectedValueChanged += OnBisChanged;
            }

            if (refreshButton != null) refreshButton.Click += OnRefreshEntries;

            // Builds both views and binds them through the EntriesVon/EntriesBis setters before
            // the initial selection below.
            UpdateFilter(true, true);

            if ((EntriesVon != null) && (EntriesVon.Count > 0))
            {
                ComboBoxStart.SelectedValue = EntriesVon[0][ValueMemberName];
            }
            if ((ComboBoxEnd != null) && (EntriesBis != null) && (EntriesBis.Count > 0))
            {
                ComboBoxEnd.SelectedValue = EntriesBis[EntriesBis.Count - 1][ValueMemberName];
            }
        }

        /// <summary>
        /// Matches through Comparer rather than by reference. Every item must be a DataRowView, or
        /// Cast throws.
        /// </summary>
        public virtual DataRowView FindRow(ComboBox cmb, DataRow row)
        {
            if (cmb == null) return null;
            return cmb.Items.Cast<DataRowView>().FirstOrDefault(item => Comparer.Equals(item.Row, row));
        }

        public virtual DataRowView FindRow(ComboBox cmb, DataRowView view)
        {
            if (cmb == null) return null;
            return 
                cmb
                .Items
                .Cast<DataRowView>()
                .FirstOrDefault(item => Comparer.Equals(item.Row, view.Row));
        }

        /// <summary>
        /// Compares the boxed value cell with Object.Equals, so the value must have the column's
        /// exact runtime type: a boxed int 5 does not equal a boxed long 5. Returns null when
        /// nothing matches.
        /// </summary>
        public virtual DataRowView FindValue(ComboBox cmb, TValue value)
        {
            if (cmb == null) return null;
            return 
                cmb
                .Items
                .Cast<DataRowView>()
                .FirstOrDefault(item => 
                { 
                    return Object.Equals(item.Row[ValueMemberName], value); 
                });
        }

        /// <summary>
        /// Same match as FindValue, but gives None instead of null when nothing matches.
        /// </summary>
        public virtual Option<DataRowView> FindValueOrNone(ComboBox cmb, TValue value)
        {
            if (cmb == null) return None.Value;
            return
                cmb
                .Items
                .Cast<DataRowView>()
                .FirstOrNone(item =>
                {
                    return Object.Equals(item.Row[ValueMemberName], value);
                });
        }

        protected virtual string ObjToString(object value)
        {
            return value?.ToString() ?? string.Empty;
        }

        /// <summary>
        /// With startsWith it takes a case-insensitive ordinal prefix match; otherwise it needs
        /// exact, case-sensitive equality. Null cells count as empty text through ObjToString, so
        /// an empty search text matches the first item when startsWith is true.
        /// </summary>
        public virtual DataRowView FindDisplayText(ComboBox cmb, string text, bool startsWith)
        {
            if (cmb == null) return null;
            if (startsWith)
            {
                return 
                    cmb.
                    Items.
                    Cast<DataRowView>().
                    FirstOrDefault(item => ObjToString(item.Row[DisplayMemberName]).
                                                 StartsWith(text, StringComparison.OrdinalIgnoreCase));
            }
            return 
                cmb.
                Items.
                Cast<DataRowView>().
                FirstOrDefault(item => ObjToString(item.Row[DisplayMemberName]) == text);
        }

        /// <summary>
        /// The end list is rebuilt before syncing, because with StartSetsEndEntries it holds only
        /// values at or above the new start; the start list stays as is.
        /// </summary>
        protected virtual void CmbVonSelectionChangeCommitted(object sender, EventArgs e)
        {
            UpdateFilter(false, true);
            UpdateSelection(sender as Control);
            OnValidated(sender, e);
        }

        /// <summary>
        /// End changes do not refilter; they only apply the end-to-start rules.
        /// </summary>
        protected virtual void CmbBisSelectionChangeCommitted(object sender, EventArgs e)
        {
            UpdateSelection(sender as Control);
            OnValidated(sender, e);
        }

        /// <summary>
        /// On a start change, StartSetsEnd copies the start value to the end unconditionally and
        /// wins over StartSetsEndIfGreater. StartSetsEndIfGreater copies only when Von exceeds Bis,
        /// e.g. Von 8 and Bis 5 move the end to 8. On an end change, EndSetsStartIfSmaller wins
        /// over EndSetsStart. Any other sender, including the null that UpdateFilter passes,
        /// changes nothing.
        /// </summary>
        protected virtual void UpdateSelection(Control sender)
        {
            if (ReferenceEquals(sender, ComboBoxStart))
            {
                // Anfang gewechselt, Von -> Bis
                if (ComboBoxEnd != null)
                {
                    if ((Flags & RangeSelectorFlags.StartSetsEnd) != 0)
                    {
                        var startValue = ComboBoxStart.SelectedValue;
                        if (startValue != null)
                        {
                            ComboBoxEnd.SelectedValue = startValue;
                        }
                    }
                    else if ((Flags & RangeSelectorFlags.StartSetsEndIfGreater) != 0)
                    {
                        if (System.Collections.Comparer.Default.Compare(Von, Bis) > 0)
                        {
                            ComboBoxEnd.SelectedValue = ComboBoxStart.SelectedValue;
                        }
                    }
                }
            }
            else if ((ComboBoxEnd != null) && ReferenceEquals(sender, ComboBoxEnd))
            {
                // Ende gewechselt, Bis -> Von
                if ((Flags & RangeSelectorFlags.EndSetsStartIfSmaller) != 0)
                {
                    if (ComboBoxStart.SelectedItem is DataRowView drv1)
                    {
                        if (ComboBoxEnd.SelectedItem is DataRowView drv2)
                        {
                            var valueStart = (TValue)drv1[ValueMemberName];
                            var valueEnd = (TValue)drv2[ValueMemberName];
                            // This runs when the newly chosen end lies before the current start
                            // and pulls the start up to the end. Compare(valueEnd, valueStart) < 0 here
                            // means end < start as compared.
                            if (System.Collections.Comparer.Default.Compare(valueEnd, valueStart) < 0)
                            {
                                ComboBoxStart.SelectedValue = ComboBoxEnd.SelectedValue;
                            }
                        }
                    }
                }
                else if ((Flags & RangeSelectorFlags.EndSetsStart) != 0)
                {
                    ComboBoxStart.SelectedValue = ComboBoxEnd.SelectedValue;
                }
            }
        }
    }

    public partial class SelectorBehaviorForDataTable<TDataTable, TValue>
        : INotifyPropertyChanged
        where TDataTable : DataTable
        where TValue : IComparable<TValue>, IEquatable<TValue>
    {
        /// <summary>
        /// UpdateFilter runs the chain in this order: ordering, standard, then the start and end
        /// filters on separate copies of the result.
        /// </summary>
        public event AddFilterEventHandler AddOrderingFilter;
        protected virtual void OnAddOrderingFilter(object sender, AddFilterEventArgs args)
        {
            AddOrderingFilter?.Invoke(sender, args);
        }

        public event AddFilterEventHandler AddStdFilter;
        /// <summary>
        /// Without subscribers the rows are sorted by the value column; a subscriber replaces that
        /// default sort entirely.
        /// </summary>
        protected virtual void OnAddStdFilter(object sender, AddFilterEventArgs args)
        {
            if (args == null) return;

            if (AddStdFilter == null)
            {
                args.Query = args.Query.OrderBy(row => row[ValueMemberName]);
            }
            else AddStdFilter(sender, args);
        }

        public event AddFilterEventHandler AddVonFilter;
        protected virtual void OnAddVonFilter(object sender, AddFilterEventArgs args)
        {
            if (args == null) return;
            AddVonFilter?.Invoke(sender, args);
        }

        public event AddFilterEventHandler AddBisFilter;
        protected virtual void OnAddBisFilter(object sender, AddFilterEventArgs args)
        {
            if (args == null) return;
            AddBisFilter?.Invoke(sender, args);
        }

        /// <summary>
        /// Each call starts from the full table, so filters never accumulate across calls; the
        /// deferred queries run when AsDataView materializes them. updateVon and updateBis choose
        /// which view is replaced. With StartSetsEndEntries the end list keeps only rows whose
        /// value is at least the start's selected value, e.g. start 3 over values 1..5 gives an end
        /// list of 3,4,5. Returns without change when no table is set.
        /// </summary>
        public virtual void UpdateFilter(bool updateVon, bool updateBis)
        {
            if (Entries == null) return;

            AddFilterEventArgs args = new AddFilterEventArgs(Entries!.AsEnumerable());
            OnAddOrderingFilter(this, args);
            OnAddStdFilter(this, args);

            // Danach erst Filter so, das die richtigen Items in den Comboboxen landen!
            var argsVon = new AddFilterEventArgs(args.Query);
            var argsBis = new AddFilterEventArgs(args.Query);
            OnAddVonFilter(this, argsVon);
            OnAddBisFilter(this, argsBis);

            if (updateVon)
            {
                EntriesVon = argsVon.Query.AsDataView();
            }
            if ((ComboBoxEnd != null) && updateBis)
            {
                if ((Flags & (RangeSelectorFlags.StartSetsEndEntries)) == RangeSelectorFlags.StartSetsEndEntries)
                {
                    argsBis.Query =
                        argsBis.Query.
                              Where(row => System.Collections.Comparer.Default.Compare(row[ValueMemberName], ComboBoxStart.SelectedValue) >= 0);
                }
                EntriesBis = argsBis.Query.AsDataView();
            }

            UpdateSelection(null);
        }
    }
}
