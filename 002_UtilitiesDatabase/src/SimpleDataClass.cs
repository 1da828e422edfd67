/*
 * Builds SQL text with '?' placeholders for one table, described by its key columns and data
 * columns, and runs it through IDbCommand. Instance Stmt* and FullStmt* wrappers pass the stored
 * table and column names to static generators. ExistsInDB, DeleteFromDB, LoadFromDB, InsertIntoDB
 * and UpdateDB each create a command, set its text, fill positional parameters through
 * SetParameters with one running index, then execute it. SaveToDB uses the COUNT(*) query to
 * choose between insert and update. GetFullStatement splices formatted values into the
 * placeholders to give a readable statement for debugging. Values must follow placeholder order:
 * keys then data for insert, data then keys for update.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using Utilities.Collections;
using Utilities.Strings;

namespace Utilities.Database
{
  /// <summary>
  /// The column name lists are copied into immutable arrays in the constructor, so every statement
  /// an instance builds has the same shape for its whole life.
  /// </summary>
  public class SimpleDataClass
  {
    public string                    TableName       { get; }
    public IImmutableList<string>    KeyColumnNames  { get; }
    public IImmutableList<string>    DataColumnNames { get; }

    public SimpleDataClass(string                        tableName,
                           IEnumerable<string>           keyColumnNames,
                           IEnumerable<string>           dataColumnNames)
    {
      this.TableName       = tableName;
      // A null keyColumnNames or dataColumnNames makes ToImmutableArray throw
      // ArgumentNullException, so both lists are required here even though the static generators
      // accept null lists.
      this.KeyColumnNames  = keyColumnNames.ToImmutableArray();
      this.DataColumnNames = dataColumnNames.ToImmutableArray();
    }

    // SQL-statement strings.
    protected virtual string StmtInsertIntoDB()
    {
      return StmtInsertIntoDB(this.TableName, this.KeyColumnNames, this.DataColumnNames);
    }

    protected virtual string StmtLoadFromDB()
    {
      return StmtLoadFromDB(this.TableName, this.KeyColumnNames, this.DataColumnNames);
    }

    protected virtual string StmtLoadFromDB(string whereStmt)
    {
      return StmtLoadFromDB(this.TableName, this.KeyColumnNames, this.DataColumnNames, whereStmt);
    }

    protected virtual string StmtUpdateDB()
    {
      return StmtUpdateDB(this.TableName, this.KeyColumnNames, this.DataColumnNames);
    }

    protected virtual string StmtExistsInDB()
    {
      return StmtExistsInDB(this.TableName, this.KeyColumnNames);
    }

    protected virtual string StmtDeleteFromDB()
    {
      return StmtDeleteFromDB(this.TableName, this.KeyColumnNames);
    }

    /// <summary>
    /// Gives the WHERE condition for the key columns: for columns Id and Year the result is "Id = ?
    /// AND Year = ?", which takes two parameters in that order.
    /// </summary>
    private static string StmtWhere(IEnumerable<string> colNames)
    {
      if(colNames == null)
        throw new ArgumentNullException(nameof(colNames));

      CultureInfo ic = CultureInfo.InvariantCulture;

      return colNames.JoinAsString(" AND ",
                                   s => string.Format(ic, "{0} = ?", s));
    }

    /// <summary>
    /// Same "name = ?" form as StmtWhere but joined with commas, for the SET part of an UPDATE:
    /// Name, City gives "Name = ?, City = ?".
    /// </summary>
    private static string StmtSetList(IEnumerable<string> colNames)
    {
      if(colNames == null)
        throw new ArgumentNullException(nameof(colNames));

      CultureInfo ic = CultureInfo.InvariantCulture;

      return colNames.JoinAsString(", ",
                                   s => string.Format(ic, "{0} = ?", s));
    }

    private static string StmtSelectList(IEnumerable<string> colNames)
    {
      if(colNames == null)
        throw new ArgumentNullException(nameof(colNames));

      return colNames.JoinAsString(", ");
    }

    private static string StmtInsertList(IEnumerable<string> colNames)
    {
      if(colNames == null)
        throw new ArgumentNullException(nameof(colNames));

      return StmtSelectList(colNames);
    }

    /// <summary>
    /// Emits one "?" per column, so the VALUES list has exactly as many placeholders as the column
    /// list built by StmtInsertList from the same names.
    /// </summary>
    private static string StmtParameterList(IEnumerable<string> colNames)
    {
      if(colNames == null)
        throw new ArgumentNullException(nameof(colNames));

      return colNames.JoinAsString(", ",
                                   s => "?");
    }

    // Static string generator methods, so we can reuse namings in DB statements.
    public static string StmtInsertIntoDB(string tableName, IEnumerable<string> keyColNames, IEnumerable<string> dataColNames)
    {
      // Null key or data lists count as empty, but together they must name at least one column.
      // Example: table T, key Id, data Name gives "INSERT INTO T (Id, Name) VALUES ( ?, ?)", so
      // parameters go keys first, then data.
      if(string.IsNullOrWhiteSpace(tableName))
        throw new ArgumentNullException(nameof(tableName));
      if(keyColNames == null)
        keyColNames = EnumerableUtils.AsEmpty<string>();
      if(dataColNames == null)
        dataColNames = EnumerableUtils.AsEmpty<string>();

      IEnumerable<string> names = keyColNames.Concat(dataColNames);
      if(!names.Any())
        throw new ArgumentException("keyColNames and dataColNames are both null/empty");

      return @"INSERT INTO " + tableName + " (" + StmtInsertList(names) + ") VALUES ( " + StmtParameterList(names) + ")";
    }

    public static string StmtLoadFromDB(string tableName, IEnumerable<string> keyColNames, IEnumerable<string> dataColNames)
    {
      if(string.IsNullOrWhiteSpace(tableName))
        throw new ArgumentNullException(nameof(tableName));
      // The WHERE part is built only from key columns, so a null or empty key list is rejected;
      // both cases throw ArgumentNullException.
      if(keyColNames == null || !keyColNames.Any())
        throw new ArgumentNullException(nameof(keyColNames));
      if(dataColNames == null)
        dataColNames = EnumerableUtils.AsEmpty<string>();

      IEnumerable<string> names = keyColNames.Concat(dataColNames);
      // Example: table T, key Id, data Name gives "SELECT Id, Name FROM T WHERE Id = ?"; the
      // selected columns come back keys first, then data.
      return @"SELECT " + StmtSelectList(names) + " FROM " + tableName + " WHERE " + StmtWhere(keyColNames);
    }

    /// <summary>
    /// Unlike the key-based overload, the condition is taken verbatim: whereStmt is appended after
    /// the table name and a space, so it must bring its own WHERE keyword. Keys are optional here,
    /// but at least one column must be selected.
    /// </summary>
    public static string StmtLoadFromDB(string tableName, IEnumerable<string> keyColNames, IEnumerable<string> dataColNames, string whereStmt)
    {
      if(string.IsNullOrWhiteSpace(tableName))
        throw new ArgumentNullException(nameof(tableName));
      if(keyColNames == null)
        keyColNames = EnumerableUtils.AsEmpty<string>();
      if(dataColNames == null)
        dataColNames = EnumerableUtils.AsEmpty<string>();

      IEnumerable<string> names = keyColNames.Concat(dataColNames);
      if(!names.Any())
        throw new ArgumentException("keyColNames and dataColNames are both null/empty");

      // A null whereStmt concatenates as an empty string, giving a SELECT of the whole table
      // followed by a single trailing space.
      return @"SELECT " + StmtSelectList(names) + " FROM " + tableName + " " + whereStmt;
    }

    public static string StmtUpdateDB(string tableName, IEnumerable<string> keyColNames, IEnumerable<string> dataColNames)
    {
      if(string.IsNullOrWhiteSpace(tableName))
        throw new ArgumentNullException(nameof(tableName));
      // Both lists must be non-empty, since an UPDATE needs at least one SET column and a key
      // condition.
      if(keyColNames == null || !keyColNames.Any())
        throw new ArgumentNullException(nameof(keyColNames));
      if(dataColNames == null || !dataColNames.Any())
        throw new ArgumentNullException(nameof(dataColNames));

      // Example: table T, key Id, data Name gives "UPDATE T SET Name = ? WHERE Id = ?"; the SET
      // placeholders come first, so parameters go data first, then keys.
      return @"UPDATE " + tableName + " SET " + StmtSetList(dataColNames) + " WHERE " + StmtWhere(keyColNames);
    }

    public static string StmtExistsInDB(string tableName, IEnumerable<string> keyColNames)
    {
      if(string.IsNullOrWhiteSpace(tableName))
        throw new ArgumentNullException(nameof(tableName));
      if(keyColNames == null || !keyColNames.Any())
        throw new ArgumentNullException(nameof(keyColNames));

      return @"SELECT COUNT(*) " + " FROM " + tableName + " WHERE " + StmtWhere(keyColNames);
    }

    public static string StmtDeleteFromDB(string tableName, IEnumerable<string> keyColNames)
    {
      if(string.IsNullOrWhiteSpace(tableName))
        throw new ArgumentNullException(nameof(tableName));
      if(keyColNames == null || !keyColNames.Any())
        throw new ArgumentNullException(nameof(keyColNames));

      // Example: table T, key Id gives "DELETE  FROM T WHERE Id = ?", with one parameter per key
      // column.
      return @"DELETE " + " FROM " + tableName + " WHERE " + StmtWhere(keyColNames);
    }

    // Generation of full SQL-statement from parameters.
    public virtual string FullStmtInsertIntoDB(IEnumerable<DBParameterValue> keyColValues,
                                               IEnumerable<DBParameterValue> dataColValues,
                                               Func<string, string>          escapeString,
                                               string                        eol = ";")
    {
      return FullStmtInsertIntoDB(this.TableName,
                                  this.KeyColumnNames,
                                  this.DataColumnNames,
                                  keyColValues,
                                  dataColValues,
                                  escapeString,
                                  eol);
    }

    public virtual string FullStmtUpdateDB(IEnumerable<DBParameterValue> keyColValues,
                                           IEnumerable<DBParameterValue> dataColValues,
                                           Func<string, string>          escapeString,
                                           string                        eol = ";")
    {
      return FullStmtUpdateDB(this.TableName,
                              this.KeyColumnNames,
                              this.DataColumnNames,
                              keyColValues,
                              dataColValues,
                              escapeString,
                              eol);
    }

    public virtual string FullStmtExistsInDB(IEnumerable<DBParameterValue> keyColValues,
                                             Func<string, string>          escapeString,
                                             string                        eol = ";")
    {
      return FullStmtExistsInDB(this.TableName,
                                this.KeyColumnNames,
                                keyColValues,
                                escapeString,
                                eol);
    }

    public virtual string FullStmtDeleteFromDB(IEnumerable<DBParameterValue> keyColValues,
                                               Func<string, string>          escapeString,
                                               string                        eol = ";")
    {
      return FullStmtDeleteFromDB(this.TableName,
                                  this.KeyColumnNames,
                                  keyColValues,
                                  escapeString,
                                  eol);
    }

    public static string FullStmtInsertIntoDB(string                        tableName,
                                              IEnumerable<string>           keyColNames,
                                              IEnumerable<string>           dataColNames,
                                              IEnumerable<DBParameterValue> keyColValues,
                                              IEnumerable<DBParameterValue> dataColValues,
                                              Func<string, string>          escapeString,
                                              string                        eol = ";")
    {
      if(string.IsNullOrWhiteSpace(tableName))
        throw new ArgumentNullException(nameof(tableName));
      if(keyColNames == null)
        keyColNames = EnumerableUtils.AsEmpty<string>();
      if(dataColNames == null)
        dataColNames = EnumerableUtils.AsEmpty<string>();

      // The value lists are combined keys first, matching the column order of the INSERT text.
      // Enumerable.Concat throws ArgumentNullException if either value list is null.
      IEnumerable<DBParameterValue> values = keyColValues.Concat(dataColValues);
      if(!values.Any())
        throw new ArgumentException("keyColNames and dataColNames are both null/empty");

      // Starting at 0 makes GetFullStatement search for the first '?' from the beginning of the
      // statement text.
      int index = 0;
      return GetFullStatement(StmtInsertIntoDB(tableName, keyColNames, dataColNames),
                              values,
                              ref index,
                              escapeString,
                              eol);
    }

    public static string FullStmtUpdateDB(string                        tableName,
                                          IEnumerable<string>           keyColNames,
                                          IEnumerable<string>           dataColNames,
                                          IEnumerable<DBParameterValue> keyColValues,
                                          IEnumerable<DBParameterValue> dataColValues,
                                          Func<string, string>          escapeString,
                                          string                        eol = ";")
    {
      if(string.IsNullOrWhiteSpace(tableName))
        throw new ArgumentNullException(nameof(tableName));
      if(keyColNames == null || !keyColNames.Any())
        throw new ArgumentNullException(nameof(keyColNames));
      if(dataColNames == null || !dataColNames.Any())
        throw new ArgumentNullException(nameof(dataColNames));
      if(keyColValues == null)
        throw new ArgumentNullException(nameof(keyColValues));
      if(dataColValues == null)
        throw new ArgumentNullException(nameof(dataColValues));

      int index = 0;
      return GetFullStatement(StmtUpdateDB(tableName, keyColNames, dataColNames),
                              dataColValues.Concat(keyColValues),
                              ref index,
                              escapeString,
                              eol);
    }

    public static string FullStmtExistsInDB(string                        tableName,
                                            IEnumerable<string>           keyColNames,
                                            IEnumerable<DBParameterValue> keyColValues,
                                            Func<string, string>          escapeString,
                                            string                        eol = ";")
    {
      if(string.IsNullOrWhiteSpace(tableName))
        throw new ArgumentNullException(nameof(tableName));
      if(keyColNames == null || !keyColNames.Any())
        throw new ArgumentNullException(nameof(keyColNames));
      if(keyColValues == null)
        throw new ArgumentNullException(nameof(keyColValues));

      int index = 0;
      return GetFullStatement(StmtExistsInDB(tableName, keyColNames),
                              keyColValues,
                              ref index,
                              escapeString,
                              eol);
    }

    public static string FullStmtDeleteFromDB(string                        tableName,
                                              IEnumerable<string>           keyColNames,
                                              IEnumerable<DBParameterValue> keyColValues,
                                              Func<string, string>          escapeString,
                                              string                        eol = ";")
    {
      if(string.IsNullOrWhiteSpace(tableName))
        throw new ArgumentNullException(nameof(tableName));
      if(keyColNames == null || !keyColNames.Any())
        throw new ArgumentNullException(nameof(keyColNames));
      if(keyColValues == null)
        throw new ArgumentNullException(nameof(keyColValues));

      int index = 0;
      return GetFullStatement(StmtDeleteFromDB(tableName, keyColNames),
                              keyColValues,
                              ref index,
                              escapeString,
                              eol);
    }

    // Support methods for SQL insert/update.
    protected virtual void SetParameters(IDbCommand                    cmd,
                                         IEnumerable<DBParameterValue> values,
                                         ref int                       index)
    {
      if(cmd == null)
        throw new ArgumentNullException(nameof(cmd));

      // A null list adds nothing and leaves index unchanged, so a later call continues at the same
      // position.
      if(values == null)
        return;

      // index is shared across calls, so a second call continues where the first ended, as
      // InsertIntoDB does with keys and then data. While index is below the command's parameter
      // count, the existing parameter at that position is reused; past that, a new parameter is
      // appended and index is advanced here.
      foreach(DBParameterValue v in values)
      {
        if(index < cmd.Parameters.Count)
          DataParameterUtils.SetParameterValue(cmd, ref index, v);
        else
        {
          DataParameterUtils.AddParameter(cmd, v);
          ++index;
        }
      }
    }

    // GetValues specifically oriented to extract the values from the columns of a table.
    //
    // Use default DB-value formatting.
    protected virtual IList<object> GetValues(IDataRecord reader)
    {
      if(reader == null)
        throw new ArgumentNullException(nameof(reader));

      // The array has one slot per reader column, filled in column order, so for a load statement
      // the slots run keys first, then data.
      var values = new object[reader.FieldCount];
      reader.GetValues(values);

      CultureInfo ic = CultureInfo.InvariantCulture;

      for(int i = 0; i < values.Length; ++i)
      {
        object v = values[i];

        // DBNull becomes null. CHAR(n) padding is trimmed. Integer types are narrowed to Int32 when
        // they fit, otherwise they keep their original type. Floating types become decimal.
        if(DBNull.Value.Equals(v))
          v = null;
        else if(v is string s)
          v = s.TrimEnd(' '); // I do not know which DB provider, maybe ODBC, provides trailing spaces for CHAR(n) type.
        else if(v is ulong || v is uint || v is ushort || v is byte)
          v = Convert.ToUInt64(v, ic) <= int.MaxValue ? (object)Convert.ToInt32(v, ic) : v;
        else if(v is long || v is int || v is short || v is sbyte)
          v = Convert.ToInt64(v, ic) >= int.MinValue && Convert.ToInt64(v, ic) <= int.MaxValue ? (object)Convert.ToInt32(v, ic) : v;
        else if(v is float || v is double || v is decimal)
          v = Convert.ToDecimal(v, ic);

        // Values of other types, such as DateTime or byte arrays, pass through unchanged.
        values[i] = v;
      }

      return values;
    }

    // Execute standard statements.
    // Pre: keyValues != null AND values of keyValues in proper order (key columns by ordinal number).
    public int ExistsInDB(IDbConnection con, IDbTransaction transaction, IEnumerable<DBParameterValue> keyValues)
    {
      if(con == null)
        throw new ArgumentNullException(nameof(con));

      using(IDbCommand cmd = con.CreateCommand())
      {
        cmd.Transaction = transaction;
        // The statement is a COUNT(*) over the key condition, so the result is the number of rows
        // whose keys match the given values.
        cmd.CommandText = StmtExistsInDB(this.TableName, this.KeyColumnNames);
        int index = 0;
        this.SetParameters(cmd, keyValues, ref index);

        // Convert.ToInt32 accepts whatever numeric type the provider returns for COUNT(*), and
        // turns a null scalar into 0.
        return Convert.ToInt32(cmd.ExecuteScalar(), CultureInfo.InvariantCulture);
      }
    }

    // Pre: keyValues != null AND values of keyValues in proper order (key columns by ordinal number).
    public int DeleteFromDB(IDbConnection con, IDbTransaction transaction, IEnumerable<DBParameterValue> keyValues)
    {
      if(con == null)
        throw new ArgumentNullException(nameof(con));

      using(IDbCommand cmd = con.CreateCommand())
      {
        cmd.Transaction = transaction;
        cmd.CommandText = StmtDeleteFromDB(this.TableName, this.KeyColumnNames);
        int index = 0;
        this.SetParameters(cmd, keyValues, ref index);

        // Returns the number of rows the provider reports as deleted; 0 means no row had those
        // keys.
        return cmd.ExecuteNonQuery();
      }
    }

    // Pre: keyValues != null AND values of keyValues in proper order (key columns by ordinal number).
    //      The load SQL-statement is a query of all columns.
    protected virtual IList<object> LoadFromDB(IDbConnection con, IDbTransaction transaction, IEnumerable<DBParameterValue> keyValues)
    {
      if(con == null)
        throw new ArgumentNullException(nameof(con));

      using(IDbCommand cmd = con.CreateCommand())
      {
        cmd.Transaction = transaction;
        cmd.CommandText = StmtLoadFromDB(this.TableName, this.KeyColumnNames, this.DataColumnNames);
        int index = 0;
        this.SetParameters(cmd, keyValues, ref index);

        using(IDataReader reader = cmd.ExecuteReader())
        {
          // No matching row gives null rather than an empty list. Only the first row is read; any
          // further rows are ignored.
          if(!reader.Read())
            return null;

          return this.GetValues(reader);
        }
      }
    }

    // Pre: keyValues != null AND values of keyValues in proper order (key columns by ordinal number)
    //      AND     
    //      dataValues != null AND values of dataValues in proper order (data columns by ordinal number).
    protected virtual bool SaveToDB(IDbConnection                 con,
                                    IDbTransaction                transaction,
                                    IEnumerable<DBParameterValue> keyValues,
                                    IEnumerable<DBParameterValue> dataValues)
    {
      if(con == null)
        throw new ArgumentNullException(nameof(con));

      // A count of 0 leads to an insert; any other count, including more than one, leads to an
      // update. Both commands get the same transaction argument.
      if(this.ExistsInDB(con, transaction, keyValues) == 0)
        return this.InsertIntoDB(con, transaction, keyValues, dataValues);

      return this.UpdateDB(con, transaction, keyValues, dataValues);
    }

    // Pre: keyValues != null AND values of keyValues in proper order (key columns by ordinal number)
    //      AND     
    //      dataValues != null AND values of dataValues in proper order (data columns by ordinal number).
    public bool InsertIntoDB(IDbConnection                 con,
                             IDbTransaction                transaction,
                             IEnumerable<DBParameterValue> keyValues,
                             IEnumerable<DBParameterValue> dataValues)
    {
      if(con == null)
        throw new ArgumentNullException(nameof(con));

      using(IDbCommand cmd = con.CreateCommand())
      {
        cmd.Transaction = transaction;
        cmd.CommandText = StmtInsertIntoDB(this.TableName, this.KeyColumnNames, this.DataColumnNames);
        int index = 0;
        this.SetParameters(cmd, keyValues, ref index);
        // The running index continues from the key values into the data values, matching the
        // INSERT column order of keys then data.
        this.SetParameters(cmd, dataValues, ref index);

        // True only when exactly one row was inserted.
        return cmd.ExecuteNonQuery() == 1;
      }
    }

    // Pre: keyValues != null AND values of keyValues in proper order (key columns by ordinal number)
    //      AND     
    //      dataValues != null AND values of dataValues in proper order (data columns by ordinal number).
    public bool UpdateDB(IDbConnection                 con,
                         IDbTransaction                transaction,
                         IEnumerable<DBParameterValue> keyValues,
                         IEnumerable<DBParameterValue> dataValues)
    {
      if(con == null)
        throw new ArgumentNullException(nameof(con));

      using(IDbCommand cmd = con.CreateCommand())
      {
        cmd.Transaction = transaction;
        cmd.CommandText = StmtUpdateDB(this.TableName, this.KeyColumnNames, this.DataColumnNames);
        int index = 0;
        // Data values go first because the UPDATE text has its SET placeholders before its WHERE
        // placeholders; the keys follow at the continued index.
        this.SetParameters(cmd, dataValues, ref index);
        this.SetParameters(cmd, keyValues, ref index);

        // Returns true only for exactly one affected row, so an update that changes several rows,
        // or none, returns false.
        return cmd.ExecuteNonQuery() == 1;
      }
    }

    // Make full SQL statement function for debug to use when in-house DB-interface is used.
    // Insert values in query in place of '?' parameter symbols.
    public static string GetFullStatement(string                        query,
                                          IEnumerable<DBParameterValue> values,
                                          ref int                       startPos,
                                          Func<string, string>          escapeString,
                                          string                        eol = ";")
    {
      if(query == null)
        throw new ArgumentNullException(nameof(query));
      if(values == null)
        throw new ArgumentNullException(nameof(values));

      var sb = new System.Text.StringBuilder();

      // Each value replaces the next '?' at or after startPos. Example: "UPDATE T SET Name = ?
      // WHERE Id = ?" with "O'Neil" and 7 and the default escaping gives "UPDATE T SET Name =
      // 'O\'Neil' WHERE Id = 7;".
      foreach(DBParameterValue v in values)
      {
        int i = query.IndexOf('?', startPos);

        sb.Append(query.Substring(startPos, i - startPos) + ObjectValue(v.Value, escapeString));
        // startPos is passed by reference, so after the call the caller sees the position just
        // past the last placeholder that was filled.
        startPos = i + 1;
      }

      // Text after the last filled placeholder is copied unchanged, and eol is appended to the
      // whole statement.
      if(startPos < query.Length)
        sb.Append(query.Substring(startPos));

      return sb.ToString() + eol;
    }

    // Static methods for the above.
    protected static string ObjectValue(object value, Func<string, string> escapeString)
    {
      // Null and DBNull both become the unquoted keyword NULL.
      if(value == null || DBNull.Value.Equals(value))
        return "NULL";

      // When no escaping function is given, MinimalEscapeString is used.
      escapeString = escapeString ?? MinimalEscapeString;

      if(value is string s)
        return "'" + escapeString(s) + "'";

      // Formattable values such as numbers use the invariant culture, so 1.5m always gives "1.5",
      // whatever the current culture's decimal separator; they are not quoted.
      var frm = value as IFormattable;
      if(frm != null)
      {
        return frm.ToString(null, CultureInfo.InvariantCulture);
      }

      return value.ToString();
    }

    /// <summary>
    /// Escapes backslashes and single quotes with a backslash.
    /// </summary>
    public static string MinimalEscapeString(string value)
    {
      if(value is null)
      {
        throw new ArgumentNullException(nameof(value));
      }

      // Backslashes are doubled before quotes are escaped; in the reverse order the backslash
      // added before a quote would be doubled too, so O'Neil would give O\\'Neil instead of
      // O\'Neil.
      return value.Replace("\\", "\\\\")
                  .Replace("'",   "\\'");
    }
  }
}
