/*
 * Drives a range picker made of a start combo box and an optional end combo box, both filled from
 * one entry collection. Changes to Entries, to Flags or to a watched BindingList rebuild
 * EntriesVon and EntriesBis in UpdateFilter, which passes the entries through the standard,
 * ordering, Von and Bis filter events. Each rebuilt list is bound to its combo box, and the
 * earlier selection is kept when its key is still present. After a committed selection in one box,
 * UpdateSelection may copy that value into the other box, depending on Flags. GetBereich walks
 * EntriesVon from the start selection up to the end value, and an optional per-box autocomplete
 * matches typed prefixes against the display text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Utilities.Collections;
using Utilities.Optional;

namespace Utilities.Components
{
    #region AuswahlBehaviorListImpl

    #region AuswahlBehaviorListImplOptionalBase

    /// <summary>
    /// Handles a range selector with "from" and "to" combo boxes.
    /// </summary>
    /// <typeparam name="TItem">Type of the entries managed by the control.</typeparam>
    /// <typeparam name="TValue">Type of the key that uniquely identifies an entry.</typeparam>
    public abstract class AuswahlBehaviorListImplOptionalBase<TItem, TValue> : INotifyPropertyChanged
        where TValue : IComparable<TValue>, IEquatable<TValue>
    {
        #region Fields

        private RangeSelectorFlags mFlags;

        /// <summary>
        /// Setting a different value rebuilds both filtered lists at once, because the flags also
        /// control the Bis filter and the selection syncing.
        /// </summary>
        public RangeSelectorFlags Flags
        {
            get { return mFlags; }
            set
            {
                if (mFlags != value)
                {
                    mFlags = value;
                    UpdateFilter(updateVon: true, updateBis: true);
                }
            }
        }

        /// <summary>
        /// Comparers for the TValue keys, fixed in the constructor. A null argument falls back to
        /// the type's default comparer, so both are never null after construction.
        /// </summary>
        private readonly System.Collections.Generic.EqualityComparer<TValue> ValueEqualityComparer;
        private readonly System.Collections.Generic.Comparer<TValue> ValueComparer;

        #region From compbo box

        public System.Windows.Forms.ComboBox ComboBoxStart { get; }

        #endregion From compbo box

        #region To compbo box

        public System.Windows.Forms.ComboBox ComboBoxEnd { get; }

        #endregion To compbo box

        #region Entries

        private System.Collections.Generic.IEnumerable<TItem> mEntries;

        /// <summary>
        /// Setting the same reference again does nothing. A new collection detaches the combo
        /// boxes, swaps the BindingList subscription, then rebinds and refilters.
        /// </summary>
        public virtual System.Collections.Generic.IEnumerable<TItem> Entries
        {
            get
            {
                return mEntries;
            }
            set
            {
                if (!object.ReferenceEquals(mEntries, value))
                {
                    try
                    {
                        // Bindings are cleared before the swap, and the finally block restores
                        // them and refilters even if the swap throws.
                        this.UnsetDataSources();

                        // Only the collection held now may raise ListChanged into this object, so
                        // the old BindingList loses its handler before it is replaced.
                        if (mEntries is System.ComponentModel.BindingList<TItem> bl)
                        {
                            bl.ListChanged -= OnListChanged;
                        }

                        // A null assignment is replaced through EmptyIfNull, so the next reference
                        // check and UpdateFilter do not see null here.
                        mEntries = value.EmptyIfNull();

                        if (mEntries is System.ComponentModel.BindingList<TItem> bl1)
                        {
                            bl1.ListChanged += OnListChanged;
                        }
                    }
                    finally
                    {
                        this.SetDataSources();

                        UpdateFilter(updateVon: true, updateBis: true);
                    }
                }
            }
        }

        /// <summary>
        /// Any change to a watched BindingList, such as an add, a remove or an item edit, rebuilds
        /// both EntriesVon and EntriesBis.
        /// </summary>
        private void OnListChanged(object sender, ListChangedEventArgs e)
        {
            UpdateFilter(updateVon: true, updateBis: true);
        }

        #region Extract

        /// <summary>
        /// Reflection lookups are cached on first use and never reset, so ValueMemberName and
        /// DisplayMemberName must not change during the object's lifetime.
        /// </summary>
        private System.Reflection.PropertyInfo propertyInfoValueMember;

        private System.Reflection.PropertyInfo propertyInfoDisplayMember;

        public abstract string ValueMemberName { get; }

        /// <summary>
        /// Reads the key of an item through the public property named by ValueMemberName.
        /// Filtering, ordering, GetBereich and the Find methods all take their keys from here
        /// unless an override supplies another way.
        /// </summary>
        protected virtual TValue GetItemValueMember(TItem item)
        {
            if (propertyInfoValueMember is null)
            {
                propertyInfoValueMember = typeof(TItem).GetProperty(ValueMemberName);
            }
            // An explicit cast from object, so the property value must be convertible to TValue by
            // that cast, or an InvalidCastException is thrown.
            return (TValue)propertyInfoValueMember.GetValue(item, null);
        }

        public abstract string DisplayMemberName { get; }

        /// <summary>
        /// Reads the display text through DisplayMemberName. Autocomplete matches against this
        /// text, and ObjToString turns a null property value into an empty string.
        /// </summary>
        protected virtual string GetItemDisplayMember(TItem item)
        {
            if (propertyInfoDisplayMember is null)
            {
                propertyInfoDisplayMember = typeof(TItem).GetProperty(DisplayMemberName);
            }
            return ObjToString(propertyInfoDisplayMember.GetValue(item, null));
        }

        #endregion Extract

        #endregion Entries

        #region EntriesVon

        /// <summary>
        /// Starts as the shared empty list instead of null, so Count and the indexer work before
        /// the first UpdateFilter.
        /// </summary>
        private System.Collections.Generic.IReadOnlyList<TItem> mEntriesVon = EmptyList;

        public virtual System.Collections.Generic.IReadOnlyList<TItem> EntriesVon
        {
            get
            {
                return mEntriesVon;
            }
            protected set
            {
                // A null is normalised to EmptyList. A new reference rebinds ComboBoxStart and
                // tries to keep its current selection.
                if (value is null)
                {
                    value = EmptyList;
                }
                if (!ReferenceEquals(mEntriesVon, value))
                {
                    mEntriesVon = value;
                    SetDataSource(ComboBoxStart, mEntriesVon);
                }
            }
        }

        #endregion EntriesVon

        #region EntriesBis

        /// <summary>
        /// Holds the Bis-filtered entries bound to ComboBoxEnd, starting as EmptyList for the same
        /// reason as mEntriesVon.
        /// </summary>
        private System.Collections.Generic.IReadOnlyList<TItem> mEntriesBis = EmptyList;

        public virtual System.Collections.Generic.IReadOnlyList<TItem> EntriesBis
        {
            get
            {
                return mEntriesBis;
            }
            protected set
            {
                if (value is null)
                {
                    value = EmptyList;
                }
                if (!ReferenceEquals(mEntriesBis, value))
                {
                    mEntriesBis = value;
                    // With no end combo box, SetDataSource returns at once and only the field is
                    // updated.
                    SetDataSource(ComboBoxEnd, mEntriesBis);
                }
            }
        }

        #endregion EntriesBis

        /// <summary>
        /// Rebinds a combo box while keeping its selection. The old key is read before the rebind,
        /// then the first item with an equal key is selected. If the key is gone or nothing was
        /// selected, the first item is selected instead. Example: old key 5 and new list keys
        /// 3,4,5,6 selects 5, while new keys 7,8 select 7.
        /// </summary>
        protected virtual void SetDataSource(System.Windows.Forms.ComboBox cmb, System.Collections.Generic.IReadOnlyList<TItem> view)
        {
            if (cmb == null)
            {
                return;
            }
            // Must be read before DataSource is replaced, because rebinding moves the selection.
            var currentVal = this.GetValue(cmb);
            cmb.DataSource = view;
            currentVal.Pipe(k =>
            {
                view.FirstOrNone(item => ValueEqualityComparer.Equals(GetItemValueMember(item), k))
                .Pipe(i => cmb.SelectedItem = i,
                      () =>
                      {
                          if (cmb.Items.Count > 0)
                          {
                              cmb.SelectedIndex = 0;
                          }
                      });
            },
            () =>
            {
                if (cmb.Items.Count > 0)
                {
                    cmb.SelectedIndex = 0;
                }
            });
        }

        /// <summary>
        /// WinForms controls must be touched on their UI thread, so a call from another thread runs
        /// itself again through Invoke on ComboBoxStart and returns.
        /// </summary>
        protected virtual void SetDataSources()
        {
            if (ComboBoxStart.InvokeRequired)
            {
                Action action = SetDataSources;
                ComboBoxStart.Invoke(action);
                return;
            }
            if (ComboBoxStart != null)
            {
                // Binds the lists held now, with the same ValueMember and DisplayMember that the
                // constructor sets.
                ComboBoxStart.DataSource = EntriesVon;
                ComboBoxStart.ValueMember = this.ValueMemberName;
                ComboBoxStart.DisplayMember = this.DisplayMemberName;
            }

            if (ComboBoxEnd != null)
            {
                ComboBoxEnd.DataSource = EntriesBis;
                ComboBoxEnd.ValueMember = this.ValueMemberName;
                ComboBoxEnd.DisplayMember = this.DisplayMemberName;
            }
        }

        /// <summary>
        /// Marshals to the UI thread in the same way as SetDataSources, then detaches both boxes by
        /// setting DataSource to null.
        /// </summary>
        protected virtual void UnsetDataSources()
        {
            if (ComboBoxStart.InvokeRequired)
            {
                Action action = UnsetDataSources;
                ComboBoxStart.Invoke(action);
                return;
            }
            if (ComboBoxStart != null)
            {
                ComboBoxStart.DataSource = null;
            }
            if (ComboBoxEnd != null)
            {
                ComboBoxEnd.DataSource = null;
            }
        }

        #region Get

        /// <summary>
        /// Reads and writes the selected key of the start box. None means no selection or a value
        /// that cannot be read as TValue.
        /// </summary>
        public virtual Utilities.Optional.Option<TValue> Von
        {
            get { return GetValue(ComboBoxStart); }
            set { SetValue(ComboBoxStart, value); }
        }

        public virtual Utilities.Optional.Option<TValue> Bis
        {
            get { return GetValue(ComboBoxEnd); }
            set { SetValue(ComboBoxEnd, value); }
        }

        /// <summary>
        /// Gives None for a missing box, for SelectedIndex -1, or when SelectedValue cannot be read
        /// or cast. A selected value is wrapped into an Option.
        /// </summary>
        protected virtual Utilities.Optional.Option<TValue> GetValue(System.Windows.Forms.ComboBox cmb)
        {
            if (cmb == null)
            {
                return None.Value;
            }
            if (cmb.SelectedIndex < 0)
            {
                return None.Value;
            }
            try
            {
                return (TValue)cmb.SelectedValue;
            }
            catch (InvalidOperationException)
            {
                return None.Value;
            }
            catch (InvalidCastException)
            {
                return None.Value;
            }
        }

        /// <summary>
        /// Returns false for a missing box or when the combo box rejects the value with an
        /// InvalidOperationException. A null Option is a caller error and throws.
        /// </summary>
        protected virtual bool SetValue(System.Windows.Forms.ComboBox cmb, Utilities.Optional.Option<TValue> value)
        {
            if (cmb == null)
            {
                return false;
            }
            if (value == null)
            {
                throw new ArgumentNullException(nameof(value));
            }

            try
            {
                // A None clears the selection with index -1, which GetValue then reports as None.
                value.Pipe(i => cmb.SelectedValue = i,
                           () => cmb.SelectedIndex = -1);
                // Only a change of the start box refilters the Bis list and applies the
                // flag-driven syncing to the end box. Setting Bis changes nothing else.
                if (cmb == this.ComboBoxStart)
                {
                    this.UpdateFilter(false, true);
                    this.UpdateSelection(cmb);
                }
                return true;
            }
            catch (InvalidOperationException)
            {
                return false;
            }
        }

        /// <summary>
        /// Iterator method: nothing runs, and Von and Bis are not read, until enumeration starts,
        /// so the result reflects the selection at that time. The walk goes by position in
        /// EntriesVon and stops after the entry whose key equals Bis, or at the list end. Example:
        /// keys 1,2,3,4,5 with Von 2 and Bis 4 yields 2,3,4. With Bis 1, which lies before the
        /// start, it yields 2,3,4,5.
        /// </summary>
        public virtual System.Collections.Generic.IEnumerable<TValue> GetBereich()
        {
            Option<TValue> von = Von;
            Option<TValue> bis = Bis;
            // Without an end box the range is just the start value, or empty when nothing is
            // selected.
            if (ComboBoxEnd == null)
            {
                if (von.IsNone)
                {
                    yield break;
                }

                yield return von.UnsafeContent;
                yield break;
            }

            if (von.IsNone && bis.IsNone)
            {
                yield break;
            }

            if (von.IsSome)
            {
                // Relies on ComboBoxStart being bound to EntriesVon, so index i names the same
                // entry in the combo box items and in the list.
                for (int i = ComboBoxStart.SelectedIndex; i < ComboBoxStart.Items.Count; i++)
                {
                    TValue value = GetItemValueMember(EntriesVon[i]);
                    yield return value;
                    if (Option.Equals(bis, value, ValueEqualityComparer))
                    {
                        yield break;
                    }
                }
            }
            else
            {
                // With no start value the walk begins at the first entry, so Bis alone yields
                // every key from the top down to and including Bis.
                for (int i = 0; i < EntriesVon.Count; i++)
                {
                    TValue value = GetItemValueMember(EntriesVon[i]);
                    yield return value;
                    if (Option.Equals(bis, value, ValueEqualityComparer))
                    {
                        yield break;
                    }
                }
            }
        }

        /// <summary>
        /// With useManuelleAuswahl the computed range is offered in a selection dialog, and only
        /// the entries the user confirms are returned.
        /// </summary>
        public virtual System.Collections.Generic.IEnumerable<TValue> GetBereich(bool useManuelleAuswahl)
        {
            var result = GetBereich();
            if (useManuelleAuswahl)
            {
                result = ShowManuelleAuswahl(result);
            }
            return result;
        }

        /// <summary>
        /// Also an iterator, so the dialog opens only when the result is enumerated, and again on
        /// each new enumeration. Any result other than OK yields nothing, and the dialog is
        /// disposed when enumeration ends or the enumerator is disposed.
        /// </summary>
        public virtual System.Collections.Generic.IEnumerable<TValue> ShowManuelleAuswahl(System.Collections.Generic.IEnumerable<TValue> list)
        {
            using (var dse = new DialogSelectEntries(list.Cast<object>(), null))
            {
                if (dse.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    foreach (var item in dse.GetSelectionAsList<TValue>())
                    {
                        yield return item;
                    }
                }
                yield break;
            }
        }

        #endregion Get

        #region INotifyPropertyChanged Implementation

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string name)
        {
            this.PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(name));
        }

        #endregion INotifyPropertyChanged Implementation

        #region Events

        public event System.EventHandler VonChanged;

        public event System.EventHandler BisChanged;

        public event System.EventHandler Validated;

        /// <summary>
        /// Wired to SelectedValueChanged of the start box, so it also fires for changes made in
        /// code or by rebinding, and not only for user input.
        /// </summary>
        protected void OnVonChanged(object sender, System.EventArgs args)
        {
            OnPropertyChanged(nameof(Von));

            VonChanged?.Invoke(sender, args);
        }

        protected void OnBisChanged(object sender, System.EventArgs args)
        {
            OnPropertyChanged(nameof(Bis));

            BisChanged?.Invoke(sender, args);
        }

        /// <summary>
        /// Raised after a committed selection change, once the filters and syncing have already
        /// run.
        /// </summary>
        protected void OnValidated(object sender, System.EventArgs args)
        {
            Validated?.Invoke(sender, args);
        }

        #endregion Events

        #region RefreshEntries

        public event System.EventHandler RefreshEntries;

        /// <summary>
        /// Only relays the refresh button click. Reloading is up to subscribers, who apply new data
        /// by setting Entries.
        /// </summary>
        public virtual void OnRefreshEntries(object sender, System.EventArgs args)
        {
            this.RefreshEntries?.Invoke(sender, args);
        }

        #endregion RefreshEntries

        #region Custom autocomplete

        /// <summary>
        /// Autocomplete state per combo box. A null value marks a box whose custom autocomplete was
        /// disabled, so every handler checks both for presence and for null.
        /// </summary>
        protected Dictionary<ComboBox, AutoCompleteInfos> AutoCompleteInfos { get; } = new Dictionary<ComboBox, AutoCompleteInfos>();

        /// <summary>
        /// TimeSpan.TicksPerSecond is 10,000,000 ticks. A key typed within that time of the
        /// previous one extends the match text, while a later key starts a new one.
        /// </summary>
        protected const long AutoCompleteTimeout = TimeSpan.TicksPerSecond; // 1 s, measured in "ticks"

        /// <summary>
        /// Replaces the built-in autocomplete with the handlers below. The state is reset, so
        /// enabling a box again starts with an empty match text.
        /// </summary>
        protected virtual void EnableCustomAutoComplete(ComboBox cmb)
        {
            if (cmb is null)
            {
                return;
            }

            this.AutoCompleteInfos[cmb] = new AutoCompleteInfos();
            cmb.AutoCompleteMode = AutoCompleteMode.None;
            cmb.AutoCompleteSource = AutoCompleteSource.ListItems;
            cmb.KeyDown += AutoCompleteKeyDown;
            cmb.KeyPress += AutoCompleteKeyPress;
            cmb.DropDownClosed += AutoCompleteDropDownClosed;
            cmb.SelectedValueChanged += AutoCompleteSelectedValueChanged;
            cmb.SelectionChangeCommitted += AutoCompleteSelectedValueChanged;
        }

        /// <summary>
        /// Keeps the dictionary key with a null value, switches back to the built-in Append mode
        /// and detaches every handler that EnableCustomAutoComplete attached.
        /// </summary>
        protected virtual void DisableCustomAutoComplete(ComboBox cmb)
        {
            if (cmb is null)
            {
                return;
            }

            this.AutoCompleteInfos[cmb] = null;
            cmb.AutoCompleteMode = AutoCompleteMode.Append;
            cmb.KeyDown -= AutoCompleteKeyDown;
            cmb.KeyPress -= AutoCompleteKeyPress;
            cmb.DropDownClosed -= AutoCompleteDropDownClosed;
            cmb.SelectedValueChanged -= AutoCompleteSelectedValueChanged;
            cmb.SelectionChangeCommitted -= AutoCompleteSelectedValueChanged;
        }

        protected virtual void AutoCompleteKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e is null)
            {
                return;
            }
            var cmb = sender as ComboBox;
            if (cmb is null)
            {
                return;
            }
            // Down opens the list even for boxes without custom autocomplete state, because this
            // check runs before the lookup.
            if ((e.KeyCode == System.Windows.Forms.Keys.Down) & (cmb.DroppedDown == false))
            {
                cmb.DroppedDown = true;
            }
            AutoCompleteInfos aci;
            if (!this.AutoCompleteInfos.TryGetValue(cmb, out aci))
            {
                return;
            }
            if (aci is null)
            {
                return;
            }
            // Only Delete is handled further. It clears the typed text, selects the first item and
            // stops the default key handling.
            if (e.KeyCode != System.Windows.Forms.Keys.Delete)
            {
                return;
            }

            // DELETE  -- clear the current selection
            aci.MatchingText = String.Empty;
            aci.Timestamp = DateTime.Now.Ticks;
            if (cmb.Items.Count > 0)
            {
                cmb.SelectedIndex = 0;
            }
            this.InvalidateItems(cmb);
            e.Handled = true;
        }

        /// <summary>
        /// Builds a typed prefix per box and selects the first item whose display text starts with
        /// it, ignoring case. Example: with Bern and Basel in the list, typing b then a within a
        /// second selects Basel. Another x typed in time finds no match, so the first item is
        /// selected while the match text stays ba.
        /// </summary>
        protected virtual void AutoCompleteKeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e is null)
            {
                return;
            }
            var cmb = sender as ComboBox;
            if (cmb is null)
            {
                return;
            }
            AutoCompleteInfos aci;
            if (!this.AutoCompleteInfos.TryGetValue(cmb, out aci))
            {
                return;
            }
            if (aci is null)
            {
                return;
            }
            // Character 8 is Backspace. A stale match text, or one of at most one character, is
            // cleared and the first item selected. Otherwise the last character is dropped and the
            // shorter prefix searched again.
            if (e.KeyChar == 8)
            {  // BACKSPACE -- remove the the last character
                if ((DateTime.Now.Ticks - aci.Timestamp > AutoCompleteTimeout) || (aci.MatchingText.Length <= 1))
                {
                    aci.MatchingText = String.Empty;
                    if (cmb.Items.Count > 0)
                    {
                        cmb.SelectedIndex = 0;
                    }
                }
                else
                {
                    aci.MatchingText = aci.MatchingText.Remove(aci.MatchingText.Length - 1);
                    this.FindDisplayText(cmb, aci.MatchingText, true).Pipe(v => cmb.SelectedItem = v,
                                                                           () =>
                                                                           {
                                                                               if (cmb.Items.Count > 0)
                                                                               {
                                                                                   cmb.SelectedIndex = 0;
                                                                               }
                                                                           });
                }
                aci.Timestamp = DateTime.Now.Ticks;
                this.InvalidateItems(cmb);
                return;
            }
            // Other control characters are left to the combo box's own handling without changing
            // the match text.
            if (Char.IsControl(e.KeyChar))
            {
                return;
            }
            if ((e.KeyChar != 27) & (e.KeyChar != '\r') && (cmb.DroppedDown == false) && (cmb.AutoCompleteMode != AutoCompleteMode.Append))
            {
                // Drops the combo down on any character key. Doesn't work well with AutoAppend unless it was in list mode
                cmb.DroppedDown = true;
            }
            // The timestamp is refreshed on every key, so the one-second window always counts from
            // the last key press.
            string newMatchingText;
            // build new matching string
            if (DateTime.Now.Ticks - aci.Timestamp > AutoCompleteTimeout)
            {
                newMatchingText = new string(e.KeyChar, 1);
            }
            else
            {
                newMatchingText = aci.MatchingText + new string(e.KeyChar, 1);
            }
            // The match text is only extended when the prefix finds an item, so a miss does not
            // lock later keys into a text that can never match.
            this.FindDisplayText(cmb, newMatchingText, true).Pipe(v =>
                                                                  {
                                                                      cmb.SelectedItem = v;
                                                                      aci.MatchingText = newMatchingText;
                                                                  },
                                                                  () =>
                                                                  {
                                                                      if (cmb.Items.Count > 0)
                                                                      {
                                                                          cmb.SelectedIndex = 0;
                                                                      }
                                                                  });
            aci.Timestamp = DateTime.Now.Ticks;
            this.InvalidateItems(cmb);
        }

        /// <summary>
        /// When the list closes, the item last remembered by AutoCompleteSelectedValueChanged is
        /// selected again.
        /// </summary>
        protected virtual void AutoCompleteDropDownClosed(object sender, System.EventArgs e)
        {
            var cmb = sender as ComboBox;
            if (cmb is null)
            {
                return;
            }
            AutoCompleteInfos aci;
            if (!this.AutoCompleteInfos.TryGetValue(cmb, out aci))
            {
                return;
            }
            if (aci is null)
            {
                return;
            }
            if (aci.SelectedItem != null)
            {
                cmb.SelectedItem = aci.SelectedItem;
            }
        }

        /// <summary>
        /// Wired to both SelectedValueChanged and SelectionChangeCommitted, so the remembered item
        /// follows every selection change of the box.
        /// </summary>
        protected virtual void AutoCompleteSelectedValueChanged(object sender, System.EventArgs e)
        {
            var cmb = sender as ComboBox;
            if (cmb is null)
            {
                return;
            }
            AutoCompleteInfos aci;
            if (!this.AutoCompleteInfos.TryGetValue(cmb, out aci))
            {
                return;
            }
            if (aci is null)
            {
                return;
            }
            aci.SelectedItem = cmb.SelectedItem;
        }

        /// <summary>
        /// Empty hook that runs after each autocomplete change to the selection. Derived classes
        /// can repaint or refresh the items here.
        /// </summary>
        protected virtual void InvalidateItems(ComboBox cmb)
        {
        }

        #endregion Custom autocomplete

        #endregion Fields

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="AuswahlBehaviorListImplOptionalBase{TItem, TValue}"/> class.
        /// </summary>
        /// <exception cref="ArgumentNullException">Throws an exception if comboBoxStart is null.</exception>
        /// <param name="comboBoxStart">The combo box that represents the beginning of the range.</param>
        /// <param name="comboBoxEnd">The combo box that represents the end of the range.</param>
        /// <param name="refreshButton">The button that will fire the request to reload the base data.</param>
        /// <param name="flags">How the range selector should handle the selection of the 
        ///     beginning of the range and the values contained withing this range.</param>
        /// <param name="entries">Base data containing all values.</param>
        protected AuswahlBehaviorListImplOptionalBase(
                System.Windows.Forms.ComboBox comboBoxStart,
                System.Windows.Forms.ComboBox comboBoxEnd,
                System.Windows.Forms.Button refreshButton,
                RangeSelectorFlags flags,
                System.Collections.Generic.IEnumerable<TItem> entries,
                System.Collections.Generic.EqualityComparer<TValue> valueEqualityComparer,
                System.Collections.Generic.Comparer<TValue> valueComparer)
        {
            // Only the start box is required. A null end box makes this a single-value picker in
            // which every Bis path is skipped.
            if (comboBoxStart == null)
            {
                throw new ArgumentNullException(paramName: nameof(comboBoxStart));
            }
            ValueEqualityComparer = valueEqualityComparer ?? System.Collections.Generic.EqualityComparer<TValue>.Default;
            ValueComparer = valueComparer ?? System.Collections.Generic.Comparer<TValue>.Default;
            // Flags is set through its property before mEntries is assigned, so the base
            // UpdateFilter sees null Entries and returns before the combo boxes exist.
            this.Flags = flags;
            this.mEntries = entries.EmptyIfNull();
            if (this.mEntries is System.ComponentModel.BindingList<TItem> blInit)
            {
                blInit.ListChanged += OnListChanged;
            }
            this.ComboBoxStart = comboBoxStart;
            this.ComboBoxEnd = comboBoxEnd;
            // A BindableAndParseableComboBox reports changes through its own event with
            // ValidatingSetsSelectedIndex on. Other combo boxes use SelectionChangeCommitted,
            // which only fires for user changes.
            if (this.ComboBoxStart is BindableAndParseableComboBox bapcbS)
            {
                bapcbS.ValidatingSetsSelectedIndex = true;
                bapcbS.SelectedValueOrTextChanged += CmbVonSelectionChangeCommitted;
            }
            else
            {
                this.ComboBoxStart.SelectionChangeCommitted += this.CmbVonSelectionChangeCommitted;
            }

            if (this.ComboBoxEnd != null)
            {
                if (this.ComboBoxEnd is BindableAndParseableComboBox bapcbE)
                {
                    bapcbE.ValidatingSetsSelectedIndex = true;
                    bapcbE.SelectedValueOrTextChanged += CmbBisSelectionChangeCommitted;
                }
                else
                {
                    this.ComboBoxEnd.SelectionChangeCommitted += CmbBisSelectionChangeCommitted;
                }
            }

            // The setter runs its rebind and refilter only if this reference differs from the one
            // stored in mEntries above.
            this.Entries = entries;
            this.ComboBoxStart.DisplayMember = this.DisplayMemberName;
            this.ComboBoxStart.ValueMember = this.ValueMemberName;
            // Here EntriesVon may still be EmptyList. UpdateFilter below fills both lists and
            // rebinds them through the property setters.
            this.ComboBoxStart.DataSource = this.EntriesVon;
            this.ComboBoxStart.AutoCompleteSource = AutoCompleteSource.ListItems;
            this.ComboBoxStart.AutoCompleteMode = AutoCompleteMode.Append;
            this.ComboBoxStart.SelectedValueChanged += this.OnVonChanged;

            if (this.ComboBoxEnd != null)
            {
                this.ComboBoxEnd.DisplayMember = this.DisplayMemberName;
                this.ComboBoxEnd.ValueMember = this.ValueMemberName;
                this.ComboBoxEnd.DataSource = this.EntriesBis;
                this.ComboBoxEnd.AutoCompleteSource = AutoCompleteSource.ListItems;
                this.ComboBoxEnd.AutoCompleteMode = AutoCompleteMode.Append;
                this.ComboBoxEnd.SelectedValueChanged += OnBisChanged;
            }

            if (refreshButton != null)
            {
                refreshButton.Click += this.OnRefreshEntries;
            }

            UpdateFilter(updateVon: true, updateBis: true);
            // The default range spans the whole data: the first Von entry and the last Bis entry.
            if (this.EntriesVon.Count > 0)
            {
                this.ComboBoxStart.SelectedValue = GetItemValueMember(EntriesVon[0]);
            }
            if (this.ComboBoxEnd != null && this.EntriesBis.Count > 0)
            {
                this.ComboBoxEnd.SelectedValue = GetItemValueMember(EntriesBis[EntriesBis.Count - 1]);
            }
        }

        #endregion Constructor

        #region Find

        /// <summary>
        /// Returns None when the box is missing or its DataSource holds no TItem sequence. Items
        /// are matched by object.Equals, not by key.
        /// </summary>
        public virtual Option<TItem> FindRow(System.Windows.Forms.ComboBox cmb, TItem row)
        {
            if (cmb is null || !(cmb.DataSource is System.Collections.Generic.IEnumerable<TItem> view))
            {
                return None.Value;
            }
            return view.FirstOrNone(item => object.Equals(item, row));
        }

        /// <summary>
        /// Searches the bound items by key with ValueEqualityComparer, so a match depends on the
        /// comparer given to the constructor.
        /// </summary>
        public virtual Option<TItem> FindValue(System.Windows.Forms.ComboBox cmb, TValue value)
        {
            if (cmb is null || !(cmb.DataSource is System.Collections.Generic.IEnumerable<TItem> view))
            {
                return None.Value;
            }
            return view.FirstOrNone(item => ValueEqualityComparer.Equals(GetItemValueMember(item), value));
        }

        protected virtual string ObjToString(object value)
        {
            return value?.ToString() ?? String.Empty;
        }

        /// <summary>
        /// Matches display text ordinally and case-insensitively, either as a prefix or as the
        /// whole text. The first match in bound order wins.
        /// </summary>
        public virtual Option<TItem> FindDisplayText(System.Windows.Forms.ComboBox cmb, string text, bool startsWith)
        {
            if (cmb is null)
            {
                return None.Value;
            }
            if (startsWith)
            {
                return (cmb.DataSource as System.Collections.Generic.IEnumerable<TItem>)
                    .FirstOrNone(item => GetItemDisplayMember(item).StartsWith(text, StringComparison.OrdinalIgnoreCase));
            }

            return (cmb.DataSource as System.Collections.Generic.IEnumerable<TItem>)
                .FirstOrNone(item => String.Equals(GetItemDisplayMember(item), text, StringComparison.OrdinalIgnoreCase));
        }

        #endregion Find

        #region EventHandlers

        /// <summary>
        /// A new start value can change which entries the Bis filter lets through, so only
        /// EntriesBis is rebuilt before the boxes are synced.
        /// </summary>
        protected virtual void CmbVonSelectionChangeCommitted(object sender, System.EventArgs e)
        {
            this.UpdateFilter(updateVon: false, updateBis: true);
            UpdateSelection(sender as System.Windows.Forms.Control);
            this.OnValidated(sender, e);
        }

        protected virtual void CmbBisSelectionChangeCommitted(object sender, System.EventArgs e)
        {
            UpdateSelection(sender as System.Windows.Forms.Control);
            this.OnValidated(sender, e);
        }

        /// <summary>
        /// The flags are checked in a fixed order and only the first set flag in each branch acts,
        /// so StartSetsEnd wins over StartSetsEndIfGreater when both are set. A null sender, as
        /// passed by UpdateFilter, matches neither branch here, so only overrides can react to it.
        /// </summary>
        protected virtual void UpdateSelection(System.Windows.Forms.Control sender)
        {
            if (sender == this.ComboBoxStart)
            {
                // Copies any non-null start value into the end box, whether it is larger or
                // smaller.
                if (ComboBoxEnd != null && Flags.HasFlag(RangeSelectorFlags.StartSetsEnd))
                {
                    var value = this.ComboBoxStart.SelectedValue;
                    if (value != null)
                    {
                        this.ComboBoxEnd.SelectedValue = value;
                    }
                }
                else if (ComboBoxEnd != null && Flags.HasFlag(RangeSelectorFlags.StartSetsEndIfGreater))
                {
                    if (Option.Compare(Von, Bis, ValueComparer) > 0)
                    {
                        ComboBoxEnd.SelectedValue = ComboBoxStart.SelectedValue;
                    }
                }
                else if (ComboBoxEnd != null && Flags.HasFlag(RangeSelectorFlags.StartSetsEndEntries))
                {
                    // do nothing: due to filtering, eventually the first entry needs to be autoselected for consecutive searches as bug workaround
                }
            }
            else if (ComboBoxEnd != null && sender == ComboBoxEnd)
            {
                // The comparison runs only when both combo boxes hold a selected value of type TValue.
                if ((Flags & RangeSelectorFlags.EndSetsStartIfSmaller) != 0)
                {
                    // Example: start 7 and end 3 gives Compare(3, 7) < 0, so the start box moves
                    // to 3. Start 3 and end 7 leaves both unchanged.
                    if (ComboBoxStart.SelectedValue is TValue von && ComboBoxEnd.SelectedValue is TValue bis
                        && ValueComparer.Compare(bis, von) < 0)
                    {
                        ComboBoxStart.SelectedValue = ComboBoxEnd.SelectedValue;
                    }
                }
                else if (Flags.HasFlag(RangeSelectorFlags.EndSetsStart))
                {
                    // Copies the end value into the start box without comparing, even when it is
                    // null.
                    ComboBoxStart.SelectedValue = ComboBoxEnd.SelectedValue;
                }
            }
        }

        #endregion EventHandlers

        #region Filter

        /// <summary>
        /// Raised after the standard filter, on the same arguments, so handlers can reorder the
        /// shared query before the Von and Bis steps.
        /// </summary>
        public event AddFilterEventHandler<TItem> AddOrderingFilter;

        protected virtual void OnAddOrderingFilter(object sender, AddFilterEventArgs<TItem> args)
        {
            AddOrderingFilter?.Invoke(sender, args);
        }

        public event AddFilterEventHandler<TItem> AddStdFilter;

        /// <summary>
        /// Subscribers replace the default step completely, so the sort by key below only runs when
        /// no handler is attached.
        /// </summary>
        protected virtual void OnAddStdFilter(object sender, AddFilterEventArgs<TItem> args)
        {
            if (args is null)
            {
                return;
            }

            var handler = this.AddStdFilter;
            if (handler != null)
            {
                handler(sender, args);
                return;
            }
            // Default order is by key with ValueComparer. GetBereich walks entries by position, so
            // this order defines which keys fall inside a range.
            args.Query = args.Query.OrderBy(row => GetItemValueMember(row), ValueComparer); // Don't know why, but the entries need to be sorted, otherwise weird exceptions...
        }

        public event AddFilterEventHandler<TItem> AddVonFilter;

        protected virtual void OnAddVonFilter(object sender, AddFilterEventArgs<TItem> args)
        {
            AddVonFilter?.Invoke(sender, args);
        }

        public event AddFilterEventHandler<TItem> AddBisFilter;

        protected virtual void OnAddBisFilter(object sender, AddFilterEventArgs<TItem> args)
        {
            AddBisFilter?.Invoke(sender, args);
        }

        /// <summary>
        /// Pipeline: standard filter, then ordering on the shared query, then separate Von and Bis
        /// filters branched from that query. Each branch is materialized with ToArray, so its
        /// deferred filters run once here and not on every later access.
        /// </summary>
        public virtual void UpdateFilter(bool updateVon, bool updateBis)
        {
            if (Entries is null)
            {
                return;
            }

            var addStdFilterArgs = new AddFilterEventArgs<TItem>(Entries);
            OnAddStdFilter(this, addStdFilterArgs);
            OnAddOrderingFilter(this, addStdFilterArgs);
            if (updateVon)
            {
                // Von and Bis get their own argument objects, so a handler for one list cannot
                // change the query of the other.
                var addVonFilterArgs = new AddFilterEventArgs<TItem>(addStdFilterArgs.Query);
                OnAddVonFilter(this, addVonFilterArgs);
                // Von is rebuilt first, so the start selection restored by the EntriesVon setter
                // is the one the Bis step reads below.
                EntriesVon = addVonFilterArgs.Query.ToArray();
            }
            if (ComboBoxEnd != null && updateBis)
            {
                var addBisFilterArgs = new AddFilterEventArgs<TItem>(addStdFilterArgs.Query);
                OnAddBisFilter(this, addBisFilterArgs);
                // StartSetsEndEntries only narrows EntriesBis when the start box has a selection.
                // Example: keys 1 to 5 with start 3 give EntriesBis 3,4,5.
                if (this.ComboBoxStart.SelectedIndex != -1 && (Flags & RangeSelectorFlags.StartSetsEndEntries) == RangeSelectorFlags.StartSetsEndEntries)
                {
                    var value = this.ComboBoxStart.SelectedValue;
                    if (value is TValue val)
                    {
                        addBisFilterArgs.Query = addBisFilterArgs.Query.Where(row => ValueComparer.Compare(GetItemValueMember(row), val) >= 0);
                    }
                }
                EntriesBis = addBisFilterArgs.Query.ToArray();
            }
            // Gives overrides of UpdateSelection a chance to react after each rebuild. The base
            // implementation does nothing for a null sender.
            this.UpdateSelection(null);
        }

        /// <summary>
        /// One shared empty array per closed generic type, used as the non-null default for both
        /// filtered lists.
        /// </summary>
        protected static System.Collections.Generic.IReadOnlyList<TItem> EmptyList { get; } = new TItem[0];


        #endregion Filter

    }

    #endregion AuswahlBehaviorListImplOptionalBase

    #endregion AuswahlBehaviorListImpl
}
