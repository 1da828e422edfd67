using System;
using System.Collections.Immutable;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;

namespace Utilities.Database
{
    /// <summary>
    /// Attribut zum Markieren von <see cref="YearMonth"/>-Eigenschaften.
    /// </summary>
    [AttributeUsage(System.AttributeTargets.Property)]
    [AllowedPropertyTypes(typeof(YearMonth))]
    public sealed class DatabaseYearMonthAsIntegersAttribute
        : DatabaseParseFormatAttribute
    {
        private ImmutableArray<string>? m_columnNames = null;

        private string? m_cachedPrefix = null;

        private string? m_cachedPostfix = null;

        /// <summary>
        /// Enthält Jahr und Monat in dieser Reihenfolge, aber unformatiert.
        /// </summary>
        public ImmutableArray<string> UnformattedColumnNames { get; }

        /// <summary>
        /// Ggf. gültiger Offset zum Expandieren von Jahren.
        /// </summary>
        public int YearMod { get; init; }

        /// <summary>
        /// Konstruktor.
        /// </summary>
        /// <param name="yearColName">Spalte mit Jahr als int16.</param>
        /// <param name="monthColName">Spalte mit Monat als int16.</param>
        public DatabaseYearMonthAsIntegersAttribute(string yearColName, string monthColName)
        {
            UnformattedColumnNames = ImmutableCollectionsMarshal.AsImmutableArray(new string[] { yearColName, monthColName });
            YearMod = 0;
        }

        public override IImmutableList<string> GetColumnNames(IGetAvailableColumns getAvailableColumns, string columnNamePrefix, string columnNamePostfix)
        {
            // The names stay in year, month order, the order Parse and Format rely on.
            // The names are rebuilt when the prefix or postfix differs from the cached ones.
            if (m_columnNames == null || m_cachedPrefix != columnNamePrefix || m_cachedPostfix != columnNamePostfix)
            {
                m_columnNames = UnformattedColumnNames.Select(name => string.Format(CultureInfo.InvariantCulture, name, columnNamePrefix, columnNamePostfix))
                    .ToImmutableArray();
                m_cachedPrefix = columnNamePrefix;
                m_cachedPostfix = columnNamePostfix;
            }

            return m_columnNames;
        }

        public override object? Parse(IList<object> colValues)
        {
            // If either column is null or DBNull, the whole value is null.
            if (colValues[0] == null || colValues[1] == null)
                return null;
            else if (DBNull.Value.Equals(colValues[0]) || DBNull.Value.Equals(colValues[1]))
                return null;
            var c = CultureInfo.InvariantCulture;

            var year = Convert.ToInt32(colValues[0], c);
            var month = Convert.ToInt32(colValues[1], c);

            // ExpandYear is called even when YearMod is 0, unlike the other YearMonth paths.
            return DateTimeUtils.ExpandYear(new YearMonth(year, month), YearMod);
        }

        public override IList<DBParameterValue> Format(object? dataValue)
        {
            // A null value is written as year 0, month 0, with no null marker.
            YearMonth ym = dataValue == null ? new YearMonth(0, 0) : (YearMonth)dataValue;
            if (YearMod != 0)
                ym = DateTimeUtils.CompressYear(ym, YearMod);
            return new DBParameterValue[] { ym.Year, ym.Month };
        }
    }
}
