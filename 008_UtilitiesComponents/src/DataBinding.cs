/*
 * Describes one data-side binding: an object, a property on it and, optionally, one element of
 * that property picked by an int index. GetValue and SetValue read and write it by reflection, in
 * the same way as BindingHelperBase's DataToValue and ValueToData. The string constructor accepts
 * the "Name[index]" form and turns the object's PropertyChanged notices for that property into
 * this type's PropertyChanged event. NoDataBinding is a shared instance that stands for no binding
 * at all.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using log4net;

namespace Utilities.Components;

/// <summary>
/// Its private constructor means Instance is the only instance.
/// </summary>
public sealed record NoDataBinding : IDataBinding
{
    public static NoDataBinding Instance { get; } = new();

    private NoDataBinding() { }

}

public record DataBinding : IDataBinding
{
    /// <summary>
    /// Stores the arguments as given: no name parsing, no indexer check and no event subscription.
    /// </summary>
    public DataBinding(object? boundObject, PropertyInfo? propertyInfo, int propertyIndex = 0, bool propertyIsIndexable = false)
    {
        BoundObject = boundObject;
        PropertyInfo = propertyInfo;
        PropertyIndex = propertyIndex;
        PropertyIsIndexable = propertyIsIndexable;
    }

    public DataBinding(object boundObject, string propertyName, int propertyIndex = 0)
    {
        if(boundObject == null) throw new ArgumentNullException("boundObject");
        if(propertyName == null) throw new ArgumentNullException("propertyName");

        BoundObject = boundObject;

        // An index in the name overrides the index argument. For example, "Values[2]" gives the
        // name "Values" and the index 2; non-numeric text makes int.Parse throw.
        int pos = propertyName.IndexOf("[", StringComparison.Ordinal);
        if(pos != -1) {
            string newPropertyName = propertyName.Substring(0, pos);
            string newPropertyIndex = propertyName.Substring(propertyName.IndexOf("[", StringComparison.Ordinal) + 1);

            pos = newPropertyIndex.IndexOf("]", StringComparison.Ordinal);
            if(pos != -1)
                newPropertyIndex = newPropertyIndex.Substring(0, pos);
            newPropertyIndex = newPropertyIndex.Trim();

            propertyName = newPropertyName;
            propertyIndex = int.Parse(newPropertyIndex, CultureInfo.InvariantCulture);
        }

        PropertyInfo = BoundObject.GetType().GetProperty(propertyName)!;
        PropertyIndex = propertyIndex;
        var pt = PropertyInfo.PropertyType.GetProperty("Item");
        var pr = pt?.GetIndexParameters();
        // The property counts as indexable only if its type has an "Item" indexer with exactly one
        // int parameter.
        PropertyIsIndexable = pt != null && pr != null && pr.Length == 1 && pr[0].ParameterType == typeof(int);

        // Only this constructor subscribes to the object's notices.
        if(BoundObject is INotifyPropertyChanged o)
            o.PropertyChanged += OnBoundObjectPropertyChanged;
    }


    public object BoundObject { get; init; }
    public PropertyInfo PropertyInfo { get; init; }
    public int PropertyIndex { get; init; }
    public bool PropertyIsIndexable { get; init; }


    public event EventHandler? PropertyChanged;
    private void OnPropertyChanged(object sender, EventArgs e)
    {
        PropertyChanged?.Invoke(sender, e);
    }

    private void OnBoundObjectPropertyChanged(object? sender, PropertyChangedEventArgs? e)
    {
        if(e == null) return;
        if(BoundObject == null || PropertyInfo == null) return;
        // Matches either the whole property or its element form, such as "Values[2]", and forwards
        // the event with the original sender.
        if(e.PropertyName == PropertyInfo.Name || e.PropertyName == PropertyInfo.Name + "[" + PropertyIndex.ToString(CultureInfo.InvariantCulture) + "]")
            OnPropertyChanged(sender!, EventArgs.Empty);
    }

    public object? GetValue()
    {
        // Returns null when there is no object or no property. Errors from reflection are logged
        // with the binding details and then rethrown.
        if(BoundObject == null) return null;
        if(PropertyInfo == null) return null;
        try {
            var PropertyValue = PropertyInfo.GetValue(BoundObject, null)!;
            if(PropertyIsIndexable) {
                var property = PropertyValue.GetType().GetProperty("Item")!;
                PropertyValue = property.GetValue(PropertyValue, new object[] { PropertyIndex });
            }
            return PropertyValue;
        } catch {
            log.ErrorFormat(CultureInfo.CurrentCulture, "{0}\n{1}\n{2}\n{3}", PropertyIsIndexable, PropertyInfo.PropertyType.Name, PropertyInfo.Name, PropertyIndex);
            throw;
        }
    }

    public bool SetValue(object? value)
    {
        // Returns false when there is nothing to write to and true after a successful write.
        // Failures are logged and rethrown, not returned as false.
        if(BoundObject == null) return false;
        if(PropertyInfo == null) return false;
        try {
            if(PropertyIsIndexable) {
                var collection = PropertyInfo.GetValue(BoundObject, null)!;
                var property = collection.GetType().GetProperty("Item")!;
                property.SetValue(collection, value, new object?[] { PropertyIndex });
            } else {
                PropertyInfo.SetValue(BoundObject, value, null);
            }
            return true;
        } catch {
            log.ErrorFormat(CultureInfo.CurrentCulture, "{0}\n{1}\n{2}\n{3}", PropertyIsIndexable, PropertyInfo.PropertyType.Name, PropertyInfo.Name, PropertyIndex);
            throw;
        }
    }


    public override string ToString()
    {
        var stringBuilder = new StringBuilder();
        stringBuilder.Append("DataBinding");
        stringBuilder.Append(" { ");
        // Produces the usual record form, for example "DataBinding { BoundObject = …,
        // PropertyIndex = 0, … }".
        if(PrintMembers(stringBuilder))
            stringBuilder.Append(' ');
        stringBuilder.Append('}');
        return stringBuilder.ToString();
    }

    protected virtual bool PrintMembers(StringBuilder builder)
    {
        // Throws InsufficientExecutionStackException instead of overflowing the stack when bound
        // objects' ToString calls nest too deeply.
        RuntimeHelpers.EnsureSufficientExecutionStack();
        builder.Append("BoundObject = ");
        builder.Append(BoundObject);
        builder.Append(", PropertyInfo = ");
        builder.Append(PropertyInfo);
        builder.Append(", PropertyIndex = ");
        builder.Append(PropertyIndex.ToString());
        builder.Append(", PropertyIsIndexable = ");
        builder.Append(PropertyIsIndexable.ToString());
        return true;
    }

    private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
}
