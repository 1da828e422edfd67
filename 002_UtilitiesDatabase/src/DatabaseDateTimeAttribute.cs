using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Reflection;

namespace Utilities.Database;

using System.Collections.Immutable;

using log4net;

/// <summary>
/// Specifies that this column is handled with a simple date/time typecast.
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
[AllowedPropertyTypes(new[] { typeof(DateTime) })]
public class DatabaseDateTimeAttribute
    : DatabaseParseFormatAttribute {
    // The column name is a format template; GetColumnNames substitutes prefix {0} and postfix {1}.
    public string ColumnName { get; }

    /// <summary>
    /// <para>
    /// Gets the year mod; year ≥ YearMod adds 1900 AD, while year &lt; YearMod adds 2000 AD.
    /// </para>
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
    /// Initializes a new instance of the <see cref="DatabaseDateTimeAttribute"/> class.
    /// </summary>
    /// <param name="columnName">The database column name.</param>
    public DatabaseDateTimeAttribute(string columnName) : base() {
        // YearMod is settable here, but Parse and Format never read it.
        ColumnName = columnName;
    }

    private IImmutableList<string>? m_columnNames;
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
            m_columnNames = ImmutableArray.Create<string>(
                string.Format(CultureInfo.InvariantCulture, ColumnName, columnNamePrefix, columnNamePostfix)
            );
        }
        return m_columnNames;
    }

    /// <summary>
    /// Gets column data from a list of column values.
    /// </summary>
    /// <param name="colValues">The input column values.</param>
    /// <returns>The data value.</returns>
    public override object? Parse(IList<object?> colValues) {
        if (colValues == null) throw new ArgumentNullException(nameof(colValues));
        if (colValues[0] == null) return null;
        // A database null arrives as DBNull.Value, not as a C# null, so both are checked.
        if (DBNull.Value.Equals(colValues[0])) return null;
        try {
            // Convert.ToDateTime also parses string columns, using the invariant culture.
            return Convert.ToDateTime(colValues[0], CultureInfo.InvariantCulture);
        } catch (ArgumentException ex) {
            log.Warn($"For column {ColumnName}: {ex.Message}", ex);
            return null;
        } catch (InvalidCastException ex) {
            log.Warn($"For column {ColumnName}: {ex.Message}", ex);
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
        // Unlike the string-based attributes, a null property is written as a true database null.
        if (dataValue == null) return new DBParameterValue[] { System.DBNull.Value };
        var dt = (DateTime)dataValue;
        // The cast throws InvalidCastException if the value is not a boxed DateTime.
        return new DBParameterValue[] { DBParameterValue.Create(dt) };
    }

    private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod()!.DeclaringType!);
}
