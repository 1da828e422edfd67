using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Utilities.Strings;

namespace Utilities.Database;

using System.Collections.Immutable;

using log4net;

/// <summary>
/// Maps a DateOnly property to three integer columns, given in the order year, month, day.
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
[AllowedPropertyTypes(new[] { typeof(DateOnly) })]
// ReSharper disable once UnusedType.Global // UnusedType.Global
public sealed class DatabaseDateOnlyAsIntegersAttribute
    : DatabaseParseFormatAttribute {
    /// <summary>
    /// Gets the un-formatted verbatim column names.
    /// </summary>
    public ImmutableArray<string> UnformattedColumnNames { get; }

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
    /// Initializes a new instance of the <see cref="DatabaseDateOnlyAsIntegersAttribute"/> class.
    /// </summary>
    /// <param name="yearColumn">The year column.</param>
    /// <param name="monthColumn">The month column.</param>
    /// <param name="dayColumn">The day column.</param>
    public DatabaseDateOnlyAsIntegersAttribute(string yearColumn, string monthColumn, string dayColumn) {
        // Names are kept unformatted here; prefix and postfix are applied in GetColumnNames.
        UnformattedColumnNames = ImmutableCollectionsMarshal.AsImmutableArray(new string[] { yearColumn, monthColumn, dayColumn, });
        YearMod = 0;
    }

    private ImmutableArray<string>? m_columnNames;
    private string? m_cachedPrefix;
    private string? m_cachedPostfix;

    /// <summary>
    /// Gets the column names, or an empty array if none.
    /// </summary>
    /// <param name="getAvailableColumns">Optional object that provides the list of available table columns.</param>
    /// <param name="columnNamePrefix">Optional table column name prefix.</param>
    /// <param name="columnNamePostfix">Optional table column name postfix.</param>
    /// <returns>
    /// Actual table column names.
    /// </returns>
    public override IImmutableList<string> GetColumnNames(IGetAvailableColumns? getAvailableColumns, string? columnNamePrefix, string? columnNamePostfix) {
        // The names are cached and rebuilt whenever the prefix or postfix differs from the cached ones.
        if (m_columnNames == null || m_cachedPrefix != columnNamePrefix || m_cachedPostfix != columnNamePostfix) {
            m_cachedPrefix = columnNamePrefix;
            m_cachedPostfix = columnNamePostfix;
            m_columnNames = UnformattedColumnNames.Select(name => string.Format(CultureInfo.InvariantCulture, name, columnNamePrefix, columnNamePostfix)).ToImmutableArray();
        }
        return m_columnNames;
    }

    /// <summary>
    /// Gets column data from a list of column values.
    /// </summary>
    /// <param name="colValues">The input column values.</param>
    /// <returns>The data value.</returns>
    public override object? Parse(IList<object?> colValues) {
        // If any part is null the whole date reads as null; a partial date is never produced.
        if (colValues[0] == null || colValues[1] == null || colValues[2] == null) return null;
        if (DBNull.Value.Equals(colValues[0]) || DBNull.Value.Equals(colValues[1]) || DBNull.Value.Equals(colValues[2])) return null;
        try {
            var ic = CultureInfo.InvariantCulture;
            // Convert.ToInt32 accepts numeric types and numeric strings; anything else throws
            // InvalidCastException, which is caught below.
            int year = Convert.ToInt32(colValues[0], ic);
            int month = Convert.ToInt32(colValues[1], ic);
            int day = Convert.ToInt32(colValues[2], ic);
            var ymd = new YearMonthDay(year, month, day);
            // With YearMod 0 the stored year is used as it is; ExpandYear applies only when a
            // nonzero YearMod is set.
            if (YearMod != 0) {
                ymd = ymd.ExpandYear(YearMod);
            }
            // A combination that is not a real date, such as month 13 or 31 February, yields null
            // instead of throwing.
            return ymd.TryToDateOnly(out var result) ? result : null;
        } catch (Exception ex) when (ex is ArgumentException or InvalidCastException) {
            log.Warn($"For columns {UnformattedColumnNames.JoinAsString(", ")}: {ex.Message}", ex);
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
        // A null property is written as 0, 0, 0, which Parse later turns back into null because
        // year 0 is not a valid date.
        if (dataValue == null) return new DBParameterValue[] { 0, 0, 0 };
        var ymd = (YearMonthDay)(DateOnly)dataValue;
        if (YearMod != 0) {
            // Compression mirrors the read-side expansion, so a round trip returns the original
            // year.
            ymd = ymd.CompressYear(YearMod);
        }
        return new DBParameterValue[] { ymd.Year, ymd.Month, ymd.Day };
    }

    // One logger per declaring type, shared by all instances.
    private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod()!.DeclaringType!);
}
