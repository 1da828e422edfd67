using System;
using System.Linq;

namespace Utilities.Components
{
    public static class FilterOperationsUtils
    {
        public static FilterOperations DefaultOperations(object value)
        {
            // note that this order does matter! when objects are multiple interfaces
            // that is, they do implement multiple interfaces at the same time!
            if (value is string)
                return FilterOperations.IsString;
            // Checked after string because string is also IComparable. Any other value, including
            // null, that is not comparable gets equality only.
            if (value is IComparable)
                return FilterOperations.IsComparable;
            return FilterOperations.IsEquatable;
        }

        public static FilterOperations DefaultOperations(Type type)
        {
            if (type == null)
                return FilterOperations.None;
            // Interfaces give None, not a guess, since what they allow on a value depends on the
            // concrete type behind them.
            if (type.IsInterface)
                return FilterOperations.None;
            // same as type(value) is string -> 
            // for example if the type is an interface that derives from IComparable,
            // type(value) would return that interface, 
            // where we need to use typeof(IComparable).IsAssignableFrom(type) instead
            if (typeof(string).IsAssignableFrom(type))
                return FilterOperations.IsString;
            if (typeof(IComparable).IsAssignableFrom(type))
                return FilterOperations.IsComparable;
            return FilterOperations.IsEquatable;
        }
    }
}
