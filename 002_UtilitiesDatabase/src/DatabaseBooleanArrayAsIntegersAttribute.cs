using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Data;
using System.Runtime.InteropServices;

namespace Utilities.Database;

/// <summary>
/// Identifies a bool[N] or bool?[N] property that maps to N columns within a dataset containing a single list of
/// integers as defined by <see cref="ColumnNames"/>.
/// </summary>
/// <remarks>Creates a bool?[N] array attribute that takes the specified database column names and maps them all to be integers.</remarks>
[AttributeUsage(AttributeTargets.Property)]
[AllowedPropertyTypes(typeof(IList<bool>))]
public sealed class DatabaseBooleanArrayAsIntegersAttribute : DatabaseColumnAttribute
{
    /// <summary>
    /// Gets the list of columns that will be applied to this property from the reader object in the order in which
    /// they will be applied.
    /// </summary>
    public ImmutableArray<string> ColumnNames { get; }

    /// <summary>
    /// Get a list of integers that represent true values.
    /// </summary>
    public ImmutableArray<int> TrueValues { get; } = ImmutableCollectionsMarshal.AsImmutableArray([1]);

    /// <summary>
    /// Get a list of integers that represent false values.
    /// </summary>
    public ImmutableArray<int> FalseValues { get; } = ImmutableCollectionsMarshal.AsImmutableArray([0]);

    /// <summary>
    /// Gets or sets the integer to write to the database if the value is null.
    /// Defaults to -1.
    /// </summary>
    public int WriteNullAs { get; init; } = -1;

    /// <summary>
    /// Gets or sets a flag that determines whether null values are allowed.
    /// </summary>
    public bool AllowNull { get; init; }

    /// <summary>
    /// Gets or sets an optional index in the array to start copying table columns into.
    /// </summary>
    public int StartIndex { get; init; }

    /// <summary>
    /// Constructs a new attribute with default values as described for the class constructor.
    /// </summary>
    /// <param name="columnNames">The list of column names.</param>
    public DatabaseBooleanArrayAsIntegersAttribute(string[] columnNames)
    {
        // Both delegates are set in every constructor because reading and writing go through them.
        this.ColumnNames = ImmutableArray.ToImmutableArray(columnNames);
        this.ModifyValueFromReader = ModifyValueFromReaderImpl;
        this.SetCommandParameters = SetCommandParametersImpl;
    }

    /// <summary>
    /// Constructs a new attribute with the specified default values
    /// (used when writing and reading boolean values).
    /// </summary>
    /// <param name="columnNames">The list of column names</param>
    /// <param name="defaultTrueValue">The default integer for <c>true</c> values</param>
    /// <param name="defaultFalseValue">The default integer for <c>false</c> values</param>
    public DatabaseBooleanArrayAsIntegersAttribute(string[] columnNames, int defaultTrueValue, int defaultFalseValue)
    {
        this.ColumnNames = ImmutableArray.ToImmutableArray(columnNames);
        // The custom code comes first so it is the one written; the fixed 1 and 0 are kept so
        // those values still read correctly.
        this.TrueValues = ImmutableCollectionsMarshal.AsImmutableArray([defaultTrueValue, 1]);
        this.FalseValues = ImmutableCollectionsMarshal.AsImmutableArray([defaultFalseValue, 0]);
        this.ModifyValueFromReader = ModifyValueFromReaderImpl;
        this.SetCommandParameters = SetCommandParametersImpl;
    }

    public override IImmutableList<string> GetColumnNames(IGetAvailableColumns getAvailableColumns, string columnNamePrefix, string columnNamePostfix)
    {
        return FilterColumns(getAvailableColumns, ColumnNames, columnNamePrefix, columnNamePostfix);
    }

    #region Implementations

    private void ModifyValueFromReaderImpl(IDataRecord reader, ref int pos, ref object? value,
        IGetAvailableColumns getAvailableColumns, string columnNamePrefix, string columnNamePostfix)
    {
        // Filters against the columns the reader has, so absent columns are skipped and the rest
        // are read in sequence.
        var requiredColumnNames = FilterColumns(getAvailableColumns, ColumnNames, columnNamePrefix, columnNamePostfix);

        var nonNullColArray = value as IList<bool>;
        var nullableColArray = value as IList<bool?>;
        if (nonNullColArray is null && nullableColArray is null)
            throw new ArgumentException("member is neither an IList<bool> nor an IList<bool?>");
        // The list is filled in place and is never resized; columns past its end are read but
        // discarded.
        int maxLength = 0;
        if (nonNullColArray is not null)
            maxLength = nonNullColArray.Count;
        else if (nullableColArray is not null)
            maxLength = nullableColArray.Count;

        for (int i = 0; i < requiredColumnNames.Count; i++)
        {
            // Each read moves pos forward, so the order of columns must match the query's select
            // order.
            int num = DataReaderUtils.GetAsInteger(reader, ref pos, 0);
            // WriteNullAs is checked before the true and false lists, so it wins when a value
            // appears in both. Unrecognised numbers also give null.
            bool? parsedValue = num != WriteNullAs
                ? ((TrueValues.Contains(num)) ? true : (FalseValues.Contains(num)) ? false : null)
                : null;

            if (StartIndex + i >= maxLength)
                continue;
            if (nonNullColArray is not null)
                nonNullColArray[StartIndex + i] = parsedValue ?? default;
            else if (nullableColArray is not null)
                nullableColArray[StartIndex + i] = parsedValue;
        }
    }

    private IEnumerable<DBParameterValue> SetCommandParametersImpl(object? value, IDbCommand? cmd, ref int pos,
        IGetAvailableColumns getAvailableColumns, string? columnNamePrefix, string? columnNamePostfix)
    {
        var nonNullColArray = value as IList<bool>;
        var nullableColArray = value as IList<bool?>;
        if (nonNullColArray is null && nullableColArray is null)
            throw new ArgumentException("member is neither an IList<bool> nor an IList<bool?>");
        int count = (nonNullColArray is not null) ? nonNullColArray.Count : nullableColArray!.Count;

        var requiredColumnNames = FilterColumns(getAvailableColumns, ColumnNames, columnNamePrefix, columnNamePostfix);
        var items = new List<DBParameterValue>(count);

        for (int i = 0; i < requiredColumnNames.Count; i++)
        {
            // Columns past the end of the list are written as null.
            var itemValue = StartIndex + i >= count ? null
                : (nonNullColArray is not null)
                ? new bool?(nonNullColArray[StartIndex + i])
                : nullableColArray![StartIndex + i];
            // Writes always use the first true or false code.
            int intValue = (itemValue.HasValue) ? (itemValue.Value ? TrueValues[0] : FalseValues[0]) : WriteNullAs;
            if (cmd is not null)
            {
                DataParameterUtils.SetParameterValue(cmd, ref pos, intValue);
            }
            // Returns the written values even when cmd is null, so callers can get values without
            // a command.
            items.Add(intValue);
        }

        return items;
    }

    #endregion
}
