/*
 * Holds one column's metadata, read from a schema table row by column name, so any column missing
 * from the row leaves its property at the default. String properties never hold null: the setters
 * and the constructor map null to an empty string. The row-based constructor fills every property
 * from the row, then replaces FieldType and DataTypeName with what the reader itself reports for
 * ColumnOrdinal. That ordinal must therefore be a valid ordinal for the reader.
 */
using System;
using System.Data;
using System.Globalization;

namespace Utilities.Database
{
  [Serializable]
  public class TableColumnInfo
  {
    private string baseSchemaName  = string.Empty;
    private string baseServerName  = string.Empty;
    private string baseCatalogName = string.Empty;
    private string baseTableName   = string.Empty;
    private string baseColumnName  = string.Empty;
    private string columnName      = string.Empty;
    private string dataTypeName    = string.Empty;

    public TableColumnInfo()
    {
    }

    /// <summary>
    /// A column missing from the row or holding DBNull gives default(T): null for string and Type,
    /// 0 for int, false for bool. A value already of type T is returned as is; any other value goes
    /// through Convert.ChangeType, so a long ColumnSize of 255 becomes int 255.
    /// </summary>
    private static T GetValue<T>(DataRow row, string name)
    {
      if(row == null)
        throw new ArgumentNullException(nameof(row));
      if(string.IsNullOrWhiteSpace(name))
        throw new ArgumentNullException(nameof(name));

      if(row.Table.Columns.Contains(name))
      {
        object o = row[name];

        if(o is DBNull || DBNull.Value.Equals(o))
          return default(T);

        if(o is T typed)
          return typed;

        // This will fail if the row data type is not assignable to T.
        return (T)Convert.ChangeType(o, typeof(T), CultureInfo.InvariantCulture);
      }

      return default(T);
    }

    public TableColumnInfo(IDataRecord reader, DataRow row)
    {
      if(reader is null)
      {
        throw new ArgumentNullException(nameof(reader));
      }

      if(row is null)
      {
        throw new ArgumentNullException(nameof(row));
      }

      // The null-coalescing keeps these strings empty when GetValue returns null because the row
      // lacks the column or holds DBNull.
      this.BaseSchemaName   = GetValue<string>(row, "BaseSchemaName")   ?? string.Empty;
      this.BaseServerName   = GetValue<string>(row, "BaseServerName")   ?? string.Empty;
      this.BaseCatalogName  = GetValue<string>(row, "BaseCatalogName")  ?? string.Empty;
      this.BaseTableName    = GetValue<string>(row, "BaseTableName")    ?? string.Empty;
      this.BaseColumnName   = GetValue<string>(row, "BaseColumnName")   ?? string.Empty;
      this.ColumnName       = GetValue<string>(row, "ColumnName")       ?? string.Empty;
      // A missing or null ColumnOrdinal becomes 0, which the reader calls below then use as the
      // column position.
      this.ColumnOrdinal    = GetValue<int>   (row, "ColumnOrdinal");
      this.ColumnSize       = GetValue<int>   (row, "ColumnSize");
      this.AllowDBNull      = GetValue<bool>  (row, "AllowDBNull");
      this.NumericPrecision = GetValue<int>   (row, "NumericPrecision");
      this.NumericScale     = GetValue<int>   (row, "NumericScale");
      this.IsAliased        = GetValue<bool>  (row, "IsAliased");
      this.IsAutoIncrement  = GetValue<bool>  (row, "IsAutoIncrement");
      this.IsColumnSet      = GetValue<bool>  (row, "IsColumnSet");
      this.IsExpression     = GetValue<bool>  (row, "IsExpression");
      this.IsHidden         = GetValue<bool>  (row, "IsHidden");
      this.IsIdentity       = GetValue<bool>  (row, "IsIdentity");
      this.IsKey            = GetValue<bool>  (row, "IsKey");
      this.IsLong           = GetValue<bool>  (row, "IsLong");
      this.IsReadOnly       = GetValue<bool>  (row, "IsReadOnly");
      this.IsRowVersion     = GetValue<bool>  (row, "IsRowVersion");
      this.IsUnique         = GetValue<bool>  (row, "IsUnique");
      this.DataTypeName     = GetValue<string>(row, "DataTypeName") ?? string.Empty;
      this.ProviderType     = GetValue<int>   (row, "ProviderType");
      this.DataType         = GetValue<Type>  (row, "DataType");
      this.FieldType        = GetValue<Type>  (row, "FieldType");

      // MySQL returns the wrong type from the reader for parameter INT UNSIGNED, thus
      // we get the info directly from the data reader.
      this.FieldType    = reader.GetFieldType(this.ColumnOrdinal);
      this.DataTypeName = reader.GetDataTypeName(this.ColumnOrdinal);
    }

    public string BaseSchemaName
    {
      get
      {
        return this.baseSchemaName;
      }
      set
      {
        // Null is stored as an empty string, so the getter never returns null; the other string
        // properties follow the same rule.
        this.baseSchemaName = value ?? string.Empty;
      }
    }

    public string BaseServerName
    {
      get
      {
        return this.baseServerName;
      }
      set
      {
        this.baseServerName = value ?? string.Empty;
      }
    }

    public string BaseCatalogName
    {
      get
      {
        return this.baseCatalogName;
      }
      set
      {
        this.baseCatalogName = value ?? string.Empty;
      }
    }

    public string BaseTableName
    {
      get
      {
        return this.baseTableName;
      }
      set
      {
        this.baseTableName = value ?? string.Empty;
      }
    }

    public string BaseColumnName
    {
      get
      {
        return this.baseColumnName;
      }
      set
      {
        this.baseColumnName = value ?? string.Empty;
      }
    }

    public string ColumnName
    {
      get
      {
        return this.columnName;
      }
      set
      {
        this.columnName = value ?? string.Empty;
      }
    }

    /// <summary>
    /// Zero-based position of the column in the reader's result; the row-based constructor uses it
    /// to query the reader directly.
    /// </summary>
    public int ColumnOrdinal { get; set; }

    public int ColumnSize { get; set; }

    public bool AllowDBNull { get; set; }

    public int NumericPrecision { get; set; }

    public int NumericScale { get; set; }

    public bool IsAliased { get; set; }

    public bool IsAutoIncrement { get; set; }

    public bool IsColumnSet { get; set; }

    public bool IsExpression { get; set; }

    public bool IsHidden { get; set; }

    public bool IsIdentity { get; set; }

    public bool IsKey { get; set; }

    public bool IsLong { get; set; }

    public bool IsReadOnly { get; set; }

    public bool IsRowVersion { get; set; }

    public bool IsUnique { get; set; }

    public string DataTypeName
    {
      get
      {
        return this.dataTypeName;
      }
      set
      {
        this.dataTypeName = value ?? string.Empty;
      }
    }

    public int ProviderType { get; set; }

    public Type DataType { get; set; }

    /// <summary>
    /// Set last by the row-based constructor from reader.GetFieldType, so it shows the reader's own
    /// type for the column rather than the row's FieldType entry.
    /// </summary>
    public Type FieldType { get; set; }
  }
}
