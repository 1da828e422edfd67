/*
 * Binds a start combo box and an optional end combo box to one filtered, ordered list of entries,
 * so a user can pick a range of values. UpdateFilter runs Entries through the standard filter (by
 * default, ordering by value), then the ordering filter, then a filter for each list, and stores
 * the results as StartEntries and EndEntries, which the combo boxes display. A committed choice in
 * either box refilters or adjusts the other box according to Flags, then raises the change events.
 * EnumerateRange walks the start list from the selected start up to the end value. A BindingList
 * source refilters on every list change.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using Utilities;
using Utilities.Collections;
using Utilities.Optional;

namespace Utilities.Components {
	public abstract class SelectorBehaviorForEnumerable<TItem, TValue>
			: SelectorBehaviorBase<TItem, TValue>, INotifyPropertyChanged {


		/// <summary>
		/// StartChanged and EndChanged are raised together with a property-change notification for
		/// StartValue or EndValue; RangeChanged is raised only after a committed choice in one of
		/// the boxes.
		/// </summary>
		public event EventHandler StartChanged;
		public event EventHandler EndChanged;
		public event EventHandler RangeChanged;



		protected void OnStartChanged (object sender, EventArgs args) {
			OnPropertyChanged("StartValue");
			StartChanged?.Invoke(sender, args);
		}

		protected void OnEndChanged (object sender, EventArgs args) {
			OnPropertyChanged("EndValue");
			EndChanged?.Invoke(sender, args);
		}

		protected void OnRangeChanged (object sender, EventArgs args) {
			RangeChanged?.Invoke(sender, args);
		}



		/// <summary>
		/// Uses the default equality comparer and default ordering comparer for TValue.
		/// </summary>
		protected SelectorBehaviorForEnumerable (ComboBox comboBoxStart, ComboBox comboBoxEnd,
				Button refreshButton, RangeSelectorFlags flags, IEnumerable<TItem> entries)
				: this(comboBoxStart, comboBoxEnd, refreshButton, flags, entries, EqualityComparer<TValue>.Default, Comparer<TValue>.Default) { }



		/// <summary>
		/// Both lists start as the shared empty list, so they are never null before the first
		/// UpdateFilter.
		/// </summary>
		private IReadOnlyList<TItem> mStartEntries = EmptyList;
		private IReadOnlyList<TItem> mEndEntries = EmptyList;


		/// <summary>
		/// Any change rebuilds both lists, because StartSetsEndEntries changes which end entries
		/// qualify.
		/// </summary>
		public RangeSelectorFlags Flags {
			get => mFlags;
			set {
				if (mFlags != value) {
					mFlags = value;
					UpdateFilter(true, true);
				}
			}
		}
		public ComboBox ComboBoxStart { get; }
		public ComboBox ComboBoxEnd { get; }

		/// <summary>
		/// Data sources are detached before the swap and rebound in the finally block, so the boxes
		/// are reattached and refiltered even if the swap throws. ListChanged moves from the old
		/// BindingList to the new one, so only the current source triggers refiltering.
		/// </summary>
		public virtual IEnumerable<TItem> Entries {
			get => mEntries;
			set {
				if (!object.ReferenceEquals(mEntries, value)) {
					try {
						UnsetDataSources();
						if (mEntries is BindingList<TItem> bl)
							bl.ListChanged -= OnListChanged;
						mEntries = value.EmptyIfNull();
						if (mEntries is BindingList<TItem> bl2)
							bl2.ListChanged += OnListChanged;
					} finally {
						SetDataSources();
						UpdateFilter(true, true);
					}
				}
			}
		}

		/// <summary>
		/// Any add, remove or item change in a BindingList source rebuilds both lists.
		/// </summary>
		protected virtual void OnListChanged (object sender, ListChangedEventArgs e) {
			UpdateFilter(true, true);
		}



		/// <summary>
		/// Only the start box is required; passing null for the end box gives a single-value
		/// selector. A null valueComparer falls back to the default ordering.
		/// </summary>
		protected SelectorBehaviorForEnumerable (ComboBox comboBoxStart, ComboBox comboBoxEnd,
				Button refreshButton, RangeSelectorFlags flags, IEnumerable<TItem> entries,
				EqualityComparer<TValue> valueEqualityComparer, Comparer<TValue> valueComparer)
				: base(valueEqualityComparer) {
			if (comboBoxStart == null)
				throw new ArgumentNullException("comboBoxStart");

			this.ValueComparer = valueComparer ?? Comparer<TValue>.Default;

			// The Flags setter may call UpdateFilter here, but mEntries is still null at this
			// point, so UpdateFilter returns at its null check.
			this.Flags = flags;

			mEntries = entries.EmptyIfNull();
			if (mEntries is BindingList<TItem> bl)
				bl.ListChanged += OnListChanged;

			this.ComboBoxStart = comboBoxStart;
			this.ComboBoxEnd = comboBoxEnd;

			// BindableAndParseableComboBox reports both picked and typed values through one event.
			// A plain ComboBox needs SelectionChangeCommitted for picks and, on the start box,
			// Validated for typed text.
			if (ComboBoxStart is BindableAndParseableComboBox bc0) {
				bc0.ValidatingSetsSelectedIndex = true;
				bc0.SelectedValueOrTextChanged += ComboBoxStartSelectionChangeCommitted;
			} else {
				ComboBoxStart.SelectionChangeCommitted += ComboBoxStartSelectionChangeCommitted;
				ComboBoxStart.Validated += ComboBoxStartSelectionChangeCommitted;
			}
			if (ComboBoxEnd != null) {
				if (ComboBoxEnd is BindableAndParseableComboBox bc1) {
					bc1.ValidatingSetsSelectedIndex = true;
					bc1.SelectedValueOrTextChanged += ComboBoxEndSelectionChangeCommitted;
				} else {
					ComboBoxEnd.SelectionChangeCommitted += ComboBoxEndSelectionChangeCommitted;
				}
			}

			// ListChanged is hooked above when the entries are a BindingList.
			// The field was already set above, so the equality check can stop the property body
			// from running.
			Entries = entries;

			ComboBoxStart.DisplayMember = this.DisplayMemberName;
			ComboBoxStart.ValueMember = this.ValueMemberName;
			ComboBoxStart.DataSource = StartEntries;
			ComboBoxStart.AutoCompleteSource = AutoCompleteSource.ListItems;
			ComboBoxStart.AutoCompleteMode = AutoCompleteMode.Append;
			ComboBoxStart.SelectedValueChanged += OnStartChanged;

			if (ComboBoxEnd != null) {
				ComboBoxEnd.DisplayMember = this.DisplayMemberName;
				ComboBoxEnd.ValueMember = this.ValueMemberName;
				ComboBoxEnd.DataSource = EndEntries;
				ComboBoxEnd.AutoCompleteSource = AutoCompleteSource.ListItems;
				ComboBoxEnd.AutoCompleteMode = AutoCompleteMode.Append;
				ComboBoxEnd.SelectedValueChanged += OnEndChanged;
			}
			if (refreshButton != null) {
				refreshButton.Click += OnRefreshEntries;
			}

			// Replaces the initial bindings with the filtered, ordered lists before the default
			// range is chosen.
			UpdateFilter(true, true);

			// Defaults the range to the whole list: the first start entry and the last end entry.
			if (StartEntries.Count > 0)
				ComboBoxStart.SelectedValue = GetItemValueMember(StartEntries[0]);
			if (ComboBoxEnd != null && EndEntries.Count > 0)
				ComboBoxEnd.SelectedValue = GetItemValueMember(EndEntries[EndEntries.Count - 1]);
		}

		/// <summary>
		/// Marshals to the thread that owns the start box, because WinForms data binding must run
		/// on the UI thread.
		/// </summary>
		protected virtual void SetDataSources () {
			if (this.ComboBoxStart.InvokeRequired) {
				Action action = new Action(SetDataSources);
				this.ComboBoxStart.Invoke(action);
				return;
			}
			this.ComboBoxStart.DataSource = StartEntries;
			this.ComboBoxStart.ValueMember = this.ValueMemberName;
			this.ComboBoxStart.DisplayMember = this.DisplayMemberName;

			if (this.ComboBoxEnd != null) {
				this.ComboBoxEnd.DataSource = EndEntries;
				this.ComboBoxEnd.ValueMember = this.ValueMemberName;
				this.ComboBoxEnd.DisplayMember = this.DisplayMemberName;
			}
		}
		protected virtual void UnsetDataSources () {
			if (this.ComboBoxStart.InvokeRequired) {
				Action action = new Action(UnsetDataSources);
				this.ComboBoxStart.Invoke(action);
				return;
			}
			this.ComboBoxStart.DataSource = null;

			if (this.ComboBoxEnd != null) {
				this.ComboBoxEnd.DataSource = null;
			}
		}

		/// <summary>
		/// The reference check skips rebinding when the same list is assigned again, and null is
		/// stored as the empty list.
		/// </summary>
		public virtual IReadOnlyList<TItem> StartEntries {
			get => mStartEntries;
			protected set {
				if (value == null)
					value = EmptyList;
				if (!object.ReferenceEquals(mStartEntries, value)) {
					mStartEntries = value;
					SetDataSource(ComboBoxStart, mStartEntries);
				}
			}
		}
		public virtual IReadOnlyList<TItem> EndEntries {
			get => mEndEntries;
			protected set {
				if (value == null)
					value = EmptyList;
				if (!object.ReferenceEquals(mEndEntries, value)) {
					mEndEntries = value;
					SetDataSource(ComboBoxEnd, mEndEntries);
				}
			}
		}

		public virtual bool HasStartValue { get {
			return GetValue(ComboBoxStart).IsSome;
		} }
		public virtual bool HasEndValue { get {
			return GetValue(ComboBoxEnd).IsSome;
		} }
		public virtual Option<TValue> StartValue {
			get {
				return GetValue(ComboBoxStart);
			}
			set {
				SetValue(ComboBoxStart, value);
			}
		}
		public virtual Option<TValue> EndValue {
			get {
				return GetValue(ComboBoxEnd);
			}
			set {
				SetValue(ComboBoxEnd, value);
			}
		}

		/// <summary>
		/// Example: start values 1 to 5 with start index 1 and end value 3 yield 2 and 3. When no
		/// start entry equals the end value, iteration runs to the last start entry. This relies on
		/// the start box items being the StartEntries list.
		/// </summary>
		public virtual IEnumerable<TValue> EnumerateRange () {
			var start = StartValue;
			// Without an end box, the range is just the selected start value.
			if (ComboBoxEnd == null && start.IsSome) {
				yield return start.UnsafeContent;
				yield break;
			}
			var end = EndValue;
			if (ComboBoxStart.SelectedIndex < 0)
				yield break;
			for (int i = ComboBoxStart.SelectedIndex; i < ComboBoxStart.Items.Count; i++) {
				TValue val = GetItemValueMember(StartEntries[i]);
				yield return val;
				if (Option.Equals(end, val, ValueEqualityComparer))
					yield break;
			}
		}

		/// <summary>
		/// Nothing runs until the result is enumerated. With useManualSelection, the dialog opens
		/// at enumeration time and again on each new enumeration.
		/// </summary>
		public virtual IEnumerable<TValue> EnumerateRange (bool useManualSelection) {
			var range = this.EnumerateRange();
			if (useManualSelection) {
				range = this.ShowManualSelectionDialog(range);
			}
			return range;
		}

		/// <summary>
		/// Cancelling the dialog yields an empty sequence.
		/// </summary>
		public virtual IEnumerable<TValue> ShowManualSelectionDialog (IEnumerable<TValue> list) {
			using (DialogSelectEntries dse = new DialogSelectEntries(list.Cast<object>(), null)) {
				if (dse.ShowDialog() != DialogResult.OK) {
					yield break;
				}
				foreach (var value in dse.GetSelectionAsList<TValue>()) {
					yield return value;
				}
			}
		}

		/// <summary>
		/// Setting SelectedIndex in code does not raise SelectionChangeCommitted, so the end list
		/// refilter and the start notification are done by hand here.
		/// </summary>
		public void SetRangeAll () {
			Trace.WriteLine($"SetRangeAll: Entries.Count = {Entries.Count()}");
			Trace.WriteLine($"SetRangeAll: StartEntries.Count = {StartEntries.Count}");
			if (StartEntries.Count > 0) {
				ComboBoxStart.SelectedIndex = 0;
				if (Flags.HasFlag(RangeSelectorFlags.StartSetsEndEntries)) {
					UpdateFilter(false, true);
				}
				OnStartChanged(this, EventArgs.Empty);
			}
			Trace.WriteLine($"SetRangeAll: EndEntries.Count = {EndEntries.Count}");
			if (ComboBoxEnd != null && EndEntries.Count > 0) {
				ComboBoxEnd.SelectedIndex = EndEntries.Count - 1;
				OnEndChanged(this, EventArgs.Empty);
			}
			Trace.WriteLine($"SetRangeAll: DONE");
		}
		/// <summary>
		/// Selects the first entry in both lists; this is the same manual refilter and notification
		/// as in SetRangeAll.
		/// </summary>
		public void SetRangeFirst () {
			if (StartEntries.Count > 0) {
				ComboBoxStart.SelectedIndex = 0;
				if (Flags.HasFlag(RangeSelectorFlags.StartSetsEndEntries)) {
					UpdateFilter(false, true);
				}
				OnStartChanged(this, EventArgs.Empty);
			}
			if (ComboBoxEnd != null && EndEntries.Count > 0) {
				ComboBoxEnd.SelectedIndex = 0;
				OnEndChanged(this, EventArgs.Empty);
			}
		}
		/// <summary>
		/// Returns false and changes nothing when index is past the last start entry. Otherwise the
		/// end box moves to its first entry.
		/// </summary>
		public bool SetRangeToIndex (int index) {
			if (StartEntries.Count <= index)
				return false;
			ComboBoxStart.SelectedIndex = index;
			if (Flags.HasFlag(RangeSelectorFlags.StartSetsEndEntries)) {
				UpdateFilter(false, true);
			}
			OnStartChanged(this, EventArgs.Empty);
			if (ComboBoxEnd != null && EndEntries.Count > 0) {
				ComboBoxEnd.SelectedIndex = 0;
				OnEndChanged(this, EventArgs.Empty);
			}
			return true;
		}

		/// <summary>
		/// Searches the box's current data source, not Entries, so filtered-out rows are not found.
		/// A null box gives None.
		/// </summary>
		public virtual Option<TItem> FindRow (ComboBox cmb, TItem row) {
			if (cmb == null)
				return None.Value;
			else
				return (cmb.DataSource as IEnumerable<TItem>).FirstOrNone(item => object.Equals(item, row));
		}
		public virtual Option<TItem> FindValue (ComboBox cmb, TValue value) {
			if (cmb == null)
				return None.Value;
			else
				return (cmb.DataSource as IEnumerable<TItem>).FirstOrNone(item =>
					this.ValueEqualityComparer.Equals(GetItemValueMember(item), value));
		}



		/// <summary>
		/// The end list is refiltered before the selections are adjusted, so a start-based end
		/// restriction is already in place when the end value is set.
		/// </summary>
		protected virtual void ComboBoxStartSelectionChangeCommitted (object sender, EventArgs e) {
			UpdateFilter(false, true);
			UpdateSelection(sender as Control);
			this.OnStartChanged(sender, e);
			this.OnRangeChanged(sender, e);
		}
		protected virtual void ComboBoxEndSelectionChangeCommitted (object sender, EventArgs e) {
			UpdateSelection(sender as Control);
			this.OnEndChanged(sender, e);
			this.OnRangeChanged(sender, e);
		}
		/// <summary>
		/// StartSetsEnd takes precedence over StartSetsEndIfGreater, and EndSetsStartIfSmaller over
		/// EndSetsStart. Example: with StartSetsEndIfGreater, start 7 and end 5, the end becomes 7.
		/// A sender that is neither box matches no branch here.
		/// </summary>
		protected virtual void UpdateSelection (Control sender) {
			if (sender == this.ComboBoxStart) {
				if (ComboBoxEnd != null && (Flags & RangeSelectorFlags.StartSetsEnd) != 0) {
					var val = ComboBoxStart.SelectedValue;
					if (val != null) {
						ComboBoxEnd.SelectedValue = val;
					}
				} else if (ComboBoxEnd != null && (Flags & RangeSelectorFlags.StartSetsEndIfGreater) != 0) {
					var val1 = this.StartValue;
					var val2 = this.EndValue;
					if (Option.Compare(val1, val2, ValueComparer,true) > 0) {
						ComboBoxEnd.SelectedValue = ComboBoxStart.SelectedValue;
					}
				}
			} else if (ComboBoxEnd != null && sender == this.ComboBoxEnd) {
				if ((Flags & RangeSelectorFlags.EndSetsStartIfSmaller) != 0) {
					// The comparison runs only when both combo boxes hold a selected value of type
					// TValue.
					if (this.ComboBoxStart.SelectedValue is TValue valueStart
							&& this.ComboBoxEnd.SelectedValue is TValue valueEnd
							&& this.ValueComparer.Compare(valueEnd, valueStart) < 0) {
						this.ComboBoxStart.SelectedValue = this.ComboBoxEnd.SelectedValue;
					}
				} else if ((Flags & RangeSelectorFlags.EndSetsStart) != 0) {
					this.ComboBoxStart.SelectedValue = this.ComboBoxEnd.SelectedValue;
				}
			}
		}


		/// <summary>
		/// Shared by every instance with the same TItem and TValue, and used in place of null
		/// lists.
		/// </summary>
		protected static IReadOnlyList<TItem> EmptyList { get; } = new TItem[0];



		public event AddFilterEventHandler<TItem> AddOrderingFilter;
		protected virtual void OnAddOrderingFilter (object sender, AddFilterEventArgs<TItem> e) {
			AddOrderingFilter?.Invoke(sender, e);
		}

		/// <summary>
		/// Any subscriber replaces the default ordering; with none, rows are sorted by value using
		/// ValueComparer. OrderBy is stable, so equal values keep their source order.
		/// </summary>
		public event AddFilterEventHandler<TItem> AddStdFilter;
		protected virtual void OnAddStdFilter (object sender, AddFilterEventArgs<TItem> e) {
			if (e == null) return;
			if (AddStdFilter != null) {
				AddStdFilter(sender, e);
			} else {
				e.Query = e.Query.OrderBy(row => GetItemValueMember(row), ValueComparer);
			}
		}

		public event AddFilterEventHandler<TItem> AddStartEntriesFilter;
		protected virtual void OnAddStartEntriesFilter (object sender, AddFilterEventArgs<TItem> e) {
			AddStartEntriesFilter?.Invoke(sender, e);
		}

		public event AddFilterEventHandler<TItem> AddEndEntriesFilter;
		protected virtual void OnAddEndEntriesFilter (object sender, AddFilterEventArgs<TItem> e) {
			AddEndEntriesFilter?.Invoke(sender, e);
		}

		/// <summary>
		/// The shared query runs through the standard filter and then the ordering filter, and each
		/// list then gets its own filter. ToArray captures the query results, so later changes to
		/// Entries reach the boxes only on the next call.
		/// </summary>
		public virtual void UpdateFilter (bool updateStartEntries, bool updateEndEntries) {
			if (Entries == null)
				return;

			var stdFilteredEntries = new AddFilterEventArgs<TItem>(Entries);
			this.OnAddStdFilter(this, stdFilteredEntries);
			this.OnAddOrderingFilter(this, stdFilteredEntries);

			if (updateStartEntries) {
				var sef = new AddFilterEventArgs<TItem>(stdFilteredEntries.Query);
				this.OnAddStartEntriesFilter(this, sef);
				StartEntries = sef.Query.ToArray();
			}

			if (ComboBoxEnd != null & updateEndEntries) {
				var eef = new AddFilterEventArgs<TItem>(stdFilteredEntries.Query);
				this.OnAddEndEntriesFilter(this, eef);
				// Keeps only end rows whose value is at least the selected start value, but only
				// when the start box holds a TValue. Example: start 3 over values 1 to 5 leaves 3,
				// 4 and 5.
				if ((Flags & RangeSelectorFlags.StartSetsEndEntries) == RangeSelectorFlags.StartSetsEndEntries) {
					var val = this.ComboBoxStart.SelectedValue;
					if (val is TValue valStart) {
						eef.Query = eef.Query.Where(row => this.ValueComparer.Compare(GetItemValueMember(row), valStart) >= 0);
					}
				}
				EndEntries = eef.Query.ToArray();
			}
			UpdateSelection(null);
		}

		/// <summary>
		/// Flags starts at zero, so passing zero flags to the constructor skips the setter's
		/// refilter.
		/// </summary>
		private RangeSelectorFlags mFlags;
		/// <summary>
		/// Never null after construction; it drives the default ordering, the end filter and
		/// selection adjustment.
		/// </summary>
		private readonly Comparer<TValue> ValueComparer;
		/// <summary>
		/// Null only during construction; afterwards the setter and constructor replace null with
		/// an empty sequence.
		/// </summary>
		private IEnumerable<TItem> mEntries;

	}
}
