using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Utilities.Strings;

namespace Utilities.Database;

using System.Collections.Immutable;

/// <summary>
/// Specifies how to read/write a <see cref="DateTime" /> value from/to a character based column.
/// <para />
/// More specifically, translates the database column content, matching <see cref="FormatString" /> to a
/// <see cref="DateTime" /> value.
/// The content is assumed to be UTC.
/// </summary>
/// <seealso cref="DatabaseDateTimeAsStringAttribute"/>
[AttributeUsage(AttributeTargets.Property)]
[AllowedPropertyTypes(new[] { typeof(DateTime) })]
// ReSharper disable once UnusedType.Global // UnusedType.Global
public sealed class DatabaseDateAsStringAttribute
    : DatabaseParseFormatAttribute {
    /// <summary>
    /// The verbatim database column name.
    /// </summary>
    /// <value>
    /// Column name.
    /// </value>
    /// <seealso cref="DatabaseDateTimeAsStringAttribute.ColumnName"/>
    public string ColumnName { get; }

    /// <summary>
    /// The format string, passed to <see cref="DateTimeStyles.None"/> (must conform to <see cref="DateOnly" /> formats).
    /// </summary>
    /// <value>
    /// The format string.
    /// </value>
    /// <seealso cref="DatabaseDateTimeAsStringAttribute.FormatString"/>
    public string FormatString { get; init; }

    // Sentinel text written for a null property; Parse also reads this exact trimmed text back as
    // null.
    public string WriteNullAs { get; init; }

    /// <summary>
    /// Gets the year mod; year ≥ YearMod adds 1900 AD, while year &lt; YearMod adds 2000 AD.
    /// <example>
    /// DatabaseYearMonthDayAttribute("Year", "Month", "Day"){YearMod=50} has the following mapping of two-digit year to
    /// four-digit year
    /// <list type="table">
    /// <listheader><item>two-digit year</item><item>four-digit year</item></listheader>
    /// <item><description>46</description><description>1946</description></item> <!-- year &gt;= YearMod:
    /// year + 1900 -->
    /// <item><description>49</description><description>1949</description></item>
    /// <item><description>50</description><description>1950</description></item>
    /// <item><description>51</description><description>1951</description></item>
    /// <item><description>99</description><description>1999</description></item>
    /// <item><description>00</description><description>2000</description></item>
    /// <item><description>01</description><description>2001</description></item>
    /// <item><description>12</description><description>2012</description></item>
    /// <item><description>13</description><description>2013</description></item> <!-- year &lt; YearMod:
    /// year + 2000 -->
    /// <item><description>49</description><description>2049</description></item>
    /// </list>
    /// </example>
    /// </summary>
    /// <example>
    /// DatabaseYearMonthDayAttribute("Year", "Month", "Day"){YearMod=50}
    /// </example>
    /// <remarks>
    /// Generally, databases that store year as two digits:
    /// <list type="bullet">
    /// <item>Use YearMod=50 with the yy columns with years starting in 1950 (i.e. 50 for 1950) - most common.</item>
    /// <item>Use YearMod=100 with the yy columns with actual two-digit years &gt;= 100 (e.g. 05 for 1905, 15 for 2015).</item>
    /// <item>Use YearMod=0 with the yy columns with years starting in 2000 (i.e. 14 for 2014).</item>
    /// </list>
    /// This value is ignored for (read: "is verbatim when") the YYYY (year character count is 4).
    /// </remarks>
    public int YearMod { get; init; }

    /// <summary>
    /// Initializes a new instance of the <see cref="DatabaseDateAsStringAttribute"/> class.
    /// </summary>
    /// <param name="columnName">The database column name.</param>
    public DatabaseDateAsStringAttribute(string columnName) {
        ColumnName = columnName;
        // Date-only default format; any time of day is lost on write.
        FormatString = "yyyy-MM-dd";
        WriteNullAs = "0000-00-00";
        YearMod = 0;
    }

    private IImmutableList<string>? columnNames;

    /// <summary>
    /// Gets the column names, or an empty array if none.
    /// </summary>
    /// <param name="getAvailableColumns">Optional object that provides the list of available table columns.</param>
    /// <param name="columnNamePrefix">Optional table column name prefix.</param>
    /// <param name="columnNamePostfix">Optional table column name postfix.</param>
    /// <returns>
    /// Actual table column names.
    /// </returns>
    public override IImmutableList<string> GetColumnNames([MaybeNull] IGetAvailableColumns getAvailableColumns, string? columnNamePrefix, string? columnNamePostfix) {
        return GetColumnNames(getAvailableColumns, ColumnName, columnNamePrefix, columnNamePostfix, ref columnNames);
    }


    /// <summary>
    /// Gets column data from a list of column values.
    /// </summary>
    /// <param name="colValues">The input column values.</param>
    /// <returns>The data value.</returns>
    public override object? Parse(IList<object?> colValues) {
        // A value that is not a string, such as DBNull.Value, becomes empty and therefore null.
        string? str = ((colValues[0] as string) ?? string.Empty).Trim();
        if (string.IsNullOrEmpty(str)) return null;
        if (str == WriteNullAs) return null;
        DateTime dtVal;
        try {
            // The exact format is tried first; the general parse below is only a fallback for text
            // that does not match it.
            dtVal = DateTime.ParseExact(str, FormatString, CultureInfo.InvariantCulture);
        } catch (FormatException) {
            // Fall back to whitespace-ignoring
            try {
                // The fallback can accept text that includes a time, which the Date return below
                // then strips.
                dtVal = DateTime.Parse(str, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces);
            } catch (FormatException) {
                return null;
            }
        }

        try {
            if (YearMod != 0) {
                // Expanding the year can produce an invalid date, such as 29 February, which
                // throws ArgumentException.
                dtVal = new DateTime(dtVal.Year.ExpandYear(YearMod), dtVal.Month, dtVal.Day);
            }

            // The time part is always dropped, even when the fallback parse read one.
            return dtVal.Date;
        } catch (ArgumentException) {
            return null;
        }
    }

    /// <summary>
    /// Gets the bind variables that need be passed to a command, given the property value to-be-written.
    /// <para/>
    /// This is the transformation function <c>(T)database := f(property)</c>.
    /// </summary>
    /// <param name="dataValue">The property value to be written.</param>
    /// <returns>The set of column values that will be written.</returns>
    public override IList<DBParameterValue> Format(object? dataValue) {
        if (dataValue == null) return new DBParameterValue[] { WriteNullAs };
        // The cast throws InvalidCastException if the value is not a boxed DateTime.
        var dt = (DateTime)dataValue;
        return new DBParameterValue[] { string.IsNullOrWhiteSpace(FormatString) ? dt.ToString(CultureInfo.InvariantCulture) : dt.ToString(FormatString, CultureInfo.InvariantCulture) };
    }
}
