/*
 * Keeps one value of type TValue in step with a property of a bound data object on one side and
 * with a WinForms control binding on the other. The constructor calls ChangeDataBinding and then
 * ChangeControlBinding, so Value is already read from the data object when the control binding is
 * added. BindObject resolves the property, picks getter and setter delegates, reads the first
 * value and subscribes to PropertyChanged and ListChanged, and those handlers pull fresh values
 * through DataToValue. The Status flags are shared state: while DataToValue runs, the Value setter
 * does not report a user change. Dispose detaches both sides.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Reflection;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Security.Permissions;
using log4net;
using Utilities;
using System.Linq.Expressions;
using Utilities.Reflection;
using Utilities.IO;
using Utilities.Collections;
using System.Linq;
using System.Collections;
using System.Collections.Generic;



namespace Utilities.Components
    {
    public abstract class BindingHelperBase<TDataSource, TValue> : BindingHelperBase, IBindingHelper, IDisposable
      {
        /// <summary>
        /// Backing store for Value; ValueToData writes this field, not the property.
        /// </summary>
        private TValue mValue;
       
        /// <summary>
        /// True when the bound property's type has an int-indexed Item property, so the default
        /// delegates read and write one element at PropertyIndex.
        /// </summary>
        private bool isList;
        private Func<TDataSource, TValue> dataGetter;
        private Action<TDataSource, TValue> dataSetter;
        private bool isDisposed;
        /// <summary>
        /// The IBindingList currently held by the bound property, kept so ListChanged can be moved
        /// over when the property's list is replaced.
        /// </summary>
        private IBindingList boundList;

        #region BindingHelperBase Members

        [MemberNotNull (nameof (CtrlBinding))]
        protected abstract void BindControl (IBindableComponent ctrl, string ctrlPropertyName, DataSourceUpdateMode mode);
        public virtual IEnumerable<IBindableComponent> BindableComponents
          {
            [SecurityPermission (SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
            get {
                // Yields nothing when no control binding or component is attached, otherwise
                // exactly the one bound component.
                return (CtrlBinding == null || CtrlBinding.BindableComponent == null) ? Enumerable.Empty<IBindableComponent>() : EnumerableUtils.AsSingleton (CtrlBinding.BindableComponent);
              }
          }

        public virtual DataSourceUpdateMode UpdateMode {
            // Reports Never when no control binding exists; the setter likewise does nothing in
            // that case.
            get { return (CtrlBinding == null) ? DataSourceUpdateMode.Never : CtrlBinding.DataSourceUpdateMode; }
            set {
                if (CtrlBinding == null) return;
                if (CtrlBinding.DataSourceUpdateMode != value) {
                    CtrlBinding.DataSourceUpdateMode = value;
                    }
                }
            }
        #endregion

        #region Helper properties
        /// <summary>
        /// Binding whose data source is this helper's Value property, created by the derived
        /// BindControl.
        /// </summary>
        protected Binding CtrlBinding { get; set; }                             // binding from control to here
        protected DataBinding DataBinding { get; set; }                         // binding from here to control

        protected TDataSource BoundObject {
            get {
                // The bound object only if it is a TDataSource; otherwise default, which makes the
                // read and write methods return early.
                return DataBinding?.BoundObject is TDataSource result ? result : default;
                }
            }
        protected PropertyInfo PropertyInfo {
            get { return DataBinding?.PropertyInfo; }
            }
        protected int PropertyIndex {
            // Falls back to 0 when no data binding is set.
            get { return DataBinding?.PropertyIndex ?? 0; }
            }

        protected BindingHelperStates Status { get; set; }
        #endregion

        #region BindingHelperBase implementation
        public virtual TValue Value {
            get { return mValue; }
            set {
                // Only a real change, by object.Equals, stores the value and raises notifications;
                // setting the same value again is silent.
                if (!object.Equals (mValue, value)) {
                    mValue = value;
                    OnValueChanged (this, EventArgs.Empty);
                    // Changes made by DataToValue are skipped here. Other changes count as user
                    // input only when the call stack, skipping this frame, contains the WinForms
                    // BindToObject.SetValue frame, i.e. the control binding pushed the value.
                    if ((Status & BindingHelperStates.ReadingValueFromBoundObject) == 0) {
                        var stackTrace = new System.Diagnostics.StackTrace (1).ToString();
                        if (log.IsDebugEnabled)
                            log.Debug (stackTrace);
                        if (stackTrace.Contains ("System.Windows.Forms.BindToObject.SetValue"))
                            OnValueChangedByUser (this, EventArgs.Empty);
                        }
                    }
                }
            }

        public event CheckValueEventHandler<TValue> CheckValue;
        protected virtual void OnCheckValue (object sender, CheckValueEventArgs<TValue> args) { CheckValue?.Invoke (sender, args); }

        public BindingHelperFlags Flags { get; set; }

        #endregion





        /// <summary>
        /// Callback used to show binding errors; by default UserQueryUtils.StdDisplayMessage.
        /// </summary>
        private DisplayMessageCallback DisplayMessage { get; set; } = UserQueryUtils.StdDisplayMessage;

        #region ctors
        [SecurityPermission (SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        protected BindingHelperBase (IBindableComponent ctrl, string ctrlPropertyName, DataSourceUpdateMode mode, TDataSource boundObj, string propertyName, int propertyIndex = 0, Func<TDataSource, TValue> getter = null, Action<TDataSource, TValue> setter = null) {
            ChangeDataBinding (boundObj, propertyName, propertyIndex, getter, setter);
            ChangeControlBinding (ctrl, ctrlPropertyName, mode);
            }

        #endregion

        #region Event handler

        [SecurityPermission (SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        protected virtual void OnBindingComplete (object sender, BindingCompleteEventArgs e) {
            if (e == null) return;
            // IsValidating stays set only while the error message is shown.
            Status |= BindingHelperStates.IsValidating;
            if (e.BindingCompleteState != BindingCompleteState.Success)
                DisplayMessage?.Invoke (new UserQueryInfos (e.ErrorText, ForceParameterNames.None, "Fehleingabe", UserQueryKind.Alert, UserQueryResponse.OK));
            Status &= ~BindingHelperStates.IsValidating;
            }


        #endregion

        #region Binding methods

        /// <summary>
        /// Re-reads the bound object into Value, and the control binding then passes it on to the
        /// control.
        /// </summary>
        public void FlushToControl () { DataToValue(); }

        protected virtual void DataToValue () {
            // Each of these returns quietly when no object, property or getter is set, leaving
            // Value as it was.
            if (BoundObject == null) return;
            if (PropertyInfo == null) return;
            if (dataGetter == null) return;
            // The flag stops the Value setter from treating this read as a user edit; it is
            // cleared in finally even when the getter throws.
            Status |= BindingHelperStates.ReadingValueFromBoundObject;
            try {
                Value = dataGetter (BoundObject);
                }
            catch {
                // Logs the list flag, property type, property name and index before the exception
                // is rethrown.
                log.Error (string.Format (CultureInfo.CurrentCulture, "{0}\n{1}\n{2}\n{3}", isList, PropertyInfo.PropertyType.Name, PropertyInfo.Name, PropertyIndex));
                throw;
                }
            finally {
                Status &= ~BindingHelperStates.ReadingValueFromBoundObject;
                }
            }

        protected virtual void ValueToData () {
            if (BoundObject == null) return;
            if (PropertyInfo == null) return;
            if (dataSetter == null) return;
            Status |= BindingHelperStates.WritingValueToBoundObject;
            try {
                // Writes the stored field directly, so no Value change notification is raised
                // here.
                dataSetter (BoundObject, mValue);
                }
            catch {
                log.Error (string.Format (CultureInfo.CurrentCulture, "{0}\n{1}\n{2}\n{3}", isList, PropertyInfo.PropertyType.Name, PropertyInfo.Name, PropertyIndex));
                throw;
                }
            finally {
                Status &= ~BindingHelperStates.WritingValueToBoundObject;
                }
            }

        public void FlushToData () {
            // With a control binding, WriteValue pushes the control's value into this helper's
            // Value through the binding's Parse step. Without one, the current value is written
            // straight to the bound object.
            if (CtrlBinding != null)
                CtrlBinding.WriteValue();
            else
                ValueToData();
            }

        /// <summary>
        /// Explicit interface view of Value, boxed as object.
        /// </summary>
        object IBindingHelper.Value => Value;
        #endregion

        [MemberNotNull (nameof (CtrlBinding))]
        [SecurityPermission (SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public void ChangeControlBinding (IBindableComponent ctrl, string propertyName, DataSourceUpdateMode mode) {
            // The old binding is removed from its control before BindControl creates and attaches
            // the new one.
            UnBindControl();
            BindControl (ctrl, propertyName, mode);
            }

        [SecurityPermission (SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        protected virtual void UnBindControl () {
            // Removes the binding from its component's DataBindings; CtrlBinding itself keeps the
            // old reference until BindControl replaces it.
            if (CtrlBinding?.BindableComponent!=null)
                CtrlBinding.BindableComponent.DataBindings.Remove (CtrlBinding);
            }

        #region Helpers
        protected virtual void BindObject (TDataSource boundObj,  string propertyName, int index, Func<TDataSource, TValue> getter, Action<TDataSource, TValue> setter) {
            // A null propertyName throws even when boundObj is null.
            if (propertyName == null) throw new ArgumentNullException (nameof (propertyName));

            // A null boundObj leaves DataBinding null, and nothing else below runs.
            DataBinding = boundObj == null ? null : new DataBinding (boundObj, propertyName, index);

            if (DataBinding != null) {
                var item = DataBinding.PropertyInfo.PropertyType.GetProperty ("Item");
                var parms = item?.GetIndexParameters();
                // For example a property of type List<string> has an Item indexer taking one int,
                // so isList is true; a string property yields false.
                isList = item != null && parms != null && parms.Length == 1 && parms [0].ParameterType==typeof(int);
                // Caller-supplied delegates win over the reflection defaults. The default lambdas
                // read DataBinding and PropertyIndex on each call, so they follow the current
                // binding.
                if (setter != null)
                    dataSetter = setter;
                else
                if (isList)
                    dataSetter = (o, v) => {
                        var obj = DataBinding.PropertyInfo.GetValue (o, null);
                        obj.GetType().GetProperty ("Item").SetValue (obj, v, new object [] { PropertyIndex });
                        };
                else
                    dataSetter = (o, v) => DataBinding.PropertyInfo.SetValue (o, v, null);

                if (getter != null)
                    dataGetter = getter;
                else
                if (isList)
                    dataGetter = o => {
                        var obj = DataBinding.PropertyInfo.GetValue (o, null);
                        return (TValue) obj.GetType().GetProperty ("Item").GetValue (obj, new object [] { PropertyIndex });
                        };
                else
                    dataGetter = o => (TValue)DataBinding.PropertyInfo.GetValue (o, null);

                // Initial pull of the bound value, done before the change handlers are attached.
                DataToValue();

                if (BoundObject is INotifyPropertyChanged npc)
                    npc.PropertyChanged += OnDataPropertyChanged;

                // Only a property value that is an IBindingList gets ListChanged tracking.
                boundList = DataBinding.PropertyInfo.GetValue (BoundObject, null) as IBindingList;
                if (boundList != null)
                    boundList.ListChanged += OnDataListChanged;
                }
            }

        protected virtual void OnDataPropertyChanged (object sender, PropertyChangedEventArgs e) {
            if (e == null) return;
            if (BoundObject == null) return;
            if (PropertyInfo == null) return;
            // A change of the whole property re-checks whether the list instance was replaced and
            // moves the ListChanged subscription to the new list before re-reading.
            if (e.PropertyName == PropertyInfo.Name) {
                var newList = PropertyInfo.GetValue (BoundObject, null) as IBindingList;
                if (!ReferenceEquals (newList, boundList)) {
                    if (boundList != null) boundList.ListChanged -= OnDataListChanged;
                    boundList = newList;
                    if (boundList != null) boundList.ListChanged += OnDataListChanged;
                    }
                DataToValue();
                }
            else if (e.PropertyName == PropertyInfo.Name + "[" + PropertyIndex.ToString (CultureInfo.InvariantCulture) + "]")
                DataToValue();
            }

        protected void OnDataListChanged (object sender, ListChangedEventArgs e) {
            if (e == null) return;
            // Only an ItemChanged at exactly PropertyIndex triggers a re-read; e.g. with
            // PropertyIndex 3, a change at index 3 re-reads, while added, deleted or other indices
            // are ignored.
            if (e.ListChangedType == ListChangedType.ItemChanged && e.NewIndex == PropertyIndex)
                DataToValue();
            }

        /// <summary>
        /// Detaches the handlers and clears DataBinding, but only when an object and property are
        /// currently bound.
        /// </summary>
        protected void UnBindObject () {
            if (BoundObject != null && PropertyInfo != null) {
                if (BoundObject is INotifyPropertyChanged npc)
                    npc.PropertyChanged -= OnDataPropertyChanged;

                if (PropertyInfo.GetValue (BoundObject, null) is IBindingList bl)
                    bl.ListChanged -= OnDataListChanged;

                DataBinding = null;
                }
            }

        /// <summary>
        /// Replaces the data side: detach from the old object, then bind, read and subscribe to the
        /// new one.
        /// </summary>
        public void ChangeDataBinding (TDataSource dataSource, string propertyName, int propertyIndex = 0, Func<TDataSource, TValue> getter = null, Action<TDataSource, TValue> setter = null) {
            UnBindObject();
            BindObject (dataSource, propertyName, propertyIndex, getter, setter);
            }

        #endregion

        #region convenience
        [SecurityPermission (SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public void ChangeControlBinding<TProperty> (IBindableComponent ctrl, Expression<Func<TProperty>> propertyLambda, DataSourceUpdateMode mode) {
            // Resolves the property name from the lambda through ReflectionUtils.GetPropertyName
            // and binds by that name.
            ChangeControlBinding (ctrl, ReflectionUtils.GetPropertyName (propertyLambda), mode);
            }

        [SecurityPermission (SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public void ChangeDataBinding<TProperty> (TDataSource dataSource, Expression<Func<TProperty>> propertyLambda, int propertyIndex = 0, Func<TDataSource, TValue> getter = null, Action<TDataSource, TValue> setter = null) {
            ChangeDataBinding (dataSource, ReflectionUtils.GetPropertyName (propertyLambda), propertyIndex, getter, setter);
            }
        #endregion

        #region IDispose Members

        [SecurityPermission (SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        protected override void Dispose (bool disposing) {
            try {
                // Cleanup runs only on the first call with disposing true; base.Dispose runs in
                // every case through finally.
                if (!(disposing && !isDisposed)) return;
                UnBindObject();
                UnBindControl();
                isDisposed = true;
                }
            finally {
                base.Dispose (disposing);
                }
            }
        #endregion

        /// <summary>
        /// Logger named after the declaring type of the initializer method.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger (MethodInfo.GetCurrentMethod()!.DeclaringType);
        }
    }
