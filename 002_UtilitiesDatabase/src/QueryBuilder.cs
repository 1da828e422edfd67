using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text;
using Utilities.Collections;
using Utilities.Optional;
using Utilities.Reflection;
using Utilities.Strings;
#nullable enable

namespace Utilities.Database
{
    /// <summary>
    /// Static helpers that build WHERE fragments with "?" placeholders and append the matching
    /// values to a caller-owned parameter list. Every fragment's placeholders must line up with the
    /// values added in the same call, in the same order. Fragments are padded with spaces so
    /// callers can concatenate them directly.
    /// </summary>
    public static class QueryBuilder
    {
        #region special

        /// <summary>
        /// Returns the attribute of type T on the member, or null when the member has none.
        /// </summary>
        private static T? GetDatabaseColumnAttribute<T>(MemberInfo member) where T : DatabaseColumnAttribute
        {
            //values of fields can be null and thus are return with default(T) == null
            if (member is null)
                throw new ArgumentNullException(nameof(member));
            return member.GetAttribute<T>();
        }

        /// <summary>
        /// Resolves the database column names for a data-class member. An attribute-supplied list
        /// takes priority; otherwise the name is built from prefix + member name + postfix.
        /// </summary>
        private static IEnumerable<string> GetColumnNames(MemberInfo? member, QueryBuilderOptions options)
        {
            // A null member gives an empty sequence, so callers see a count of zero rather than an
            // exception.
            if (member is null)
                return EnumerableUtils.AsEmpty<string>();
            var cul = CultureInfo.InvariantCulture;
            var attr = member.GetAttribute<DatabaseColumnAttribute>();
            if (attr is not null)
            {
                var list = attr.GetColumnNames(
                    options.GetAvailableColumns,
                    options.DataClassOptions.ColumnNamePrefix,
                    options.DataClassOptions.ColumnNamePostfix);
                // An attribute that yields no columns falls through to the default name built from
                // the member name.
                if (list.Count > 0)
                {
                    // Each attribute name is treated as a format string, with {0} as the prefix
                    // and {1} as the postfix. For example, "{0}Name{1}" with prefix "T_" and an
                    // empty postfix becomes "T_Name". Formatting is invariant so the result does
                    // not depend on the thread culture.
                    for (int i = 0; i < list.Count; i++)
                        list = list.SetItem(
                            i,
                            string.Format(
                                cul,
                                list[i],
                                options.DataClassOptions.ColumnNamePrefix,
                                options.DataClassOptions.ColumnNamePostfix));
                    return list;
                }
            }
            // Default mapping. Prefix "T_", member "Name" and postfix "_X" give "T_Name_X".
            return ImmutableList.Create(
                options.DataClassOptions.ColumnNamePrefix
                + member.Name
                + options.DataClassOptions.ColumnNamePostfix);
        }

        #endregion

        #region WhereIncludes

        /// <summary>Provides a WHERE clause (i.e. "Name LIKE %?%")</summary>
        /// <param name="colNames">collection of columns that should be matched; e.g. MyColumnOne, MyColumnTwo,... </param>
        /// <param name="value">the value of that column</param>
        /// <param name="culture">culture to use to transform string, if needed</param>
        /// <param name="caseSensitive">flag if the case sensitive form (i.e. without UPPER(?)) of the SQL statement should be used</param>
        public static Option<WhereClause> WhereIncludes(this IConnectionWithTransaction con, IEnumerable<string> colNames, string? value, bool caseSensitive, CultureInfo? culture = null)
        {
            if (con is null)
                throw new ArgumentNullException(nameof(con));
            if (colNames is null)
                throw new ArgumentNullException(nameof(colNames));

            // Collects the values for the placeholders of this clause only, so the leaf owns
            // exactly the parameters its text refers to.
            var parameterValues = new List<DBParameterValue>(8);
            var whereStmt = WhereIncludes(con.Connection, parameterValues, colNames, value, caseSensitive, culture);

            if (string.IsNullOrEmpty(whereStmt))
                return None.Value;
            return new WhereClauseLeaf(whereStmt, parameterValues);
        }

        /// <summary>Provides a WHERE clause (i.e. "Name LIKE %?%") without gurarantee for a valid SQL statement</summary>
        /// <param name="parameterValues">collection of parameters that is added with parameters columns are matched to</param>
        /// <param name="colNames">collection of columns that should be matched; e.g. MyColumnOne, MyColumnTwo,... </param>
        /// <param name="value">the value of that column</param>
        /// <param name="culture">culture to use to transform string, if needed</param>
        /// <param name="caseSensitive">flag if the case sensitive form (i.e. without UPPER(?)) of the SQL statement should be used</param>
        public static string WhereIncludes(this IConnectionWithTransaction con, ICollection<DBParameterValue> parameterValues, IEnumerable<string> colNames, string? value, bool caseSensitive, CultureInfo? culture = null)
        {
            if (con is null)
                throw new ArgumentNullException(nameof(con));
            if (colNames is null)
                throw new ArgumentNullException(nameof(colNames));
            return con.Connection.WhereIncludes(parameterValues, colNames, value, caseSensitive, culture);
        }

        /// <summary>Provides a WHERE clause (i.e. "Name LIKE %?%") without gurarantee for a valid SQL statement</summary>
        /// <param name="parameterValues">collection of parameters that is added with parameters columns are matched to</param>
        /// <param name="colNames">collection of columns that should be matched; e.g. MyColumnOne, MyColumnTwo,... </param>
        /// <param name="value">the value of that column</param>
        /// <param name="culture">culture to use to transform string, if needed</param>
        /// <param name="caseSensitive">flag if the case sensitive form (i.e. without UPPER(?)) of the SQL statement should be used</param>
        public static string WhereIncludes(this IDbConnection con, ICollection<DBParameterValue> parameterValues, IEnumerable<string> colNames, string? value, bool caseSensitive, CultureInfo? culture = null)
        {
            if (con is null)
                throw new ArgumentNullException(nameof(con));
            if (parameterValues is null)
                throw new ArgumentNullException(nameof(parameterValues));
            if (colNames is null)
                throw new ArgumentNullException(nameof(colNames));
            if (!string.IsNullOrEmpty(value))
            {
                if (culture is null)
                    culture = CultureInfo.CurrentCulture;
                var cul = CultureInfo.InvariantCulture;
                // Template for the column expression. Case-insensitive matching wraps the column
                // in the database's upper-case function, e.g. "UPPER({0})" becomes "UPPER(Name)".
                // The search value is upper-cased on the client side, so both sides compare in
                // upper case.
                var func = caseSensitive ? "{0}" : (DBUtils.GetFunctionNameUpper(con, true) + "({0})");
                var sb = new StringBuilder();
                // Each column adds one "LIKE ?" and one parameter, so parameters and placeholders
                // stay in step. Columns are combined with OR, so a match in any single column is
                // enough.
                foreach (var name in colNames)
                {
                    if (sb.Length > 0)
                        sb.Append(" OR ");
                    // The value is wrapped in % wildcards for a contains match. For example, "ab"
                    // becomes "%AB%" when case-insensitive. Any % or _ inside the value is passed
                    // through and acts as a wildcard.
                    parameterValues.Add("%" + (caseSensitive ? value : value.ToUpper(culture)) + "%");
                    sb
                        .Append(string.Format(cul, func, name))
                        .Append(" LIKE ? ");
                }
                // The OR chain is parenthesised so it binds as one term when the caller joins it
                // with AND. With no columns, this returns " () ".
                return " (" + sb + ") ";
            }
            // A null or empty value adds no parameter and yields an empty string, so the caller
            // can skip the filter.
            return string.Empty;
        }

        /// <summary>Provides a WHERE clause (i.e. "Name LIKE %?%")</summary>
        /// <param name="value">the value of that column</param>
        /// <param name="culture">culture to use to transform string, if needed</param>
        /// <param name="caseSensitive">flag if the case sensitive form (i.e. without UPPER(?)) of the SQL statement should be used</param>
        public static Option<WhereClause> WhereIncludes(this IConnectionWithTransaction con, string colName, string? value, bool caseSensitive, CultureInfo? culture = null)
        {
            if (con is null)
                throw new ArgumentNullException(nameof(con));
            if (string.IsNullOrWhiteSpace(colName))
                throw new ArgumentNullException(nameof(colName));

            var parameterValues = new List<DBParameterValue>(2);
            var whereStmt = WhereIncludes(con.Connection, parameterValues, colName, value, caseSensitive, culture);
            if (string.IsNullOrEmpty(whereStmt))
                return None.Value;
            return new WhereClauseLeaf(whereStmt, parameterValues);
        }

        /// <summary>Provides a WHERE clause (i.e. "Name LIKE %?%")</summary>
        /// <param name="value">the value of that column</param>
        /// <param name="culture">culture to use to transform string, if needed</param>
        /// <param name="caseSensitive">flag if the case sensitive form (i.e. without UPPER(?)) of the SQL statement should be used</param>
        public static string WhereIncludes(this IConnectionWithTransaction con, ICollection<DBParameterValue> parameterValues, string colName, string? value, bool caseSensitive, CultureInfo? culture = null)
        {
            if (con is null)
                throw new ArgumentNullException(nameof(con));
            if (parameterValues is null)
                throw new ArgumentNullException(nameof(parameterValues));
            if (string.IsNullOrWhiteSpace(colName))
                throw new ArgumentNullException(nameof(colName));
            return con.Connection.WhereIncludes(parameterValues, colName, value, caseSensitive, culture);
        }

        /// <summary>Provides a WHERE clause (i.e. "Name LIKE %?%")</summary>
        /// <param name="value">the value of that column</param>
        /// <param name="culture">culture to use to transform string, if needed</param>
        /// <param name="caseSensitive">flag if the case sensitive form (i.e. without UPPER(?)) of the SQL statement should be used</param>
        public static string WhereIncludes(this IDbConnection con, ICollection<DBParameterValue> parameterValues, string colName, string? value, bool caseSensitive, CultureInfo? culture = null)
        {
            if (con is null)
                throw new ArgumentNullException(nameof(con));
            if (parameterValues is null)
                throw new ArgumentNullException(nameof(parameterValues));
            if (string.IsNullOrWhiteSpace(colName))
                throw new ArgumentNullException(nameof(colName));
            // A null or empty search value means no filter; nothing is added to the parameter
            // list.
            if (!string.IsNullOrEmpty(value))
            {
                if (culture is null)
                    culture = CultureInfo.CurrentCulture;

                var cul = CultureInfo.InvariantCulture;
                var func = caseSensitive ? "{0}" : (DBUtils.GetFunctionNameUpper(con, true) + "({0})");

                // Exactly one parameter, matching the single "?" below. The value is upper-cased
                // with the given culture, or the current one, only when matching is
                // case-insensitive.
                parameterValues.Add("%" + (caseSensitive ? value : value.ToUpper(culture)) + "%");

                // The format uses the invariant culture so only the column name is inserted, not
                // culture-dependent text.
                return " " + string.Format(cul, func, colName) + " LIKE ? ";
            }
            return string.Empty;
        }
        #endregion

        #region WhereMergedStringContains

        /// <summary>Provides a WHERE clause (i.e. based on "Name LIKE %?%") for merged strings with other columns</summary>
        /// <param name="colNames">the names of the columns where the column value should be check against, e.g. {"IMSI" , MSISDN2, MSISDN3}</param>
        /// <param name="colLen">the lengths of the columns to extract from, e.g. {15, 40, 30}</param>
        /// <param name="value">the value of the column</param>
        /// <param name="culture">culture to use to transform string, if needed</param>
        /// <param name="caseSensitive">flag if the case sensitive form (i.e. without UPPER(?)) of the SQL statement should be used</param>
        /// <returns>If one or more columns are given the SQL where clause (i.e. (Column1=Value OR Column2=Value OR Column3=Value), if a column is given (i.e. Column1=Value) otherwise empty string</returns>
        public static string WhereMergedStringIncludes(this IConnectionWithTransaction con, ICollection<DBParameterValue> parameterValues, IList<string> colNames, IList<int> colLen, string? value, bool caseSensitive, CultureInfo? culture = null)
            => con.Connection.WhereMergedStringIncludes(parameterValues, colNames, colLen, value, caseSensitive, culture);

        /// <summary>Provides a WHERE clause (i.e. based on "Name LIKE %?%") for merged strings with other columns  without gurarantee for a valid SQL statement</summary>
        /// <param name="colNames">the names of the columns where the column value should be check against, e.g. {"IMSI" , MSISDN2, MSISDN3}</param>
        /// <param name="colLen">the lengths of the columns to extract from, e.g. {15, 40, 30}</param>
        /// <param name="value">the value of the column</param>
        /// <param name="culture">culture to use to transform string, if needed</param>
        /// <param name="caseSensitive">flag if the case sensitive form (i.e. without UPPER(?)) of the SQL statement should be used</param>
        /// <returns>If one or more columns are given the SQL where clause (i.e. (Column1=Value OR Column2=Value OR Column3=Value), if a column is given (i.e. Column1=Value) otherwise empty string</returns>
        public static string WhereMergedStringIncludes(this IDbConnection con, ICollection<DBParameterValue> parameterValues, IList<string> colNames, IList<int> colLen, string? value, bool caseSensitive, CultureInfo? culture = null)
        {
            if (con is null)
                throw new ArgumentNullException(nameof(con));
            if (colNames is null)
                throw new ArgumentNullException(nameof(colNames));
            if (colLen is null)
                throw new ArgumentNullException(nameof(colLen));
            if (parameterValues is null)
                throw new ArgumentNullException(nameof(parameterValues));
            // An empty search value yields no clause and no parameters.
            if (string.IsNullOrEmpty(value))
                return string.Empty;

            // Upper-casing happens once, up front, so every parameter built below shares the same
            // casing.
            if (!caseSensitive)
                value = value.ToUpper(culture ?? CultureInfo.CurrentCulture);

            var resultParts = new List<string>();

            // One shared wildcard pattern, used for every single-column check and every
            // concatenated check alike.
            var insert = "%" + value + "%";

            // First pass: one condition per column, each with its own copy of the pattern. With 3
            // columns, this adds 3 parameters.
            for (int i = 0; i < colNames.Count; i++)
            {
                // The literal UCASE is emitted regardless of database, for case-insensitive
                // matching only. SetUpperFunction can rewrite it for the target database.
                resultParts.Add((caseSensitive ? " (" : " UCASE(") + colNames[i] + ") LIKE ? ");
                parameterValues.Add(insert);
            }

            var issql = DBUtils.IsSqlServer(con);
            var cul = CultureInfo.InvariantCulture;

            // Second pass: one condition per adjacent column pair (i, i+1), so a value split
            // across a column boundary can still match. With 3 columns, this adds 2 more
            // conditions, for 5 parameters in total.
            for (int i = 0; i + 1 < colNames.Count; i++)
            {
                var sb = new StringBuilder();
                // On SQL Server, the two columns are joined with "+".
                if (issql)
                {
                    sb
                        .Append(colNames[i])
                        .Append(" + ")
                        .Append(colNames[i + 1]);
                }
                else
                {
                    //Warning: this does not account for special characters, i.e. more bytes in database string than in rule string

                    int width1 = Math.Min(colLen[i], insert.Length);
                    // Example: colLen[i] = 15 and the pattern "%abc%" has length 5, so width1 = 5.
                    // That gives SUBSTRING(col_i, 11, 5), the last 5 characters of column i. If
                    // colLen[i+1] = 40, then width2 = 5 and the next column contributes its first
                    // 5 characters.
                    int width2 = Math.Min(colLen[i + 1], insert.Length);
                    // The padding literal is width1 spaces long; the SQL takes as many as column i
                    // is short of its full length, so shorter values are filled with spaces.
                    string blanks = new string(' ', width1);
                    sb
                        .AppendLine("CONCAT(")
                        .AppendLine("    CONCAT(")
                        .AppendLine("      SUBSTRING(" + colNames[i] + "," + (colLen[i] - width1 + 1).ToString(cul) + "," + width1.ToString(cul) + "),")
                        .AppendLine("      SUBSTRING('" + blanks + "',1," + colLen[i].ToString(cul) + " - LENGTH(" + colNames[i] + "))")
                        .AppendLine("    ),")
                        .AppendLine("    SUBSTRING(" + colNames[i + 1] + ",1," + width2.ToString(cul) + ")")
                        .Append("  )");
                }
                // Each pair condition adds its own copy of the pattern, keeping one parameter per
                // "?".
                resultParts.Add((caseSensitive ? " (" : " UCASE(") + sb + ") LIKE ? ");
                parameterValues.Add(insert);
            }

            //Concatenated string knowledge (it is known which parts of a actually given string (split by columns) match the rule, in example as follows:
            //  _bcde____________ + _______________gh2345678901234567890yz
            //  -------------------------------------------------------------> search rule
            //  34567890123456789 => ______________h2345678901234567________ 
            //  [note concatenation as given should use the column length and space out that string when concatenation to prevent incorrect values, we assume e.g. a varchar2 or similar database type where this can be done]

            if (resultParts.Count > 0)
                return "(" + resultParts.JoinAsString(" OR ") + ")";
            // Reached only when there are no columns; no parameters were added in that case.
            return string.Empty;
        }
        #endregion

        #region WhereBetween

        /// <summary>Provides a WHERE clause (i.e. based on "Name BETWEEN ? AND ?" / "Name >= ?" / "Name <= ?")</summary>
        /// <param name="parameterValues">collection of parameters that is added with parameters columns are matched to</param>
        /// <param name="von">lower value to query for/against</param>
        /// <param name="bis">upper value to query for/against</param>
        /// <param name="culture">culture to use to transform string, if needed</param>
        /// <param name="caseSensitive">flag if the case sensitive form (i.e. without UPPER(?)) of the SQL statement should be used</param>
        public static string WhereBetween(this IConnectionWithTransaction con, ICollection<DBParameterValue> parameterValues, string colName, string? von, string? bis, bool caseSensitive, CultureInfo? culture = null)
        {
            if (con is null)
                throw new ArgumentNullException(nameof(con));
            if (parameterValues is null)
                throw new ArgumentNullException(nameof(parameterValues));
            if (string.IsNullOrWhiteSpace(colName))
                throw new ArgumentNullException(nameof(colName));
            return con.Connection.WhereBetween(parameterValues, colName, von, bis, caseSensitive, culture);
        }

        /// <summary>Provides a WHERE clause (i.e. based on "Name BETWEEN ? AND ?" / "Name >= ?" / "Name <= ?")</summary>
        /// <param name="parameterValues">collection of parameters that is added with parameters columns are matched to</param>
        /// <param name="von">lower value to query for/against</param>
        /// <param name="bis">upper value to query for/against</param>
        /// <param name="culture">culture to use to transform string, if needed</param>
        /// <param name="caseSensitive">flag if the case sensitive form (i.e. without UPPER(?)) of the SQL statement should be used</param>
        public static string WhereBetween(this IDbConnection con, ICollection<DBParameterValue> parameterValues, string colName, string? von, string? bis, bool caseSensitive, CultureInfo? culture = null)
        {
            if (con is null)
                throw new ArgumentNullException(nameof(con));
            if (parameterValues is null)
                throw new ArgumentNullException(nameof(parameterValues));
            if (string.IsNullOrWhiteSpace(colName))
                throw new ArgumentNullException(nameof(colName));

            // The invariant culture is used for building SQL text; "culture" is used only for
            // upper-casing values.
            var cul = CultureInfo.InvariantCulture;
            culture ??= CultureInfo.CurrentCulture;

            var func = caseSensitive ? "{0}" : (DBUtils.GetFunctionNameUpper(con, true) + "({0})");

            bool vonEmpty = string.IsNullOrEmpty(von);
            bool bisEmpty = string.IsNullOrEmpty(bis);

            // Both bounds are given: the lower value is added first, then the upper, matching the
            // order of "BETWEEN ? AND ?". Both ends are inclusive.
            if (!vonEmpty && !bisEmpty)
            {
                parameterValues.Add(caseSensitive ? von! : von!.ToUpper(culture));
                parameterValues.Add(caseSensitive ? bis! : bis!.ToUpper(culture));
                return " " + string.Format(cul, func, colName) + " BETWEEN ? AND ? ";
            }
            else if (!vonEmpty && bisEmpty)
            {
                parameterValues.Add(caseSensitive ? von! : von!.ToUpper(culture));
                return " " + string.Format(cul, func, colName) + " >= ? ";
            }
            else if (vonEmpty && !bisEmpty)
            {
                parameterValues.Add(caseSensitive ? bis! : bis!.ToUpper(culture));
                return " " + string.Format(cul, func, colName) + " <= ? ";
            }
            // Both bounds empty or null: no clause and no parameters.
            return string.Empty;
        }
        /// <summary>Provides a WHERE clause (i.e. based on "Name BETWEEN ? AND ?" / "Name >= ?" / "Name <= ?")</summary>
        /// <param name="parameterValues">collection of parameters that is added with parameters columns are matched to</param>
        /// <param name="von">lower value to query for/against</param>
        /// <param name="bis">upper value to query for/against</param>
        public static string WhereBetween(this IConnectionWithTransaction con, ICollection<DBParameterValue> parameterValues, string colName, int? von, int? bis)
        {
            if (con is null)
                throw new ArgumentNullException(nameof(con));
            if (parameterValues is null)
                throw new ArgumentNullException(nameof(parameterValues));
            if (string.IsNullOrWhiteSpace(colName))
                throw new ArgumentNullException(nameof(colName));
            return con.Connection.WhereBetween(parameterValues, colName, von, bis);
        }

        /// <summary>Provides a WHERE clause (i.e. based on "Name BETWEEN ? AND ?" / "Name >= ?" / "Name <= ?")</summary>
        /// <param name="parameterValues">collection of parameters that is added with parameters columns are matched to</param>
        /// <param name="von">lower value to query for/against</param>
        /// <param name="bis">upper value to query for/against</param>
        public static string WhereBetween(this IDbConnection con, ICollection<DBParameterValue> parameterValues, string colName, int? von, int? bis)
        {
            if (con is null)
                throw new ArgumentNullException(nameof(con));
            if (parameterValues is null)
                throw new ArgumentNullException(nameof(parameterValues));
            if (string.IsNullOrWhiteSpace(colName))
                throw new ArgumentNullException(nameof(colName));

            // Numeric bounds are passed as typed values with no upper-case wrapping. A null bound
            // leaves that side open.
            if (von.HasValue && bis.HasValue)
            {
                parameterValues.Add(von.Value);
                parameterValues.Add(bis.Value);
                return " " + colName + " BETWEEN ? AND ? ";
            }
            else if (von.HasValue && !bis.HasValue)
            {
                parameterValues.Add(von.Value);
                return " " + colName + " >= ? ";
            }
            else if (!von.HasValue && bis.HasValue)
            {
                parameterValues.Add(bis.Value);
                return " " + colName + " <= ? ";
            }
            return string.Empty;
        }

        /// <summary>Provides a WHERE clause (i.e. based on "Name BETWEEN ? AND ?" / "Name >= ?" / "Name <= ?")</summary>
        /// <param name="parameterValues">collection of parameters that is added with parameters columns are matched to</param>
        /// <param name="von">lower value to query for/against</param>
        /// <param name="bis">upper value to query for/against</param>
        public static string WhereBetween(this IConnectionWithTransaction con, ICollection<DBParameterValue> parameterValues, string colName, decimal? von, decimal? bis)
        {
            if (con is null)
                throw new ArgumentNullException(nameof(con));
            if (parameterValues is null)
                throw new ArgumentNullException(nameof(parameterValues));
            if (string.IsNullOrWhiteSpace(colName))
                throw new ArgumentNullException(nameof(colName));
            return con.Connection.WhereBetween(parameterValues, colName, von, bis);
        }

        /// <summary>Provides a WHERE clause (i.e. based on "Name BETWEEN ? AND ?" / "Name >= ?" / "Name <= ?")</summary>
        /// <param name="parameterValues">collection of parameters that is added with parameters columns are matched to</param>
        /// <param name="von">lower value to query for/against</param>
        /// <param name="bis">upper value to query for/against</param>
        public static string WhereBetween(this IDbConnection con, ICollection<DBParameterValue> parameterValues, string colName, decimal? von, decimal? bis)
        {
            if (con is null)
                throw new ArgumentNullException(nameof(con));
            if (parameterValues is null)
                throw new ArgumentNullException(nameof(parameterValues));
            if (string.IsNullOrWhiteSpace(colName))
                throw new ArgumentNullException(nameof(colName));

            if (von.HasValue && bis.HasValue)
            {
                parameterValues.Add(von.Value);
                parameterValues.Add(bis.Value);
                return " " + colName + " BETWEEN ? AND ? ";
            }
            else if (von.HasValue && !bis.HasValue)
            {
                parameterValues.Add(von.Value);
                return " " + colName + " >= ? ";
            }
            else if (!von.HasValue && bis.HasValue)
            {
                parameterValues.Add(bis.Value);
                return " " + colName + " <= ? ";
            }
            return string.Empty;
        }

        /// <summary>Provides a WHERE clause (i.e. based on "Name BETWEEN ? AND ?" / "Name >= ?" / "Name <= ?")</summary>
        /// <param name="parameterValues">collection of parameters that is added with parameters columns are matched to</param>
        /// <param name="von">lower value to query for/against</param>
        /// <param name="bis">upper value to query for/against</param>
        /// <param name="fmt">the format to convert the date/qarter to string that is inserted to as value</param>
        public static string WhereBetween(this IConnectionWithTransaction con, ICollection<DBParameterValue> parameterValues, string colName, DateTime? von, DateTime? bis, string fmt)
        {
            if (con is null)
                throw new ArgumentNullException(nameof(con));
            if (parameterValues is null)
                throw new ArgumentNullException(nameof(parameterValues));
            if (string.IsNullOrWhiteSpace(colName))
                throw new ArgumentNullException(nameof(colName));
            if (fmt is null)
                throw new ArgumentNullException(nameof(fmt));

            return con.Connection.WhereBetween(parameterValues, colName, von, bis, fmt);
        }

        /// <summary>Provides a WHERE clause (i.e. based on "Name BETWEEN ? AND ?" / "Name >= ?" / "Name <= ?")</summary>
        /// <param name="parameterValues">collection of parameters that is added with parameters columns are matched to</param>
        /// <param name="von">lower value to query for/against</param>
        /// <param name="bis">upper value to query for/against</param>
        /// <param name="fmt">the format to convert the date/qarter to string that is inserted to as value</param>
        public static string WhereBetween(this IDbConnection con, ICollection<DBParameterValue> parameterValues, string colName, DateTime? von, DateTime? bis, string fmt)
        {
            if (con is null)
                throw new ArgumentNullException(nameof(con));
            if (parameterValues is null)
                throw new ArgumentNullException(nameof(parameterValues));
            if (string.IsNullOrWhiteSpace(colName))
                throw new ArgumentNullException(nameof(colName));
            if (fmt is null)
                throw new ArgumentNullException(nameof(fmt));

            // DBNull is only a placeholder; it is never added, because every branch below checks
            // HasValue before using it.
            DBParameterValue vonParameter = DBNull.Value;
            DBParameterValue bisParameter = DBNull.Value;
            // Bounds are sent as strings in fmt under the invariant culture, so the column is
            // compared as text. fmt must therefore sort in the same order as the values, e.g.
            // "yyyyMMdd".
            if (von.HasValue)
                vonParameter = NullableUtils.ToString(von, fmt, CultureInfo.InvariantCulture, "");
            if (bis.HasValue)
                bisParameter = NullableUtils.ToString(bis, fmt, CultureInfo.InvariantCulture, "");

            if (von.HasValue && bis.HasValue)
            {
                parameterValues.Add(vonParameter);
                parameterValues.Add(bisParameter);
                return " " + colName + " BETWEEN ? AND ? ";
            }
            else if (von.HasValue && !bis.HasValue)
            {
                parameterValues.Add(vonParameter);
                return " " + colName + " >= ? ";
            }
            else if (!von.HasValue && bis.HasValue)
            {
                parameterValues.Add(bisParameter);
                return " " + colName + " <= ? ";
            }
            return string.Empty;
        }

        /// <summary>Provides a WHERE clause (i.e. based on "Name BETWEEN ? AND ?" / "Name >= ?" / "Name <= ?")</summary>
        /// <param name="parameterValues">collection of parameters that is added with parameters columns are matched to</param>
        /// <param name="von">lower value to query for/against</param>
        /// <param name="bis">upper value to query for/against</param>
        /// <param name="fmt">the format to convert the date/qarter to string that is inserted to as value</param>
        public static string WhereBetween(this IConnectionWithTransaction con, ICollection<DBParameterValue> parameterValues, string colName, DateOnly? von, DateOnly? bis, string fmt)
        {
            if (con is null)
                throw new ArgumentNullException(nameof(con));
            if (parameterValues is null)
                throw new ArgumentNullException(nameof(parameterValues));
            if (string.IsNullOrWhiteSpace(colName))
                throw new ArgumentNullException(nameof(colName));
            if (fmt is null)
                throw new ArgumentNullException(nameof(fmt));
            return con.Connection.WhereBetween(parameterValues, colName, von, bis, fmt);
        }

        /// <summary>Provides a WHERE clause (i.e. based on "Name BETWEEN ? AND ?" / "Name >= ?" / "Name <= ?")</summary>
        /// <param name="parameterValues">collection of parameters that is added with parameters columns are matched to</param>
        /// <param name="von">lower value to query for/against</param>
        /// <param name="bis">upper value to query for/against</param>
        /// <param name="fmt">the format to convert the date/qarter to string that is inserted to as value</param>
        public static string WhereBetween(this IDbConnection con, ICollection<DBParameterValue> parameterValues, string colName, DateOnly? von, DateOnly? bis, string fmt)
        {
            if (con is null)
                throw new ArgumentNullException(nameof(con));
            if (parameterValues is null)
                throw new ArgumentNullException(nameof(parameterValues));
            if (string.IsNullOrWhiteSpace(colName))
                throw new ArgumentNullException(nameof(colName));
            if (fmt is null)
                throw new ArgumentNullException(nameof(fmt));

            // Same convention as the DateTime overload: a formatted invariant-culture string,
            // added only for a present bound.
            DBParameterValue vonParameter = DBNull.Value;
            DBParameterValue bisParameter = DBNull.Value;
            if (von.HasValue)
                vonParameter = NullableUtils.ToString(von, fmt, CultureInfo.InvariantCulture, "");
            if (bis.HasValue)
                bisParameter = NullableUtils.ToString(bis, fmt, CultureInfo.InvariantCulture, "");

            if (von.HasValue && bis.HasValue)
            {
                parameterValues.Add(vonParameter);
                parameterValues.Add(bisParameter);
                return " " + colName + " BETWEEN ? AND ? ";
            }
            else if (von.HasValue && !bis.HasValue)
            {
                parameterValues.Add(vonParameter);
                return " " + colName + " >= ? ";
            }
            else if (!von.HasValue && bis.HasValue)
            {
                parameterValues.Add(bisParameter);
                return " " + colName + " <= ? ";
            }
            return string.Empty;
        }

        /// <summary>Provides a WHERE clause (i.e. based on "Name BETWEEN ? AND ?" / "Name >= ?" / "Name <= ?")</summary>
        /// <param name="parameterValues">collection of parameters that is added with parameters columns are matched to</param>
        /// <param name="von">lower value to query for/against</param>
        /// <param name="bis">upper value to query for/against</param>
        /// <param name="fmt">the format to convert the date/qarter to string that is inserted to as value</param>
        public static string WhereBetween(this IConnectionWithTransaction con, ICollection<DBParameterValue> parameterValues, string colName, YearMonth? von, YearMonth? bis, string fmt)
        {
            if (con is null)
                throw new ArgumentNullException(nameof(con));
            if (parameterValues is null)
                throw new ArgumentNullException(nameof(parameterValues));
            if (string.IsNullOrWhiteSpace(colName))
                throw new ArgumentNullException(nameof(colName));
            if (fmt is null)
                throw new ArgumentNullException(nameof(fmt));
            return con.Connection.WhereBetween(parameterValues, colName, von, bis, fmt);
        }

        /// <summary>Provides a WHERE clause (i.e. based on "Name BETWEEN ? AND ?" / "Name >= ?" / "Name <= ?")</summary>
        /// <param name="parameterValues">collection of parameters that is added with parameters columns are matched to</param>
        /// <param name="von">lower value to query for/against</param>
        /// <param name="bis">upper value to query for/against</param>
        /// <param name="fmt">the format to convert the date/qarter to string that is inserted to as value</param>
        public static string WhereBetween(this IDbConnection con, ICollection<DBParameterValue> parameterValues, string colName, YearMonth? von, YearMonth? bis, string fmt)
        {
            if (con is null)
                throw new ArgumentNullException(nameof(con));
            if (parameterValues is null)
                throw new ArgumentNullException(nameof(parameterValues));
            if (string.IsNullOrWhiteSpace(colName))
                throw new ArgumentNullException(nameof(colName));
            if (fmt is null)
                throw new ArgumentNullException(nameof(fmt));

            // Same convention again: formatted with fmt and the invariant culture, and added only
            // when present.
            DBParameterValue vonParameter = DBNull.Value;
            DBParameterValue bisParameter = DBNull.Value;
            if (von.HasValue)
                vonParameter = NullableUtils.ToString(von, fmt, CultureInfo.InvariantCulture, "");
            if (bis.HasValue)
                bisParameter = NullableUtils.ToString(bis, fmt, CultureInfo.InvariantCulture, "");

            if (von.HasValue && bis.HasValue)
            {
                parameterValues.Add(vonParameter);
                parameterValues.Add(bisParameter);
                return " " + colName + " BETWEEN ? AND ? ";
            }
            else if (von.HasValue && !bis.HasValue)
            {
                parameterValues.Add(vonParameter);
                return " " + colName + " >= ? ";
            }
            else if (!von.HasValue && bis.HasValue)
            {
                parameterValues.Add(bisParameter);
                return " " + colName + " <= ? ";
            }
            return string.Empty;
        }

        /// <summary>Provides a WHERE clause (i.e. based on "Name BETWEEN ? AND ?" / "Name >= ?" / "Name <= ?")</summary>
        /// <param name="parameterValues">collection of parameters that is added with parameters columns are matched to</param>
        /// <param name="von">lower value to query for/against</param>
        /// <param name="bis">upper value to query for/against</param>
        /// <param name="doFmt">function that converts the value (type T) to an db query parameters</param>
        public static string WhereBetween<T>(this IConnectionWithTransaction con, ICollection<DBParameterValue> parameterValues, string colName, T? von, T? bis, Func<T, DBParameterValue> doFmt) where T : struct
        {
            if (con is null)
                throw new ArgumentNullException(nameof(con));
            if (parameterValues is null)
                throw new ArgumentNullException(nameof(parameterValues));
            if (string.IsNullOrWhiteSpace(colName))
                throw new ArgumentNullException(nameof(colName));

            return con.Connection.WhereBetween(parameterValues, colName, von, bis, doFmt);
        }

        /// <summary>Provides a WHERE clause (i.e. based on "Name BETWEEN ? AND ?" / "Name >= ?" / "Name <= ?")</summary>
        /// <param name="parameterValues">collection of parameters that is added with parameters columns are matched to</param>
        /// <param name="von">lower value to query for/against</param>
        /// <param name="bis">upper value to query for/against</param>
        /// <param name="doFmt">function that converts the value (type T) to an db query parameters</param>
        public static string WhereBetween<T>(this IDbConnection con, ICollection<DBParameterValue> parameterValues, string colName, T? von, T? bis, Func<T, DBParameterValue> doFmt) where T : struct
        {
            if (con is null)
                throw new ArgumentNullException(nameof(con));
            if (parameterValues is null)
                throw new ArgumentNullException(nameof(parameterValues));
            if (string.IsNullOrWhiteSpace(colName))
                throw new ArgumentNullException(nameof(colName));
            if (doFmt is null)
                throw new ArgumentNullException(nameof(doFmt));

            // doFmt runs only for bounds that are present, so it is never called with a missing
            // value.
            DBParameterValue vonParameter = DBNull.Value;
            DBParameterValue bisParameter = DBNull.Value;
            if (von.HasValue)
                vonParameter = doFmt(von.Value);
            if (bis.HasValue)
                bisParameter = doFmt(bis.Value);

            if (von.HasValue && bis.HasValue)
            {
                parameterValues.Add(vonParameter);
                parameterValues.Add(bisParameter);
                return " " + colName + " BETWEEN ? AND ? ";
            }
            else if (von.HasValue && !bis.HasValue)
            {
                parameterValues.Add(vonParameter);
                return " " + colName + " >= ? ";
            }
            else if (!von.HasValue && bis.HasValue)
            {
                parameterValues.Add(bisParameter);
                return " " + colName + " <= ? ";
            }
            return string.Empty;
        }

        /// <summary>Provides a WHERE clause (i.e. based on "Name BETWEEN ? AND ?" / "Name >= ?" / "Name <= ?" / "Name1 >= ?" ... )</summary>
        /// <param name="parameterValues">collection of parameters that is added with parameters columns are matched to</param>
        /// <param name="von">lower value to query for/against</param>
        /// <param name="bis">upper value to query for/against</param>
        /// <param name="doFmt">function that converts the value (type T) to an db query parameters</param>
        public static string WhereBetween<T>(this IDbConnection con, ICollection<DBParameterValue> parameterValues, IEnumerable<string> colNames, IEnumerable<T>? von, IEnumerable<T>? bis, Func<T, DBParameterValue> doFmt) where T : struct
        {
            if (con is null)
                throw new ArgumentNullException(nameof(con));
            if (parameterValues is null)
                throw new ArgumentNullException(nameof(parameterValues));
            // A null collection and any blank column name are both rejected before any parameter
            // is added.
            if (colNames is null || colNames.Any(colName => string.IsNullOrWhiteSpace(colName)))
                throw new ArgumentNullException(nameof(colNames));
            if (doFmt is null)
                throw new ArgumentNullException(nameof(doFmt));

            // Both lists given: the lower and upper conditions are each parenthesised and joined
            // with AND. The lower condition's parameters come first.
            if (von is not null && bis is not null)
            {
                return
                    " (("
                    + con.WhereIsGreaterOrEqualThan(parameterValues, colNames, von, doFmt)
                    + ") AND ("
                    + con.WhereIsSmallerOrEqualThan(parameterValues, colNames, bis, doFmt)
                    + ")) ";
            }
            else if (von is not null && bis is null)
            {
                return con.WhereIsGreaterOrEqualThan(parameterValues, colNames, von, doFmt);
            }
            else if (von is null && bis is not null)
            {
                return con.WhereIsSmallerOrEqualThan(parameterValues, colNames, bis, doFmt);
            }
            return string.Empty;
        }

        /// <summary>Provides a WHERE clause (i.e. "Name1>=? AND Name2>=? AND ...")</summary>
        /// <param name="von">value to query for/against</param>
        /// <param name="doFmt">function that converts the value (type T) to an db query parameters</param>
        public static string WhereIsGreaterOrEqualThan<T>(this IDbConnection con, ICollection<DBParameterValue> parameterValues, IEnumerable<string> colNames, IEnumerable<T> von, Func<T, DBParameterValue> doFmt) where T : struct
        {
            if (con is null)
                throw new ArgumentNullException(nameof(con));
            if (parameterValues is null)
                throw new ArgumentNullException(nameof(parameterValues));
            if (colNames is null || colNames.Any(colName => string.IsNullOrWhiteSpace(colName)))
                throw new ArgumentNullException(nameof(colNames));
            if (von is null)
                throw new ArgumentNullException(nameof(von));
            if (doFmt is null)
                throw new ArgumentNullException(nameof(doFmt));

            var list = new List<DBParameterValue>();
            foreach (var v in von)
                list.Add(doFmt(v));

            string result = string.Empty;
            result += "(";
            result += ")";
            return result;
        }

        /// <summary>Provides a WHERE clause (i.e. "Name1<=? AND Name2<=? AND ...")</summary>
        /// <param name="bis">upper value to query for/against</param>
        /// <param name="doFmt">function that converts the value (type T) to an db query parameters</param>
        public static string WhereIsSmallerOrEqualThan<T>(this IDbConnection con, ICollection<DBParameterValue> parameterValues, IEnumerable<string> colNames, IEnumerable<T> bis, Func<T, DBParameterValue> doFmt) where T : struct
        {
            if (con is null)
                throw new ArgumentNullException(nameof(con));
            if (parameterValues is null)
                throw new ArgumentNullException(nameof(parameterValues));
            if (colNames is null || colNames.Any(colName => string.IsNullOrWhiteSpace(colName)))
                throw new ArgumentNullException(nameof(colNames));
            if (bis is null)
                throw new ArgumentNullException(nameof(bis));
            if (doFmt is null)
                throw new ArgumentNullException(nameof(doFmt));

            var list = new List<DBParameterValue>();
            foreach (var v in bis)
                list.Add(doFmt(v));

            string result = string.Empty;
            result += "(";
            result += ")";
            return result;
        }

        /// <summary>Provides a WHERE clause (i.e. "Name>=? AND Name<=?")</summary>
        public static string WhereBetween(this QueryBuilderOptions options, ICollection<DBParameterValue> parameterValues, Expression<Func<string>> propertyExpression, string? von, string? bis, bool caseSensitive, CultureInfo? culture = null)
        {
            if (options is null)
                throw new ArgumentNullException(nameof(options));
            if (parameterValues is null)
                throw new ArgumentNullException(nameof(parameterValues));

            // idx is the position taken from the property expression. It selects one column when
            // the member maps to several.
            var member = ReflectionUtils.GetMemberInfo(propertyExpression, out int idx);
            var columnNames = GetColumnNames(member, options).ToList();
            // A member that maps to exactly one column uses it regardless of idx. Otherwise a
            // non-negative idx is required, or an ArgumentException follows.
            if (columnNames.Count == 1)
                return WhereBetween(options.Connection, parameterValues, columnNames[0], von, bis, caseSensitive, culture);
            else if (idx >= 0)
                return WhereBetween(options.Connection, parameterValues, columnNames[idx], von, bis, caseSensitive, culture);
            throw new ArgumentException("class member has invalid/unexpected DatabaseAttribute", nameof(propertyExpression));
        }

        /// <summary>Provides a WHERE clause (i.e. "Name>=? AND Name<=?")</summary>
        /// <param name="von">value to query for/against</param>
        /// <param name="bis">upper value to query for/against</param>
        /// <param name="doFmt">function that converts the value (type T) to an db query parameters</param>
        public static string WhereBetween<T>(this QueryBuilderOptions options, ICollection<DBParameterValue> parameterValues, Expression<Func<T>> propertyExpression, T? von, T? bis, Func<T, DBParameterValue> doFmt) where T : struct
        {
            if (options is null)
                throw new ArgumentNullException(nameof(options));
            if (parameterValues is null)
                throw new ArgumentNullException(nameof(parameterValues));
            if (doFmt is null)
                throw new ArgumentNullException(nameof(doFmt));

            var member = ReflectionUtils.GetMemberInfo(propertyExpression, out int idx);
            var columnNames = GetColumnNames(member, options).ToList();
            if (columnNames.Count == 1)
                return WhereBetween<T>(options.Connection, parameterValues, columnNames[0], von, bis, doFmt);
            else if (idx >= 0)
                return WhereBetween<T>(options.Connection, parameterValues, columnNames[idx], von, bis, doFmt);
            throw new ArgumentException("class member has invalid/unexpected DatabaseAttribute", nameof(propertyExpression));
        }

        /// <summary>Provides a WHERE clause (i.e. "Name>=? AND Name<=?")</summary>
        /// <param name="von">value to query for/against</param>
        /// <param name="bis">upper value to query for/against</param>
        /// <param name="doFmt">function that converts the value (type T) to an db query parameters</param>
        public static string WhereBetween<T>(this QueryBuilderOptions options, ICollection<DBParameterValue> parameterValues, Expression<Func<T?>> propertyExpression, T? von, T? bis, Func<T, DBParameterValue> doFmt) where T : struct
        {
            if (options is null)
                throw new ArgumentNullException(nameof(options));
            if (parameterValues is null)
                throw new ArgumentNullException(nameof(parameterValues));
            if (doFmt is null)
                throw new ArgumentNullException(nameof(doFmt));

            var member = ReflectionUtils.GetMemberInfo(propertyExpression, out int idx);
            var columnNames = GetColumnNames(member, options).ToList();
            if (columnNames.Count == 1)
                return WhereBetween<T>(options.Connection, parameterValues, columnNames[0], von, bis, doFmt);
            else if (idx >= 0)
                return WhereBetween<T>(options.Connection, parameterValues, columnNames[idx], von, bis, doFmt);
            throw new ArgumentException("class member has invalid/unexpected DatabaseAttribute", nameof(propertyExpression));
        }

        #endregion

        #region WhereBetweenRange

        /// <summary>Provides a WHERE clause (i.e. based on "Name BETWEEN ? AND ?" / "Name >[=] ?" / "Name <[=] ?")</summary>
        /// <param name="parameterValues">collection of parameters that is added with parameters columns are matched to</param>
        /// <param name="range">the range to query for/against</param>
        /// <param name="culture">culture to use to transform string, if needed</param>
        /// <param name="caseSensitive">flag if the case sensitive form (i.e. without UPPER(?)) of the SQL statement should be used</param>
        public static string WhereBetween(this IConnectionWithTransaction con, IList<DBParameterValue> parameterValues, string colName, IRange<string> range, bool caseSensitive, CultureInfo? culture = null)
        {
            if (con is null)
                throw new ArgumentNullException(nameof(con));
            if (parameterValues is null)
                throw new ArgumentNullException(nameof(parameterValues));
            if (string.IsNullOrWhiteSpace(colName))
                throw new ArgumentNullException(nameof(colName));
            if (range is null)
                throw new ArgumentNullException(nameof(range));

            return con.Connection.WhereBetween(parameterValues, colName, range, caseSensitive, culture);
        }

        /// <summary>Provides a WHERE clause (i.e. based on "Name BETWEEN ? AND ?" / "Name >[=] ?" / "Name <[=] ?")</summary>
        /// <param name="parameterValues">collection of parameters that is added with parameters columns are matched to</param>
        /// <param name="range">the range to query for/against</param>
        /// <param name="culture">culture to use to transform string, if needed</param>
        /// <param name="caseSensitive">flag if the case sensitive form (i.e. without UPPER(?)) of the SQL statement should be used</param>
        public static string WhereBetween(this IDbConnection con, ICollection<DBParameterValue> parameterValues, string colName, IRange<string> range, bool caseSensitive, CultureInfo? culture = null)
        {
            if (con is null)
                throw new ArgumentNullException(nameof(con));
            if (parameterValues is null)
                throw new ArgumentNullException(nameof(parameterValues));
            if (string.IsNullOrWhiteSpace(colName))
                throw new ArgumentNullException(nameof(colName));
            if (range is null)
                throw new ArgumentNullException(nameof(range));

            var cul = CultureInfo.InvariantCulture;
            culture ??= CultureInfo.CurrentCulture;

            var func = caseSensitive ? "{0}" : (DBUtils.GetFunctionNameUpper(con, true) + "({0})");

            bool vonEmpty = string.IsNullOrEmpty(range.Start);
            bool bisEmpty = string.IsNullOrEmpty(range.End);

            // BETWEEN is used only when both ends are present and both are Standard (inclusive)
            // bounds.
            if (!vonEmpty && !bisEmpty
                && range.LowerBoundType == BoundType.Standard
                && range.UpperBoundType == BoundType.Standard)
            {
                parameterValues.Add(caseSensitive ? range.Start : range.Start.ToUpper(culture));
                parameterValues.Add(caseSensitive ? range.End : range.End.ToUpper(culture));
                return " " + string.Format(cul, func, colName) + " BETWEEN ? AND ? ";
            }
            else if (vonEmpty || range.LowerBoundType == BoundType.Unbouded)
            {
                if (bisEmpty || range.UpperBoundType == BoundType.Unbouded)
                    return string.Empty;
            }

            if (!vonEmpty && range.LowerBoundType != BoundType.Unbouded
                && !bisEmpty && range.UpperBoundType != BoundType.Unbouded)
            {
                parameterValues.Add(caseSensitive ? range.Start : range.Start.ToUpper(culture));
                parameterValues.Add(caseSensitive ? range.End : range.End.ToUpper(culture));
                return " (" + string.Format(cul, func, colName) + (range.LowerBoundType == BoundType.Standard ? " >= ? " : " > ? ")
                    + "AND " + string.Format(cul, func, colName) + (range.UpperBoundType == BoundType.Standard ? " <= ? " : " < ? ") + ") ";
            }

            // A present lower bound is inclusive ">=" for Standard and exclusive ">" otherwise.
            if (!vonEmpty && range.LowerBoundType != BoundType.Unbouded)
            {
                parameterValues.Add(caseSensitive ? range.Start : range.Start.ToUpper(culture));
                return " " + string.Format(cul, func, colName) + (range.LowerBoundType == BoundType.Standard ? " >= ? " : " > ? ");
            }
            else if (!bisEmpty && range.UpperBoundType != BoundType.Unbouded)
            {
                parameterValues.Add(caseSensitive ? range.End : range.End.ToUpper(culture));
                return " " + string.Format(cul, func, colName) + (range.UpperBoundType == BoundType.Standard ? " <= ? " : " < ? ");
            }
            return string.Empty;
        }

        /// <summary>Provides a WHERE clause (i.e. based on "Name BETWEEN ? AND ?" / "Name >[=] ?" / "Name <[=] ?")</summary>
        /// <param name="parameterValues">collection of parameters that is added with parameters columns are matched to</param>
        /// <param name="range">the range to query for/against</param>
        /// <param name="doFmt">function that converts the value (type T) to an db query parameters</param>
        public static string WhereBetween<T>(this IConnectionWithTransaction con, ICollection<DBParameterValue> parameterValues, string colName, IRange<T?> range, Func<T, DBParameterValue> doFmt) where T : struct
        {
            if (con is null)
                throw new ArgumentNullException(nameof(con));
            if (parameterValues is null)
                throw new ArgumentNullException(nameof(parameterValues));
            if (string.IsNullOrWhiteSpace(colName))
                throw new ArgumentNullException(nameof(colName));
            if (range is null)
                throw new ArgumentNullException(nameof(range));

            return con.Connection.WhereBetween(parameterValues, colName, range, doFmt);
        }

        /// <summary>Provides a WHERE clause (i.e. based on "Name BETWEEN ? AND ?" / "Name >[=] ?" / "Name <[=] ?")</summary>
        /// <param name="parameterValues">collection of parameters that is added with parameters columns are matched to</param>
        /// <param name="range">the range to query for/against</param>
        /// <param name="doFmt">function that converts the value (type T) to an db query parameters</param>
        public static string WhereBetween<T>(this IDbConnection con, ICollection<DBParameterValue> parameterValues, string colName, IRange<T?> range, Func<T, DBParameterValue> doFmt) where T : struct
        {
            if (con is null)
                throw new ArgumentNullException(nameof(con));
            if (parameterValues is null)
                throw new ArgumentNullException(nameof(parameterValues));
            if (string.IsNullOrWhiteSpace(colName))
                throw new ArgumentNullException(nameof(colName));
            if (doFmt is null)
                throw new ArgumentNullException(nameof(doFmt));

            // Returns early, with no doFmt calls, when neither end carries a usable bound.
            if (range is null)
                throw new ArgumentNullException(nameof(range));
            else if (!range!.Start.HasValue || range.LowerBoundType == BoundType.Unbouded)
            {
                if (!range.End.HasValue || range.UpperBoundType == BoundType.Unbouded)
                    return string.Empty;
            }

            DBParameterValue vonParameter = DBNull.Value;
            DBParameterValue bisParameter = DBNull.Value;
            if (range!.Start.HasValue)
                vonParameter = doFmt(range.Start.Value);
            if (range.End.HasValue)
                bisParameter = doFmt(range.End.Value);

            // BETWEEN again requires both values and both bounds to be Standard. The lower value
            // is added before the upper.
            if (range.Start.HasValue
                && range.End.HasValue
                && range.LowerBoundType == BoundType.Standard
                && range.UpperBoundType == BoundType.Standard)
            {
                parameterValues.Add(vonParameter);
                parameterValues.Add(bisParameter);
                return " " + colName + " BETWEEN ? AND ? ";
            }
            else if (range.Start.HasValue && range.LowerBoundType != BoundType.Unbouded
                && range.End.HasValue && range.UpperBoundType != BoundType.Unbouded)
            {
                parameterValues.Add(vonParameter);
                parameterValues.Add(bisParameter);
                return " (" + colName + (range.LowerBoundType == BoundType.Standard ? " >= ? " : " > ? ")
                    + "AND " + colName + (range.UpperBoundType == BoundType.Standard ? " <= ? " : " < ? ") + ") ";
            }
            else if (range.Start.HasValue && range.LowerBoundType != BoundType.Unbouded)
            {
                parameterValues.Add(vonParameter);
                return " " + colName + (range.LowerBoundType == BoundType.Standard ? " >= ? " : " > ? ");
            }
            else if (range.End.HasValue && range.UpperBoundType != BoundType.Unbouded)
            {
                parameterValues.Add(bisParameter);
                return " " + colName + (range.UpperBoundType == BoundType.Standard ? " <= ? " : " < ? ");
            }
            return string.Empty;
        }
        #endregion

        #region Where [Operation] w/ Raw SQL

        /// <summary>This functions writes a raw sql string to the parameterValues collection</summary>
        public static string WhereRawClause(this IConnectionWithTransaction con, ICollection<DBParameterValue> parameterValues, string sqlClause, params DBParameterValue[] sqlClauseParameterValues)
        {
            if (con is null)
                throw new ArgumentNullException(nameof(con));
            if (parameterValues is null)
                throw new ArgumentNullException(nameof(parameterValues));
            if (sqlClause is null)
                throw new ArgumentNullException(nameof(sqlClause));
            return con.Connection.WhereRawClause(parameterValues, sqlClause, sqlClauseParameterValues);
        }

        /// <summary>This functions writes a raw sql string to the parameterValues collection</summary>
        public static string WhereRawClause(this IDbConnection con, ICollection<DBParameterValue> parameterValues, string sqlClause, params DBParameterValue[] sqlClauseParameterValues)
        {
            if (con is null)
                throw new ArgumentNullException(nameof(con));
            if (parameterValues is null)
                throw new ArgumentNullException(nameof(parameterValues));
            if (sqlClause is null)
                throw new ArgumentNullException(nameof(sqlClause));
            // Appends the caller's values in order. sqlClause must contain exactly as many
            // placeholders as values supplied, since the text is returned unchanged.
            if (parameterValues is not null)
                parameterValues.AddRange(sqlClauseParameterValues);
            return sqlClause;
        }
        #endregion

        #region WhereEquals

        /// <summary>Provides a WHERE clause (i.e. "Name=?")</summary>
        /// <param name="value">the value to query for/against</param>
        /// <param name="culture">culture to use to transform string, if needed</param>
        /// <param name="caseSensitive">flag if the case sensitive form (i.e. without UPPER(?)) of the SQL statement should be used</param>
        public static string WhereEquals(this IConnectionWithTransaction con, ICollection<DBParameterValue> parameterValues, string colName, string? value, bool caseSensitive, CultureInfo? culture = null, Func<string?, bool>? skipIf = null)
        {
            if (con is null)
                throw new ArgumentNullException(nameof(con));
            if (parameterValues is null)
                throw new ArgumentNullException(nameof(parameterValues));
            if (string.IsNullOrWhiteSpace(colName))
                throw new ArgumentNullException(nameof(colName));
            return con.Connection.WhereEquals(parameterValues, colName, value, caseSensitive, culture, skipIf);
        }

        /// <summary>Provides a WHERE clause (i.e. "Name=?")</summary>
        /// <param name="value">the value to query for/against</param>
        /// <param name="culture">culture to use to transform string, if needed</param>
        /// <param name="caseSensitive">flag if the case sensitive form (i.e. without UPPER(?)) of the SQL statement should be used</param>
        public static string WhereEquals(this IDbConnection con, ICollection<DBParameterValue> parameterValues, string colName, string? value, bool caseSensitive, CultureInfo? culture = null, Func<string?, bool>? skipIf = null)
        {
            if (con is null)
                throw new ArgumentNullException(nameof(con));
            if (parameterValues is null)
                throw new ArgumentNullException(nameof(parameterValues));
            if (string.IsNullOrWhiteSpace(colName))
                throw new ArgumentNullException(nameof(colName));

            // skipIf runs before any null handling, so it can suppress even the "IS NULL" clause.
            // When skipped, no parameter is added.
            if (skipIf is not null && skipIf(value))
                return string.Empty;

            // An empty string still counts as a value and is compared with "=". Only null switches
            // to IS NULL.
            if (value is not null)
            {
                if (culture is null)
                    culture = CultureInfo.CurrentCulture;

                var cul = CultureInfo.InvariantCulture;
                var func = caseSensitive ? "{0}" : (DBUtils.GetFunctionNameUpper(con, true) + "({0})");

                parameterValues.Add(caseSensitive ? value : value.ToUpper(culture));

                return " " + string.Format(cul, func, colName) + " = ? ";
            }
            // A null value yields IS NULL with no parameter and no upper-case wrapping.
            return " " + colName + " IS NULL ";
        }

        /// <summary>Provides a WHERE clause (i.e. "Name=?")</summary>
        /// <param name="value">the value to query for/against</param>
        public static string WhereEquals(this IConnectionWithTransaction con, ICollection<DBParameterValue> parameterValues, string colName, int? value, Func<int?, bool>? skipIf = null)
        {
            if (con is null)
                throw new ArgumentNullException(nameof(con));
            if (parameterValues is null)
                throw new ArgumentNullException(nameof(parameterValues));
            if (string.IsNullOrWhiteSpace(colName))
                throw new ArgumentNullException(nameof(colName));
            return con.Connection.WhereEquals(parameterValues, colName, value, skipIf);
        }

        /// <summary>Provides a WHERE clause (i.e. "Name=?")</summary>
        /// <param name="value">the value to query for/against</param>
        public static string WhereEquals(this IDbConnection con, ICollection<DBParameterValue> parameterValues, string colName, int? value, Func<int?, bool>? skipIf = null)
        {
            if (con is null)
                throw new ArgumentNullException(nameof(con));
            if (parameterValues is null)
                throw new ArgumentNullException(nameof(parameterValues));
            if (string.IsNullOrWhiteSpace(colName))
                throw new ArgumentNullException(nameof(colName));

            if (skipIf is not null && skipIf(value))
                return string.Empty;

            // DBNull is a placeholder only; nothing is added unless value is present.
            DBParameterValue valueParameter = DBNull.Value;
            if (value.HasValue)
                valueParameter = value.Value;

            if (value.HasValue)
            {
                parameterValues.Add(valueParameter);

                return " " + colName + " = ? ";
            }
            return " " + colName + " IS NULL ";
        }

        /// <summary>Provides a WHERE clause (i.e. "Name=?")</summary>
        /// <param name="value">the value to query for/against</param>
        public static string WhereEquals(this IConnectionWithTransaction con, ICollection<DBParameterValue> parameterValues, string colName, decimal? value, Func<decimal?, bool>? skipIf = null)
        {
            if (con is null)
                throw new ArgumentNullException(nameof(con));
            if (parameterValues is null)
                throw new ArgumentNullException(nameof(parameterValues));
            if (string.IsNullOrWhiteSpace(colName))
                throw new ArgumentNullException(nameof(colName));
            return con.Connection.WhereEquals(parameterValues, colName, value, skipIf);
        }

        /// <summary>Provides a WHERE clause (i.e. "Name=?")</summary>
        /// <param name="value">the value to query for/against</param>
        public static string WhereEquals(this IDbConnection con, ICollection<DBParameterValue> parameterValues, string colName, decimal? value, Func<decimal?, bool>? skipIf = null)
        {
            if (con is null)
                throw new ArgumentNullException(nameof(con));
            if (parameterValues is null)
                throw new ArgumentNullException(nameof(parameterValues));
            if (string.IsNullOrWhiteSpace(colName))
                throw new ArgumentNullException(nameof(colName));

            if (skipIf is not null && skipIf(value))
                return string.Empty;

            DBParameterValue valueParameter = DBNull.Value;
            if (value.HasValue)
                valueParameter = value.Value;

            if (value.HasValue)
            {
                parameterValues.Add(valueParameter);

                return " " + colName + " = ? ";
            }
            return " " + colName + " IS NULL ";
        }

        /// <summary>Provides a WHERE clause (i.e. "Name=?")</summary>
        /// <param name="value">the value to query for/against</param>
        /// <param name="fmt">the format to convert the date/qarter to string that is inserted to as value</param>
        public static string WhereEquals(this IConnectionWithTransaction con, ICollection<DBParameterValue> parameterValues, string colName, DateTime? value, string fmt, Func<DateTime?, bool>? skipIf = null)
        {
            if (con is null)
                throw new ArgumentNullException(nameof(con));
            if (parameterValues is null)
                throw new ArgumentNullException(nameof(parameterValues));
            if (string.IsNullOrWhiteSpace(colName))
                throw new ArgumentNullException(nameof(colName));
            if (fmt is null)
                throw new ArgumentNullException(nameof(fmt));
            return con.Connection.WhereEquals(parameterValues, colName, value, fmt, skipIf);
        }

        /// <summary>Provides a WHERE clause (i.e. "Name=?")</summary>
        /// <param name="value">the value to query for/against</param>
        /// <param name="fmt">the format to convert the date/qarter to string that is inserted to as value</param>
        public static string WhereEquals(this IDbConnection con, ICollection<DBParameterValue> parameterValues, string colName, DateTime? value, string fmt, Func<DateTime?, bool>? skipIf = null)
        {
            if (con is null)
                throw new ArgumentNullException(nameof(con));
            if (parameterValues is null)
                throw new ArgumentNullException(nameof(parameterValues));
            if (string.IsNullOrWhiteSpace(colName))
                throw new ArgumentNullException(nameof(colName));

            // fmt is checked only after skipIf, so a skipped call with a null fmt does not throw.
            if (skipIf is not null && skipIf(value))
                return string.Empty;

            if (fmt is null)
                throw new ArgumentNullException(nameof(fmt));

            DBParameterValue valueParameter = DBNull.Value;
            if (value.HasValue)
                valueParameter = value.Value.ToString(fmt, CultureInfo.InvariantCulture);

            if (value.HasValue)
            {
                parameterValues.Add(valueParameter);
                return " " + colName + " = ? ";
            }
            return " " + colName + " IS NULL ";
        }

        /// <summary>Provides a WHERE clause (i.e. "Name=?")</summary>
        /// <param name="value">the value to query for/against</param>
        /// <param name="doFmt">function that converts the value (type T) to an db query parameters</param>
        public static string WhereEquals<T>(this IConnectionWithTransaction con, ICollection<DBParameterValue> parameterValues, string colName, T? value, Func<T, DBParameterValue> doFmt, Func<T?, bool>? skipIf = null) where T : struct
        {
            if (con is null)
                throw new ArgumentNullException(nameof(con));
            if (parameterValues is null)
                throw new ArgumentNullException(nameof(parameterValues));
            if (string.IsNullOrWhiteSpace(colName))
                throw new ArgumentNullException(nameof(colName));
            return con.Connection.WhereEquals(parameterValues, colName, value, doFmt, skipIf);
        }

        /// <summary>Provides a WHERE clause (i.e. "Name=?")</summary>
        /// <param name="value">the value to query for/against</param>
        /// <param name="doFmt">function that converts the value (type T) to an db query parameters</param>
        public static string WhereEquals<T>(this IDbConnection con, ICollection<DBParameterValue> parameterValues, string colName, T? value, Func<T, DBParameterValue> doFmt, Func<T?, bool>? skipIf = null) where T : struct
        {
            if (con is null)
                throw new ArgumentNullException(nameof(con));
            if (parameterValues is null)
                throw new ArgumentNullException(nameof(parameterValues));
            if (string.IsNullOrWhiteSpace(colName))
                throw new ArgumentNullException(nameof(colName));

            if (skipIf is not null && skipIf(value))
                return string.Empty;

            // doFmt is called only for a present value. A null value yields IS NULL with no
            // parameter.
            DBParameterValue valueParameter = DBNull.Value;
            if (value.HasValue)
                valueParameter = doFmt(value.Value);

            if (value is not null)
            {
                parameterValues.Add(valueParameter);
                return " " + colName + " = ? ";
            }
            return " " + colName + " IS NULL ";
        }

        /// <summary>Provides a WHERE clause (i.e. based on "Name=?")</summary>
        /// <param name="value">the value to query for/against</param>
        /// <param name="culture">culture to use to transform string, if needed</param>
        /// <param name="caseSensitive">flag if the case sensitive form (i.e. without UPPER(?)) of the SQL statement should be used</param>
        public static string WhereEquals(this QueryBuilderOptions options, ICollection<DBParameterValue> parameterValues, Expression<Func<string>> propertyExpression, string? value, bool caseSensitive, CultureInfo? culture = null, Func<string?, bool>? skipIf = null)
        {
            // Single-column and index-selected members go straight to the column-based overload,
            // which applies skipIf itself.
            var member = ReflectionUtils.GetMemberInfo(propertyExpression, out int idx);
            var columnNames = GetColumnNames(member, options).ToList();
            if (columnNames.Count == 1)
                return WhereEquals(options.Connection, parameterValues, columnNames[0], value, caseSensitive, culture, skipIf);
            else if (idx >= 0)
                return WhereEquals(options.Connection, parameterValues, columnNames[idx], value, caseSensitive, culture, skipIf);

            // skipIf is checked here for the merged-string path, which bypasses the column
            // overload's own check.
            if (skipIf is not null && skipIf(value))
                return string.Empty;
            var mergedStringAttribute = GetDatabaseColumnAttribute<DatabaseMergedStringAttribute>(member);
            if (mergedStringAttribute is null)
                throw new ArgumentException("class member has invalid/unexpected DatabaseAttribute", nameof(propertyExpression));

            // The value is cut into consecutive pieces by each column's length. For example,
            // lengths 15 and 40 with a 20-character value give the first 15 characters and then
            // the next 5. skipIf is not passed on, so each piece is compared even when it is
            // empty.
            string remaining = value!;
            var parts = new List<string>(mergedStringAttribute.ColumnNames.Length);
            foreach (var item in mergedStringAttribute.GetColumnNames(options.GetAvailableColumns, options.DataClassOptions))
            {
                parts.Add(WhereEquals(options.Connection, parameterValues, item.First, remaining.SafeSubstring(0, item.Second), caseSensitive, culture, null));
                // The remainder after this column's share moves on to the next column.
                remaining = remaining.SafeSubstring(item.Second);
            }

            if (parts.Count == 0)
                return string.Empty;
            // The pieces are joined with AND, so every column must equal its own piece.
            return "(" + parts.JoinAsString(" AND ", "{0}", null) + ")";
        }

        /// <summary>Provides a WHERE clause (i.e. "Name=?")</summary>
        /// <param name="value">the value to query for/against</param>
        /// <param name="doFmt">function that converts the value (type T) to an db query parameters</param>
        public static string WhereEquals<T>(this QueryBuilderOptions options, ICollection<DBParameterValue> parameterValues, Expression<Func<T>> propertyExpression, T? value, Func<T, DBParameterValue> doFmt) where T : struct
        {
            if (options is null)
                throw new ArgumentNullException(nameof(options));
            if (parameterValues is null)
                throw new ArgumentNullException(nameof(parameterValues));
            if (doFmt is null)
                throw new ArgumentNullException(nameof(doFmt));

            var member = ReflectionUtils.GetMemberInfo(propertyExpression, out int idx);
            var columnNames = GetColumnNames(member, options).ToList();
            if (columnNames.Count == 1)
                return WhereEquals<T>(options.Connection, parameterValues, columnNames[0], value, doFmt, null);
            else if (idx >= 0)
                return WhereEquals<T>(options.Connection, parameterValues, columnNames[idx], value, doFmt, null);
            throw new ArgumentException("class member has invalid/unexpected DatabaseAttribute", nameof(propertyExpression));
        }

        /// <summary>Provides a WHERE clause (i.e. "Name=?")</summary>
        /// <param name="value">the value to query for/against</param>
        /// <param name="doFmt">function that converts the value (type T) to an db query parameters</param>
        public static string WhereEquals<T>(this QueryBuilderOptions options, ICollection<DBParameterValue> parameterValues, Expression<Func<T?>> propertyExpression, T? value, Func<T, DBParameterValue> doFmt) where T : struct
        {
            if (options is null)
                throw new ArgumentNullException(nameof(options));
            if (parameterValues is null)
                throw new ArgumentNullException(nameof(parameterValues));
            if (doFmt is null)
                throw new ArgumentNullException(nameof(doFmt));

            var member = ReflectionUtils.GetMemberInfo(propertyExpression, out int idx);
            var columnNames = GetColumnNames(member, options).ToList();
            if (columnNames.Count == 1)
                return WhereEquals<T>(options.Connection, parameterValues, columnNames[0], value, doFmt, null);
            else if (idx >= 0)
                return WhereEquals<T>(options.Connection, parameterValues, columnNames[idx], value, doFmt, null);
            throw new ArgumentException("class member has invalid/unexpected DatabaseAttribute", nameof(propertyExpression));
        }

        #endregion


        #region WhereUnEquals

        /// <summary>Provides a WHERE clause (i.e. "Name<>?")</summary>
        /// <param name="value">the value to query for/against</param>
        /// <param name="culture">culture to use to transform string, if needed</param>
        /// <param name="caseSensitive">flag if the case sensitive form (i.e. without UPPER(?)) of the SQL statement should be used</param>
        public static string WhereUnequals(this IConnectionWithTransaction con, ICollection<DBParameterValue> parameterValues, string colName, string? value, bool caseSensitive, CultureInfo? culture = null, Func<string?, bool>? skipIf = null)
        {
            if (con is null)
                throw new ArgumentNullException(nameof(con));
            if (parameterValues is null)
                throw new ArgumentNullException(nameof(parameterValues));
            if (string.IsNullOrWhiteSpace(colName))
                throw new ArgumentNullException(nameof(colName));
            return con.Connection.WhereUnequals(parameterValues, colName, value, caseSensitive, culture, skipIf);
        }

        /// <summary>Provides a WHERE clause (i.e. "Name<>?")</summary>
        /// <param name="value">the value to query for/against</param>
        /// <param name="culture">culture to use to transform string, if needed</param>
        /// <param name="caseSensitive">flag if the case sensitive form (i.e. without UPPER(?)) of the SQL statement should be used</param>
        public static string WhereUnequals(this IDbConnection con, ICollection<DBParameterValue> parameterValues, string colName, string? value, bool caseSensitive, CultureInfo? culture = null, Func<string?, bool>? skipIf = null)
        {
            if (con is null)
                throw new ArgumentNullException(nameof(con));
            if (parameterValues is null)
                throw new ArgumentNullException(nameof(parameterValues));
            if (string.IsNullOrWhiteSpace(colName))
                throw new ArgumentNullException(nameof(colName));

            if (skipIf is not null && skipIf(value))
                return string.Empty;

            if (value is not null)
            {
                if (culture is null)
                    culture = CultureInfo.CurrentCulture;

                var cul = CultureInfo.InvariantCulture;
                var func = caseSensitive ? "{0}" : (DBUtils.GetFunctionNameUpper(con, true) + "({0})");

                parameterValues.Add(caseSensitive ? value : value.ToUpper(culture));

                return " " + string.Format(cul, func, colName) + " <> ? ";
            }
            // A null value yields IS NOT NULL with no parameter.
            return " " + colName + " IS NOT NULL ";
        }

        /// <summary>Provides a WHERE clause (i.e. "Name<>?")</summary>
        /// <param name="value">the value to query for/against</param>
        public static string WhereUnequals(this IConnectionWithTransaction con, ICollection<DBParameterValue> parameterValues, string colName, int? value, string? fmt = null, Func<int?, bool>? skipIf = null)
        {
            if (con is null)
                throw new ArgumentNullException(nameof(con));
            if (parameterValues is null)
                throw new ArgumentNullException(nameof(parameterValues));
            if (string.IsNullOrWhiteSpace(colName))
                throw new ArgumentNullException(nameof(colName));
            return con.Connection.WhereUnequals(parameterValues, colName, value, fmt, skipIf);
        }

        /// <summary>Provides a WHERE clause (i.e. "Name<>?")</summary>
        /// <param name="value">the value to query for/against</param>
        public static string WhereUnequals(this IDbConnection con, ICollection<DBParameterValue> parameterValues, string colName, int? value, string? fmt = null, Func<int?, bool>? skipIf = null)
        {
            if (con is null)
                throw new ArgumentNullException(nameof(con));
            if (parameterValues is null)
                throw new ArgumentNullException(nameof(parameterValues));
            if (string.IsNullOrWhiteSpace(colName))
                throw new ArgumentNullException(nameof(colName));

            if (skipIf is not null && skipIf(value))
                return string.Empty;

            DBParameterValue valueParameter = DBNull.Value;
            if (value.HasValue)
            {
                // With fmt, the number is sent as an invariant-culture string; without fmt, it is
                // sent as the typed int.
                var formattable = (IFormattable)value.Value;
                if (fmt is not null)
                    valueParameter = formattable.ToString(fmt, CultureInfo.InvariantCulture);
                else
                    valueParameter = value.Value;
            }

            if (value.HasValue)
            {
                parameterValues.Add(valueParameter);

                return " " + colName + " <> ? ";
            }
            return " " + colName + " IS NOT NULL ";
        }

        /// <summary>Provides a WHERE clause (i.e. "Name<>?")</summary>
        /// <param name="value">the value to query for/against</param>
        /// <param name="fmt">the format to convert the date/qarter to string that is inserted to as value</param>
        public static string WhereUnequals(this IConnectionWithTransaction con, ICollection<DBParameterValue> parameterValues, string colName, decimal? value, string? fmt = null, Func<decimal?, bool>? skipIf = null)
        {
            if (con is null)
                throw new ArgumentNullException(nameof(con));
            if (parameterValues is null)
                throw new ArgumentNullException(nameof(parameterValues));
            if (string.IsNullOrWhiteSpace(colName))
                throw new ArgumentNullException(nameof(colName));
            return con.Connection.WhereUnequals(parameterValues, colName, value, fmt, skipIf);
        }

        /// <summary>Provides a WHERE clause (i.e. "Name<>?")</summary>
        /// <param name="value">the value to query for/against</param>
        /// <param name="fmt">the format to convert the date/qarter to string that is inserted to as value</param>
        public static string WhereUnequals(this IDbConnection con, ICollection<DBParameterValue> parameterValues, string colName, decimal? value, string? fmt = null, Func<decimal?, bool>? skipIf = null)
        {
            if (con is null)
                throw new ArgumentNullException(nameof(con));
            if (parameterValues is null)
                throw new ArgumentNullException(nameof(parameterValues));
            if (string.IsNullOrWhiteSpace(colName))
                throw new ArgumentNullException(nameof(colName));

            if (skipIf is not null && skipIf(value))
                return string.Empty;

            DBParameterValue valueParameter = DBNull.Value;
            if (value.HasValue)
            {
                // With fmt, the decimal is sent as an invariant-culture string, e.g. "0.00" turns
                // 1.5m into "1.50". Without fmt, the typed value is sent.
                var formattable = (IFormattable)value.Value;
                if (fmt is not null)
                    valueParameter = formattable.ToString(fmt, CultureInfo.InvariantCulture);
                else
                    valueParameter = value.Value;
            }

            if (value.HasValue)
            {
                parameterValues.Add(valueParameter);

                return " " + colName + " <> ? ";
            }
            return " " + colName + " IS NOT NULL ";
        }

        /// <summary>Provides a WHERE clause (i.e. "Name<>?")</summary>
        /// <param name="value">the value to query for/against</param>
        /// <param name="fmt">the format to convert the date/qarter to string that is inserted to as value</param>
        public static string WhereUnequals(this IConnectionWithTransaction con, ICollection<DBParameterValue> parameterValues, string colName, DateTime? value, string fmt, Func<DateTime?, bool>? skipIf = null)
        {
            if (con is null)
                throw new ArgumentNullException(nameof(con));
            if (parameterValues is null)
                throw new ArgumentNullException(nameof(parameterValues));
            if (string.IsNullOrWhiteSpace(colName))
                throw new ArgumentNullException(nameof(colName));
            if (fmt is null)
                throw new ArgumentNullException(nameof(fmt));
            return con.Connection.WhereUnequals(parameterValues, colName, value, fmt, skipIf);
        }

        /// <summary>Provides a WHERE clause (i.e. "Name<>?")</summary>
        /// <param name="value">the value to query for/against</param>
        /// <param name="fmt">the format to convert the date/qarter to string that is inserted to as value</param>
        public static string WhereUnequals(this IDbConnection con, ICollection<DBParameterValue> parameterValues, string colName, DateTime? value, string fmt, Func<DateTime?, bool>? skipIf = null)
        {
            if (con is null)
                throw new ArgumentNullException(nameof(con));
            if (parameterValues is null)
                throw new ArgumentNullException(nameof(parameterValues));
            if (string.IsNullOrWhiteSpace(colName))
                throw new ArgumentNullException(nameof(colName));

            if (skipIf is not null && skipIf(value))
                return string.Empty;

            // As with WhereEquals, fmt is checked only after skipIf.
            if (fmt is null)
                throw new ArgumentNullException(nameof(fmt));

            DBParameterValue valueParameter = DBNull.Value;
            if (value.HasValue)
                valueParameter = value.Value.ToString(fmt, CultureInfo.InvariantCulture);

            if (value.HasValue)
            {
                parameterValues.Add(valueParameter);
                return " " + colName + " <> ? ";
            }
            return " " + colName + " IS NOT NULL ";
        }

        /// <summary>Provides a WHERE clause (i.e. "Name<>?")</summary>
        /// <param name="value">the value to query for/against</param>
        /// <param name="doFmt">function that converts the value (type T) to an db query parameters</param>
        public static string WhereUnequals<T>(this IConnectionWithTransaction con, ICollection<DBParameterValue> parameterValues, string colName, T? value, Func<T, DBParameterValue> doFmt, Func<T?, bool>? skipIf = null) where T : struct
        {

            if (con is null)
                throw new ArgumentNullException(nameof(con));
            if (parameterValues is null)
                throw new ArgumentNullException(nameof(parameterValues));
            if (string.IsNullOrWhiteSpace(colName))
                throw new ArgumentNullException(nameof(colName));
            return con.Connection.WhereUnequals(parameterValues, colName, value, doFmt, skipIf);
        }

        /// <summary>Provides a WHERE clause (i.e. "Name<>?")</summary>
        /// <param name="value">the value to query for/against</param>
        /// <param name="doFmt">function that converts the value (type T) to an db query parameters</param>
        public static string WhereUnequals<T>(this IDbConnection con, ICollection<DBParameterValue> parameterValues, string colName, T? value, Func<T, DBParameterValue> doFmt, Func<T?, bool>? skipIf = null) where T : struct
        {
            if (con is null)
                throw new ArgumentNullException(nameof(con));
            if (parameterValues is null)
                throw new ArgumentNullException(nameof(parameterValues));
            if (string.IsNullOrWhiteSpace(colName))
                throw new ArgumentNullException(nameof(colName));

            if (skipIf is not null && skipIf(value))
                return string.Empty;

            DBParameterValue valueParameter = DBNull.Value;
            if (value.HasValue)
                valueParameter = doFmt(value.Value);

            if (value is not null)
            {
                parameterValues.Add(valueParameter);
                return " " + colName + " <> ? ";
            }
            return " " + colName + " IS NOT NULL ";
        }
        #endregion

        #region Where Flag

        /// <summary>Provides a WHERE clause (i.e. "(Name & flag) <> 0)" or "mod(Name/flag,2) = 1)"</summary>
        public static string WhereCheckFlag(this IConnectionWithTransaction con, ICollection<DBParameterValue> parameterValues, string colName, int flag, bool isSet)
        {
            if (con is null)
                throw new ArgumentNullException(nameof(con));
            if (parameterValues is null)
                throw new ArgumentNullException(nameof(parameterValues));
            if (string.IsNullOrWhiteSpace(colName))
                throw new ArgumentNullException(nameof(colName));
            return con.Connection.WhereCheckFlag(parameterValues, colName, flag, isSet);
        }

        /// <summary>Provides a WHERE clause (i.e. "(Name & flag) <> 0)" or "mod(Name/flag,2) = 1)"</summary>
        public static string WhereCheckFlag(this IDbConnection con, ICollection<DBParameterValue> parameterValues, string colName, int flag, bool isSet)
        {
            if (con is null)
                throw new ArgumentNullException(nameof(con));
            if (parameterValues is null)
                throw new ArgumentNullException(nameof(parameterValues));
            if (string.IsNullOrWhiteSpace(colName))
                throw new ArgumentNullException(nameof(colName));
            var cul = CultureInfo.InvariantCulture;
            string sql;
            // Integer division by flag followed by mod 2 reads the bit that flag selects when flag
            // is a power of two and the division truncates. For example, a column value of 6 with
            // flag 2 gives 6/2 = 3, and 3 % 2 = 1, so the bit is set. SQL Server converts the
            // column to INTEGER first.
            if (DBUtils.IsSqlServer(con))
                sql = "((CONVERT(INTEGER," +
                      colName +
                      ") / " +
                      flag.ToString(cul) +
                      ") % 2) = ?";
            else
                sql = "MOD(" +
                      colName +
                      "/" +
                      flag.ToString(cul) +
                      ",2) = ?";

            // The single placeholder is compared with 1 for set and 0 for clear.
            parameterValues.Add(isSet ? 1 : 0);
            return sql;
        }
        #endregion

        /// <summary>[UNSTABLE; EXPERIMENTAL] This method is used to generate valid whereStmts for all supported SQL DB implementations, but only replaces UCASE for SQLSERVER.
        /// This means that if the connection is not a SQLSERVER, the caller must replace UCASE( with <seealso cref="DBUtils.GetFunctionNameUpper"/>!</summary>
        public static string SetUpperFunction(this IConnectionWithTransaction con, string whereStmt)
        {
            if (con is null)
                throw new ArgumentNullException(nameof(con));
            if (whereStmt is null)
                return string.Empty;
            return con.Connection.SetUpperFunction(whereStmt);
        }

        /// <summary>[UNSTABLE; EXPERIMENTAL] This method is used to generate valid whereStmts for all supported SQL DB implementations, but only replaces UCASE for SQLSERVER.
        /// This means that if the connection is not a SQLSERVER, the caller must replace UCASE( with <seealso cref="DBUtils.GetFunctionNameUpper"/>!</summary>
        public static string SetUpperFunction(this IDbConnection con, string whereStmt)
        {
            if (con is null)
                throw new ArgumentNullException(nameof(con));
            if (whereStmt is null)
                return string.Empty;

            // Relies on cached data-source metadata for this connection. Without a cache entry or
            // rows, the statement is returned unchanged.
            if (DBUtils.DataSourceInformation.TryGetValue(DBUtils.GetKeyName(con), out var cache)
                && cache.DataSourceInformation.Rows.Count != 0)
            {
                var tbl = cache.DataSourceInformation.Rows[0];
                // When identifiers are case-insensitive, "UCASE(" is reduced to "(", leaving a
                // plain parenthesised column. This check takes priority over the product-name
                // check.
                if ((IdentifierCase)tbl[DbMetaDataColumnNames.IdentifierCase] == IdentifierCase.Insensitive)
                    whereStmt = whereStmt.Replace("UCASE(", "(");
                else if (((string)tbl[DbMetaDataColumnNames.DataSourceProductName]!)
                    .Contains("SQL Server", StringComparison.OrdinalIgnoreCase))
                    whereStmt = whereStmt.Replace("UCASE(", "UPPER(");
            }
            return whereStmt;
        }
    }
}
