using System;

namespace Utilities.Database
{

    /// <summary>
    /// Indicates, wether a property in a class is a database column. Use with an aggregation-object
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class IsDatabaseColumnAttribute : Attribute, IIsDatabaseColumn
    {
        /// <summary>
        /// Indicates, wether a property in a class is a database column
        /// </summary>
        public bool IsDatabaseColumn { get; }

        /// <summary>
        /// Indicates, wether a property in a class is a database column
        /// </summary>
        public IsDatabaseColumnAttribute(bool isDatabaseColumn)
        {
            // Passing false marks the property explicitly as not being a column.
            this.IsDatabaseColumn = isDatabaseColumn;
        }
        /// <summary>
        /// Indicates, that this property is a database column
        /// </summary>
        public IsDatabaseColumnAttribute()
            : this(true)
        { }
    }
}
