using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Utilities.Collections;

namespace Utilities.Database;

using System.Collections.Immutable;

using log4net;

/// <summary>
/// Base for 'column' attributes.
///
/// These provide database interaction functionality for columns in a given table.
///
/// Implementations provider either:
/// <list type="bullet">
/// <item>Delegate methods for reading values from, or writing values to, columns <see cref="ModifyValueFromReader"/></item>
/// <item>Functional methods for reading values from, or writing values to, columns <see cref="DatabaseParseFormatAttribute"/></item>
/// </list>
/// </summary>
/// <seealso cref="IIsDatabaseColumn" />
public abstract class DatabaseColumnAttribute
    : Attribute, IIsDatabaseColumn {
    /// <summary>
    /// Gets the column names, or an empty array if none.
    /// </summary>
    /// <param name="getAvailableColumns">Optional object that provides the list of available table columns.</param>
    /// <param name="columnNamePrefix">Optional table column name prefix.</param>
    /// <param name="columnNamePostfix">Optional table column name postfix.</param>
    /// <returns>Actual table column names.</returns>
    /// <exception cref="ArgumentNullException">
    /// getAvailableColumns is null
    /// or
    /// columnNames is null
    /// </exception>
    public abstract IImmutableList<string> GetColumnNames(IGetAvailableColumns? getAvailableColumns, string? columnNamePrefix, string? columnNamePostfix);

    /// <summary>
    /// Gets a value indicating whether this instance is a database column.
    /// </summary>
    /// <value>
    ///   <c>true</c> if this instance is database column; <c>false</c> otherwise.
    /// </value>
    public bool IsDatabaseColumn => true;

    /// <summary>
    /// Gets the data object schema version the attribute was Since.
    /// </summary>
    public int SinceVersion { get; init; }

    /// <summary>
    /// Gets the data object schema version the attribute was Until (unspecified/0 means present).
    /// </summary>
    public int UntilVersion { get; init; }

    /// <summary>
    /// Gets the data object flags required (within an enumerated value) for this column to exist.
    /// </summary>
    public int RequiredFlags { get; init; }

    /// <summary>
    /// Gets the data object flags that preclude (within an enumerated value) this column's inclusion.
    /// </summary>
    public int ForbiddenFlags { get; init; }

    /// <summary>
    /// A delegate that can use to replace <see cref="ReadValueFromReaderImpl" />.
    /// </summary>
    /// <param name="reader">The reader.</param>
    /// <param name="pos">
    /// The current column position in the reader.
    /// <para>
    /// <em>output</em>: The incremented position.
    /// </para>
    /// </param>
    /// <param name="getAvailableColumns">The available columns.</param>
    /// <param name="columnNamePrefix">The column name prefix.</param>
    /// <param name="columnNamePostfix">The column name postfix.</param>
    /// <returns>
    /// The value to assign.
    /// </returns>
    /// <exception cref="ArgumentNullException">
    /// reader
    /// </exception>
    public ReadValueFromReaderDelegate? ReadValueFromReader { get; protected set; }

    /// <summary>
    /// A delegate that can use to replace <see cref="SetCommandParametersImpl" />.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <param name="cmd">The command.</param>
    /// <param name="pos">
    /// The current column position in the command.
    /// <para>
    /// <em>output</em>: The incremented position.
    /// </para>
    /// </param>
    /// <param name="getAvailableColumns">The available columns.</param>
    /// <param name="columnNamePrefix">The column name prefix.</param>
    /// <param name="columnNamePostfix">The column name postfix.</param>
    /// <returns>
    /// A mapping of a single column value, to 0-or-more database columns.
    /// </returns>
    public SetCommandParametersDelegate? SetCommandParameters { get; protected set; }

    /// <summary>
    /// A delegate that can use to replace <see cref="ModifyValueFromReaderImpl" />
    /// </summary>
    /// <param name="reader">The reader.</param>
    /// <param name="tgt">The target.</param>
    /// <param name="pi">The property info.</param>
    /// <param name="getAvailableColumns">The get available columns.</param>
    /// <param name="columnNamePrefix">The column name prefix.</param>
    /// <param name="columnNamePostfix">The column name postfix.</param>
    public ModifyValueFromReaderDelegate? ModifyValueFromReader { get; protected set; }

    /// <summary>
    /// Initializes a new instance of the <see cref="DatabaseColumnAttribute"/> class.
    /// </summary>
    protected DatabaseColumnAttribute() {
        // All three delegates start unset; a subclass such as DatabaseParseFormatAttribute assigns
        // the ones it implements in its own constructor, which runs after this one.
        ReadValueFromReader = null;
        SetCommandParameters = null;
        ModifyValueFromReader = null;
    }

    /// <summary>
    /// Helper function for implementing <see cref="ReadValueFromReaderImpl" />.
    /// </summary>
    /// <param name="getAvailableColumns">The available columns.</param>
    /// <param name="columnNameTemplate">The column name template.</param>
    /// <param name="columnNamePrefix">The column name prefix.</param>
    /// <param name="columnNamePostfix">The column name postfix.</param>
    /// <param name="columnNames">The column names.</param>
    /// <returns></returns>
    /// <exception cref="System.ArgumentNullException">columnNameTemplate</exception>
    protected static IImmutableList<string> GetColumnNames(IGetAvailableColumns? getAvailableColumns, string columnNameTemplate, string? columnNamePrefix, string? columnNamePostfix, [NotNull] ref IImmutableList<string>? columnNames) {
        // An empty template would format to an empty column name, so it is rejected with the same
        // exception as a null one.
        if (string.IsNullOrEmpty(columnNameTemplate)) throw new ArgumentNullException(nameof(columnNameTemplate));
        // The formatted list is cached through the ref field and rebuilt when another prefix or
        // postfix gives a different name.
        // Example: template "{0}Date{1}" with prefix "Ship" and postfix "_2" yields the single
        // name "ShipDate_2".
        var name = string.Format(CultureInfo.InvariantCulture, columnNameTemplate, columnNamePrefix, columnNamePostfix);
        if (columnNames == null || columnNames[0] != name) {
            columnNames = ImmutableArray.Create<string>(name);
        }
        return columnNames;
    }

    /// <summary>
    /// Helper function to translate the <paramref name="columnNames" /> array into an array of column names in the given
    /// table.
    /// </summary>
    /// <param name="getAvailableColumns">The available columns.</param>
    /// <param name="columnNames">The column names.</param>
    /// <param name="columnNamePrefix">The column name prefix.</param>
    /// <param name="columnNamePostfix">The column name postfix.</param>
    /// <returns></returns>
    /// <exception cref="ArgumentNullException">
    /// columnNames is null
    /// </exception>
    [return:NotNull]
    // ReSharper disable once ParameterTypeCanBeEnumerable.Global // ParameterTypeCanBeEnumerable.Global
    protected static IImmutableList<string> FilterColumns(IGetAvailableColumns? getAvailableColumns, IReadOnlyList<string> columnNames, string? columnNamePrefix, string? columnNamePostfix) {
        // Template placeholders are {0} for the prefix and {1} for the postfix; a null prefix or
        // postfix formats as an empty string.
        if (columnNames == null) throw new ArgumentNullException(nameof(columnNames));

        var ic = CultureInfo.InvariantCulture;
        TableColumnInfoList? availableColumns = getAvailableColumns?.GetAvailableColumns();

        // Without a list of available columns nothing can be checked, so every formatted name is
        // returned unfiltered after a warning.
        if (getAvailableColumns == null || availableColumns == null) {
            log.Warn($"DataClass does not implement {nameof(IGetAvailableColumns)}");
            // Whitespace-only template entries are dropped before formatting, so a blank slot
            // yields no column at all.
            return columnNames.Where(name => !string.IsNullOrWhiteSpace(name)).Select(name => string.Format(ic, name, columnNamePrefix, columnNamePostfix)).ToImmutableArray();
        }

        var result = new List<string>();
        for (int i = 0; i < columnNames.Count; ++i) {
            string tgtProp = string.Format(ic, columnNames[i], columnNamePrefix, columnNamePostfix);
            // The second indexer argument is passed as false; a null result means the table lacks
            // this column and it is skipped.
            var col = availableColumns[tgtProp, false];
            // Unlike the unfiltered branch, blankness is tested after formatting, so a template
            // that formats to whitespace is also dropped.
            if (col == null || string.IsNullOrWhiteSpace(tgtProp)) continue;
            result.Add(tgtProp);
        }
        return result.ToImmutableArray();
    }

    /// <summary>
    /// Filters <paramref name="columnNames"/>, and returns the tuples where <see cref="ImmutablePair{TFirst,TSecond}.First"/> is
    /// the index of the column name that is in the available table columns, and <see cref="ImmutablePair{TFirst,TSecond}.Second"/>
    /// is the corresponding length values from <paramref name="columnLengths"/> that is smaller than the database schema length
    /// limits.
    /// </summary>
    /// <param name="getAvailableColumns">The available columns.</param>
    /// <param name="columnNames">The column names.</param>
    /// <param name="columnLengths">The column lengths.</param>
    /// <param name="columnNamePrefix">The column name prefix.</param>
    /// <param name="columnNamePostfix">The column name postfix.</param>
    /// <returns></returns>
    /// <exception cref="System.ArgumentNullException">columnNames is null
    /// or
    /// columnLengths is null</exception>
    [return:NotNull]
    // ReSharper disable once ParameterTypeCanBeEnumerable.Global // ParameterTypeCanBeEnumerable.Global
    protected static IImmutableList<ImmutablePair<string, int>> FilterColumns(IGetAvailableColumns? getAvailableColumns, IList<string> columnNames, IList<int> columnLengths, string? columnNamePrefix, string? columnNamePostfix) {
        // columnNames and columnLengths are paired by index, so columnLengths must have at least
        // as many entries as columnNames.
        if (columnNames == null) throw new ArgumentNullException(nameof(columnNames));
        if (columnLengths == null) throw new ArgumentNullException(nameof(columnLengths));

        var ic = CultureInfo.InvariantCulture;
        TableColumnInfoList? availableColumns = getAvailableColumns?.GetAvailableColumns();

        if (getAvailableColumns == null || availableColumns == null) {
            log.Warn($"DataClass does not implement {nameof(IGetAvailableColumns)}");
            // The unfiltered branch keeps the requested lengths as given, since there is no schema
            // size to cap them against.
            return columnNames.ToImmutablePairs(item => string.Format(ic, item, columnNamePrefix, columnNamePostfix), columnLengths, _ => _).Where(pair => !string.IsNullOrWhiteSpace(pair.First)).ToImmutableList();
        }

        var result = new List<ImmutablePair<string, int>>(columnNames.Count);
        for (int i = 0; i < columnNames.Count; ++i) {
            string tgtProp = string.Format(ic, columnNames[i], columnNamePrefix, columnNamePostfix);
            var col = availableColumns[tgtProp, false];
            if (col == null) continue;
            // The length is capped at the schema size; for example a requested 40 against a
            // 30-wide column gives 30.
            result.Add(new ImmutablePair<string, int>(tgtProp, Math.Min(columnLengths[i], col.ColumnSize)));
        }
        return result.ToImmutableList();
    }

    /// <summary>
    /// Filters <paramref name="columnNames"/>, and returns the tuples where <see cref="ImmutablePair{TFirst,TSecond}.First"/> is
    /// one of the column names that is in the available table columns, and <see cref="ImmutablePair{TFirst,TSecond}.Second"/>
    /// is <paramref name="columnLengths"/> smaller than the database schema length limit.
    /// </summary>
    /// <param name="getAvailableColumns">The available columns.</param>
    /// <param name="columnNames">The column names.</param>
    /// <param name="columnLengths">The column lengths.</param>
    /// <param name="columnNamePrefix">The column name prefix.</param>
    /// <param name="columnNamePostfix">The column name postfix.</param>
    /// <returns></returns>
    /// <exception cref="System.ArgumentNullException">columnNames is null</exception>
    [return:NotNull]
    // ReSharper disable once ParameterTypeCanBeEnumerable.Global // ParameterTypeCanBeEnumerable.Global
    protected static IImmutableList<ImmutablePair<string, int>> FilterColumns(IGetAvailableColumns? getAvailableColumns, IList<string> columnNames, int columnLengths, string? columnNamePrefix, string? columnNamePostfix) {
        if (columnNames == null) throw new ArgumentNullException(nameof(columnNames));

        var ic = CultureInfo.InvariantCulture;
        TableColumnInfoList? availableColumns = getAvailableColumns?.GetAvailableColumns();

        if (getAvailableColumns == null || availableColumns == null) {
            log.Warn($"DataClass does not implement {nameof(IGetAvailableColumns)}");
            // Here no whitespace filtering happens, so a blank template still yields a pair with
            // an empty or blank name.
            return columnNames.Select(name => new ImmutablePair<string, int>(string.Format(ic, name, columnNamePrefix, columnNamePostfix), columnLengths)).ToImmutableList();
        }

        List<ImmutablePair<string, int>> result = new();
        for (int i = 0; i < columnNames.Count; ++i) {
            string tgtProp = string.Format(ic, columnNames[i], columnNamePrefix, columnNamePostfix);
            var col = availableColumns[tgtProp, false];
            if (col == null) continue;
            // One requested length is shared by every column, each capped at its own schema size.
            result.Add(new ImmutablePair<string, int>(tgtProp, Math.Min(columnLengths, col.ColumnSize)));
        }
        return result.ToImmutableList();
    }

    /// <summary>
    /// Formats <paramref name="columnNamesTemplate" /> by substituting each index from <paramref name="startIndex" /> to
    /// <paramref name="endIndex" /> into it.
    /// </summary>
    /// <param name="columnNamesTemplate">The column names template.</param>
    /// <param name="startIndex">The start index.</param>
    /// <param name="endIndex">The end index.</param>
    /// <returns></returns>
    protected static string[] CreateColumnNames(string columnNamesTemplate, int startIndex, int endIndex) {
        // Both bounds are inclusive; startIndex 1 and endIndex 3 give three names. endIndex below
        // startIndex - 1 gives a negative size and throws.
        string[] names = new string[endIndex - startIndex + 1];
        for (int i = startIndex; i <= endIndex; ++i) {
            // Only {0} is substituted here and the current culture is used, so any {1} in the
            // template throws a FormatException.
            names[i - startIndex] = string.Format(columnNamesTemplate, i);
        }
        return names;
    }

    /// <summary>
    /// One logger per declaring type, shared by all instances.
    /// </summary>
    private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod()!.DeclaringType!);
}


/// <summary>
/// Base for attributes that have a single column name.
/// </summary>
/// <seealso cref="DatabaseColumnAttribute" />
public abstract class DatabaseColumnSimpleAttribute
    : DatabaseColumnAttribute {
    /// <summary>
    /// Gets 'this column'.
    /// <para/>
    /// This is the verbatim name, no wildcards/templates/etc.
    /// </summary>
    public string ColumnName { get; }

    /// <summary>
    /// Initializes a new instance of the <see cref="DatabaseColumnSimpleAttribute"/> class.
    /// </summary>
    /// <param name="columnName">User override for the column name.</param>
    protected DatabaseColumnSimpleAttribute(string columnName) {
        // The name is stored as a format template; GetColumnNames substitutes prefix {0} and
        // postfix {1}.
        ColumnName = columnName;
    }

    /// <summary>
    /// Filled on first GetColumnNames call and reused after that.
    /// </summary>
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
    public override IImmutableList<string> GetColumnNames([MaybeNull] IGetAvailableColumns getAvailableColumns, string? columnNamePrefix, string? columnNamePostfix) => GetColumnNames(getAvailableColumns, ColumnName, columnNamePrefix, columnNamePostfix, ref columnNames);
}

/// <summary>
/// Base for attributes containing <see cref="ReadValueFromReader" /> and <see cref="SetCommandParameters" />
/// implementations.
/// </summary>
public abstract class DatabaseParseFormatAttribute
    :DatabaseColumnAttribute {
    /// <summary>
    /// A database → property transformation function.
    /// </summary>
    /// <param name="colValues">The most recent input column values.</param>
    /// <returns>The output property value.</returns>
    public abstract object? Parse(IList<object?> colValues);

    /// <summary>
    /// A property → database transformation function.
    /// </summary>
    /// <param name="dataValue">The most recent input property value.</param>
    /// <returns>The output column values.</returns>
    public abstract IList<DBParameterValue> Format(object? dataValue);

    /// <summary>
    /// Wiring the delegates here lets callers use ReadValueFromReader and SetCommandParameters
    /// without knowing the concrete subclass.
    /// </summary>
    protected DatabaseParseFormatAttribute() {
        ReadValueFromReader = ReadValueFromReaderImpl;
        SetCommandParameters = SetCommandParametersImpl;
    }

    /// <summary>
    /// Transforms input column value list: <c>dbData[i, <paramref name="pos++" />] := tgt.Prop</c>.
    /// </summary>
    /// <param name="reader">The reader.</param>
    /// <param name="pos">
    /// The current column position in the reader.
    /// <para>
    /// <em>output</em>: The incremented position.
    /// </para>
    /// </param>
    /// <param name="getAvailableColumns">The available columns.</param>
    /// <param name="columnNamePrefix">The column name prefix.</param>
    /// <param name="columnNamePostfix">The column name postfix.</param>
    /// <returns>
    /// The value to assign.
    /// </returns>
    /// <exception cref="ArgumentNullException">
    /// reader
    /// </exception>
    protected virtual object? ReadValueFromReaderImpl(IDataRecord reader, ref int pos, IGetAvailableColumns? getAvailableColumns, string? columnNamePrefix, string? columnNamePostfix) {
        // The reader is checked before GetColumnNames so that a null reader fails before any names
        // are formatted and cached.
        if (reader == null) throw new ArgumentNullException(nameof(reader));
        var srcNames = GetColumnNames(getAvailableColumns, columnNamePrefix, columnNamePostfix);
        // The value count must match what Parse expects; a three-name attribute consumes three
        // consecutive reader positions.
        var srcValues = srcNames != null ? new object[srcNames.Count] : new object[1];
        for (int i = 0; i < srcValues.Length; ++i) {
            // pos advances once per column, so the next attribute in the row starts reading where
            // this one stopped.
            srcValues[i] = reader.GetValue(pos++);
        }

        // The value handed to Parse is the raw reader value, which can be DBNull.Value for a null
        // column.
        return Parse(srcValues);
    }

    /// <summary>
    /// Implementation of <see cref="DatabaseColumnAttribute.SetCommandParameters" />; performs a "reverse" of the typical
    /// bind variable transformation function (e.g. <see cref="DatabaseYearMonthDayAttribute" />).
    /// </summary>
    /// <param name="value">The value.</param>
    /// <param name="cmd">The parameter collection.</param>
    /// <param name="pos">
    /// The current column position in the command.
    /// <para>
    /// <em>output</em>: The incremented position.
    /// </para>
    /// </param>
    /// <param name="getAvailableColumns">The available columns.</param>
    /// <param name="columnNamePrefix">The column name prefix.</param>
    /// <param name="columnNamePostfix">The column name postfix.</param>
    /// <returns>
    /// A mapping of a single column value, to 0-or-more database columns.
    /// </returns>
    protected virtual IEnumerable<DBParameterValue> SetCommandParametersImpl(object? value, IDbCommand cmd, ref int pos, IGetAvailableColumns? getAvailableColumns, string? columnNamePrefix, string? columnNamePostfix) {
        var tgtNames = GetColumnNames(getAvailableColumns, columnNamePrefix, columnNamePostfix);
        // Format must return at least numColumns entries, or strs[i] throws.
        int numColumns = tgtNames?.Count ?? 1;
        var strs = Format(value);
        // With a null command the formatted values are still returned, but pos is not advanced.
        if (cmd != null) {
            for (int i = 0; i < numColumns; ++i) {
                // Each call binds one value and advances pos, keeping parameter order aligned with
                // the column name order.
                DataParameterUtils.SetParameterValue(cmd, ref pos, strs[i]);
            }
        }

        return strs;
    }
}
