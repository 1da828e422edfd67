using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Utilities.Strings;

namespace Utilities.Database;

using System.Collections.Immutable;

/// <summary>
/// Specifies how to read/write a <see cref="DateOnly" /> value from/to a character based column.
/// <para />
/// More specifically, translates the database column content, matching <see cref="FormatString" /> to a
/// <see cref="DateOnly" /> value.
/// The content is assumed to be UTC.
/// </summary>
/// <seealso cref="DatabaseDateTimeAsStringAttribute"/>
[AttributeUsage(AttributeTargets.Property)]
[AllowedPropertyTypes(new[] { typeof(DateOnly) })]
// ReSharper disable once UnusedType.Global // UnusedType.Global
public sealed class DatabaseDateOnlyAsStringAttribute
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
    /// Initializes a new instance of the <see cref="DatabaseDateOnlyAsStringAttribute"/> class.
    /// </summary>
    /// <param name="columnName">The database column name.</param>
    public DatabaseDateOnlyAsStringAttribute(string columnName) {
        // The column name is a format template; GetColumnNames substitutes prefix {0} and postfix
        // {1}.
        ColumnName = columnName;
        // The default format matches the default null sentinel's shape, so both occupy the same
        // column width.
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
        // The sentinel is compared after trimming, so padded sentinels from fixed-width columns
        // still count as null.
        if (str == WriteNullAs) return null;
        DateOnly dtVal;
        try {
            // The exact format is tried first; the general parse below is only a fallback for text
            // that does not match it.
            dtVal = DateOnly.ParseExact(str, FormatString, CultureInfo.InvariantCulture, DateTimeStyles.None);
        } catch (FormatException) {
            // Fall back to whitespace-ignoring
            try {
                // The fallback accepts any invariant-culture date text, so values in other layouts
                // may still read successfully.
                dtVal = DateOnly.Parse(str, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces);
            } catch (FormatException) {
                return null;
            }
        }

        try {
            if (YearMod != 0) {
                // Expanding the year can produce an invalid date, such as 29 February in a
                // non-leap year, which throws ArgumentException.
                dtVal = new DateOnly(dtVal.Year.ExpandYear(YearMod), dtVal.Month, dtVal.Day);
            }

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
        // A null property is written as the sentinel text rather than a database null.
        if (dataValue == null) return new DBParameterValue[] { WriteNullAs };

        // Any type other than DateOnly is rejected here with a message naming the type that
        // arrived.
        if (dataValue is not DateOnly dt) {
            throw new ArgumentException("expected DateOnly, but got " + dataValue.GetType().Name, nameof(dataValue));
        }

        // A blank FormatString falls back to the invariant default representation.
        return new DBParameterValue[] { string.IsNullOrWhiteSpace(FormatString) ? dt.ToString(CultureInfo.InvariantCulture) : dt.ToString(FormatString, CultureInfo.InvariantCulture) };
    }
}
