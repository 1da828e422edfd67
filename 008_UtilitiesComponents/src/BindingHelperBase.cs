/*
 * Keeps a value of type TValue in step with two sides: a property on a data object and a Windows
 * Forms control binding. BindObject finds the property, which may be an int-indexed element.
 * DataToValue reads it, and the helper subscribes to PropertyChanged and ListChanged so that later
 * data changes are read again. Setting Value writes back through OnValueChanged and ValueToData
 * and raises modification events. A stack check decides whether the change came from the control.
 * Status bits mark reading, writing and validating. Subclasses supply BindControl, which must set
 * CtrlBinding; the constructors bind the data first and the control second.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Security.Permissions;
using System.Windows.Forms;
using log4net;
using Utilities.Collections;
using Utilities.IO;
using Utilities.Reflection;

namespace Utilities.Components;

/// <summary>
/// The non-generic part holds only the modification flags and their events, so code can watch them
/// without knowing TValue.
/// </summary>
public abstract class BindingHelperBase : IDisposable
{
    /// <summary>
    /// Starts as true; here only the ShowModifications property and its change event use it.
    /// </summary>
    private bool mShowModifications = true;
    private bool mWasModified;
    private bool mWasModifiedByUser;

    // Flag: Has Dispose already been called?
    private bool isDisposed;

    protected BindingHelperBase() { }

    public virtual bool WasModified
    {
        get { return mWasModified; }
        set
        {
            // The event fires only on a real transition. OnValueChanged sets this to true on every
            // change, so WasModifiedChanged fires once until someone resets the flag to false.
            if(mWasModified != value) {
                mWasModified = value;
                OnWasModifiedChanged(this, EventArgs.Empty);
            }
        }
    }

    public event EventHandler? WasModifiedChanged;

    protected virtual void OnWasModifiedChanged(object sender, EventArgs args)
    {
        WasModifiedChanged?.Invoke(sender, args);
    }

    public virtual bool WasModifiedByUser
    {
        get { return mWasModifiedByUser; }
        set
        {
            // Same transition-only rule as WasModified; OnValueChangedByUser sets this to true on
            // each user edit.
            if(mWasModifiedByUser != value) {
                mWasModifiedByUser = value;
                OnWasModifiedByUserChanged(this, EventArgs.Empty);
            }
        }
    }

    public event EventHandler? WasModifiedByUserChanged;

    protected virtual void OnWasModifiedByUserChanged(object sender, EventArgs args)
    {
        WasModifiedByUserChanged?.Invoke(sender, args);
    }

    public event EventHandler? ValueChanged;

    protected virtual void OnValueChanged(object sender, EventArgs args)
    {
        // The flag is set before ValueChanged is raised, so handlers already see WasModified as
        // true.
        WasModified = true;
        ValueChanged?.Invoke(sender, args);
    }

    public event EventHandler? ValueChangedByUser;

    protected virtual void OnValueChangedByUser(object sender, EventArgs e)
    {
        // The flag is set before ValueChangedByUser is raised, so handlers see WasModifiedByUser
        // as true.
        WasModifiedByUser = true;
        ValueChangedByUser?.Invoke(sender, e);
    }

    public bool ShowModifications
    {
        get { return mShowModifications; }
        set
        {
            if(mShowModifications != value) {

                mShowModifications = value;
                OnShowModificationsChanged(this, EventArgs.Empty);
            }
        }
    }

    public event EventHandler? ShowModificationsChanged;

    protected virtual void OnShowModificationsChanged(object sender, EventArgs args)
    {
        ShowModificationsChanged?.Invoke(sender, args);
    }

    [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
    protected virtual void Dispose(bool disposing)
    {
        // Only the explicit Dispose path sets the flag, and a second call does nothing.
        if(disposing && !isDisposed) {
            // Free the state.
            isDisposed = true;
        }
    }

    /// <summary>
    /// Goes through the virtual Dispose(true) so that the generic subclass can unbind its object
    /// and control before this base sets its own flag.
    /// </summary>
    [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
    public void Dispose()
    {
        // Dispose of unmanaged resources.
        Dispose(true);
        // Suppress finalization.
        GC.SuppressFinalize(this);
    }

    private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
}

/// <summary>
/// TValue must match the type of the bound data property or element, because DataToValue casts the
/// value read by reflection to TValue.
/// </summary>
public abstract class BindingHelperBase<TValue> : BindingHelperBase, IBindingHelper
{
    /// <summary>
    /// The constructors assign this directly rather than through Value, so the default value raises
    /// no events and is not written to the data object.
    /// </summary>
    private TValue mValue;

    // Flag: Has Dispose already been called?
    private bool isDisposed;

    /// <summary>
    /// Implementations create the control binding and must assign CtrlBinding, as MemberNotNull
    /// states; ChangeControlBinding and the constructors depend on this.
    /// </summary>
    [MemberNotNull("CtrlBinding")]
    protected abstract void BindControl(IBindableComponent ctrl, string ctrlPropertyName, DataSourceUpdateMode mode);

    public virtual IEnumerable<IBindableComponent> BindableComponents
    {
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        get
        {
            // Yields at most one component. The result is empty when there is no control binding,
            // or when its component is missing or is not an IBindableComponent.
            if(CtrlBinding == null)
                return Enumerable.Empty<IBindableComponent>();
            if(CtrlBinding.BindableComponent == null)
                return Enumerable.Empty<IBindableComponent>();
            if(CtrlBinding.BindableComponent is not IBindableComponent component)
                return Enumerable.Empty<IBindableComponent>();
            return EnumerableUtils.AsSingleton(component);
        }
    }

    public virtual DataSourceUpdateMode UpdateMode
    {
        get
        {
            // With no control binding the getter reports Never, and the setter below ignores the
            // new value.
            if(CtrlBinding == null)
                return DataSourceUpdateMode.Never;
            return CtrlBinding.DataSourceUpdateMode;
        }
        set
        {
            if(CtrlBinding == null)
                return;
            if(CtrlBinding.DataSourceUpdateMode != value)
                CtrlBinding.DataSourceUpdateMode = value;
        }
    }


    protected Binding? CtrlBinding { get; set; }


    protected DataBinding? DataBinding { get; set; }

    protected object? BoundObject { get; set; }

    public PropertyInfo? PropertyInfo { get; protected set; }

    public int PropertyIndex { get; protected set; }

    public bool PropertyIsIndexable { get; protected set; }

    /// <summary>
    /// Bit flags. DataToValue sets ReadingValueFromBoundObject, ValueToData sets
    /// WritingValueToBoundObject, and OnBindingComplete sets IsValidating, each only for the length
    /// of that call.
    /// </summary>
    protected BindingHelperStates Status { get; set; }

    public virtual TValue Value
    {
        get { return mValue; }
        set
        {
            // Uses object.Equals, so an equal value, or null replaced by null, changes nothing and
            // raises no events. A value read by DataToValue that differs is stored and then
            // written back once through OnValueChanged.
            if(!Equals(mValue, value)) {
                mValue = value;
                OnValueChanged(this, EventArgs.Empty);

                // Changes made while DataToValue is reading from the bound object are never
                // counted as user edits.
                if((Status & BindingHelperStates.ReadingValueFromBoundObject) == 0) {
                    // StackTrace(1) skips this setter's own frame. If the Windows Forms frame
                    // BindToObject.SetValue is among the callers, the control binding is pushing
                    // the control's input into Value, so the change counts as the user's. Any
                    // other caller counts as the program.
                    string stackTraceString = new StackTrace(1).ToString();
                    if(stackTraceString.Contains("System.Windows.Forms.BindToObject.SetValue")) {
                        if(log.IsDebugEnabled)
                            log.Debug(" stackTraceString contains System.Windows.Forms.BindToObject.SetValue => changed by user");
                        OnValueChangedByUser(this, EventArgs.Empty);
                    } else {
                        if(log.IsDebugEnabled)
                            log.Debug(" stackTraceString does not contain System.Windows.Forms.BindToObject.SetValue => changed by program");
                    }
                }
            }
        }
    }

    public void ForceCheckValue()
    {
        // workaround:
        if(CtrlBinding!.PropertyName == "Text" && CtrlBinding.Control != null) {
            string oldText = CtrlBinding.Control.Text;
            CtrlBinding.Control.Text = (oldText == string.Empty) ? "0" : string.Empty;
            CtrlBinding.Control.Text = oldText;
        }
    }
        

    /// <summary>
    /// Order: mark the helper modified, push the new value into the data object, then let the base
    /// raise ValueChanged. Listeners therefore find the data already updated.
    /// </summary>
    protected override void OnValueChanged(object sender, EventArgs args)
    {
        WasModified = true;
        ValueToData();
        base.OnValueChanged(sender, args);
    }

    public event CheckValueEventHandler<TValue>? CheckValue;

    protected virtual void OnCheckValue(object sender, CheckValueEventArgs<TValue> args)
    {
        CheckValue?.Invoke(sender, args);
    }


    protected void UnBindObject()
    {
        // Does nothing unless both an object and a property are bound. It clears both afterwards,
        // so any late notification returns early in the handlers.
        if(BoundObject != null && PropertyInfo != null) {
            if(BoundObject is INotifyPropertyChanged o1)
                o1.PropertyChanged -= OnDataPropertyChanged;

            // Reads the property's current value to find the list whose ListChanged handler it
            // removes.
            if(PropertyInfo.GetValue(BoundObject, null) is IBindingList l)
                l.ListChanged -= OnDataListChanged;
            BoundObject = null;
            PropertyInfo = null;
        }
    }


    [SuppressMessage("ReSharper", "UnusedParameter.Local")]
    [Conditional("DEBUG")]
    protected void CheckControlMaxLength()
    {
    }

    protected virtual void BindObject(object? data, string? dataPropertyName, int dataPropertyIndex)
    {
        // A null property name throws. With null data, BoundObject becomes null and nothing is
        // read or subscribed.
        if(dataPropertyName == null)
            throw new ArgumentNullException("dataPropertyName");
        BoundObject = data;

        // An index written in the name overrides the index argument. For example, "Items[ 3 ]"
        // gives the name "Items" and the index 3. If there is no "]", the rest of the text is
        // used, and text that is not a number makes int.Parse throw FormatException.
        int pos = dataPropertyName.IndexOf("[", StringComparison.Ordinal);
        if(pos != -1) {
            string newPropertyName = dataPropertyName.Substring(0, pos);
            string newPropertyIndex = dataPropertyName.Substring(dataPropertyName.IndexOf("[", StringComparison.Ordinal) + 1);

            pos = newPropertyIndex.IndexOf("]", StringComparison.Ordinal);
            if(pos != -1)
                newPropertyIndex = newPropertyIndex.Substring(0, pos);
            newPropertyIndex = newPropertyIndex.Trim();

            dataPropertyName = newPropertyName;
            dataPropertyIndex = int.Parse(newPropertyIndex, CultureInfo.InvariantCulture);
        }

        if(BoundObject != null) {
            // Looks up a public property by name on the runtime type of the data object.
            this.PropertyInfo = BoundObject.GetType().GetProperty(dataPropertyName)!;
            this.PropertyIndex = dataPropertyIndex;
            var pt = this.PropertyInfo.PropertyType.GetProperty("Item");
            var pr = pt?.GetIndexParameters();
            // The property counts as indexable only if its type has a property named "Item" with
            // exactly one int index parameter. A List<string> qualifies; a dictionary keyed by
            // string does not.
            this.PropertyIsIndexable = pt != null && pr != null && pr.Length == 1 && pr[0].ParameterType == typeof(int);
            // The first value is read before the handlers are subscribed.
            DataToValue();

            if(BoundObject is INotifyPropertyChanged o)
                o.PropertyChanged += OnDataPropertyChanged;

            // If the property holds an IBindingList, edits to its elements are picked up through
            // OnDataListChanged.
            if(PropertyInfo.GetValue(BoundObject, null) is IBindingList list)
                list.ListChanged += OnDataListChanged;
        }
    }

    protected virtual void OnDataPropertyChanged(object? sender, PropertyChangedEventArgs? e)
    {
        if(e == null) return;
        if(BoundObject == null || PropertyInfo == null) return;
        // Accepts a notification either for the whole property or for the element form. For
        // example, with the name "Items" and the index 3, the form is "Items[3]".
        if(e.PropertyName == PropertyInfo.Name)
            DataToValue();
        else if(e.PropertyName == PropertyInfo.Name + "[" + PropertyIndex.ToString(CultureInfo.InvariantCulture) + "]")
            DataToValue();
    }

    protected void OnDataListChanged(object? sender, ListChangedEventArgs? e)
    {
        if(e == null) return;
        // Only ItemChanged at the bound index triggers a read; adds, removes and resets of the
        // list are ignored.
        if(e.ListChangedType == ListChangedType.ItemChanged) {
            if(e.NewIndex == PropertyIndex)
                DataToValue();
        }
    }

    /// <summary>
    /// Used by OnBindingComplete to report failed input; it can be replaced or set to null.
    /// </summary>
    public DisplayMessageCallback DisplayMessage { get; set; } = UserQueryUtils.StdDisplayMessage;


    /// <summary>
    /// The data is bound before the control, so Value already holds the data value when BindControl
    /// creates the control binding. DataToValue compares against defaultValue, so an equal data
    /// value raises no events.
    /// </summary>
    [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
    protected BindingHelperBase(IBindableComponent bindableComponent, string ctrlPropertyName, DataSourceUpdateMode mode, object? data, string dataPropertyName, int dataPropertyIndex, TValue defaultValue)
    {
        mValue = defaultValue;

        ChangeDataBinding(data, dataPropertyName, dataPropertyIndex);
        ChangeControlBinding(bindableComponent, ctrlPropertyName, mode);
    }

    [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
    protected BindingHelperBase(IBindingInfo<IBindableComponent> ctrlBindingInfo, DataSourceUpdateMode mode, IBindingInfo<object>? dataBindingInfo, TValue defaultValue)
    {
        // Both infos are required, and the control info must name an object. The data index is
        // taken from PropertyIndex.Reduce(0).
        if(ctrlBindingInfo == null) throw new ArgumentNullException("ctrlBindingInfo");
        if(ctrlBindingInfo.BoundObject == null)
            throw new InvalidOperationException("ctrlBindingInfo.BoundObject must not be null");
        if(dataBindingInfo == null) throw new ArgumentNullException("dataBindingInfo");

        mValue = defaultValue;
        ChangeDataBinding(dataBindingInfo.BoundObject, dataBindingInfo.PropertyName, dataBindingInfo.PropertyIndex.Reduce(0));
        ChangeControlBinding(ctrlBindingInfo.BoundObject, ctrlBindingInfo.PropertyName!, mode);
    }

    public Action? HideMessage { get; set; }

    [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
    protected virtual void OnBindingComplete(object? sender, BindingCompleteEventArgs? e)
    {
        if(e == null) return;
        // IsValidating is set only while this handler runs, including while the message callback
        // runs.
        Status |= BindingHelperStates.IsValidating;
        // On failure, ErrorText is shown through DisplayMessage, next to the bound control. A
        // CheckValueException that carries a non-empty title replaces the default title. On
        // success, any shown message is hidden through HideMessage.
        if(e.BindingCompleteState != BindingCompleteState.Success) {
            string ErrorText = e.ErrorText!;
            string title = "Fehleingabe";
            if(e.Exception is CheckValueException Exception) {
                if(!string.IsNullOrEmpty(Exception.Title))
                    title = Exception.Title!;
            }
            DisplayMessage?.Invoke(new UserQueryInfos(ErrorText, 0, title, UserQueryKind.UserInputError, 0, false, false, null, CtrlBinding?.Control));
        } else {
            HideMessage?.Invoke();
        }
        Status &= ~BindingHelperStates.IsValidating;
    }

    public void FlushToControl()
    {
        // Reads the data into Value again; only a changed value raises events and reaches the
        // control through its binding.
        DataToValue();
    }

    protected virtual void DataToValue()
    {
        if(BoundObject != null && this.PropertyInfo != null) {
            Status |= BindingHelperStates.ReadingValueFromBoundObject;
            try {
                // When the property is indexable, the element at PropertyIndex is read through the
                // collection's Item indexer.
                var PropertyValue = this.PropertyInfo.GetValue(BoundObject, null)!;
                if(this.PropertyIsIndexable) {
                    var property = PropertyValue.GetType().GetProperty("Item")!;
                    PropertyValue = property.GetValue(PropertyValue, new object[] { PropertyIndex });
                }
                // A value of a type other than TValue makes this cast throw InvalidCastException,
                // which is logged and rethrown.
                Value = (TValue)PropertyValue;
            } catch {
                log.ErrorFormat(CultureInfo.CurrentCulture, "{0}\n{1}\n{2}\n{3}", PropertyIsIndexable, this.PropertyInfo.PropertyType.Name, PropertyInfo!.Name, PropertyIndex);
                throw;
            } finally {
                // The finally block clears the flag even when reading or casting throws, so later
                // user edits are still detected.
                Status &= ~BindingHelperStates.ReadingValueFromBoundObject;
            }
        }
    }

    protected virtual void ValueToData()
    {
        if(BoundObject != null && this.PropertyInfo != null) {
            Status |= BindingHelperStates.WritingValueToBoundObject;
            try {
                if(this.PropertyIsIndexable) {
                    var collection = this.PropertyInfo.GetValue(BoundObject, null)!;
                    var property = collection.GetType().GetProperty("Item")!;
                    // When indexable, the collection is read from the property and only its
                    // element at PropertyIndex is replaced; the property itself is not reassigned.
                    property.SetValue(collection, mValue, new object[] { PropertyIndex });
                } else
                    this.PropertyInfo.SetValue(BoundObject, mValue, null);
            } catch {
                log.ErrorFormat(CultureInfo.CurrentCulture, "{0}\n{1}\n{2}\n{3}", PropertyIsIndexable, this.PropertyInfo.PropertyType.Name, PropertyInfo!.Name, PropertyIndex);
                throw;
            } finally {
                Status &= ~BindingHelperStates.WritingValueToBoundObject;
            }
        }
    }

    public void FlushToData()
    {
        // With a control binding, WriteValue pushes the control's value into Value, and the setter
        // then writes it to the data. Without one, the current Value is written to the data
        // directly.
        if(CtrlBinding != null)
            CtrlBinding.WriteValue();
        // workaround <begin> if CtrlBinding is null, this method currently does not do anything, e.g. if you want to flush a CheckBox
        else
            ValueToData(); // workaround <end>
    }

    /// <summary>
    /// The untyped interface view returns the same value, boxed.
    /// </summary>
    object? IBindingHelper.Value => Value;

    [MemberNotNull("CtrlBinding")]
    [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
    public void ChangeControlBinding(IBindableComponent ctrl, string propertyName, DataSourceUpdateMode mode)
    {
        // The old binding is removed from its component before BindControl creates the new one, so
        // the control never holds both.
        UnBindControl();
        BindControl(ctrl, propertyName, mode);
    }

    [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
    protected virtual void UnBindControl()
    {
        if(CtrlBinding != null && CtrlBinding.BindableComponent != null)
            CtrlBinding.BindableComponent.DataBindings.Remove(CtrlBinding);
    }

    [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
    public void ChangeDataBinding(object? dataSource, string? propertyName, int propertyIndex = 0)
    {
        // The old object's handlers are detached before new ones are attached, so notifications
        // from a replaced data object no longer reach this helper.
        UnBindObject();

        BindObject(dataSource, propertyName, propertyIndex);
    }

    [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
    [MemberNotNull("CtrlBinding")]
    public void ChangeControlBinding<TProperty>(IBindableComponent ctrl, Expression<Func<TProperty>> propertyLambda, DataSourceUpdateMode mode)
    {
        ChangeControlBinding(ctrl, propertyLambda.GetPropertyName(), mode);
    }

    [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
    protected void ChangeDataBinding<TProperty>(object dataSource, Expression<Func<TProperty>> propertyLambda, int propertyIndex = 0)
    {
        ChangeDataBinding(dataSource, propertyLambda.GetPropertyName(), propertyIndex);
    }

    [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
    public void ChangeDataBinding<TProperty>(Expression<Func<TProperty>> dataPropertyLambda)
    {
        // Only the first binding info that BindingUtils finds in the expression is used.
        IBindingInfo<object>? bindingInfo = BindingUtils.GetBindingInfos(dataPropertyLambda).First();
        ChangeDataBinding(bindingInfo.BoundObject, bindingInfo.PropertyName, bindingInfo.PropertyIndex.Reduce(0));
    }

    [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
    public void ChangeOrRemoveDataBinding<TProperty>(Expression<Func<TProperty>>? dataPropertyLambda)
    {
        // A null expression removes the data binding and leaves the control binding in place.
        if(dataPropertyLambda != null)
            ChangeDataBinding(dataPropertyLambda);
        else
            UnBindObject();
    }

    public void ChangeControlBinding<TProperty>(Expression<Func<TProperty>> ctrlPropertyLambda, DataSourceUpdateMode mode)
    {
        var ctrlBindingInfo = BindingUtils
            .GetBindingInfos(ctrlPropertyLambda)
            .First()
            .Cast<IBindableComponent>();
        // Throws when the expression does not resolve to a property of an IBindableComponent.
        if(ctrlBindingInfo == null || ctrlBindingInfo.BoundObject == null)
            throw new ArgumentException(ctrlPropertyLambda.Body + "does not reference a Property within an IBindableComponent");

        ChangeControlBinding(ctrlBindingInfo.BoundObject, ctrlBindingInfo.PropertyName!, mode);
    }

    [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
    protected override void Dispose(bool disposing)
    {
        // The data side is unbound first, then the control side. The base Dispose runs in finally,
        // so it runs even if unbinding throws.
        try {
            if(disposing && !isDisposed) {
                UnBindObject();
                UnBindControl();
                isDisposed = true;
            }
        } finally {
            base.Dispose(disposing);
        }
    }

    private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
}
