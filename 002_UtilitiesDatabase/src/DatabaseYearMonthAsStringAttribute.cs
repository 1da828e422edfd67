/*
 * Maps a YearMonth property to one string column. Format compresses the year with YearMod when it
 * is nonzero and writes the value with FormatString, or WriteNullAs for null. Parse undoes this
 * and expands the year again. A custom FormatString is read through DateTime.TryParseExact and
 * rebuilt for YearMonth.Parse, while the default pattern goes to YearMonth.Parse directly. The
 * static Parse overload is that direct path, with the year offset passed in.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Globalization;

namespace Utilities.Database
{
    /// <summary>
    /// Attribut zum Markieren von <see cref="YearMonth"/>-Eigenschaften.
    /// </summary>
    [AttributeUsage(System.AttributeTargets.Property)]
    [AllowedPropertyTypes(typeof(YearMonth))]
    public sealed class DatabaseYearMonthAsStringAttribute
        : DatabaseParseFormatAttribute
    {
        private IImmutableList<string>? columnNames = null;

        /// <summary>
        /// Enthält Jahr, Monat als YYYY-MM.
        /// </summary>
        public string ColumnName { get; }

        /// <summary>
        /// Format des Strings, um <see cref="YearMonth"/> wegzuschreiben,
        /// wenn nicht null.
        /// </summary>
        public string? FormatString { get; init; }

        /// <summary>
        /// String, der bei null rausgeschieben wird.
        /// </summary>
        public string? WriteNullAs { get; init; }

        /// <summary>
        /// Ggf. gültiger Offset zum Expandieren von Jahren.
        /// </summary>
        public int YearMod { get; init; }

        /// <summary>
        /// Konstruktor.
        /// </summary>
        /// <param name="columnName">Spalte mit String.</param>
        public DatabaseYearMonthAsStringAttribute(string columnName)
        {
            ColumnName = columnName;
            // These are only defaults. Named attribute arguments set through the init accessors
            // override them after construction.
            FormatString = "yyyy-MM";
            WriteNullAs = "0000-00";
            YearMod = 0;
        }

        public override IImmutableList<string> GetColumnNames(IGetAvailableColumns getAvailableColumns, string columnNamePrefix, string columnNamePostfix)
            => GetColumnNames(getAvailableColumns, this.ColumnName, columnNamePrefix, columnNamePostfix, ref columnNames);

        public override object? Parse(IList<object> colValues)
        {
            // A null or a non-string value such as DBNull becomes empty text and reads as null.
            string? str = (colValues[0] as string ?? string.Empty).Trim();
            if (string.IsNullOrEmpty(str))
                return null;

            // Only a pattern other than the default 'yyyy-MM' takes this branch. With FormatString
            // 'MM/yyyy', '03/2024' parses as March 2024, and str is rebuilt through
            // YearMonth.ToString for the parse below.
            if (!string.IsNullOrWhiteSpace(FormatString) && FormatString != "yyyy-MM")
            {
                if (!DateTime.TryParseExact(str, FormatString, CultureInfo.InvariantCulture, DateTimeStyles.None, out var dt))
                    return null;
                // Format wrote a compressed year when YearMod is set, so only its last two digits
                // are kept for ExpandYear below.
                str = new YearMonth(YearMod != 0 ? dt.Year % 100 : dt.Year, dt.Month).ToString();
            }

            try
            {
                var ym = YearMonth.Parse(str, CultureInfo.InvariantCulture);
                if (YearMod != 0)
                    ym = DateTimeUtils.ExpandYear(ym, YearMod);
                return ym;
            }
            catch (ArgumentException)
            {
                // Only an ArgumentException from parsing or expanding becomes null. Other
                // exception types propagate to the caller.
                return null;
            }
        }

        /// <summary>
        /// Unlike the instance method, this overload has no FormatString branch, so the text must
        /// already be in a form that YearMonth.Parse accepts.
        /// </summary>
        public static YearMonth? Parse(IList<object> colValues, int yearMod)
        {
            string? str = (colValues[0] as string ?? string.Empty).Trim();
            if (string.IsNullOrEmpty(str))
                return null;

            try
            {
                var ym = YearMonth.Parse(str, CultureInfo.InvariantCulture);
                if (yearMod != 0)
                    ym = DateTimeUtils.ExpandYear(ym, yearMod);
                return ym;
            }
            catch (ArgumentException)
            {
                return null;
            }
        }

        public override IList<DBParameterValue> Format(object? dataValue)
        {
            if (dataValue == null)
            {
                return new DBParameterValue[] { WriteNullAs! };
            }
            else
            {
                var ym = (YearMonth)dataValue;
                // Compressing here pairs with ExpandYear in Parse, so the same YearMod must be
                // used on both sides.
                if (YearMod != 0)
                    ym = DateTimeUtils.CompressYear(ym, YearMod);
                return new DBParameterValue[] { string.IsNullOrWhiteSpace(FormatString) ? ym.ToString()
                    : ym.ToString(FormatString, CultureInfo.InvariantCulture) };
            }
        }
    }
}
