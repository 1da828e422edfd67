/*
 * Maps a YearMonthDay property to three integer columns in year, month, day order. GetColumnNames
 * fills the {0} and {1} placeholders of each unformatted name with the prefix and postfix and
 * caches the result. Parse reads the three values in that order, and Format writes them in the
 * same order. When YearMod is nonzero, Format compresses the year and Parse expands it, so both
 * sides must agree on it. The static Parse and Format overloads repeat this with the offset passed
 * in and need no instance.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;

namespace Utilities.Database
{
    /// <summary>
    /// Attribut zum Markieren von <see cref="YearMonthDay"/>-Eigenschaften.
    /// </summary>
    [AttributeUsage(System.AttributeTargets.Property)]
    [AllowedPropertyTypes(typeof(YearMonthDay))]
    public sealed class DatabaseYearMonthDayAsIntegersAttribute
        : DatabaseParseFormatAttribute
    {
        /// <summary>
        /// Holds one cached name list for one prefix and postfix pair. A call with a different pair
        /// rebuilds the list and replaces the cached pair.
        /// </summary>
        private ImmutableArray<string>? m_columnNames = null;

        private string? m_cachedPrefix = null;

        private string? m_cachedPostfix = null;

        /// <summary>
        /// Enthält Jahr, Monat, Tag in dieser Reihenfolge, aber unformatiert.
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
        /// <param name="dayColName">Spalte mit Tag als int16.</param>
        public DatabaseYearMonthDayAsIntegersAttribute(string yearColName, string monthColName, string dayColName)
        {
            // AsImmutableArray wraps this fresh array without copying, and nothing else holds a
            // reference to it.
            UnformattedColumnNames = ImmutableCollectionsMarshal.AsImmutableArray(new string[] { yearColName, monthColName, dayColName });
            YearMod = 0;
        }

        public override IImmutableList<string> GetColumnNames(IGetAvailableColumns getAvailableColumns, string columnNamePrefix, string columnNamePostfix)
        {
            // The names are rebuilt when the prefix or postfix differs from the cached ones.
            if (m_columnNames == null || m_cachedPrefix != columnNamePrefix || m_cachedPostfix != columnNamePostfix)
            {
                // Example: '{0}JAHR{1}' with prefix 'A_' and an empty postfix gives 'A_JAHR'.
                m_columnNames = UnformattedColumnNames.Select(name => string.Format(CultureInfo.InvariantCulture, name, columnNamePrefix, columnNamePostfix))
                    .ToImmutableArray();
                m_cachedPrefix = columnNamePrefix;
                m_cachedPostfix = columnNamePostfix;
            }

            return m_columnNames;
        }

        public override object? Parse(IList<object> colValues)
        {
            // A null or DBNull in any one of the three columns makes the whole date null, so a
            // partly filled row never yields a date.
            if (colValues[0] == null || colValues[1] == null || colValues[2] == null)
                return null;
            else if (DBNull.Value.Equals(colValues[0]) || DBNull.Value.Equals(colValues[1]) || DBNull.Value.Equals(colValues[2]))
                return null;
            var c = CultureInfo.InvariantCulture;

            // Convert.ToInt32 accepts boxed numeric types and numeric strings from the reader.
            var year = Convert.ToInt32(colValues[0], c);
            var month = Convert.ToInt32(colValues[1], c);
            var day = Convert.ToInt32(colValues[2], c);

            var result = new YearMonthDay(year, month, day);
            if (YearMod != 0)
                result = DateTimeUtils.ExpandYear(result, YearMod);
            return result;
        }

        public override IList<DBParameterValue> Format(object? dataValue)
        {
            // Null is written as year, month and day 0, and passes through CompressYear first when
            // YearMod is nonzero.
            YearMonthDay ym = dataValue == null ? new YearMonthDay(0, 0, 0) : (YearMonthDay)dataValue;
            if (YearMod != 0)
                ym = DateTimeUtils.CompressYear(ym, YearMod);
            return new DBParameterValue[] { ym.Year, ym.Month, ym.Day };
        }

        /// <summary>
        /// colValues needs at least three entries in year, month, day order. The null rules match
        /// those of the instance Parse.
        /// </summary>
        public static YearMonthDay? Parse(IList<object> colValues, int yearMod)
        {
            var yearValue = colValues[0];
            var monthValue = colValues[1];
            var dayValue = colValues[2];

            if (yearValue == null || monthValue == null || dayValue == null)
                return null;
            else if (DBNull.Value.Equals(yearValue) || DBNull.Value.Equals(monthValue) || DBNull.Value.Equals(dayValue))
                return null;
            var c = CultureInfo.InvariantCulture;

            var year = Convert.ToInt32(yearValue, c);
            var month = Convert.ToInt32(monthValue, c);
            var day = Convert.ToInt32(dayValue, c);

            var result = new YearMonthDay(year, month, day);
            if (yearMod != 0)
                result = DateTimeUtils.ExpandYear(result, yearMod);
            return result;
        }

        /// <summary>
        /// Gives the same values as the instance Format, but as plain ints.
        /// </summary>
        public static IList<int> Format(YearMonthDay? dataValue, int yearMod)
        {
            YearMonthDay ym = dataValue ?? new YearMonthDay(0, 0, 0);
            if (yearMod != 0)
                ym = DateTimeUtils.CompressYear(ym, yearMod);
            return new int[] { ym.Year, ym.Month, ym.Day };
        }
    }
}
