using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Data;

namespace Utilities.Database;

/// <summary>
/// Identifies a bool[N] or bool?[N] property that maps to N columns within a dataset containing a single list of
/// strings as defined by <see cref="ColumnNames"/>. Leading and trailing spaces will be trimmed.
/// </summary>
/// <remarks>Creates a bool?[N] array attribute that takes the specified database column names and maps them all to be strings.</remarks>
[AttributeUsage(AttributeTargets.Property)]
[AllowedPropertyTypes(typeof(IList<bool>))]
public sealed class DatabaseBooleanArrayAsStringsAttribute : DatabaseColumnAttribute
{
	/// <summary>
	/// Gets the list of columns that will be applied to this property from the reader object in the order in which
	/// they will be applied.
	/// </summary>
	public ImmutableArray<string> ColumnNames { get; }

	/// <summary>
	/// Get a list of strings that represent true values.
	/// </summary>
	public ImmutableArray<string> TrueValues { get; } = DatabaseBooleanAsStringAttribute.DefaultTrueValues;

	/// <summary>
	/// Get a list of strings that represent false values.
	/// </summary>
	public ImmutableArray<string> FalseValues { get; } = DatabaseBooleanAsStringAttribute.DefaultFalseValues;

	/// <summary>
	/// Gets or sets the string to write to the database if the value is null.
	/// Defaults to "".
	/// </summary>
	public string WriteNullAs { get; init; } = string.Empty;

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
	public DatabaseBooleanArrayAsStringsAttribute(string[] columnNames)
	{
		this.ColumnNames = ImmutableArray.ToImmutableArray(columnNames);
		this.ModifyValueFromReader = ModifyValueFromReaderImpl;
		this.SetCommandParameters = SetCommandParametersImpl;
	}

	/// <summary>
	/// Constructs a new attribute with the specified default values
	/// (used when writing and reading boolean values).
	/// </summary>
	/// <param name="columnNames">The list of column names</param>
	/// <param name="defaultTrueValue">The default string for <c>true</c> values</param>
	/// <param name="defaultFalseValue">The default string for <c>false</c> values</param>
	public DatabaseBooleanArrayAsStringsAttribute(string[] columnNames, string defaultTrueValue, string defaultFalseValue)
	{
		this.ColumnNames = ImmutableArray.ToImmutableArray(columnNames);
		// The custom code is put at the front so it is the value written, while the default codes
		// are still accepted when reading.
		this.TrueValues = DatabaseBooleanAsStringAttribute.DefaultTrueValues.Insert(0, defaultTrueValue);
		this.FalseValues = DatabaseBooleanAsStringAttribute.DefaultFalseValues.Insert(0, defaultFalseValue);
		this.ModifyValueFromReader = ModifyValueFromReaderImpl;
		this.SetCommandParameters = SetCommandParametersImpl;
	}

	/// <summary>
	/// Constructs a new attribute with the specified default values
	/// (used when writing and reading boolean values).
	/// </summary>
	/// <param name="columnNames">The list of column names</param>
	/// <param name="trueValues">An array of strings that represent <c>true</c></param>
	/// <param name="falseValues">An array of strings that represent <c>false</c></param>
	public DatabaseBooleanArrayAsStringsAttribute(string[] columnNames, string[] trueValues, string[] falseValues)
	{
		this.ColumnNames = ImmutableArray.ToImmutableArray(columnNames);
		// Writes use the first element, so the arrays passed here must not be empty.
		this.TrueValues = ImmutableArray.ToImmutableArray(trueValues);
		this.FalseValues = ImmutableArray.ToImmutableArray(falseValues);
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
		var requiredColumnNames = FilterColumns(getAvailableColumns, ColumnNames, columnNamePrefix, columnNamePostfix);

		var nonNullColArray = value as IList<bool>;
		var nullableColArray = value as IList<bool?>;
		if (nonNullColArray is null && nullableColArray is null)
			throw new ArgumentException("member is neither an IList<bool> nor an IList<bool?>");
		int maxLength = 0;
		if (nonNullColArray is not null)
			maxLength = nonNullColArray.Count;
		else if (nullableColArray is not null)
			maxLength = nullableColArray.Count;

		// Columns missing from the reader are filtered out first; each remaining column moves pos
		// forward by one.
		for (int i = 0; i < requiredColumnNames.Count; i++)
		{
			// A database null is read as empty text, which parses as null or false.
			string text = DataReaderUtils.GetAsString(reader, ref pos, "")!;
			var parsedValue = ParseItem(text);

			// Columns past the end of the list are read but discarded.
			if (StartIndex + i >= maxLength)
				continue;
			if (nonNullColArray is not null)
				nonNullColArray[StartIndex + i] = parsedValue ?? default;
			else if (nullableColArray is not null)
				nullableColArray[StartIndex + i] = parsedValue;
		}
	}

	/// <summary>
	/// Turns the reader code text into an item of the correct type.
	/// </summary>
	/// <param name="text">The reader code to parse, which will usually be a single character</param>
	/// <returns>The boolean value as indicated by the input text; can also be null</returns>
	private bool? ParseItem(string text)
	{
		return DatabaseBooleanAsStringAttribute.Parse(text, TrueValues, FalseValues, AllowNull, WriteNullAs);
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
			object? itemValue = StartIndex + i >= count ? null
				: (nonNullColArray is not null)
				? new bool?(nonNullColArray[StartIndex + i])
				: nullableColArray![StartIndex + i];
			string stringValue = FormatItem(itemValue);
			if (cmd is not null)
			{
				DataParameterUtils.SetParameterValue(cmd, ref pos, stringValue);
			}
			// The values are collected even without a command, so callers can preview what would
			// be written.
			items.Add(stringValue);
		}

		return items;
	}

	/// <summary>
	/// Returns the string representing the input boolean value.
	/// </summary>
	/// <param name="item">A boolean value, or null</param>
	/// <returns>The string that represents the boolean value</returns>
	private string FormatItem(object? item)
	{
		return DatabaseBooleanAsStringAttribute.Format(item, TrueValues, FalseValues, WriteNullAs);
	}

	#endregion
}
