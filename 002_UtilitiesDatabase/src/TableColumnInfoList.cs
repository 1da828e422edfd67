/*
 * Holds a table's column schema in the reader's column order, with a case-insensitive name lookup
 * beside the list. Create reads the schema of an empty SELECT, copies each schema-table value
 * whose column name matches a data member of TableColumnInfo, and adds the result to both the list
 * and the dictionary. Lookups may prepend the list's ColumnNamePrefix. FindColumnArray returns one
 * contiguous run of columns that share a name stem.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Reflection;
using Utilities.Reflection;
using log4net;
using log4net.Core;
using MySqlConnector;

namespace Utilities.Database
{
    public class TableColumnInfoList : List<TableColumnInfo>
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Keyed by lower-cased column name and built alongside the list by Create.
        /// </summary>
        private readonly Dictionary<string, TableColumnInfo> dict;

        /// <summary>
        /// Returns null when the name is not found. With prefix "X_" and name "Name", the lookup
        /// key is "x_name".
        /// </summary>
        public TableColumnInfo this[string name, bool prependColumnNamePrefix]
        {
            get
            {
                if (dict == null)
                    return null;
                string colNameLow = ((prependColumnNamePrefix ? ColumnNamePrefix : string.Empty) + name).ToLowerInvariant();
				TableColumnInfo result;
                if (!dict.TryGetValue(colNameLow, out result))
                    return null;
                return result;
            }
        }

        /// <summary>
        /// Wichtig für z.B. die Nutzertabelle bzw. die Ströme ist der Spaltenname prefix.
        /// Der Prefix für die Ströme ist 'PDN', d.h. der richtige Spaltename ist z.B. PDNId
        /// </summary>
        public string ColumnNamePrefix { get; protected set; }

        protected TableColumnInfoList(string cnPrefix)
        {
            ColumnNamePrefix = cnPrefix;
            dict = new Dictionary<string, TableColumnInfo>(StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Copies the prefix, the list entries and every dictionary entry of src into a new list.
        /// </summary>
        protected TableColumnInfoList(TableColumnInfoList src)
        {
            if (src == null)
                throw new ArgumentNullException("src");
            ColumnNamePrefix = src.ColumnNamePrefix;
            AddRange(src);
            dict = new Dictionary<string, TableColumnInfo>();
            foreach (KeyValuePair<string, TableColumnInfo> entry in src.dict)
            {
                dict.Add(entry.Key, entry.Value);
            }
        }

        public TableColumnInfo FindColumn(string colName, bool appendColumnNamePrefix = false)
        {
            return FindColumn(colName, StringComparison.OrdinalIgnoreCase, appendColumnNamePrefix);
        }

        /// <summary>
        /// Any ignore-case comparison uses the dictionary. Other comparisons scan the list in order
        /// and return the first match, or null when there is none.
        /// </summary>
        public TableColumnInfo FindColumn(string colName, StringComparison sc, bool appendColumnNamePrefix)
        {
            if (sc == StringComparison.OrdinalIgnoreCase || sc == StringComparison.InvariantCultureIgnoreCase ||
                sc == StringComparison.CurrentCultureIgnoreCase)
            {
                return this[colName, appendColumnNamePrefix];
            }
            return Find(entry => string.Equals(entry.ColumnName, (appendColumnNamePrefix ? ColumnNamePrefix : string.Empty) + colName, sc));
        }

        /// <summary>
        /// Returns defaultSize when no column matches.
        /// </summary>
        public int GetColunnSize(string colName, int defaultSize, bool appendPrefix)
        {
            TableColumnInfo tci = FindColumn(colName, appendPrefix);
            return tci != null ? tci.ColumnSize : defaultSize;
        }

        /// <summary>
        /// Returns only the first contiguous run of columns whose names start with the stem, case
        /// ignored. For example, columns Id, Wert1, Wert2, Name, Wert3 with stem "Wert" give Wert1
        /// and Wert2. If nothing matches, the result is an empty list with the same prefix.
        /// </summary>
        public TableColumnInfoList FindColumnArray(string colBaseName, bool appendColumnNamePrefix)
        {
            TableColumnInfoList result = new TableColumnInfoList(ColumnNamePrefix);
            if (appendColumnNamePrefix)
                colBaseName = ColumnNamePrefix + colBaseName;
            int startIx = this.FindIndex(entry => entry.ColumnName.StartsWith(colBaseName, StringComparison.OrdinalIgnoreCase));
            if (startIx != -1)
            {
                int endIx = startIx;
                while (endIx + 1 < Count && this[endIx + 1].ColumnName.StartsWith(colBaseName, StringComparison.OrdinalIgnoreCase))
                    ++endIx;
                result.AddRange(GetRange(startIx, endIx - startIx + 1));
            }
            return result;
        }

        /// <summary>
        /// Takes the connection and the transaction from con and forwards them together with the
        /// prefix.
        /// </summary>
        public static TableColumnInfoList Create(IConnectionWithTransaction con, string tableName, string columnNamePrefix = null)
        {
            if (con == null)
                throw new ArgumentNullException("con");
            if (string.IsNullOrWhiteSpace(tableName))
                throw new ArgumentNullException("tableName");
            return Create(con.Connection, tableName, columnNamePrefix, con.Transaction);
        }

        /// <summary>
        /// The always-false WHERE with SchemaOnly and KeyInfo returns column metadata without any
        /// rows. A null prefix becomes empty. Any failure is logged and rethrown.
        /// </summary>
        public static TableColumnInfoList Create(IDbConnection con, string tableName, string columnNamePrefix,
            IDbTransaction transaction)
        {
            if (con == null)
                throw new ArgumentNullException("con");
            if (string.IsNullOrWhiteSpace(tableName))
                throw new ArgumentNullException("tableName");
            if (columnNamePrefix == null)
                columnNamePrefix = string.Empty;
            try
            {
                using (IDbCommand cmd = con.CreateCommand())
                {
                    cmd.Transaction = transaction;
                    cmd.CommandText = "SELECT * FROM " + tableName + " WHERE 1 = 0";
                    using (IDataReader dr = cmd.ExecuteReader(CommandBehavior.SchemaOnly | CommandBehavior.KeyInfo))
                    {
                        using (DataTable schemaInfo = dr.GetSchemaTable())
                        {
                            TableColumnInfoList result = new TableColumnInfoList(columnNamePrefix);
                            IEnumerable<MemberInfo> members = ReflectionUtils.GetDataMembers(typeof(TableColumnInfo));
                            foreach (DataRow row in schemaInfo.Rows)
                            {
                                TableColumnInfo tci = new TableColumnInfo();
                                foreach (MemberInfo member in members)
                                {
                                    // Schema-table columns without a matching member are skipped,
                                    // and members without a matching column keep their defaults.
                                    if (!schemaInfo.Columns.Contains(member.Name))
                                        continue;
                                    object val = row[member.Name];
                                    if (val is DBNull)
                                    {
                                        Type t = null;
                                        PropertyInfo pi = member as PropertyInfo;
                                        if (pi != null)
                                        {
                                            t = pi.PropertyType;
                                        }
                                        else
                                        {
                                            FieldInfo fi = member as FieldInfo;
                                            if (fi != null)
                                                t = fi.FieldType;
                                        }
                                        // DBNull becomes the type's default for value-type
                                        // members, for example 0 for an int, and null otherwise,
                                        // so the set call never gets DBNull.
                                        val = t != null && t.IsValueType ? Activator.CreateInstance(t) : null;
                                    }
                                    ReflectionUtils.SetMemberValue(member, tci, val, false);
                                }
                                try
                                {
                                    // FieldType and DataTypeName come from the reader by
                                    // ColumnOrdinal, so ColumnOrdinal must already have been
                                    // filled from the schema row.
                                    tci.FieldType = dr.GetFieldType(tci.ColumnOrdinal);
                                    tci.DataTypeName = dr.GetDataTypeName(tci.ColumnOrdinal);
                                }
                                catch (Exception ex)
                                {
                                    string msg = string.Format(CultureInfo.InvariantCulture,
                                        "{0}: tci.ColumnOrdinal = {1}, tci.ColumnName = {2}", ex.Message,
                                        tci.ColumnOrdinal, tci.ColumnName);
                                    log.Error(msg, ex);
                                    throw;
                                }
                                result.Add(tci);
                                // A second column whose name differs only in case makes Add throw,
                                // and that error is logged and rethrown by the outer catch.
                                result.dict.Add(tci.ColumnName.ToLowerInvariant(), tci);
                            }
                            return result;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error(ex.Message, ex);
                throw;
            }
        }


    }

}
