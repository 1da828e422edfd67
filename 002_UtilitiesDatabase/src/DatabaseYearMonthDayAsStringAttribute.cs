/*
 * Maps a YearMonthDay property to one string column, using an exact format both to parse on read
 * and to format on write. Empty or unparsable text reads as null, and a null value is written as
 * WriteNullAs. When YearMod is nonzero, years are expanded after parsing and compressed before
 * formatting, so a shortened stored year round-trips. The static Parse and Format overloads do the
 * same with settings passed in as arguments.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Globalization;

namespace Utilities.Database
{
    /// <summary>
    /// Attribut für ein Datum als String mit optionalem Formatstring und Jahresstart
    /// Property muss YearMonthDay vom Typ Nullable<YearMonthDay> sein.
    /// Das Feld sollte ein Varchar oder ähnlich sein
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    [AllowedPropertyTypes(typeof(YearMonthDay))]
    public sealed class DatabaseYearMonthDayAsStringAttribute : DatabaseParseFormatAttribute
    {
        /// <summary>
        /// Cache passed by ref to the base GetColumnNames helper.
        /// </summary>
        IImmutableList<string> columnNames;
        public string ColumnName { get; }
        /// <summary>
        /// default: "yyyy-MM-dd" 
        /// </summary>
        public string FormatString { get; init; } = "yyyy-MM-dd";
        /// <summary>
        /// default: "0000-00-00"
        /// </summary>
        public string WriteNullAs { get; init; } = "0000-00-00";
        public int YearMod { get; init; } = 0;

        public DatabaseYearMonthDayAsStringAttribute(string columnName)
            : base()
        {
            this.ColumnName = columnName;
        }
        public override IImmutableList<string> GetColumnNames(IGetAvailableColumns getAvailableColumns, string columnNamePrefix, string columnNamePostfix)
        {
            return GetColumnNames(getAvailableColumns, ColumnName, columnNamePrefix, columnNamePostfix, ref columnNames);
        }
        /// <summary>
        /// Reads only the first column value; a non-string value is treated like empty text and
        /// gives null.
        /// </summary>
        public override object Parse(IList<object> colValues)
        {
            string? val = (colValues[0] as string ?? string.Empty).Trim();
            if (string.IsNullOrEmpty(val)) { return null; }
            try
            {
                // Parses with the invariant culture; an ArgumentException turns into a null result
                // instead of propagating.
                YearMonthDay ret = YearMonthDay.ParseExact(val, this.FormatString, CultureInfo.InvariantCulture);
                if (YearMod != 0) { ret = ret.ExpandYear(YearMod); }
                return ret;
            }
            catch (ArgumentException)
            {
                return null;
            }
        }
        /// <summary>
        /// Static counterpart of the instance Parse that uses the given format and year modulus
        /// instead of the attribute's properties.
        /// </summary>
        public static YearMonthDay? Parse(IList<object> colValues, string formatString, int yearMod)
        {
            string? val = (colValues[0] as string ?? string.Empty).Trim();
            if (string.IsNullOrEmpty(val)) { return null; }
            try
            {
                YearMonthDay ret = YearMonthDay.ParseExact(val, formatString, CultureInfo.InvariantCulture);
                if (yearMod != 0) { ret = ret.ExpandYear(yearMod); }
                return ret;
            }
            catch (ArgumentException)
            {
                return null;
            }
        }

        /// <summary>
        /// A null value writes WriteNullAs, by default "0000-00-00"; a blank FormatString falls
        /// back to the type's own ToString.
        /// </summary>
        public override IList<DBParameterValue> Format(object dataValue)
        {
            if (dataValue is null) { return new DBParameterValue[] { WriteNullAs }; }
            // Any non-null value that is not a YearMonthDay makes this cast throw.
            YearMonthDay ymd = (YearMonthDay)dataValue;
            if (YearMod != 0) { ymd = ymd.CompressYear(YearMod); }
            return new DBParameterValue[] { string.IsNullOrWhiteSpace(FormatString) ? ymd.ToString() : ymd.ToString(FormatString, CultureInfo.InvariantCulture) };
        }
        /// <summary>
        /// Static counterpart of the instance Format that returns a one-element List instead of an
        /// array.
        /// </summary>
        public static IList<DBParameterValue> Format(object dataValue, string format, int yearMod, string writeNullAs)
        {
            if (dataValue is null) { return new List<DBParameterValue>(1) { writeNullAs }; }
            YearMonthDay ymd = (YearMonthDay)dataValue;
            if (yearMod != 0) { ymd = ymd.CompressYear(yearMod); }
            return new List<DBParameterValue>(1) { string.IsNullOrWhiteSpace(format) ? ymd.ToString() : ymd.ToString(format, CultureInfo.InvariantCulture) };
        }
    }
}
