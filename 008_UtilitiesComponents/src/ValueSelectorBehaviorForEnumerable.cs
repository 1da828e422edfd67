/*
 * Fills a ComboBox from an entries sequence that is first passed through overridable filter
 * events, and exposes the selected value as an Option<TValue>. Setting Entries detaches the data
 * source, moves the ListChanged subscription when a BindingList is involved, then reattaches the
 * source and rebuilds the list. UpdateFilter runs the standard filter (by default ordered by value
 * member), then the ordering filter, then the start-entries filter, and stores the result as a new
 * array in ComboBoxEntries. Assigning ComboBoxEntries passes the list to the combo. Changes to the
 * selection surface as a PropertyChanged event for Value and as ValueChanged.
 */
namespace Utilities.Components
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Forms;
    using Utilities.Collections;
    using Utilities.Optional;

    public abstract class ValueSelectorBehaviorForEnumerable<TItem, TValue> : SelectorBehaviorBase<TItem, TValue>, INotifyPropertyChanged
    {
        public ComboBox ComboBox { get; }

        /// <summary>
        /// Shared zero-length list used as the null replacement for both Entries and
        /// ComboBoxEntries.
        /// </summary>
        protected static IReadOnlyList<TItem> EmptyList { get; } = new TItem[0];

        private IEnumerable<TItem> mEntries;
        public virtual IEnumerable<TItem> Entries
        {
            get { return this.mEntries; }
            set
            {
                // Compared by reference, so assigning the same instance again does nothing even if
                // its contents changed; for a BindingList, OnListChanged handles that case
                // instead.
                if (!ReferenceEquals(this.mEntries, value))
                {
                    try
                    {
                        UnsetDataSources();
                        if (this.mEntries is BindingList<TItem> eBindingList)
                        {
                            eBindingList.ListChanged -= OnListChanged;
                        }
                        this.mEntries = value.EmptyIfNull();
                        if (mEntries is BindingList<TItem> valueBindingList)
                        {
                            valueBindingList.ListChanged += OnListChanged;
                        }

                    }
                    finally
                    {
                        // Runs in finally, so the data source is reattached and the list rebuilt
                        // even if the steps above throw.
                        SetDataSources();
                        UpdateFilter(true);
                    }
                }
            }
        }

        /// <summary>
        /// Any change to a bound BindingList rebuilds the whole filtered list, including the start
        /// entries.
        /// </summary>
        private void OnListChanged(object sender, ListChangedEventArgs e)
        {
            UpdateFilter(true);
        }

        private IReadOnlyList<TItem> mComboBoxEntries = EmptyList;
        /// <summary>
        /// maintains the entries for the combobox because setting DataSource multiple times
        /// results in an exception
        /// </summary>
        public virtual IReadOnlyList<TItem> ComboBoxEntries
        {
            get { return this.mComboBoxEntries; }
            protected set
            {
                if (value == null)
                {
                    value = EmptyList;
                }
                // UpdateFilter creates a new array with ToArray each time, so every
                // UpdateFilter(true) passes this check and resets the data source.
                if (!ReferenceEquals(this.mComboBoxEntries, value))
                {
                    this.mComboBoxEntries = value;
                    SetDataSource(this.ComboBox, this.mComboBoxEntries);

                }
            }
        }

        #region Bindings
        protected virtual void SetDataSources()
        {
            // Runs again synchronously on the combo's UI thread when called from another thread.
            if (this.ComboBox.InvokeRequired)
            {
                this.ComboBox.Invoke((Action)SetDataSources);
                return;
            }
            this.ComboBox.DataSource = this.ComboBoxEntries;
            this.ComboBox.ValueMember = this.ValueMemberName;
            this.ComboBox.DisplayMember = this.DisplayMemberName;
        }

        protected virtual void UnsetDataSources()
        {
            if (this.ComboBox.InvokeRequired)
            {
                this.ComboBox.Invoke((Action)UnsetDataSources);
                return;
            }
            this.ComboBox.DataSource = null;
        }
        #endregion
        #region Value

        public virtual bool HasValue => GetValue(ComboBox).IsSome;

        public virtual Option<TValue> Value
        {
            get { return GetValue(this.ComboBox); }
            set { SetValue(this.ComboBox, value); }
        }

        public event EventHandler ValueChanged;

        /// <summary>
        /// Raises PropertyChanged for Value first, then ValueChanged with the original sender.
        /// </summary>
        protected void OnValueChanged(object sender, EventArgs args)
        {
            OnPropertyChanged(nameof(Value));
            ValueChanged?.Invoke(sender, args);
        }

        #endregion
        protected ValueSelectorBehaviorForEnumerable(ComboBox comboBox, Button refreshButton, IEnumerable<TItem> entries)
            : this(comboBox, refreshButton, entries, EqualityComparer<TValue>.Default)
        {
        }
        protected ValueSelectorBehaviorForEnumerable(ComboBox comboBox, Button refreshButton, IEnumerable<TItem> entries, EqualityComparer<TValue> valueEqualityComparer)
            : base(valueEqualityComparer)
        {
            // Seeded with EmptyList so the Entries setter below sees a different reference and
            // runs its full update for any other sequence.
            this.mEntries = EmptyList;
            this.ComboBox = comboBox ?? throw new ArgumentNullException(nameof(comboBox));
            if (this.ComboBox is BindableAndParseableComboBox bindableComboBox)
            {
                // this extra check is needed since the combobox does not return a valid value
                // (no index selected) if the value/text is not contained in the selection
                bindableComboBox.ValidatingSetsSelectedIndex = true;
                bindableComboBox.SelectedValueOrTextChanged += ComboBoxStartSelectionChangeCommitted;
            }
            else
            {
                // A plain ComboBox reports a value change both when the user commits a selection
                // and after validation.
                this.ComboBox.SelectionChangeCommitted += ComboBoxStartSelectionChangeCommitted;
                this.ComboBox.Validated += ComboBoxStartSelectionChangeCommitted;
            }
            Entries = entries;
            this.ComboBox.DisplayMember = this.DisplayMemberName;
            this.ComboBox.ValueMember = this.ValueMemberName;
            this.ComboBox.DataSource = ComboBoxEntries;
            this.ComboBox.AutoCompleteSource = AutoCompleteSource.ListItems;
            this.ComboBox.AutoCompleteMode = AutoCompleteMode.Append;
            this.ComboBox.SelectedValueChanged += OnValueChanged;
            if (refreshButton != null)
            {
                refreshButton.Click += OnRefreshEntries;
            }
            UpdateFilter(true);
            // Preselects the first filtered entry by its value member; an empty list leaves the
            // selection unchanged.
            if (ComboBoxEntries.Count > 0)
            {
                this.ComboBox.SelectedValue = GetItemValueMember(ComboBoxEntries[0]);
            }
        }

        public void SetValueFirst()
        {
            if (ComboBoxEntries.Count > 0)
            {
                this.ComboBox.SelectedIndex = 0;
                // The change is reported explicitly after the index is set programmatically.
                OnValueChanged(this, EventArgs.Empty);
            }
        }

        public bool SetValueToIndex(int index)
        {
            // Rejects an index past the last entry, e.g. with 3 entries, index 3 returns false.
            if (ComboBoxEntries.Count <= index)
            {
                return false;
            }
            this.ComboBox.SelectedIndex = index;
            OnValueChanged(this, EventArgs.Empty);
            return true;
        }

        public virtual Option<TItem> FindRow(ComboBox cmb, TItem row)
        {
            if (cmb == null)
            {
                return None.Value;
            }
            // Items are matched with object.Equals against the combo's current DataSource.
            return (cmb.DataSource as IEnumerable<TItem>).FirstOrNone(item => Equals(item, row));
        }

        public virtual Option<TItem> FindValue(ComboBox cmb, TValue value)
        {
            if (cmb == null)
            {
                return None.Value;
            }

            // Matches by value member using ValueEqualityComparer, so the result follows the
            // comparer given to the constructor.
            return (cmb.DataSource as IEnumerable<TItem>).FirstOrNone(item => ValueEqualityComparer.Equals(GetItemValueMember(item), value));
        }

        protected virtual void ComboBoxStartSelectionChangeCommitted(object sender, EventArgs e)
        {
            OnValueChanged(sender, e);
        }

        #region Filters
        public event AddFilterEventHandler<TItem> AddOrderingFilter;
        protected virtual void OnAddOrderingFilter(object sender, AddFilterEventArgs<TItem> e)
        {
            AddOrderingFilter?.Invoke(sender, e);
        }

        public event AddFilterEventHandler<TItem> AddStdFilter;
        protected virtual void OnAddStdFilter(object sender, AddFilterEventArgs<TItem> e)
        {
            if (e == null)
            {
                return;
            }
            var evt = AddStdFilter;
            if (evt != null)
            {
                // A subscriber replaces the default ordering completely.
                evt(sender, e);
                return;
            }
            // With no subscriber, entries are ordered by their value member.
            e.Query = e.Query.OrderBy(row => GetItemValueMember(row));
        }

        public event AddFilterEventHandler<TItem> AddStartEntriesFilter;
        protected virtual void OnAddStartEntriesFilter(object sender, AddFilterEventArgs<TItem> e)
        {
            AddStartEntriesFilter?.Invoke(sender, e);
        }

        public event AddFilterEventHandler<TItem> AddEndEntriesFilter;
        protected virtual void OnAddEndEntriesFilter(object sender, AddFilterEventArgs<TItem> e)
        {
            AddEndEntriesFilter?.Invoke(sender, e);
        }

        public virtual void UpdateFilter(bool updateStartEntries)
        {
            if (Entries == null)
            {
                return;
            }
            // The filters build one query in order: standard, then ordering, then start entries on
            // a fresh argument object; the result is turned into an array only when
            // updateStartEntries is true.
            var fev = new AddFilterEventArgs<TItem>(Entries);
            OnAddStdFilter(this, fev);
            OnAddOrderingFilter(this, fev);
            if (updateStartEntries)
            {
                var fev2 = new AddFilterEventArgs<TItem>(fev.Query);
                OnAddStartEntriesFilter(this, fev2);
                ComboBoxEntries = fev2.Query.ToArray();
            }
        }
        #endregion
    }
}
