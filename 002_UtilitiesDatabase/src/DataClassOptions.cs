using Newtonsoft.Json;

namespace Utilities.Database;

/// <summary>
/// Provides a way for the caller to set options that a DataClass should use.
/// </summary>
public sealed record DataClassOptions : IDataClassOptions
{
	/// <summary>
	/// Gets the prefix for the table columns. e.g. tbl_
	/// </summary>
	[JsonProperty]
	public string ColumnNamePrefix { get; init; } = string.Empty;

	/// <summary>
	/// Gets the postfix for the table columns. e.g. _col
	/// </summary>
	[JsonProperty]
	public string ColumnNamePostfix { get; init; } = string.Empty;

	/// <summary>
	/// Overrides the base table name used by the DataClass. e.g. Contacts
	/// </summary>
	[JsonProperty]
	public string TableName { get; init; } = string.Empty;

	/// <summary>
	/// Gets the alias given to the table in the FROM statement.
	/// </summary>
	[JsonProperty]
	public string Alias { get; init; } = string.Empty;

	/// <summary>
	/// Gets the version of the data class to use. Use when changes to the data class
	/// create a different version of the DC.
	/// </summary>
	[JsonProperty]
	public int Version { get; init; } = 0;

	/// <summary>
	/// Gets the general flags.
	/// </summary>
	[JsonProperty]
	public int GeneralFlags { get; init; } = 0;

	/// <summary>
	/// Gets flags that apply to the insert.
	/// </summary>
	[JsonProperty]
	public int InsertFlags { get; init; } = 0;

	/// <summary>
	/// Gets flags that apply to an update.
	/// </summary>
	[JsonProperty]
	public int UpdateFlags { get; init; } = 0;

	/// <summary>
	/// Gets the column that contains the update count.  This column
	/// will be incremented by 1 each time the record is saved.
	/// </summary>
	[JsonProperty]
	public string UpdatesCounterColumn { get; init; } = string.Empty;
}
