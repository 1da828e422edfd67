using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Runtime.InteropServices;

namespace Utilities.Database;

/// <summary>
/// Identifies a boolean property that maps to a string column.
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
[AllowedPropertyTypes(typeof(bool))]
public sealed class DatabaseBooleanAsStringAttribute : DatabaseParseFormatAttribute
{
	private IImmutableList<string>? columnNames;

	public string ColumnName { get; }

	public ImmutableArray<string> TrueValues { get; }

	public ImmutableArray<string> FalseValues { get; }

	/// <summary>
	/// Gets or sets the string to write to the database if the value is null.
	/// Defaults to "".
	/// </summary>
	public string WriteNullAs { get; init; } = string.Empty;

	/// <summary>
	/// Gets or sets a flag which determines whether or not null values can happen from the database.
	/// </summary>
	public bool AllowNull { get; init; }

	/// <summary>
	/// Constructs a new attribute with default values as described for the class constructor.
	/// </summary>
	/// <param name="columnName">The column name.</param>
	public DatabaseBooleanAsStringAttribute(string columnName)
	{
		ColumnName = columnName;
		TrueValues = DefaultTrueValues;
		FalseValues = DefaultFalseValues;
	}

	/// <summary>
	/// Constructs a new attribute with the specified default values
	/// (used when writing and reading boolean values).
	/// </summary>
	/// <param name="columnName">The column name.</param>
	/// <param name="defaultTrueValue">The default string for true values</param>
	/// <param name="defaultFalseValue">The default string for false values</param>
	public DatabaseBooleanAsStringAttribute(string columnName, string defaultTrueValue, string defaultFalseValue)
	{
		ColumnName = columnName;
		TrueValues = DefaultTrueValues.Insert(0, defaultTrueValue);
		FalseValues = DefaultFalseValues.Insert(0, defaultFalseValue);
	}
	
	/// <summary>
	/// Constructs a new attribute with the specified default values
	/// (used when writing and reading boolean values).
	/// </summary>
	/// <param name="columnName">The column name</param>
	/// <param name="trueValues">An array of strings that represent <c>true</c></param>
	/// <param name="falseValues">An array of strings that represent <c>false</c></param>
	public DatabaseBooleanAsStringAttribute(string columnName, string[] trueValues, string[] falseValues)
	{
		ColumnName = columnName;
		TrueValues = trueValues.ToImmutableArray();
		FalseValues = falseValues.ToImmutableArray();
	}

	public override IImmutableList<string> GetColumnNames(IGetAvailableColumns getAvailableColumns, string columnNamePrefix, string columnNamePostfix)
	{
		return GetColumnNames(getAvailableColumns, ColumnName, columnNamePrefix, columnNamePostfix, ref columnNames);
	}

	/// <summary>
	/// Creates the value to be used from the specified database object, which is expected
	/// to be a single character. If more characters are supplied, they are lost.
	/// </summary>
	/// <param name="colValue">The column value from the database</param>
	/// <param name="trueValues">An array of strings that represent true</param>
	/// <param name="falseValues">An array of strings that represent false</param>
	/// <param name="allowNull">A flag that indicates whether null values are allowed</param>
	/// <param name="writeNullAs">The text to write to the database where the value is null; used here so the text
	/// can be mapped back to null</param>
	/// <returns>True or false, depending on whether the character matches the true value or not; can also be null</returns>
	public static bool? Parse(object? colValue, IEnumerable<string> trueValues, IEnumerable<string> falseValues, bool allowNull, string writeNullAs)
	{
		// Text is trimmed before matching, so " Y " counts as true. Anything that is not a string
		// is treated as empty.
		string value = ((colValue as string) ?? string.Empty).Trim();
		// Empty text and WriteNullAs are checked before the true and false lists, so a code listed
		// in both reads as null or false.
		if (string.IsNullOrEmpty(value) || value == writeNullAs)
		{
			return (allowNull) ? null : false;
		}
		else if (trueValues.Contains(value))
		{
			return true;
		}
		else if (falseValues.Contains(value))
		{
			return false;
		}
		else
		{
			return (allowNull) ? null : false;
		}
	}

	public override object Parse(IList<object?> colValues)
	{
		return Parse(colValues[0], TrueValues, FalseValues, AllowNull, WriteNullAs);
	}

	public static string Format(object? dataValue, IEnumerable<string> trueValues, IEnumerable<string> falseValues, string writeNullAs)
	{
		if (dataValue is null)
		{
			return writeNullAs;
		}
		else if (!((bool)dataValue))
		{
			// First() throws if the list is empty.
			return falseValues.First();
		}
		return trueValues.First();
	}

	public override IList<DBParameterValue> Format(object? dataValue)
	{
		if (dataValue is null)
		{
			return [WriteNullAs];
		}
		string value = ((bool)dataValue) ? TrueValues[0] : FalseValues[0];
		return [value];
    }

	#region Statics

	/// <summary>
	/// Includes "J" and "j" alongside Y/T/1. The first entry is what gets written when the defaults
	/// are used.
	/// </summary>
	public static ImmutableArray<string> DefaultTrueValues { get; } = ImmutableCollectionsMarshal.AsImmutableArray(new[] { "J", "j", "1", "T", "t", "Y", "y" });

	public static ImmutableArray<string> DefaultFalseValues { get; } = ImmutableCollectionsMarshal.AsImmutableArray(new[] { "N", "n", "0", "F", "f" });

	#endregion
}
