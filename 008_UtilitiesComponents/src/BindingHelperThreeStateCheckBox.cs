/*
 * Binds a CheckBox's CheckState to a value of type TValue, using three value lists that mean
 * checked, unchecked and indeterminate. The Format handler turns the bound value into a CheckState
 * and the Parse handler turns a CheckState back into a value. bool and bool? are converted
 * directly and never consult the lists. The constructors store the lists and pass the base a
 * default computed from the list matching the default check state.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Linq.Expressions;
using System.Globalization;
using System.Security.Permissions;
using System.Windows.Forms;
using Utilities.Reflection;

namespace Utilities.Components {

    /// <summary>
    /// The lists are public and settable. Parsing and formatting read them at every conversion, so
    /// replacing a list changes later conversions.
    /// </summary>
    public class BindingHelperThreeStateCheckBox<TValue> : BindingHelperBase<TValue> {

        public ImmutableArray<TValue> TrueValues { get; set; }
        public ImmutableArray<TValue> FalseValues { get; set; }
        public ImmutableArray<TValue> IndeterminateValues { get; set; }
        public CheckState DefaultCheckState { get; set; }

        /// <summary>
        /// Ignores ctrlPropertyName and mode. It always binds CheckState to Value with formatting
        /// enabled, so the Format and Parse handlers run on every transfer in both directions.
        /// </summary>
        protected override void BindControl(IBindableComponent ctrl, string ctrlPropertyName, DataSourceUpdateMode mode) {
            if(ctrl == null) {
                throw new ArgumentNullException("ctrl");
            }
            CtrlBinding = new Binding("CheckState", this, "Value", true,
                DataSourceUpdateMode.OnPropertyChanged, string.Empty);
            CtrlBinding.Format += this.OnFormatCheckState;
            CtrlBinding.Parse += this.OnParseCheckState;
            CtrlBinding.BindingComplete += this.OnBindingComplete;
            ctrl.DataBindings.Add(CtrlBinding);
        }

        /// <summary>
        /// The lambda passed to Reduce picks the first element of the list matching
        /// defaultCheckState. First throws InvalidOperationException if that list is empty when the
        /// lambda is evaluated.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public BindingHelperThreeStateCheckBox(CheckBox ctrl, object boundObj,
                                      string propertyName, int propertyIndex,
                                      IEnumerable<TValue> trueValues,
                                      IEnumerable<TValue> falseValues,
                                      IEnumerable<TValue> indeterminateValues,
                                      CheckState defaultCheckState,
                                      OptionalValueStruct<TValue> defaultValue = default(OptionalValueStruct<TValue>))
            : base(ctrl, "CheckState", DataSourceUpdateMode.OnPropertyChanged, boundObj, propertyName, propertyIndex, 
            defaultValue.Reduce(() =>
                   defaultCheckState switch { 
                       CheckState.Unchecked => falseValues.First()
                       ,CheckState.Checked => trueValues.First()
                       ,_ => indeterminateValues.First()
                   })
             ) {
            this.DefaultCheckState = defaultCheckState;
            this.TrueValues = trueValues.ToImmutableArray();
            this.FalseValues = falseValues.ToImmutableArray();
            this.IndeterminateValues = indeterminateValues.ToImmutableArray();
        }

        /// <summary>
        /// Takes the property name from the lambda and always uses property index 0.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public BindingHelperThreeStateCheckBox(CheckBox ctrl, object boundObj,
                                               Expression<Func<TValue>> propertyLambda,
                                               IEnumerable<TValue> trueValues,
                                               IEnumerable<TValue> falseValues,
                                               IEnumerable<TValue> indeterminateValues,
                                               CheckState defaultCheckState,
                                               OptionalValueStruct<TValue> defaultValue = default(OptionalValueStruct<TValue>))
            : this(ctrl, boundObj, ReflectionUtils.GetPropertyName(propertyLambda), 0, trueValues, falseValues, indeterminateValues, defaultCheckState, defaultValue) {
        }

        /// <summary>
        /// For bool, only Checked maps to true, so Indeterminate becomes false. For bool?,
        /// Indeterminate maps to null. Other types take the first entry of the list for the state.
        /// </summary>
        public virtual void OnParseCheckState(object sender, ConvertEventArgs e) {
            if(e == null) {
                return;
            }
            CheckState state = (CheckState)e.Value;
            if (typeof(TValue) == typeof(bool)) {
                e.Value = state == CheckState.Checked;
                return;
            }
            if(typeof(TValue) == typeof(bool?)) {
                if(state == CheckState.Indeterminate) {
                    e.Value = null;
                } else if(state == CheckState.Checked) {
                    e.Value = true;
                } else {
                    e.Value = false;
                }
                return;
            }
            if(state == CheckState.Checked) {
                if(this.TrueValues.Length > 0) {
                    e.Value = this.TrueValues[0];
                    return;
                }
            } else if(state == CheckState.Unchecked) {
                if(this.FalseValues.Length > 0) {
                    e.Value = this.FalseValues[0];
                    return;
                }
            } else {
                if (this.IndeterminateValues.Length > 0) {
                    e.Value = this.IndeterminateValues[0];
                    return;
                }
            }
            // Reached only when the matching list is empty. The state becomes true, false or null
            // and is converted with Convert.ChangeType; for example, TValue int with Checked and
            // no TrueValues yields 1.
            bool? b = null;
            if(state != CheckState.Indeterminate) {
                b = state == CheckState.Checked;
            }
            Status |= BindingHelperStates.IsDirty;
            e.Value = ((TValue)Convert.ChangeType(b, typeof(TValue), CultureInfo.InvariantCulture));
            Status &= ~BindingHelperStates.IsDirty;
        }

        /// <summary>
        /// Lists are searched in the order true, false, indeterminate, so a value in two lists
        /// takes the first match. Values in no list fall through to Convert.ToBoolean: an int 0
        /// gives Unchecked, 5 gives Checked, and null gives Unchecked.
        /// </summary>
        public virtual void OnFormatCheckState(object sender, ConvertEventArgs e) {
            if(e == null) {
                return;
            }

            if(typeof(TValue) == typeof(bool)) {
                bool b = (bool)e.Value;
                e.Value = b ? CheckState.Checked : CheckState.Unchecked;
                return;
            }
            if(typeof(TValue) == typeof(bool?)) {
                // A null bool? shows as Indeterminate.
                bool? b = (bool?)e.Value;
                if(b != null) {
                    e.Value = b.Value ? CheckState.Checked : CheckState.Unchecked;
                } else {
                    e.Value = CheckState.Indeterminate;
                }
                return;
            }

            object v = e.Value;
            if(v is TValue) {
                var val = (TValue)v;
                if(this.TrueValues.Contains(val)) {
                    e.Value = CheckState.Checked;
                    return;
                }
                if(this.FalseValues.Contains(val)) {
                    e.Value = CheckState.Unchecked;
                    return;
                }
                if(this.IndeterminateValues.Contains(val)) {
                    e.Value = CheckState.Indeterminate;
                    return;
                }
            }
            try {
                // The boolean result is mapped to Checked or Unchecked.
                e.Value = Convert.ToBoolean(e.Value, CultureInfo.InvariantCulture) ? CheckState.Checked : CheckState.Unchecked;
            } catch(InvalidCastException) {
                // Values that cannot be cast to bool show the configured DefaultCheckState.
                e.Value = this.DefaultCheckState;
            }
        }
    }
}
