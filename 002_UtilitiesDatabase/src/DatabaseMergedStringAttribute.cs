/*
 * Stores one string across several fixed-length columns. Writing cuts the string into consecutive
 * slices, each as long as its column. Reading pads each piece back to its column width, joins the
 * pieces and trims trailing spaces. Every instance path takes its column list, with lengths, from
 * FilterColumns, so reads, writes and searches share one column order. The static ReadValue and
 * SetParameters do the same work for a column list the caller already holds. WhereIncludes builds
 * a case-insensitive contains search over each column and each adjacent pair, so text crossing a
 * column boundary is also found.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Data;
using System.Globalization;
using System.Linq;
using Utilities.Collections;
using Utilities.Strings;

namespace Utilities.Database
{

  /// <summary>
  /// Attribute to store a string split over multiple database columns
  /// </summary>
  [AttributeUsage(AttributeTargets.Property), AllowedPropertyTypes(typeof(string))]
  public sealed class DatabaseMergedStringAttribute : DatabaseColumnAttribute, IHasLength
  {
    /// <summary>
    /// Merged string database attribute with a fixed set of column names.
    /// </summary>
    /// <param name="columnNames">The names of the database columns to be used for storing the string.</param>
    /// <param name="columnLengths">The lengths of the database columns.</param>
    public DatabaseMergedStringAttribute(string[] columnNames, int[] columnLengths)
    {
      // Lengths pair with names by position.
      this.ColumnNames = columnNames.ToImmutableArray();
      this.ColumnLengths = columnLengths.ToImmutableArray();

      // Assigns the read and write delegates for this attribute to the private methods below.
      ReadValueFromReader = new(ReadValueFromReaderImpl);
      SetCommandParameters = new(SetCommandParametersImpl);
    }

    public ImmutableArray<string> ColumnNames { get; }

    public ImmutableArray<int> ColumnLengths { get; }

    public long Length
    {
      get
      {
        if (ColumnLengths.Length == 0)
          return 0;
        // The lengths are widened to long before summing, so a large total cannot overflow int.
        // For example, 40 and 60 give 100.
        return ColumnLengths.Select(i => (long)i).Sum();
      }
    }

    public override IImmutableList<string> GetColumnNames(IGetAvailableColumns getAvailableColumns, string columnNamePrefix, string columnNamePostfix)
    {
      // Returns only the names; the options overload below also keeps each length.
      return FilterColumns(getAvailableColumns, ColumnNames, ColumnLengths, columnNamePrefix, columnNamePostfix).Select(i => i.First).ToImmutableArray();
    }

    public IImmutableList<ImmutablePair<string, int>> GetColumnNames(IGetAvailableColumns getAvailableColumns, IDataClassOptions options)
    {
      if (options is null)
        throw new ArgumentNullException(nameof(options));

      return FilterColumns(getAvailableColumns, ColumnNames, ColumnLengths, options.ColumnNamePrefix, options.ColumnNamePostfix);
    }

    private object ReadValueFromReaderImpl(IDataRecord reader, ref int pos, IGetAvailableColumns getAvailableColumns, string columnNamePrefix, string columnNamePostfix)
    {
      // pos goes up by one per column, so the caller's next field is read from the position after
      // these columns.
      var colNames = FilterColumns(getAvailableColumns, ColumnNames, ColumnLengths, columnNamePrefix, columnNamePostfix);
      var sb = new System.Text.StringBuilder();

      for (int i = 0; i < colNames.Count; i++)
      {
        var length = colNames[i].Second;
        var s = reader.GetAsString(pos++);
        // A piece shorter than its column still takes its full width, so the next piece starts at
        // the correct offset.
        s = s.PadRight(length);
        // Only non-last pieces are cut to their column length; the last piece keeps any extra
        // text.
        if (i + 1 < colNames.Count)
        {
          s = s.SafeSubstring(0, length);
        }
        sb.Append(s);
      }

      // Only trailing spaces are removed, so interior spaces that came from padding stay in the
      // result.
      return sb.ToString().TrimEnd(' ');
    }

    /// <summary>
    /// Parameter aus Rückgabewert einlesen. Die Positionsvariable um die Anzahl der
    /// Rückgabewerte vergrößern.
    /// </summary>
    public static string ReadValue(IDataRecord reader, ref int pos, IImmutableList<ImmutablePair<string, int>> colNames)
    {
      // Same loop as ReadValueFromReaderImpl, but over a column list the caller has already
      // resolved.
      var sb = new System.Text.StringBuilder();

      for (int i = 0; i < colNames.Count; i++)
      {
        var length = colNames[i].Second;
        var s = reader.GetAsString(pos++);
        s = s.PadRight(length);
        if (i + 1 < colNames.Count)
        {
          s = s.SafeSubstring(0, length);
        }
        sb.Append(s);
      }

      return sb.ToString().TrimEnd(' ');
    }

    public static IEnumerable<DBParameterValue> SetParameters(IDbCommand? cmd, ref int pos, string? value, IImmutableList<ImmutablePair<string, int>> colNames)
    {
      // Null becomes an empty string, so each column still receives a parameter value.
      string st = value ?? string.Empty;

      int start = 0;
      var dbParameters = new List<DBParameterValue>(colNames.Count);

      for (int i = 0; i < colNames.Count; i++)
      {
        // With lengths 3 and 3, "ABCDEFG" yields "ABC" and "DEF". The "G" past the total length is
        // never written.
        var s = st.SafeSubstring(start, colNames[i].Second);
        start += colNames[i].Second;

        // With a null cmd, the values are only collected and returned.
        if (cmd is not null)
          cmd.SetParameterValue(ref pos, s);
        dbParameters.Add(s);
      }

      return dbParameters;
    }

    private IEnumerable<DBParameterValue> SetCommandParametersImpl(object? value, IDbCommand? cmd, ref int pos, IGetAvailableColumns getAvailableColumns, string columnNamePrefix, string columnNamePostfix)
    {
      // A value that is not a string is stored as empty.
      string st = value as string ?? string.Empty;
      int start = 0;

      var colNames = FilterColumns(getAvailableColumns, ColumnNames, ColumnLengths, columnNamePrefix, columnNamePostfix);
      var dbParameters = new List<DBParameterValue>(colNames.Count);

      for (int i = 0; i < colNames.Count; i++)
      {
        var s = st.SafeSubstring(start, colNames[i].Second);
        start += colNames[i].Second;

        if (cmd is not null)
          cmd.SetParameterValue(ref pos, s);
        dbParameters.Add(s);
      }

      return dbParameters;
    }

    #region WhereIncludes
    public string WhereIncludes(Database.ConnectionWithTransaction con, string text, IList<DBParameterValue> parameterValues,
      IGetAvailableColumns getAvailableColumns, string columnNamePrefix, string columnNamePostfix)
    {
      if (con is null)
        throw new ArgumentNullException(nameof(con));
      if (parameterValues is null)
        throw new ArgumentNullException(nameof(parameterValues));

      // Empty search text adds no condition. Otherwise one parameter is appended per "?"
      // placeholder, in the order the conditions are joined.
      if (string.IsNullOrEmpty(text))
        return string.Empty;

      var colNames = FilterColumns(getAvailableColumns, ColumnNames, ColumnLengths, columnNamePrefix, columnNamePostfix);
      var names = colNames.Select(i => i.First).ToImmutableArray();
      var colLengths = colNames.Select(i => i.Second).ToImmutableArray();

      List<string> fieldConditions = [];

      // For example, "ab" becomes "%AB%". The two % signs count toward text.Length, which sets the
      // widths below.
      text = '%' + text.ToUpper(CultureInfo.CurrentCulture) + '%';
      for (int i = 0; i < names.Length; i++)
      {
        fieldConditions.Add(" UCASE(" + names[i] + ") LIKE ? ");
        parameterValues.Add(text);
      }

      bool isSqlServer = con.IsSqlServer();
      var culture = CultureInfo.InvariantCulture;

      // Each adjacent pair of columns gets its own condition, so a term split across a column
      // boundary still matches.
      for (int i = 0; i + 1 < names.Length; i++)
      {
        var str = new System.Text.StringBuilder();
        if (isSqlServer)
        {
          // SQL Server joins the two column values directly with +.
          str.Append(names[i] + " + " + names[i + 1]);
        }
        else
        {
          // For example, with column length 10 and text "%AB%" (4 chars), this takes 4 chars from
          // position 7 of column i. It then adds blanks to fill the part of the 10-char width the
          // stored value lacks. Finally it adds the first 4 chars of column i+1.
          int width1 = Math.Min(colLengths[i], text.Length);
          int width2 = Math.Min(colLengths[i + 1], text.Length);

          string blanks = new(' ', width1);
          str.AppendLine("CONCAT(")
            .AppendLine("    CONCAT(")
            .AppendLine("      SUBSTRING(" + names[i] + "," + (colLengths[i] - width1 + 1).ToString(culture) + "," + width1.ToString(culture) + "),")
            .AppendLine("      SUBSTRING('" + blanks + "',1," + colLengths[i].ToString(culture) + " - LENGTH(" + names[i] + "))")
            .AppendLine("    ),")
            .AppendLine("    SUBSTRING(" + names[i + 1] + ",1," + width2.ToString(culture) + ")")
            .Append("  )")
            ;
        }

        fieldConditions.Add(" UCASE(" + str.ToString() + ") LIKE ? ");
        parameterValues.Add(text);
      }

      // All conditions are joined with OR inside parentheses, so one matching column or pair is
      // enough.
      return " (\n" + fieldConditions.JoinAsString(" OR ") + "\n) ";
    }
    #endregion WhereIncludes
  }
}
