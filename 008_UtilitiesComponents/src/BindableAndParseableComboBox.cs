/*
 * Extends the combo box so that a value can be read or set whether or not it matches a list item.
 * Reading SelectedValueOrText returns SelectedValue when an item is selected. Otherwise it maps
 * the typed text back to a value through the DataSource, and falls back to the raw text. Setting
 * it tries SelectedValue, then a reflection search of Items by ValueMember, and finally writes the
 * formatted value into Text. Optional flags let text changes and validation select the item whose
 * DisplayMember matches the text. Selection, commit and validation events all funnel into
 * SelectedValueOrTextChanged, which fires only when the value differs from the last one reported.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Diagnostics.Contracts;

using Utilities.Optional;

using System.Runtime.InteropServices;

namespace Utilities.Components {
    public class BindableAndParseableComboBox : ComboBox {
        /// <summary>
        /// Raised only through OnSelectedValueOrTextChanged, so subscribers see each distinct value
        /// once rather than every selection or validation event.
        /// </summary>
        public event EventHandler SelectedValueOrTextChanged;
        /// <summary>
        /// Called from index change, commit and validation. The current SelectedValueOrText is
        /// compared with lastValue using Equals, so selecting another item with an equal value, or
        /// validating unchanged text, raises nothing.
        /// </summary>
        protected void OnSelectedValueOrTextChanged(Object sender, EventArgs args) {
            var val = SelectedValueOrText;
            if (Equals(val, lastValue)) {
                return;
            }

            SelectedValueOrTextChanged?.Invoke(sender, args);
            // lastValue is updated only after raising, and only when the value changed. It starts
            // null, so the first non-null value is always reported.
            lastValue = val;
        }

        #region debugging helper code
        /// <summary>
        /// Used only in debug messages. It includes the runtime type so that, for example, the int
        /// 5 and the string "5" can be told apart in the log.
        /// </summary>
        static private String FmtValue(Object value) {
            if (value == null)
                return "<null>";
            return value.GetType().ToString() + " / " + value.ToString();
        }
        /// <summary>
        /// Null-safe ToString, used by FindValue to compare values by their text form.
        /// </summary>
        static private String ValueToString(Object value) {
            if (value == null)
                return "<null>";
            return value.ToString();
        }
        #endregion

        /// <summary>
        /// Used by the SelectedValueOrText setter to format unmatched IFormattable values with
        /// FormatString. If it is null at that point, the current culture is used instead.
        /// </summary>
        public IFormatProvider FormatProvider { get; set; }

        // DB tables only give us the selected value. It's possible this is not in the lists (bad data?), so we should handle that!
        private Object lastValue = null;

        public Object SelectedValueOrText {

            get {
                if (log.IsDebugEnabled)
                    log.Debug("SelectedValueOrText: start");
                Object value;
                // No selected item means the text was typed or assigned directly, so it is mapped
                // back to a value. For example, the text "Red" with a row Name="Red", Id=3,
                // DisplayMember Name and ValueMember Id yields 3.
                if (SelectedIndex == -1)
                    value = ParseFormattedValue(Text);
                else
                    value = this.SelectedValue;
                if (log.IsDebugEnabled)
                    log.Debug("SelectedValueOrText: done; returning " + FmtValue(value));
                return value;
            }

            // This code is analogous to the code in OnTextChanged()
            set {
                if (log.IsDebugEnabled)
                    log.Debug("setting SelectedValueOrText = " + FmtValue(value) + "\n  ValueMember = " + ValueMember + "\n  DisplayMember = " + DisplayMember);
                // These two exception types, which SelectedValue can throw for a value it cannot
                // match, become "no selection" instead of escaping the setter.
                try {
                    SelectedValue = value;
                } catch (Exception e) when (e is InvalidOperationException || e is ArgumentException) {
                    // The value is not in the list of valid values.
                    SelectedIndex = -1;
                }

                // SelectedValue may also leave no selection without throwing. For non-row items
                // FindValue compares text forms, so the value 3 (int) can still find an item whose
                // Id is the string "3".
                if (SelectedIndex == -1)
                    SelectedIndex = FindValue(value);

                // If the value is still unmatched, it is shown as text so it is not lost. Null
                // clears the text, IFormattable values use FormatString, and anything else uses
                // ToString. Reading the property back then goes through ParseFormattedValue.
                if (SelectedIndex == -1) {
                    if (value == null)
                        Text = String.Empty;
                    else if ((value is IFormattable) && !String.IsNullOrEmpty(FormatString))
                        Text = ((IFormattable)value).ToString(FormatString, FormatProvider ?? System.Globalization.CultureInfo.CurrentCulture);
                    else
                        Text = value.ToString();
                }
            }
        }

        /// <summary>
        /// Logging wrapper; all the parsing is done in ParseFormattedValueImpl.
        /// </summary>
        protected Object ParseFormattedValue(string formattedValue) {
            var value = ParseFormattedValueImpl(formattedValue);
            if (log.IsDebugEnabled)
                log.Debug("ParseFormattedValue(" + formattedValue + ") : done; returning " + FmtValue(value));
            return value;
        }
        /// <summary>
        /// Search order is DataTable/DataView rows by DisplayMember, then any other IEnumerable.
        /// For the enumerable case, the property or field named by DisplayMember is compared with the
        /// text, the one named by ValueMember is returned, and the first item's type decides which member is read.
        /// </summary>
        protected Object ParseFormattedValueImpl(string formattedValue) {
            // Without a DataSource there is nothing to map against, so execution falls through and
            // the text itself is returned.
            if (DataSource != null) {
                {
                    DataTable dataTable;
                    {
                        var dataView = DataSource as DataView;
                        // A DataView is searched through its underlying Table, so rows the view
                        // filters out can still match.
                        dataTable = dataView != null ? dataView.Table : DataSource as DataTable;
                    }
                    if (dataTable != null) {
                        // Column values are compared with object.Equals against a string, so only
                        // string-typed DisplayMember columns can match; an int column holding 5
                        // never equals "5". The first matching row wins.
                        var dataRow = dataTable.AsEnumerable()
                            .Where(row =>
                                object.Equals(row[DisplayMember], formattedValue)
                            )
                            .FirstOrDefault();
                        if (dataRow != null) {
                            // We are here because the data is in a DataTable.
                            if (!String.IsNullOrEmpty(ValueMember))
                                return dataRow[ValueMember];
                            // With no ValueMember, the whole DataRow is returned as the value.
                            return dataRow;
                        }
                    } else {
                        // Other sources, such as lists of objects, are read by reflection, and the
                        // first item's type supplies the member used for every item.
                        var source = DataSource as IEnumerable;
                        if (source != null) {
                            try {
                                var items = source.Cast<Object>();
                                // An empty list leaves nothing to match, so execution falls
                                // through to returning the text.
                                if (items.Any()) {
                                    var item0 = items.First();
                                    var item0Type = item0.GetType();
                                    {
                                        var itemProperty = item0Type.GetProperty(ValueMember);
                                        // If DisplayMember names no property, the ValueMember
                                        // property is compared instead, so the text is matched
                                        // against the value itself.
                                        var displayProperty = item0Type.GetProperty(DisplayMember) ?? itemProperty;
                                        if (itemProperty != null) {
                                            try {
                                                // This compares the DisplayMember value with the
                                                // typed text and returns the ValueMember value.
                                                var item = items.FirstOrNone(i => object.Equals(displayProperty.GetValue(i, null), formattedValue));
                                                if (item.IsSome)
                                                    return itemProperty.GetValue(item.ReduceAllowingNull((object)null), null);
                                            } catch (InvalidOperationException e) {
                                                log.Error("InvalidOperationException on itemProperty.GetValue()", e);
                                            }
                                        }
                                    }
                                    {
                                        // The same search is repeated with public fields. It is
                                        // reached when the property search found no match or the
                                        // type has no ValueMember property.
                                        var itemField = item0Type.GetField(ValueMember);
                                        var displayField = item0Type.GetField(DisplayMember) ?? itemField;
                                        if (itemField != null) {
                                            try {
                                                var item = items.FirstOrNone(i => object.Equals(displayField.GetValue(i), formattedValue));
                                                if (item.IsSome)
                                                    return itemField.GetValue(item.ReduceAllowingNull((object)null));
                                            } catch (InvalidOperationException e) {
                                                log.Error("InvalidOperationException on itemField.GetValue()", e);
                                            }
                                        }
                                    }
                                }
                            } catch (Exception e)
                                when (e is ArgumentNullException || e is ArgumentException ||
                                      e is NotSupportedException || e is AmbiguousMatchException || e is TargetException ||
                                      e is TargetParameterCountException || e is TargetInvocationException ||
                                      e is MethodAccessException || e is FieldAccessException) {
                                // Reflection failures are logged and the method falls back to the
                                // text. One example is an item whose type differs from the first
                                // item's, which makes GetValue throw TargetException.
                                log.Error("Error in ParseFormattedValueImpl: " + e.Message, e);
                            }
                        }
                    }
                }
            }
            // If all else fails, assume it wasn't formatted in the first place.
            return formattedValue;
        }

        /// <summary>
        /// Logging wrapper around FindFormattedValueImpl, used by the text-change and validation
        /// hooks.
        /// </summary>
        protected int FindFormattedValue(string formattedValue) {
            var index = FindFormattedValueImpl(formattedValue);
            if (log.IsDebugEnabled)
                log.Debug("FindFormattedValue(" + formattedValue + ") => " + index.ToString());
            return index;
        }
        /// <summary>
        /// Linear search for the first item whose DisplayMember equals the text, returning its
        /// index or -1. Unlike ParseFormattedValueImpl, it uses each item's own type, and it tries
        /// a property before a field of the same name.
        /// </summary>
        protected int FindFormattedValueImpl(string formattedValue) {
            for (var i = 0; i < Items.Count; ++i) {
                var item = Items[i];
                {
                    DataRow dataRow;
                    {
                        var dataRowView = item as DataRowView;
                        dataRow = dataRowView != null ? dataRowView.Row : item as DataRow;
                    }
                    if (dataRow != null) {
                        // Rows, including the DataRowView items a bound DataTable supplies,
                        // compare the DisplayMember column with object.Equals, so only string
                        // columns can match.
                        if (object.Equals(dataRow[DisplayMember], formattedValue))
                            return i;
                    } else if (item != null) {
                        try {
                            var itemType = item.GetType();
                            {
                                var itemProperty = itemType.GetProperty(DisplayMember);
                                if (itemProperty != null &&
                                    Equals(itemProperty.GetValue(item, null), formattedValue))
                                    return i;
                            }
                            {
                                var itemField = itemType.GetField(DisplayMember);
                                if (itemField != null &&
                                    Equals(itemField.GetValue(item), formattedValue))
                                    return i;
                            }
                        } catch (Exception e)
                            when (e is ArgumentNullException || e is ArgumentException ||
                             e is NotSupportedException || e is AmbiguousMatchException || e is TargetException ||
                             e is TargetParameterCountException || e is TargetInvocationException ||
                             e is MethodAccessException || e is FieldAccessException) {
                            // A reflection error on one item is logged and the search continues
                            // with the next item.
                            log.Error("Error in FindFormattedValueImpl: " + e.Message + "\n" + e.StackTrace);
                        }
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// Returns the index of the item whose ValueMember equals value, or -1. The
        /// SelectedValueOrText setter calls it when SelectedValue leaves no selection.
        /// </summary>
        protected int FindValue(Object value) {
            if (Items.Count == 0)
                return -1;

            // The value may be a data row or something and not a number,
            // so take measures to avoid such problems.
            var item0type = Items[0].GetType();
            PropertyInfo itemProperty = null;
            FieldInfo itemField = null;
            String expectedValue = null;
            // Members are looked up once, from the first item's type, and reused for all items.
            // Rows need no reflection because they are indexed by column name.
            if (!(Items[0] is DataRowView) && !(Items[0] is DataRow)) {
                itemProperty = item0type.GetProperty(ValueMember);
                if (itemProperty == null)
                    itemField = item0type.GetField(ValueMember);
                // Non-row items are compared by text, so the value 7 (int) matches an item whose
                // property holds 7L or "7".
                expectedValue = ValueToString(value);
            }

            for (var i = 0; i < Items.Count; ++i) {
                var item = Items[i];
                {
                    DataRow dataRow;
                    {
                        var dataRowView = item as DataRowView;
                        dataRow = dataRowView != null ? dataRowView.Row : item as DataRow;
                    }
                    if (dataRow != null) {
                        // Rows compare with object.Equals, so the types must match exactly: a
                        // boxed int 7 does not equal a long 7 stored in the column.
                        if (object.Equals(dataRow[ValueMember], value))
                            return i;
                    } else if (item != null) {
                        try {
                            // A field is tried only when the first item's type had no ValueMember
                            // property.
                            if (itemProperty != null && String.Equals(ValueToString(itemProperty.GetValue(item, null)), expectedValue))
                                return i;
                            else if (itemField != null && String.Equals(ValueToString(itemField.GetValue(item)), expectedValue))
                                return i;
                        } catch (Exception e) {
                            // An error on one item is logged and the loop continues, for example
                            // when that item's type differs from the first item's.
                            log.Error("Error in FindValue: " + e.Message + "\n" + e.StackTrace);
                        }
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// When true, validation selects the item whose DisplayMember equals the typed text. The
        /// constructor sets the default to false.
        /// </summary>
        public Boolean ValidatingSetsSelectedIndex { get; set; }
        /// <summary>
        /// When true, every text change made while nothing is selected tries the same match. The
        /// default is false.
        /// </summary>
        public Boolean TextChangeSetsSelectedIndex { get; set; }

        protected override void OnTextChanged(EventArgs e) {
            // An existing selection is left alone, and a match must be exact. For example, typing
            // "Re" selects nothing until "Red" is complete.
            if (TextChangeSetsSelectedIndex && SelectedIndex == -1) {
                // Try to set the correct index.  We need to do this in case the user has no hot key and no mouse,
                //     in case we forgot to add some other handling, as some potential defensive programming, 
                //     and anyway we should always try to maintain the invariant that Text agrees with SelectedItem
                //     (except for some initial weirdness).
                // In case we set an incorrect value on purpose somewhere else (i.e., for error checking).
                var newselection = FindFormattedValue(Text);
                if (newselection != -1)
                    SelectedIndex = newselection;
            }
            // The base handler raises TextChanged after the selection attempt, so subscribers see
            // the updated SelectedIndex.
            base.OnTextChanged(e);
        }

        protected override void OnValidating(System.ComponentModel.CancelEventArgs e) {
            // The ValidatingSetsSelectedIndex is the flag protecting this better be a required flag.
            //  (including because we are calling OnSelectedValueOrTextChanged)
            Boolean didditwork = false;
            // When the text matches, setting SelectedIndex reports the change through
            // OnSelectedIndexChanged, so didditwork skips the explicit report below.
            if (ValidatingSetsSelectedIndex && SelectedIndex == -1) {
                var newselection = FindFormattedValue(Text);
                if (newselection != -1) {
                    SelectedIndex = newselection;
                    didditwork = true;
                }
            }
            // Otherwise validation reports free text or an unchanged selection, and the lastValue
            // check suppresses repeats.
            if (!didditwork)
                OnSelectedValueOrTextChanged(this, e);
            base.OnValidating(e);
        }

        protected override void OnSelectedIndexChanged(EventArgs e) {
            // While focused, a drop to no selection, such as when the user starts typing, is not
            // reported; the typed text is reported at validation instead. Without focus, for
            // example when the selection is set from code, it is reported at once.
            if (SelectedIndex != -1 || !Focused)
                OnSelectedValueOrTextChanged(this, e);
            base.OnSelectedIndexChanged(e);
        }

        protected override void OnSelectionChangeCommitted(EventArgs e) {
            // User commits are reported even when the index is unchanged, and lastValue filters
            // out duplicates.
            OnSelectedValueOrTextChanged(this, e);
            base.OnSelectionChangeCommitted(e);
        }

        public BindableAndParseableComboBox()
            : base() {
            // Both flags default to off, so by default only selection, commit and validation
            // events drive notifications.
            FormatProvider = System.Globalization.CultureInfo.CurrentCulture;
            ValidatingSetsSelectedIndex = false;
            TextChangeSetsSelectedIndex = false;
        }

        /// <summary>
        /// One logger is shared by all instances. Debug calls are guarded with IsDebugEnabled, so
        /// the message strings are not built when debug logging is off.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    }
}
