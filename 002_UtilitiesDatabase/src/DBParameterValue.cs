/*
 * Wraps one boxed value for a database parameter. Because the constructor is private, it can only
 * be built through implicit conversions or Create overloads. Int, long, string, decimal and DBNull
 * convert implicitly, while double, bool, DateTime and arbitrary objects need an explicit Create.
 * The CreateRange overloads map whole sequences lazily.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Utilities.Database {
    /// <summary>
    /// As a readonly struct, default(DBParameterValue) exists without any factory and holds a null
    /// Value.
    /// </summary>
    public readonly struct DBParameterValue {
        public object Value { get; }
        private DBParameterValue(object value) {
            Value = value;
        }
        /// <summary>
        /// Passing 5 where a DBParameterValue is expected boxes an int; 5L boxes a long.
        /// </summary>
        public static implicit operator DBParameterValue(int value) => new DBParameterValue(value);
        public static implicit operator DBParameterValue(long value) => new DBParameterValue(value);
        public static implicit operator DBParameterValue(string value) => new DBParameterValue(value);
        public static implicit operator DBParameterValue(decimal value) => new DBParameterValue(value);
        public static implicit operator DBParameterValue(DBNull value) => new DBParameterValue(value);
        public static DBParameterValue Create(int value) => new DBParameterValue(value);
        public static DBParameterValue Create(long value) => new DBParameterValue(value);
        public static DBParameterValue Create(string value) => new DBParameterValue(value);
        public static DBParameterValue Create(decimal value) => new DBParameterValue(value);
        public static DBParameterValue Create(DBNull value) => new DBParameterValue(value);
        /// <summary>
        /// Accepts any object unchanged, including null.
        /// </summary>
        public static DBParameterValue Create(object value) => new DBParameterValue(value);
        public static DBParameterValue Create(double value) => new DBParameterValue(value);
        public static DBParameterValue Create(bool value) => new DBParameterValue(value);
        public static DBParameterValue Create(DateTime value) => new DBParameterValue(value);
        // Batch creator functions
        public static IEnumerable<DBParameterValue> CreateRange(IEnumerable<int> values) => values.Select(value => Create(value));
        /// <summary>
        /// Values are converted only on enumeration, but a null source sequence makes Select throw
        /// ArgumentNullException at the call.
        /// </summary>
        public static IEnumerable<DBParameterValue> CreateRange(IEnumerable<long> values) => values.Select(value => Create(value));
        public static IEnumerable<DBParameterValue> CreateRange(IEnumerable<string> values) => values.Select(value => Create(value));
        public static IEnumerable<DBParameterValue> CreateRange(IEnumerable<decimal> values) => values.Select(value => Create(value));
        public static IEnumerable<DBParameterValue> CreateRange(IEnumerable<DBNull> values) => values.Select(value => Create(value));
        public static IEnumerable<DBParameterValue> CreateRange(IEnumerable<double> values) => values.Select(value => Create(value));
        public static IEnumerable<DBParameterValue> CreateRange(IEnumerable<bool> values) => values.Select(value => Create(value));
        public static IEnumerable<DBParameterValue> CreateRange(IEnumerable<DateTime> values) => values.Select(value => Create(value));
    }
}
