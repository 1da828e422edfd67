/*
 * Binds item lists to combo boxes and reads each item's value and display text by reflection,
 * using property names that the subclass supplies. Selection is read and written through Option,
 * so an absent selection is a value rather than an exception. A custom type-to-search can be
 * switched on per combo box. Its state sits in AutoCompleteInfos, keyed by combo box. Key presses
 * arriving within one second of each other extend a typed prefix, while a longer pause starts a
 * new one, and the prefix is matched case-insensitively against the display text. SetDataSource
 * keeps the selected value across list swaps when the new list still contains it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Utilities.Optional;

namespace Utilities.Components
{
    public abstract class SelectorBehaviorBase<TItem, TValue> : INotifyPropertyChanged
    {
        /// <summary>
        /// These are looked up on first use and cached, so later changes to the member names are
        /// not seen.
        /// </summary>
        private PropertyInfo propertyInfoValueMember;
        private PropertyInfo propertyInfoDisplayMember;

        public abstract string ValueMemberName { get; }

        public abstract string DisplayMemberName { get; }

        /// <summary>
        /// ValueMemberName must name a public property of TItem whose value casts to TValue.
        /// </summary>
        protected virtual TValue GetItemValueMember(TItem item)
        {
            if (this.propertyInfoValueMember == null)
                this.propertyInfoValueMember = typeof(TItem).GetProperty(this.ValueMemberName);

            return (TValue)this.propertyInfoValueMember.GetValue(item, null);
        }

        /// <summary>
        /// A null property value becomes an empty string through ObjToString, so the prefix search
        /// always has a string to compare.
        /// </summary>
        protected virtual string GetItemDisplayMember(TItem item)
        {
            if (this.propertyInfoDisplayMember == null)
                this.propertyInfoDisplayMember = typeof(TItem).GetProperty(this.DisplayMemberName);

            return this.ObjToString(this.propertyInfoDisplayMember.GetValue(item, null));
        }

        /// <summary>
        /// Used by SetDataSource to find the previously selected value in the new list.
        /// </summary>
        protected EqualityComparer<TValue> ValueEqualityComparer { get; }

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        public event EventHandler RefreshEntries;
        protected virtual void OnRefreshEntries(object sender, EventArgs args)
        {
            this.RefreshEntries?.Invoke(sender, args);
        }

        /// <summary>
        /// A key with a null value means custom auto-complete was disabled. The handlers return
        /// early for both a missing key and a null value.
        /// </summary>
        protected Dictionary<ComboBox, AutoCompleteInfos> AutoCompleteInfos { get; } = new Dictionary<ComboBox, AutoCompleteInfos>();

        protected SelectorBehaviorBase(EqualityComparer<TValue> valueEqualityComparer)
        {
            // A null comparer falls back to the default equality for TValue.
            this.ValueEqualityComparer = valueEqualityComparer ?? EqualityComparer<TValue>.Default;
        }

        protected virtual void SetDataSource(ComboBox cmb, IReadOnlyList<TItem> view)
        {
            if (cmb is null) { return; }
            if (view is null) { throw new ArgumentNullException(nameof(view)); }

            // The current value is read before binding so it can be looked up again once the new
            // list is bound.
            var curr = this.GetValue(cmb);

            cmb.DataSource = view;

            // Example: if the old value was 5 and the view has an item whose value is 5, that item
            // is reselected. Otherwise, or when nothing was selected, the first item is chosen,
            // provided the list is not empty.
            curr.Pipe(key =>
                view.FirstOrNone(item => this.ValueEqualityComparer.Equals(this.GetItemValueMember(item), key))
                    .Pipe(i => { cmb.SelectedItem = i; }, () => { if (cmb.Items.Count > 0) cmb.SelectedIndex = 0; }),
            () => { if (cmb.Items.Count > 0) cmb.SelectedIndex = 0; });
        }

        protected virtual string ObjToString(object value)
        {
            return value != null ? value.ToString() : String.Empty;
        }

        /// <summary>
        /// Returns no value for a null combo box, for no selection, or when reading or casting
        /// SelectedValue throws InvalidOperationException or InvalidCastException.
        /// </summary>
        protected virtual Option<TValue> GetValue(ComboBox cmb)
        {
            if (cmb == null) { return (Option<TValue>)None.Value; }
            if (cmb.SelectedIndex < 0) { return (Option<TValue>)None.Value; }

            try
            {
                return (Option<TValue>)(TValue)cmb.SelectedValue;
            }
            catch (Exception ex) when (ex is InvalidOperationException || ex is InvalidCastException)
            {
                return (Option<TValue>)None.Value;
            }
        }

        /// <summary>
        /// An absent value clears the selection with index -1. Returns false for a null combo box
        /// or when setting the selection throws InvalidOperationException.
        /// </summary>
        protected virtual bool SetValue(ComboBox cmb, Option<TValue> value)
        {
            if (cmb == null) { return false; }
            if (value == null) { throw new ArgumentNullException(nameof(value)); }

            try
            {
                value.Pipe(
                    v => { cmb.SelectedValue = v; },
                    () => { cmb.SelectedIndex = -1; }
                );

                return true;
            }
            catch (System.InvalidOperationException)
            {
                return false;
            }
        }

        /// <summary>
        /// Same as the Option overload, except there is no clearing path.
        /// </summary>
        protected virtual bool SetValue(ComboBox cmb, TValue value)
        {
            if (cmb == null) { return false; }

            try
            {
                cmb.SelectedValue = value;
                return true;
            }
            catch (System.InvalidOperationException)
            {
                return false;
            }
        }

        /// <summary>
        /// With startsWith the text is matched as a prefix, otherwise as the whole display text.
        /// Both use ordinal, case-insensitive comparison, and the first match in DataSource order
        /// wins.
        /// </summary>
        public virtual Option<TItem> FindDisplayText(ComboBox cmb, string text, bool startsWith)
        {
            if (cmb == null) { return (Option<TItem>)None.Value; }

            if (startsWith)
            {
                return (cmb.DataSource as IEnumerable<TItem>).FirstOrNone(item => this.GetItemDisplayMember(item).StartsWith(text, StringComparison.OrdinalIgnoreCase));
            }

            return (cmb.DataSource as IEnumerable<TItem>).FirstOrNone(item => String.Equals(this.GetItemDisplayMember(item), text, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// One second expressed in ticks. A pause longer than this between keys starts a fresh
        /// search.
        /// </summary>
        protected const long AutoCompleteTimeout = TimeSpan.TicksPerSecond;

        protected virtual void EnableCustomAutoComplete(ComboBox cmb)
        {
            if (cmb is null) { return; }

            // Replaces any earlier search state for this combo box, so it starts with empty text.
            this.AutoCompleteInfos[cmb] = new AutoCompleteInfos();

            // The built-in completion is turned off so that only the handlers below change the
            // selection while typing.
            cmb.AutoCompleteMode = AutoCompleteMode.None;
            cmb.AutoCompleteSource = AutoCompleteSource.ListItems;
            cmb.KeyDown += this.AutoCompleteKeyDown;
            cmb.KeyPress += this.AutoCompleteKeyPress;
            cmb.DropDownClosed += this.AutoCompleteDropDownClosed;
            cmb.SelectedValueChanged += this.AutoCompleteSelectedValueChanged;
            // Both events record the current item, so that DropDownClosed can restore it.
            cmb.SelectionChangeCommitted += AutoCompleteSelectedValueChanged;
        }

        protected virtual void DisableCustomAutoComplete(ComboBox cmb)
        {
            if (cmb is null) { return; }

            // The entry is set to null rather than removed, and the handlers treat null as
            // disabled.
            this.AutoCompleteInfos[cmb] = null;

            cmb.AutoCompleteMode = AutoCompleteMode.Append;
            cmb.KeyDown -= this.AutoCompleteKeyDown;
            cmb.KeyPress -= this.AutoCompleteKeyPress;
            cmb.DropDownClosed -= this.AutoCompleteDropDownClosed;
            cmb.SelectedValueChanged -= this.AutoCompleteSelectedValueChanged;
            cmb.SelectionChangeCommitted -= AutoCompleteSelectedValueChanged;
        }

        protected virtual void AutoCompleteKeyDown(object sender, KeyEventArgs e)
        {
            if (e == null)
                return;

            var cmb = sender as ComboBox;

            if (cmb == null)
                return;

            // This runs before the state lookup, so Down opens the list even when custom
            // auto-complete is off.
            if (e.KeyCode == Keys.Down && cmb.DroppedDown == false)
                cmb.DroppedDown = true;

            if (!this.AutoCompleteInfos.TryGetValue(cmb, out var aci)) { return; }
            if (aci is null) { return; }

            // Delete clears the typed text, selects the first item and marks the key handled.
            if (e.KeyCode == Keys.Delete)
            {
                aci.MatchingText = String.Empty;
                aci.Timestamp = DateTime.Now.Ticks;
                if (cmb.Items.Count > 0)
                    cmb.SelectedIndex = 0;

                this.InvalidateItems(cmb);
                e.Handled = true;
            }
        }

        protected virtual void AutoCompleteKeyPress(object sender, KeyPressEventArgs e)
        {
            if (e == null)
                return;

            var cmb = sender as ComboBox;

            if (cmb == null)
                return;

            if (!this.AutoCompleteInfos.TryGetValue(cmb, out var aci)) { return; }
            if (aci is null) { return; }

            // KeyChar 8 is backspace. Example: with "ab" typed less than a second ago, backspace
            // leaves "a" and selects the first item starting with "a". After a longer pause, or
            // with one character or none, the text is cleared and the first item selected.
            if (e.KeyChar == 8)
            {
                if (DateTime.Now.Ticks - aci.Timestamp > AutoCompleteTimeout || aci.MatchingText.Length <= 1)
                {
                    aci.MatchingText = String.Empty;
                    if (cmb.Items.Count > 0)
                        cmb.SelectedIndex = 0;
                }
                else
                {
                    aci.MatchingText = aci.MatchingText.Remove(aci.MatchingText.Length - 1);
                    this.FindDisplayText(cmb, aci.MatchingText, true)
                        .Pipe(
                            i => { cmb.SelectedItem = i; },
                            () => { if (cmb.Items.Count > 0) cmb.SelectedIndex = 0; }
                        );
                }
                aci.Timestamp = DateTime.Now.Ticks;
                this.InvalidateItems(cmb);
                return;
            }

            // Other control characters leave the search untouched.
            if (Char.IsControl(e.KeyChar))
                return;

            // The list is not opened for Escape or Enter, nor when the combo box is in Append
            // mode.
            if (e.KeyChar != (char)27 && e.KeyChar != '\r' && !cmb.DroppedDown && cmb.AutoCompleteMode != AutoCompleteMode.Append)
                cmb.DroppedDown = true;

            // Example: typing "b" half a second after "a" searches for "ab", while typing it two
            // seconds later searches for just "b".
            var newMatchingText = DateTime.Now.Ticks - aci.Timestamp > AutoCompleteTimeout
                ? new string(e.KeyChar, 1) : aci.MatchingText + new string(e.KeyChar, 1);

            // MatchingText only grows on a match, so an unmatched key does not extend the prefix,
            // and the selection falls back to the first item.
            this.FindDisplayText(cmb, newMatchingText, true)
                .Pipe(
                    v =>
                    {
                        cmb.SelectedItem = v;
                        aci.MatchingText = newMatchingText;
                    },
                    () => { if (cmb.Items.Count > 0) cmb.SelectedIndex = 0; }
                );

            // The timestamp is refreshed even without a match, so the one-second window restarts
            // from this key.
            aci.Timestamp = DateTime.Now.Ticks;
            this.InvalidateItems(cmb);
        }

        protected virtual void AutoCompleteDropDownClosed(object sender, EventArgs e)
        {
            var cmb = sender as ComboBox;

            if (cmb == null)
                return;

            if (!this.AutoCompleteInfos.TryGetValue(cmb, out var aci)) { return; }
            if (aci is null) { return; }

            // Restores the item last recorded by the selection handlers.
            if (aci.SelectedItem != null)
                cmb.SelectedItem = aci.SelectedItem;
        }

        protected virtual void AutoCompleteSelectedValueChanged(object sender, EventArgs e)
        {
            var cmb = sender as ComboBox;

            if (cmb == null)
                return;

            if (!this.AutoCompleteInfos.TryGetValue(cmb, out var aci)) { return; }
            if (aci is null) { return; }

            aci.SelectedItem = cmb.SelectedItem;
        }

        /// <summary>
        /// Called after each auto-complete change to the selection. It does nothing here.
        /// </summary>
        protected virtual void InvalidateItems(ComboBox cmb) { }
    }

    public class AddFilterEventArgs : EventArgs
    {
        public System.Data.EnumerableRowCollection<System.Data.DataRow> Query { get; set; }

        public AddFilterEventArgs(System.Data.EnumerableRowCollection<System.Data.DataRow> query)
        {
            this.Query = query;
        }

        /// <summary>
        /// The copy shares the same Query object.
        /// </summary>
        public AddFilterEventArgs Clone()
        {
            return new AddFilterEventArgs(this.Query);
        }
    }

    /// <summary>
    /// Search state for one combo box. A timestamp of 0 makes the first key always start a new
    /// prefix, since the elapsed time far exceeds the timeout.
    /// </summary>
    public class AutoCompleteInfos
    {
        public long Timestamp { get; set; }

        public string MatchingText { get; set; }

        public object SelectedItem { get; set; }

        public AutoCompleteInfos()
        {
            this.Timestamp = 0;
            this.MatchingText = String.Empty;
            this.SelectedItem = null;
        }
    }
}
