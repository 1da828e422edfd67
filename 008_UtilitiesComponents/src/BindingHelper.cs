/*
 * Connects one property of a bindable control to a data property through this helper's own Value,
 * and converts between the text shown and a typed TValue. BindControl points a WinForms Binding at
 * Value and hooks its Format, Parse and BindingComplete events and the control's Enter event.
 * Format renders Value with DisplayFormat. Parse trims the input, handles empty input, parses it
 * and runs OnCheckValue before the result is written back. On focus, OnEnter can redraw the text
 * with EditFormat and then place the selection. Each constructor assigns Options only after the
 * base constructor has run, then re-reads the value if the binding is already active.
 */
namespace Utilities.Components
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Immutable;
    using System.Diagnostics;
    using System.Globalization;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Reflection;
    using System.Security.Permissions;
    using System.Windows.Forms;
    using Utilities.Reflection;

    public class BindingHelper<TValue> : BindingHelperBase<TValue>
    {
        public BindingHelperOptions<TValue> Options { get; }
        /// <summary>
        /// Backing field for EmptyValue, seeded from the constructor arguments; the EmptyValue
        /// setter changes only this field and leaves Options.EmptyValue as it was.
        /// </summary>
        private TValue mEmptyValue;

        /// <summary>
        /// gets or sets a value to be used when the value is empty
        /// </summary>
        /// <remarks><see cref="BindingHelperOptions{TValue}.AllowEmpty"/> must be true to be considered</remarks>
        public TValue EmptyValue
        {
            get { return this.mEmptyValue; }
            set
            {
                // The control is re-read only on a real change, because Format compares data
                // against EmptyValue to decide whether to show empty text.
                if (!Equals(this.mEmptyValue, value))
                {
                    this.mEmptyValue = value;
                    CtrlBinding?.ReadValue();
                }
            }
        }
        /// <summary>
        /// Null when Options is null; ParseText then calls Parse with the text as its only
        /// argument.
        /// </summary>
        public IImmutableList<object> ParseParameters => Options?.ParseParameters;
        /// <summary>
        /// Formatstring for display in edit-mode
        /// </summary>
        /// <remarks>defaults to the string.Empty</remarks>
        public string EditFormat => Options?.EditFormat ?? string.Empty;
        /// <summary>
        /// Formatstring for display in non-edit mode
        /// </summary>
        /// <remarks>defaults to the string.Empty</remarks>
        public string DisplayFormat => Options?.DisplayFormat ?? string.Empty;
        #region ctor
        /// <summary>
        /// Initializing Constructor
        /// </summary>
        /// <param name="ctrl">Control to bind to the property</param>
        /// <param name="ctrlPropertyName">ControlType's property name to bind</param>
        /// <param name="data">The Instance of the Data object</param>
        /// <param name="dataPropertyName">name of the property in data</param>
        /// <param name="dataPropertyIndex">index of the property in the <paramref name="data"/> object</param>        
        /// <param name="displayFormat">format string for display in non-edit mode</param>
        /// <param name="editFormat">format string for display in edit mode</param>
        /// <param name="allowEmpty">whether an empty input is accepted</param>
        /// <param name="emptyValue">value used when the input is empty</param>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public BindingHelper(IBindableComponent ctrl, string ctrlPropertyName, object data, string dataPropertyName,
            int dataPropertyIndex, bool allowEmpty, TValue emptyValue, string displayFormat, string editFormat)
            : base(ctrl, ctrlPropertyName, DataSourceUpdateMode.OnValidation, data, dataPropertyName, dataPropertyIndex, emptyValue)
        {
            // The flat arguments are packed into a new options object, so EmptyValue ends up both
            // in Options and in mEmptyValue.
            Options = new BindingHelperOptions<TValue>(allowEmpty, emptyValue)
            {
                EditFormat = editFormat,
                DisplayFormat = displayFormat
            };
            this.mEmptyValue = emptyValue;
            // On a control that is already shown the base pushed the value before Options was
            // set, so it showed empty text; it is pushed again now.
            if (CtrlBinding.IsBinding)
            {
                CtrlBinding.ReadValue();
            }
        }

        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public BindingHelper(IBindableComponent ctrl, string ctrlPropertyName, object data, string dataPropertyName,
            int dataPropertyIndex, BindingHelperOptions<TValue> options)
            : base(ctrl, ctrlPropertyName, DataSourceUpdateMode.OnValidation, data, dataPropertyName, dataPropertyIndex, options.EmptyValue)
        {
            // options must not be null, since the base call already reads options.EmptyValue
            // before this body runs.
            Options = options;
            this.mEmptyValue = options.EmptyValue;
            if (CtrlBinding.IsBinding)
            {
                CtrlBinding.ReadValue();
            }
        }

        /// <summary>
        /// The control side is given directly, while the data side comes from the lambda; only the
        /// first BindingInfo returned for the lambda is used.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public BindingHelper(IBindableComponent ctrl, string ctrlPropertyName, Expression<Func<TValue>> dataPropertyLambda,
            BindingHelperOptions<TValue> options)
            : base(new BindingInfo<IBindableComponent>(ctrl, ctrlPropertyName), DataSourceUpdateMode.OnValidation, 
                  BindingUtils.GetBindingInfos<TValue>(dataPropertyLambda).First(), options.EmptyValue)
        {
            Options = options;
            this.mEmptyValue = options.EmptyValue;
            if (CtrlBinding.IsBinding)
            {
                CtrlBinding.ReadValue();
            }
        }

        /// <summary>
        /// Both sides come from lambdas; the control's BindingInfo is the first one returned and is
        /// cast to IBindableComponent.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public BindingHelper(Expression<Func<object>> ctrlPropertyLambda,
            Expression<Func<TValue>> dataPropertyLambda,
            BindingHelperOptions<TValue> options)
            : base(BindingUtils.GetBindingInfos<object>(ctrlPropertyLambda).First().Cast<IBindableComponent>(), DataSourceUpdateMode.OnValidation,
                BindingUtils.GetBindingInfos<TValue>(dataPropertyLambda).First(), options.EmptyValue)
        {
            this.Options = options;
            this.mEmptyValue = options.EmptyValue;
            if (CtrlBinding.IsBinding)
            {
                CtrlBinding.ReadValue();
            }
        }

        /// <summary>
        /// Only the member name is taken from the lambda; the data instance is still passed
        /// separately and the flat constructor does the work.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public BindingHelper(IBindableComponent ctrl, string ctrlPropertyName, object data, 
                    Expression<Func<TValue>> dataPropertyLambda,
                    int dataPropertyIndex, bool allowEmpty, TValue emptyValue, string displayFormat, string editFormat)
            : this(ctrl, ctrlPropertyName, data, ReflectionUtils.GetPropertyName(dataPropertyLambda),
                              dataPropertyIndex, allowEmpty, emptyValue, displayFormat, editFormat)
        {
        }

        /// <summary>
        /// Both property names are read from the lambdas, and construction continues in the
        /// flat-argument constructor.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public BindingHelper(IBindableComponent ctrl, Expression<Func<object>> ctrlPropertyLambda, 
            object data, Expression<Func<TValue>> dataPropertyLambda, 
                    int dataPropertyIndex, bool allowEmpty, TValue emptyValue, string displayFormat, string editFormat)
            : this(ctrl, ReflectionUtils.GetPropertyName(ctrlPropertyLambda), data, ReflectionUtils.GetPropertyName(dataPropertyLambda),
                              dataPropertyIndex, allowEmpty, emptyValue, displayFormat, editFormat)
        {
        }

        /// <summary>
        /// Resolves both property names from the lambdas and hands the ready options object to the
        /// options-based constructor.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public BindingHelper(IBindableComponent ctrl, Expression<Func<object>> ctrlPropertyLambda, 
            object data, Expression<Func<TValue>> dataPropertyLambda, int dataPropertyIndex, BindingHelperOptions<TValue> options)
            : this(ctrl, ReflectionUtils.GetPropertyName(ctrlPropertyLambda), data, ReflectionUtils.GetPropertyName(dataPropertyLambda),
                              dataPropertyIndex, options)
        {
        }
        #endregion
        #region Set Focus
        /// <summary>
        /// determines a control's text start and selection length
        /// </summary>
        /// <param name="ctrl">control to evaluate</param>
        private (int Start, int Length) GetSelection(Control ctrl)
        {
            // Only TextBox and ComboBox expose a selection here; any other control reports (0, 0).
            if (ctrl is TextBox ctrlTextBox)
            {
                return (ctrlTextBox.SelectionStart, ctrlTextBox.SelectionLength);
            }
            if (ctrl is ComboBox ctrlComboBox)
            {
                return (ctrlComboBox.SelectionStart, ctrlComboBox.SelectionLength);
            }
            return (0, 0);
        }
        /// <summary>
        /// sets a control's selection start and length
        /// </summary>
        /// <param name="ctrl">control to evaluate</param>
        /// <param name="start">control's selection start</param>
        /// <param name="length">control's selection length</param>
        protected virtual bool SetSelection(Control ctrl, int start, int length)
        {
            if (ctrl is TextBox ctrlTextBox)
            {
                ctrlTextBox.SelectionStart = start;
                ctrlTextBox.SelectionLength = length;
                return true;
            }
            // A DropDownList combo has no editable text, so its selection is left alone and false
            // is returned.
            if (ctrl is ComboBox ctrlComboBox && ctrlComboBox.DropDownStyle != ComboBoxStyle.DropDownList)
            {

                ctrlComboBox.SelectionStart = start;
                ctrlComboBox.SelectionLength = length;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Called with the control only when Options.SelectionMode is Custom.
        /// </summary>
        public Action<Control> CustomSelector { get; set; }
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        protected virtual void OnEnter(object sender, EventArgs e)
        {
            if (this.CtrlBinding == null || CtrlBinding.BindableComponent == null)
            {
                return;
            }
            Trace.WriteLine("OnEnter: Start");
            // True when the two formats differ, e.g. DisplayFormat "N2" and EditFormat "": the
            // text is then redrawn on entry.
            bool isSpecifiedComponentEdit = this.EditFormat != this.DisplayFormat;
            // Redrawing is skipped while validating or while the dirty flag from OnParseText is
            // set, so pending input is not overwritten; only a binding on Text is handled.
            if ((Status & (BindingHelperStates.IsValidating | BindingHelperStates.IsDirty)) == 0 && this.CtrlBinding.PropertyName == "Text")
            {
                if (isSpecifiedComponentEdit || Options.SelectionMode != SelectionMode.None)
                {
                    if (CtrlBinding.BindableComponent is Control ctrl)
                    {
                        (int selStart, int selLength) = GetSelection(ctrl);
                        if (isSpecifiedComponentEdit)
                        {
                            // Format returns empty text for null, or for EmptyValue when
                            // AllowEmpty is set, so focusing an empty field keeps it empty.
                            ctrl.Text = Format(Value, EditFormat);
                        }
                        switch (Options.SelectionMode)
                        {
                            case SelectionMode.None:
                                // With None, the old selection is restored only if the text was
                                // replaced; otherwise the control is left untouched.
                                if (isSpecifiedComponentEdit)
                                {
                                    SetSelection(ctrl, selStart, selLength);
                                }
                                break;
                            case SelectionMode.Start:
                                SetSelection(ctrl, 0, 0);
                                break;
                            case SelectionMode.End:
                                // Places the caret after the last character, e.g. text "12.50"
                                // gives start 5 and length 0.
                                SetSelection(ctrl, ctrl.Text.Length, 0);
                                break;
                            case SelectionMode.All:
                                SetSelection(ctrl, 0, ctrl.Text.Length);
                                break;
                            case SelectionMode.Custom:
                                this.CustomSelector?.Invoke(ctrl);
                                break;
                        }
                    }
                }
            }
        }

        #endregion

        #region Parse
        /// <summary>
        /// When set, receives the trimmed, non-empty text from OnParseText and replaces the
        /// reflection-based parsing entirely.
        /// </summary>
        public Func<string, TValue> CustomParser { get; set; }
        protected virtual TValue ParseText(string text)
        {
            if (this.CustomParser != null)
            {
                return this.CustomParser(text);
            }
            // A string needs no conversion, so the text is returned as it is.
            if (typeof(TValue) == typeof(string))
            {
                // no conversion needed
                return (TValue)Convert.ChangeType(text, typeof(string));
            }
            Type valueType = typeof(TValue);
            // For a Nullable<T>, the static Parse of the underlying type is used, e.g. int? calls
            // int.Parse.
            Type underlying = Nullable.GetUnderlyingType(valueType);
            if (underlying != null)
            {
                valueType = underlying;
            }
            object[] parameters;
            // The text is always the first argument, followed by ParseParameters in order; e.g.
            // [NumberStyles.Any] calls Parse(text, NumberStyles.Any). InvokeMember chooses the
            // public static Parse overload that matches these arguments.
            if (ParseParameters == null || ParseParameters.Count == 0)
            {
                parameters = new object[] { text };
            }
            else
            {
                parameters = new object[ParseParameters.Count + 1];
                parameters[0] = text;
                for (int i = 0; i < ParseParameters.Count; i++)
                {
                    parameters[i + 1] = ParseParameters[i];
                }
            }
            try
            {
                // invocation of the parse-method with reflection
                return (TValue)(valueType.InvokeMember(
                            "Parse",
                            BindingFlags.Static | BindingFlags.Public | BindingFlags.InvokeMethod,
                            null,
                            null,
                            parameters,
                            CultureInfo.CurrentCulture));
            }
            catch (Exception ex)
            {
                // Reflection wraps an exception thrown inside Parse in a
                // TargetInvocationException; the inner one, such as a FormatException, is thrown
                // instead.
                if (ex.InnerException != null)
                {
                    throw ex.InnerException;
                }
                throw;
            }
        }

        /// <summary>
        /// Parse handler of the binding that turns control input into a checked TValue and stores
        /// it in e.Value; throwing here rejects the input.
        /// </summary>
        public virtual void OnParseText(object sender, ConvertEventArgs e)
        {
            if (e == null)
            {
                return;
            }
            // This is Required otherwise class object won't be able to be edited
            if (e.Value == null && typeof(TValue).IsClass && typeof(TValue) != typeof(string))
            {
                return;
            }

            // A value that is already a TValue, other than a string, is passed through without
            // parsing or checking.
            if (e.Value != null && e.Value is TValue && typeof(TValue) != typeof(string))
            {
                return;
            }
            // The dirty flag is cleared only at the end, so it stays set if parsing or checking
            // throws, and OnEnter then leaves the text alone.
            Status |= BindingHelperStates.IsDirty;
            // since the dirty flag is set, the format function will not change the Control's text
            string strValue = (e.Value as string) ?? string.Empty;
            if (Options.TrimStart)
            {
                strValue = strValue.TrimStart();
            }
            if (Options.TrimEnd)
            {
                strValue = strValue.TrimEnd();
            }

            TValue parsedValue;
            // Checked after trimming, so "   " with TrimStart or TrimEnd counts as empty.
            if (string.IsNullOrEmpty(strValue))
            {
                if (!Options.AllowEmpty)
                {
                    // Throws a message that indicates that the value is empty. User has to put a value.
                    throw new FormatException("Sie müssen einen Wert eingeben");
                }
                // Uses the helper's EmptyValue, which may differ from Options.EmptyValue after the
                // setter has run.
                parsedValue = EmptyValue;
            }
            else
            {
                parsedValue = ParseText(strValue);
            }
            // OnCheckValue can cancel, attach an exception, or replace the value through
            // CheckedValue.
            var cev = new CheckValueEventArgs<TValue>(parsedValue);
            OnCheckValue(this, cev);
            if (cev.Cancel || cev.Exception != null)
            {
                if (cev.Exception == null)
                {
                    // Throws a message that indicates that the user put wrong format of value
                    throw new ArgumentException("Wert entspricht nicht den Eingabekriterien");
                }
                // Throws a message that indicates that the user put wrong format of value
                throw cev.Exception;
            }
            // The checked value, not the parsed one, is written back, because the check may have
            // changed it.
            e.Value = cev.CheckedValue;
            // reset dirty flag
            Status &= ~BindingHelperStates.IsDirty;
        }
        #endregion

        #region Format
        /// <summary>
        /// When set, takes over every case, including null data and EmptyValue, with the format
        /// passed through unchanged.
        /// </summary>
        public Func<TValue, string, string> CustomFormatter { get; set; }
        protected virtual string Format(TValue data, string fmt)
        {
            if (this.CustomFormatter != null)
            {
                return CustomFormatter.Invoke(data, fmt);
            }
            // Order of empty results: null data, then no Options, then data equal to EmptyValue
            // with AllowEmpty; e.g. AllowEmpty, EmptyValue 0 and data 0 give "".
            if (data == null)
            {
                return string.Empty;
            }
            if (Options == null)
            {
                return string.Empty;
            }
            if (Options.AllowEmpty && EqualityComparer<TValue>.Default.Equals(data, this.EmptyValue))
            {
                return string.Empty;
            }

            // IFormattable values use the current culture, e.g. 1234.5 with "N2" gives "1,234.50"
            // under en-US.
            if (data is IFormattable fo)
            {
                return fo.ToString(fmt, CultureInfo.CurrentCulture);
            }
            // must be even true for string!
            return data.ToString();
        }
        protected virtual void OnFormatText(object sender, ConvertEventArgs e)
        {
            if (e == null)
            {
                return;
            }
            // Display mode always uses DisplayFormat; the edit format is applied only by OnEnter.
            e.Value = Format((TValue)e.Value, DisplayFormat);
        }
        #endregion
        #region UnBindControl
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        protected override void UnBindControl()
        {
            // The Enter handler that BindControl attached is removed before the base unbinding
            // runs.
            if (CtrlBinding != null && CtrlBinding.Control != null)
            {
                CtrlBinding.Control.Enter -= OnEnter;
            }
            base.UnBindControl();
        }
        #endregion
        #region BindControl
        protected override void BindControl(IBindableComponent ctrl, string ctrlPropertyName, DataSourceUpdateMode mode)
        {
            if (ctrl == null)
            {
                throw new ArgumentNullException(nameof(ctrl));
            }
            // The binding source is this helper's Value, not the data object, so each transfer
            // passes through OnFormatText and OnParseText; FormattingEnabled is also set
            // explicitly on the binding.
            this.CtrlBinding = new Binding(ctrlPropertyName, this, nameof(Value), true, mode) { FormattingEnabled = true }; // Mono drops the constructor's formattingEnabled
            this.CtrlBinding.Format += OnFormatText;
            this.CtrlBinding.Parse += OnParseText;
            this.CtrlBinding.BindingComplete += OnBindingComplete;

            ctrl.DataBindings.Add(CtrlBinding);
            // OnEnter is hooked only when the component is a Control, because the selection logic
            // needs one.
            if (ctrl is Control c)
            {
                c.Enter += OnEnter;
            }
        }
        #endregion
    }
}
