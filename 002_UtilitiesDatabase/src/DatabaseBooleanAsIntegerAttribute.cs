using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Data;
using System.Runtime.InteropServices;

namespace Utilities.Database;

/// <summary>
/// Identifies a boolean property that maps to an integer column.
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
[AllowedPropertyTypes(typeof(bool))]
public sealed class DatabaseBooleanAsIntegerAttribute(string columnName) : DatabaseParseFormatAttribute
{
	private IImmutableList<string>? columnNames;

	public string ColumnName { get; } = columnName;

	public ImmutableArray<int> TrueValues { get; } = ImmutableCollectionsMarshal.AsImmutableArray([1, -1]);

	public ImmutableArray<int> FalseValues { get; } = ImmutableCollectionsMarshal.AsImmutableArray([0 ]);

	/// <summary>
	/// Gets or sets the integer to write to the database if the value is null.
	/// Defaults to 0.
	/// </summary>
	public int WriteNullAs { get; init; } = 0;

	/// <summary>
	/// Gets or sets a flag which determines whether or not null values can happen from the database.
	/// </summary>
	public bool AllowNull { get; init; } = false;

	/// <summary>
	/// Constructs a new attribute with the specified default values
	/// (used when writing and reading boolean values).
	/// </summary>
	/// <param name="columnName">The column name.</param>
	/// <param name="defaultTrueValue">The default integer for true values</param>
	/// <param name="defaultFalseValue">The default integer for false values</param>
	public DatabaseBooleanAsIntegerAttribute(string columnName, int defaultTrueValue, int defaultFalseValue)
		: this(columnName)
	{
		// The custom codes come first so Format writes them, while the defaults still parse.
		TrueValues = ImmutableCollectionsMarshal.AsImmutableArray([defaultTrueValue, 1, -1]);
		FalseValues = ImmutableCollectionsMarshal.AsImmutableArray([defaultFalseValue , 0]);
	}

	/// <summary>
	/// Constructs a new attribute with the specified default values
	/// (used when writing and reading boolean values).
	/// </summary>
	/// <param name="columnName">The column name</param>
	/// <param name="trueValues">The values that represent <c>true</c></param>
	/// <param name="falseValues">The values that represent <c>false</c></param>
	public DatabaseBooleanAsIntegerAttribute(string columnName, int[] trueValues, int[] falseValues)
		: this(columnName)
	{
		// Format reads element 0, so these arrays must not be empty.
		TrueValues = trueValues.ToImmutableArray();
		FalseValues = falseValues.ToImmutableArray();
	}

	public override IImmutableList<string> GetColumnNames(IGetAvailableColumns getAvailableColumns, string columnNamePrefix, string columnNamePostfix)
	{
		return GetColumnNames(getAvailableColumns, ColumnName, columnNamePrefix, columnNamePostfix, ref columnNames);
	}

	#region Implementations

	public override object Parse(IList<object?> colValues)
	{
		if (colValues[0] is null || Convert.IsDBNull(colValues[0]))
		{
			// Returns null only when AllowNull is set; otherwise a missing value or unknown code
			// reads as false.
			return (AllowNull) ? null! : false;
		}
		// Convert.ToInt32 throws on text that is not numeric instead of treating it as unknown.
		int val = Convert.ToInt32(colValues[0], System.Globalization.CultureInfo.InvariantCulture);
		if (TrueValues.Contains(val))
		{
			return true;
		}
		else if (FalseValues.Contains(val))
		{
			return false;
		}
		else
		{
			return (AllowNull) ? null! : false;
		}
	}

    public override IList<DBParameterValue> Format(object? dataValue)
	{
		if (dataValue is null)
		{
			return [WriteNullAs];
		}
		// Throws if dataValue is not a boolean.
		int value = ((bool)dataValue) ? TrueValues[0] : FalseValues[0];
        return [ value ];
	}

	#endregion
}
