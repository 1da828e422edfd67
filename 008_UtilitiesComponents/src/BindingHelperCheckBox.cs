/*
 * Binds a CheckBox's Checked state to a value of any type TValue. The value shown in the box is
 * turned into a bool by the Format handler, and the box's bool is turned back into a TValue by the
 * Parse handler. Both handlers use lists of values that count as checked and as unchecked, plus a
 * default check state. The static Create builds the plain bool case, with true as the only checked
 * value and false as the only unchecked one.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using Utilities.Components;
using System.Collections.Immutable;
using log4net;
using System.Linq.Expressions;
using System.Globalization;
using Utilities;
using Utilities.Collections;
using Utilities.Reflection;
using System.Security.Permissions;





namespace Utilities.Components
  {
    public class BindingHelperCheckBox<TValue> : BindingHelperBase<TValue>
      {
        /// <summary>
        /// Values shown as checked; the first one is what a checked box writes back.
        /// </summary>
        public ImmutableArray<TValue> TrueValues { get; set; }
        public ImmutableArray<TValue> FalseValues { get; set; }
        /// <summary>
        /// Check state shown for values that match neither list and cannot be converted to bool.
        /// </summary>
        public bool DefaultCheckState { get; set; }

        #region BindingHelperBase Members

        /// <summary>
        /// The ctrlPropertyName and mode arguments are not used here: the binding always targets
        /// "Checked" with OnPropertyChanged, and Format, Parse and BindingComplete are hooked
        /// before the binding is added to the control.
        /// </summary>
        protected override void BindControl (IBindableComponent ctrl, string ctrlPropertyName, DataSourceUpdateMode mode) {
            if (ctrl == null) throw new ArgumentNullException (nameof (ctrl));
            CtrlBinding = new Binding ("Checked", this, nameof(Value), false, DataSourceUpdateMode.OnPropertyChanged);
            CtrlBinding.Format += OnFormatChecked;
            CtrlBinding.Parse += OnParseChecked;
            CtrlBinding.BindingComplete += OnBindingComplete;
            ctrl.DataBindings.Add (CtrlBinding);
            }
        #endregion

        #region ctors

        [SecurityPermission (SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public BindingHelperCheckBox (CheckBox ctrl, object data, string dataPropertyName, IEnumerable<TValue> trueValues, IEnumerable<TValue> falseValues, bool defaultCheckState, OptionalValueStruct<TValue> defaultValue=default) :
          base (ctrl, "Checked", DataSourceUpdateMode.OnPropertyChanged, data, dataPropertyName, 0, defaultValue: defaultValue.Reduce(defaultCheckState? trueValues.First() : falseValues.First())) {
            TrueValues = trueValues.ToImmutableArray();
            FalseValues = falseValues.ToImmutableArray();
            DefaultCheckState = defaultCheckState;
            }

        public BindingHelperCheckBox (CheckBox ctrl, object data, string dataPropertyName, int dataPropertyIndex, IEnumerable<TValue> trueValues, IEnumerable<TValue> falseValues, bool defaultCheckState, OptionalValueStruct<TValue> defaultValue=default) :
          base (ctrl, "Checked", DataSourceUpdateMode.OnPropertyChanged, data, dataPropertyName, dataPropertyIndex, defaultValue: defaultValue.Reduce(defaultCheckState ? trueValues.First() : falseValues.First())) {
            TrueValues = trueValues.ToImmutableArray();
            FalseValues = falseValues.ToImmutableArray();
            DefaultCheckState = defaultCheckState;
            }

        #endregion

        #region Helper methods

        protected virtual void OnParseChecked (object sender, ConvertEventArgs e) {
            if (e == null) return;
            // For bool and bool? the checkbox's bool passes through unchanged.
            if (typeof(TValue) == typeof (bool) && e.Value is bool)
                return;
            if (typeof (TValue)==typeof (bool?) && e.Value is bool)
                return;
            // A bool maps to the first entry of the matching list; if that list is empty it falls
            // through to a general conversion.
            if (e.Value is bool bValue) {
                if (bValue) {
                    if (TrueValues.Length > 0) {
                        e.Value = TrueValues [0];
                        return;
                        }
                    }
                else if (FalseValues.Length > 0) {
                    e.Value = FalseValues [0];
                    return;
                    }
                }

            // IsDirty is set only for the duration of the ChangeType conversion.
            Status |= BindingHelperStates.IsDirty;
            e.Value = (TValue)System.Convert.ChangeType (e.Value, typeof (TValue), CultureInfo.InvariantCulture);
            Status &= ~BindingHelperStates.IsDirty;
            }

        protected virtual void OnFormatChecked (object sender, ConvertEventArgs e) {
            if (e == null) return;
            if (typeof(TValue) == typeof(bool)) {
                e.Value = e.Value;
                return;
                }
            if (typeof (TValue) == typeof (bool?)) {
                // A null bool? shows as DefaultCheckState.
                var v = (bool?) e.Value;
                e.Value = v.HasValue ? v.GetValueOrDefault (DefaultCheckState) : DefaultCheckState;
                return;
                }
            if (e.Value is TValue cv) { // this shortcut is necessary, as Convert.ToBoolean will fail on DayOfWeek set, always returning false
                // For example, with TValue DayOfWeek and TrueValues of Saturday and Sunday, Sunday
                // shows as checked.
                if (TrueValues.Contains (cv)) {
                    e.Value = true;
                    return;
                    }
                else if (FalseValues.Contains (cv)) {
                    e.Value = false;
                    return;
                    }
                }

            // Values found in neither list fall back to Convert.ToBoolean; a value it cannot
            // convert shows DefaultCheckState.
            try {
                e.Value = System.Convert.ToBoolean (e.Value, CultureInfo.InvariantCulture);
                return;
                }
            catch (System.InvalidCastException) {
                e.Value = DefaultCheckState;
                return;
                }
            catch (System.FormatException) {
                e.Value = DefaultCheckState;
                return;
                }
            }

        #endregion
        }
    public static class BindingHelperCheckBox
      {
        /// <summary>
        /// Convenience factory for a bool property, with defaultValue as the default check state.
        /// </summary>
        public static BindingHelperCheckBox<bool> Create (CheckBox control, object dataObject, string propertyName, bool defaultValue=false) {
            return new BindingHelperCheckBox<bool> (control, dataObject, propertyName, new [] { true }, new [] { false }, defaultValue);
            }
        }
      }
