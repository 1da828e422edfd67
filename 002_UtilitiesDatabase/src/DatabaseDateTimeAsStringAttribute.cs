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
/// <seealso cref="DatabaseDateAsStringAttribute"/>
[AttributeUsage(AttributeTargets.Property)]
[AllowedPropertyTypes(new[] { typeof(DateTime) })]
// ReSharper disable once UnusedType.Global // UnusedType.Global
public sealed class DatabaseDateTimeAsStringAttribute
    : DatabaseParseFormatAttribute {
    /// <summary>
    /// The verbatim database column name.
    /// </summary>
    /// <value>
    /// Column name.
    /// </value>
    /// <seealso cref="DatabaseDateAsStringAttribute.ColumnName"/>
    public string ColumnName { get; }

    /// <summary>
    /// The format string, passed to <see cref="DateTimeStyles.None"/> — can have great effect on parsing speed!
    /// </summary>
    /// <value>
    /// The format string.
    /// </value>
    /// <seealso cref="DatabaseDateAsStringAttribute.FormatString"/>
    public string FormatString { get; init; }

    // Defaults to empty, so a null property writes an empty string, and an empty column reads back
    // as null.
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
    /// Initializes a new instance of the <see cref="DatabaseDateTimeAsStringAttribute"/> class.
    /// </summary>
    /// <param name="columnName">The database column name.</param>
    public DatabaseDateTimeAsStringAttribute(string columnName) {
        ColumnName = columnName;
        // Seconds are the finest unit in the default format; milliseconds are lost on write.
        FormatString = "yyyy-MM-dd HH:mm:ss";
        WriteNullAs = string.Empty;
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
        // TryParse avoids exception cost on the frequent case of text that fails the exact format.
        if (!DateTime.TryParseExact(str, FormatString, CultureInfo.InvariantCulture, DateTimeStyles.None, out dtVal)) {
            // Fall back to whitespace-ignoring
            if (!DateTime.TryParse(str, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out dtVal)) {
                return null;
            }
        }

        try {
            if (YearMod != 0) {
                // Time fields are carried over, but ticks below one millisecond are dropped.
                dtVal = new DateTime(dtVal.Year.ExpandYear(YearMod), dtVal.Month, dtVal.Day, dtVal.Hour, dtVal.Minute, dtVal.Second, dtVal.Millisecond);
            }

            // The parsed Kind is returned unchanged; nothing here converts the value to UTC.
            return dtVal;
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
        var dt = (DateTime)dataValue;
        return new DBParameterValue[] { string.IsNullOrWhiteSpace(FormatString) ? dt.ToString(CultureInfo.InvariantCulture) : dt.ToString(FormatString, CultureInfo.InvariantCulture) };
    }
}
