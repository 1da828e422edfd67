using System;
using System.Linq.Expressions;
using System.Reflection;

namespace Utilities.Reflection
{
    /// <summary>
    /// holds a wrapper for a value
    /// makes it possible to delay reflection calls until the value is needed
    /// </summary>
    /// <typeparam name="T">the type of the value</typeparam>
    public class PropertyReference<T>
    {
        private readonly PropertyInfo PropertyInfo;

        /// <summary>
        /// the data source, whose property is references
        /// </summary>
        public object Source { get; protected set; }

        /// <summary>
        /// the property's name, whose value is referenced
        /// </summary>
        public string PropertyName { get; protected set; }

        /// <summary>
        /// creates a new instance of this
        /// </summary>
        /// <param name="source">the source of the property</param>
        /// <param name="propertyName">the property name</param>
        public PropertyReference(object source, string propertyName)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            Source = source;
            PropertyName = propertyName;
            // The property must have exactly type T; a property of a derived or base type is not
            // found and the constructor throws.
            PropertyInfo = Source.GetType().GetProperty(PropertyName, typeof(T));
            if (PropertyInfo == null)
            {
                throw new ArgumentException("Property " + PropertyName + " not found in class " + Source.GetType().Name);
            }
        }

        /// <summary>
        /// gets the value
        /// </summary>
        public T GetValue()
        {
            // The PropertyInfo is resolved once in the constructor, so each get or set only pays
            // for the reflective call.
            return (T)PropertyInfo.GetValue(Source, null);
        }

        /// <summary>
        /// sets the value
        /// </summary>
        public void SetValue(T value)
        {
            PropertyInfo.SetValue(Source, value, null);
        }
    }
}
