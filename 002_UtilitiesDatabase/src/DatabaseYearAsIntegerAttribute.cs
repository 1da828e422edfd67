using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Globalization;

namespace Utilities.Database
{
    /// <summary>
    /// Attribut zum Markieren von Jahr-Integer-Eigenschaften.
    /// </summary>
    [AttributeUsage(System.AttributeTargets.Property)]
    public sealed class DatabaseYearAsIntegerAttribute
        : DatabaseParseFormatAttribute
    {
        private IImmutableList<string>? m_columnNames = null;

        private string? m_cachedPrefix = null;

        private string? m_cachedPostfix = null;

        /// <summary>
        /// Enthält das Jahr als int16.
        /// </summary>
        public string ColumnName { get; }

        /// <summary>
        /// Ggf. gültiger Offset zum Expandieren von Jahren.
        /// </summary>
        public int YearMod { get; init; }

        /// <summary>
        /// Konstruktor.
        /// </summary>
        /// <param name="columnName">Spalte mit Jahr.</param>
        public DatabaseYearAsIntegerAttribute(string columnName)
        {
            ColumnName = columnName;
            YearMod = 0;
        }

        public override IImmutableList<string> GetColumnNames(IGetAvailableColumns getAvailableColumns, string columnNamePrefix, string columnNamePostfix)
        {
            // This is cached like the other attributes and rebuilt when the prefix or postfix
            // changes.
            if (m_columnNames == null || m_cachedPrefix != columnNamePrefix || m_cachedPostfix != columnNamePostfix)
            {
                m_columnNames = ImmutableArray.Create(string.Format(CultureInfo.InvariantCulture, ColumnName, columnNamePrefix, columnNamePostfix));
                m_cachedPrefix = columnNamePrefix;
                m_cachedPostfix = columnNamePostfix;
            }

            return m_columnNames;
        }

        public override object? Parse(IList<object> colValues)
        {
            // Null and DBNull read as null and never reach the year expansion.
            if (colValues[0] == null)
                return null;
            else if (DBNull.Value.Equals(colValues[0]))
                return null;
            return DateTimeUtils.ExpandYear(Convert.ToInt32(colValues[0], CultureInfo.InvariantCulture), YearMod);
        }

        public override IList<DBParameterValue> Format(object? dataValue)
        {
            // A null value is written as year 0, compressed with YearMod.
            int year = dataValue == null ? 0 : (int)dataValue;
            return new DBParameterValue[] { DateTimeUtils.CompressYear(year, YearMod) };
        }
    }
}
