/*
 * Builds parameterized SQL for one table from the reflected members of a key object and a data
 * object, and runs it: exists, load, insert, update, delete, and a save that picks insert or
 * update. Each operation follows one path: the member lists are filtered by an event and by
 * version/flag rules, turned into a statement with one "?" per column, prepared on a connection,
 * then bound by the key and data objects in the exact order the markers appear. Column names come
 * from the options object plus per-member attributes. The columns present per table are cached in
 * a static dictionary shared by all instances. The same builders also produce inlined SQL text for
 * display, and an XML export/import copies member values as invariant-culture text.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Data;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text;
using System.Xml;
using Newtonsoft.Json;
using Utilities.Collections;
using Utilities.Reflection;
using Utilities.Strings;
using log4net;

namespace Utilities.Database
{
   /// <summary>
   /// Only members marked JsonProperty are serialized, so the table settings below are written out
   /// while the last statement, the parameters and the updates counter column are not.
   /// </summary>
   [JsonObject(MemberSerialization.OptIn)]
   public class DataClassBase : IDataClassBase, IGetAvailableColumns
   {
      /// <summary>
      /// Signature of the event raised each time an operation is prepared or run on a connection,
      /// after the column cache for the table has been filled.
      /// </summary>
      public delegate void InitializeWithConnectionHandler(IConnectionWithTransaction con);

      /// <summary>
      /// Holds the naming, table, version and flag settings that every statement builder and column
      /// check reads; filled by the constructors.
      /// </summary>
      private DataClassOptions mOptions;

      IDataClassOptions IDataClassBase.Options
      {
         get { return mOptions; }
      }

      public DataClassOptions Options
      {
         get { return mOptions; }
         set
         {
            if (value == null)
            {
               throw new ArgumentNullException("value");
            }

            if (mOptions != value)
            {
               if (mOptions != null && !mOptions.Equals(value))
               {
                  mOptions = value;
                  OnOptionsChanged(this, EventArgs.Empty);
               }
            }
         }
      }

      /// <summary>
      /// event fired after options are changed
      /// </summary>
      public event EventHandler OptionsChanged;

      /// <summary>
      /// Raises OptionsChanged with the given sender; a derived class can override it to react
      /// before or instead of the handlers.
      /// </summary>
      protected virtual void OnOptionsChanged(object sender, EventArgs e)
      {
         OptionsChanged?.Invoke(sender, e);
      }

      /// <summary>
      /// Handlers receive the key and data member lists before the standard filter runs, and may
      /// replace them or switch that filter off.
      /// </summary>
      public event FilterColumnsEventHandler FilterColumns;

      protected void OnFilterColumns(FilterColumnsEventArgs args)
      {
         FilterColumns?.Invoke(this, args);
      }

      public event InitializeWithConnectionHandler InitializeWithConnection;

      /// <summary>
      /// Called at the start of exists, delete, insert and update, and when a load statement is
      /// prepared. Because reload is false, the table's column info is built only on the first call
      /// per table name; later calls cost one dictionary lookup before the handlers run.
      /// </summary>
      protected virtual void OnInitializeWithConnection(IConnectionWithTransaction con)
      {
         InitAvailableColumns(con, false);
         InitializeWithConnection?.Invoke(con);
      }

      /// <summary>
      /// These read-only properties forward to Options on every read, so they reflect its current
      /// values rather than values captured at construction.
      /// </summary>
      [JsonProperty]
      public string ColumnNamePrefix
      {
         get { return Options.ColumnNamePrefix; }
      }

      [JsonProperty]
      public string ColumnNamePostfix
      {
         get { return Options.ColumnNamePostfix; }
      }

      [JsonProperty]
      public string TableName
      {
         get { return Options.TableName; }
      }

      [JsonProperty]
      public int Version
      {
         get { return Options.Version; }
      }

      [JsonProperty]
      public int GeneralFlags
      {
         get { return Options.GeneralFlags; }
      }

      [JsonProperty]
      public int InsertFlags
      {
         get { return Options.InsertFlags; }
      }

      [JsonProperty]
      public int UpdateFlags
      {
         get { return Options.UpdateFlags; }
      }

      /// <summary>
      /// Name of the column that counts updates, stored without prefix or postfix. When it is empty
      /// or whitespace, exists statements omit the MAX column and save skips the counter check.
      /// </summary>
      public string UpdatesCounterColumn
      {
         get { return Options.UpdatesCounterColumn; }
      }

      /// <summary>
      /// Snapshot of the parameters bound to the most recently executed command; starts empty and
      /// is replaced as a whole by SetLastParameters.
      /// </summary>
      private ImmutableList<IDataParameter> mLastParameters = ImmutableList.Create<IDataParameter>();

      public virtual IImmutableList<IDataParameter> LastParameters
      {
         get { return mLastParameters; }
      }

      /// <summary>
      /// Projects the snapshot lazily, so each enumeration reads whichever list is current at that
      /// moment.
      /// </summary>
      public virtual IEnumerable<object> LastParametersValues
      {
         get { return LastParameters.Select((i) => i.Value); }
      }

      /// <summary>
      /// Compact JSON of the parameter values: a key 5 and a name "abc" give [5,"abc"], which is
      /// handy next to LastStatement in a log line.
      /// </summary>
      public virtual string LastParametersValuesJson
      {
         get
         {
            return JsonConvert.SerializeObject(LastParametersValues, Newtonsoft.Json.Formatting.None);
         }
      }

      /// <summary>
      /// Called by every Execute method after all parameters are bound and before the command runs,
      /// so the snapshot is available even when execution then throws.
      /// </summary>
      protected void SetLastParameters(IDbCommand cmd)
      {
         if (cmd == null)
         {
            throw new ArgumentNullException("cmd");
         }

         mLastParameters = cmd.Parameters.Cast<IDataParameter>().ToImmutableList();
      }

      /// <summary>
      /// Text of the last statement passed to Prepare. When a caller reuses a prepared command,
      /// this keeps the text from the call that prepared it.
      /// </summary>
      public string LastStatement { get; protected set; } = string.Empty;

      /// <summary>
      /// The table name is the prefix joined directly to the name, with a null prefix treated as
      /// empty: prefix "app_" and name "users" give "app_users". The column prefix and postfix are
      /// stored as given and wrap every member name used in statements.
      /// </summary>
      public DataClassBase(string tableNamePrefix, string tableName, string columnNamePrefix, string columnNamePostfix)
      {
         mOptions = new DataClassOptions()
                       {
                          ColumnNamePrefix = columnNamePrefix,
                          ColumnNamePostfix = columnNamePostfix,
                          TableName = (tableNamePrefix ?? string.Empty) + tableName,
                       };
      }

      /// <summary>
      /// Takes the source's Options as its getter returns it. Cached column lists need no copying
      /// because they live in the static dictionary keyed by table name.
      /// </summary>
      protected DataClassBase(DataClassBase src)
      {
         if (src == null)
         {
            throw new ArgumentNullException("src");
         }

         mOptions = src.Options;
      }

      private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

      /// <summary>
      /// Keyed by the full table name and shared by all instances and subclasses, so two classes
      /// mapping the same table use one column list.
      /// </summary>
      private static readonly Dictionary<string, TableColumnInfoList> mAvailableColumnsForTable = new Dictionary<string, TableColumnInfoList>();

      /// <summary>
      /// Exposed as the dictionary itself, so removing an entry makes the next InitAvailableColumns
      /// call rebuild it even with reload false.
      /// </summary>
      public static Dictionary<string, TableColumnInfoList> AvailableColumnsForTable
      {
         get { return mAvailableColumnsForTable; }
      }

      /// <summary>
      /// Builds the column info for TableName when missing; with reload true it rebuilds and
      /// overwrites an existing entry.
      /// </summary>
      public virtual void InitAvailableColumns(IConnectionWithTransaction con, bool reload)
      {
         if (con == null)
         {
            throw new ArgumentNullException("con");
         }

         if (reload || !AvailableColumnsForTable.ContainsKey(TableName))
         {
            AvailableColumnsForTable[TableName] = CreateAvailableColumnsInfo(con);
         }
      }

      /// <summary>
      /// Override point for how column info is gathered; the base passes the table name and the
      /// column prefix to TableColumnInfoList.Create.
      /// </summary>
      public virtual TableColumnInfoList CreateAvailableColumnsInfo(IConnectionWithTransaction con)
      {
         if (con == null)
         {
            throw new ArgumentNullException("con");
         }

         return TableColumnInfoList.Create(con, TableName, ColumnNamePrefix);
      }

      /// <summary>
      /// Returns null instead of throwing when no operation has yet filled the cache for this
      /// table, and logs a warning on every such call.
      /// </summary>
      public TableColumnInfoList GetAvailableColumns()
      {
         if (!AvailableColumnsForTable.TryGetValue(TableName, out var cols))
         {
            cols = null;
            log.Warn("no column infos found for table " + TableName);
         }

         return cols;
      }

      /// <summary>
      /// With alias "o" and table "ORDERS" this yields "ORDERS o"; a blank alias or useAlias false
      /// gives the table name alone.
      /// </summary>
      protected virtual string StmtTableName(bool useAlias)
      {
         return useAlias && !string.IsNullOrWhiteSpace(Options.Alias) ? TableName + " " + Options.Alias : TableName;
      }

      /// <summary>
      /// Prefix "c_", name "Id" and an empty postfix give "c_Id". Used for the updates counter
      /// column, whose configured name carries no prefix or postfix.
      /// </summary>
      protected virtual string StmtColumnName(string name)
      {
         if (string.IsNullOrWhiteSpace(name))
         {
            throw new ArgumentNullException("name");
         }

         return ColumnNamePrefix + name + ColumnNamePostfix;
      }

      /// <summary>
      /// Returns the column names for one member, each placed into fmt. With a
      /// DatabaseColumnAttribute that yields names, every name is itself used as a format string
      /// with the prefix as {0} and the postfix as {1}, so one member can map to several columns.
      /// Otherwise the single name prefix+member+postfix is used. A null member gives no names.
      /// </summary>
      protected virtual IEnumerable<string> StmtColumnNames(
         MemberInfo member,
         string? fmt = null)
      {
         if (member == null)
         {
            return EnumerableUtils.AsEmpty<string>();
         }

         if (fmt == null)
         {
            fmt = "{0}";
         }

         var ic = CultureInfo.InvariantCulture;

         var att = member.GetAttribute<DatabaseColumnAttribute>();

         if (att != null)
         {
            var names = att.GetColumnNames(this, ColumnNamePrefix, ColumnNamePostfix);

            if (names.Count > 0)
            {
               // Example: attribute name "{0}From{1}" with prefix "c_" and an empty postfix
               // becomes "c_From", and with fmt "{0} = ?" the result is "c_From = ?". The sequence
               // is lazy and repeats the formatting on each enumeration.
               return names.Select((name) => string.Format(ic, fmt, string.Format(ic, name, ColumnNamePrefix, ColumnNamePostfix)));
            }
         }

         // This fallback also covers an attribute that returns zero names, so a non-null member
         // always contributes at least one column here.
         string defaultName = ColumnNamePrefix + member.Name + ColumnNamePostfix;
         return new[] { string.Format(ic, fmt, defaultName) };
      }

      /// <summary>
      /// Resolves the member from a lambda such as () =&gt; item.Id. Returns its column names, or
      /// none when the member fails the general-flags check for the current Version.
      /// </summary>
      public IEnumerable<string> GetColumnNames<T>(
         Expression<Func<T>> memberLambda)
      {
         MemberInfo mi = memberLambda.GetMemberInfo();

         if (!IsDatabaseColumn(mi, DatabaseOperations.None))
         {
            return EnumerableUtils.AsEmpty<string>();
         }

         return StmtColumnNames(mi);
      }

      /// <summary>
      /// Returns null when the member is not a column, and throws InvalidOperationException when it
      /// maps to more than one column.
      /// </summary>
      public string GetColumnName<T>(
         Expression<Func<T>> memberLambda)
      {
         IEnumerable<string> names = GetColumnNames(memberLambda);

         if (!names.IsEmptyOrSingleton())
         {
            throw new InvalidOperationException("mehr als ein Spaltenname für Property " + memberLambda.GetPropertyName() + " gefunden");
         }

         return names.FirstOrDefault();
      }

      /// <summary>
      /// Builds the flag mask from GeneralFlags plus the operation's own flags: with GeneralFlags 1
      /// and InsertFlags 4, an insert checks against 5. Every other operation, including select,
      /// delete and exists, uses GeneralFlags alone.
      /// </summary>
      protected virtual bool IsDatabaseColumn(MemberInfo mi, DatabaseOperations operation)
      {
         int fullFlags = GeneralFlags;

         switch (operation)
         {
            case DatabaseOperations.Insert:
               fullFlags |= InsertFlags;
               break;
            case DatabaseOperations.Update:
               fullFlags |= UpdateFlags;
               break;
         }

         return DBUtils.IsDatabaseColumn(mi, Version, fullFlags);
      }

      /// <summary>
      /// Checks a member's column names against the table's column info. With requireAllColumns
      /// true, the first missing name returns false, and otherwise the result is true. With false,
      /// the first found name returns true; if none is found, the result is true only when the
      /// member yields no names at all.
      /// </summary>
      protected bool ColumnExistsInDB(MemberInfo mi, TableColumnInfoList tci, bool requireAllColumns)
      {
         if (mi == null)
         {
            throw new ArgumentNullException("mi");
         }

         if (tci == null)
         {
            throw new ArgumentNullException("tci");
         }

         foreach (string column in StmtColumnNames(mi))
         {
            if (tci.FindColumn(column, false) != null)
            {
               if (requireAllColumns)
               {
                  continue;
               }

               return true;
            }

            if (requireAllColumns)
            {
               return false;
            }
         }

         return requireAllColumns || !StmtColumnNames(mi).Any();
      }

      /// <summary>
      /// wird von allen Basismethoden des BaseDataClass benutzt, um die gefundenen Felder zu filtern. Derived Classes können
      /// diese Methode überschreiben, um bestimmte Felder (zB aus-/einzuschliessen.)
      /// </summary>
      protected virtual void FilterFields(FilterColumnsEventArgs args, DatabaseOperations operation)
      {
         // Event handlers run first, so they can shrink or replace the lists or turn off the
         // standard filters before the version/flag filter below is applied.
         OnFilterColumns(args);

         // Null or empty lists are left unchanged, so an empty key list passes through to the
         // statement builders, which then throw.
         if (args.UseKeyStandardFilter && args.KeyFields != null && args.KeyFields.Count > 0)
         {
            args.KeyFields = FilterMembers(args.KeyFields, operation);
         }

         if (args.UseDataStandardFilter && args.DataFields != null && args.DataFields.Count > 0)
         {
            args.DataFields = FilterMembers(args.DataFields, operation);
         }
      }

      /// <summary>
      /// Keeps only members that pass IsDatabaseColumn for the operation and materializes them.
      /// Statement building and parameter binding each enumerate the list, and both then see the
      /// same members in the same order.
      /// </summary>
      protected virtual ImmutableList<MemberInfo> FilterMembers(IEnumerable<MemberInfo> members, DatabaseOperations operation)
      {
         if (members == null)
         {
            // A null input gives an empty list rather than null, so callers can enumerate the
            // result without a check; the stack trace shows who passed null.
            var trace = new StackTrace();
            log.Warn("member list is null; returning <null>: " + trace.ToString());
            return ImmutableList.Create<MemberInfo>();
         }

         var result = members.Where((mi) => IsDatabaseColumn(mi, operation)).ToImmutableList();

         // An empty result is returned as is; the warnings log the calling stack and the
         // serialized input, to show which member list lost all its columns.
         if (result.Count == 0)
         {
            var trace = new StackTrace();
            log.Warn("no valid members found; returning empty list: " + trace.ToString());
            log.Warn("input = " + JsonConvert.SerializeObject(members));

            return result;
         }
         else
         {
            return result;
         }
      }

      /// <summary>
      /// Each column becomes "name = ?" and the parts are joined with AND: keys Id and Nr give
      /// "c_Id = ? AND c_Nr = ?". A member with several columns adds one comparison per column.
      /// Null or empty input yields an empty string.
      /// </summary>
      protected virtual string StmtWhere(IEnumerable<MemberInfo> members)
      {
         var list = new List<string>();

         if (members != null)
         {
            foreach (MemberInfo mi in members)
            {
               list.AddRange(StmtColumnNames(mi, "{0} = ?"));
            }
         }

         return new StringBuilder().Append(string.Join(" AND ", list)).ToString();
      }

      /// <summary>
      /// Same "name = ?" pieces as StmtWhere, but joined with commas for an UPDATE SET clause:
      /// "c_Name = ?, c_Qty = ?".
      /// </summary>
      protected virtual string StmtSetList(IEnumerable<MemberInfo> members)
      {
         var list = new List<string>();

         if (members != null)
         {
            foreach (MemberInfo mi in members)
            {
               list.AddRange(StmtColumnNames(mi, "{0} = ?"));
            }
         }

         return string.Join(", ", list);
      }

      /// <summary>
      /// With alias "o" every column gets "o." in front, e.g. "o.c_Id, o.c_Name". The alias is used
      /// only when useAlias is true and Options.Alias is not blank; null members give an empty
      /// string.
      /// </summary>
      protected virtual string StmtSelectList(IEnumerable<MemberInfo> members, bool useAlias)
      {
         var list = new List<string>();

         if (members != null)
         {
            string fmt = useAlias && !string.IsNullOrWhiteSpace(Options.Alias)
                            ? Options.Alias + ".{0}"
                            : "{0}";

            foreach (MemberInfo mi in members)
            {
               list.AddRange(StmtColumnNames(mi, fmt));
            }
         }

         return string.Join(", ", list);
      }

      /// <summary>
      /// Key columns come first, then data columns, with null lists treated as empty. This order
      /// must match the order in which parameters are bound and values are substituted.
      /// </summary>
      protected virtual string StmtSelectList(IEnumerable<MemberInfo> fields1, IEnumerable<MemberInfo> fields2, bool useAlias)
      {
         return StmtSelectList(fields1.EmptyIfNull().Concat(fields2.EmptyIfNull()), useAlias);
      }

      /// <summary>
      /// Column lists for INSERT never carry the alias.
      /// </summary>
      protected virtual string StmtInsertList(IEnumerable<MemberInfo> members)
      {
         return StmtSelectList(members, false);
      }

      protected virtual string StmtInsertList(IEnumerable<MemberInfo> fields1, IEnumerable<MemberInfo> fields2)
      {
         return StmtSelectList(fields1, fields2, false);
      }

      /// <summary>
      /// Counts one marker per column the members map to, by the same rule as StmtColumnNames: all
      /// attribute names if there are any, otherwise one. A plain key member plus a data member
      /// whose attribute yields two names gives three markers, matching the three columns in the
      /// insert list.
      /// </summary>
      protected virtual string StmtParameterList(IEnumerable<MemberInfo> fields)
      {
         int numberOfFields = 0;

         if (fields != null)
         {
            foreach (MemberInfo field in fields)
            {
               var att = field.GetAttribute<DatabaseColumnAttribute>();

               if (att != null)
               {
                  var names = att.GetColumnNames(this, ColumnNamePrefix, ColumnNamePostfix);

                  if (names.Count > 0)
                  {
                     numberOfFields += names.Count;
                  }
                  else
                  {
                     ++numberOfFields;
                  }
               }
               else
               {
                  numberOfFields += StmtColumnNames(field, "?").Count();
               }
            }
         }

         return StmtParameterList(numberOfFields);
      }

      /// <summary>
      /// Emits comma-separated markers: 3 gives "?, ?, ?", while zero or a negative count gives an
      /// empty string.
      /// </summary>
      protected virtual string StmtParameterList(int numberOfFields)
      {
         StringBuilder result = new StringBuilder();

         for (int i = 0; i < numberOfFields; i++)
         {
            result.Append("?");

            if (i + 1 < numberOfFields)
            {
               result.Append(", ");
            }
         }

         return result.ToString();
      }

      protected virtual string StmtParameterList(IEnumerable<MemberInfo> fields1, IEnumerable<MemberInfo> fields2)
      {
         return StmtParameterList(fields1.EmptyIfNull().Concat(fields2.EmptyIfNull()));
      }

      /// <summary>
      /// Both lists must be non-null, but either may be empty as long as together they hold at
      /// least one member. Key Id and data Name give "INSERT INTO T (c_Id, c_Name) VALUES ( ?, ?)".
      /// The table alias is never used.
      /// </summary>
      protected virtual string StmtInsertIntoDB(
         IEnumerable<MemberInfo> keyFields,
         IEnumerable<MemberInfo> dataFields)
      {
         if (keyFields == null)
         {
            throw new ArgumentNullException("keyFields");
         }

         if (dataFields == null)
         {
            throw new ArgumentNullException("dataFields");
         }

         if (!keyFields.Any() && !dataFields.Any())
         {
            throw new ArgumentException("there must be at least one item in keyFields or one item in dataFields given for an INSERT statement");
         }

         return "INSERT INTO " + TableName +
                " (" + StmtInsertList(keyFields, dataFields) + ") VALUES ( " +
                StmtParameterList(keyFields, dataFields) + ")";
      }

      /// <summary>
      /// Selects only the data columns, with alias, filtered by the key columns: "SELECT o.c_Name
      /// FROM T o WHERE c_Id = ?". Key columns are not selected, so the reader's first column is
      /// the first data column. An empty list throws ArgumentNullException just as a null one does.
      /// </summary>
      protected virtual string StmtLoadFromDB(IEnumerable<MemberInfo> keyFields, IEnumerable<MemberInfo> dataFields)
      {
         if (keyFields == null || !keyFields.Any())
         {
            throw new ArgumentNullException("keyFields");
         }

         if (dataFields == null || !dataFields.Any())
         {
            throw new ArgumentNullException("dataFields");
         }

         return "SELECT " + StmtSelectList(dataFields, true) +
                " FROM " + StmtTableName(true) +
                " WHERE " + StmtWhere(keyFields);
      }

      /// <summary>
      /// Selects key columns then data columns, and appends whereStmt verbatim after the table and
      /// alias, so the caller supplies the WHERE keyword and any markers. The IDataRecord overload
      /// of ExecuteLoadFromDB reads rows in this key-then-data order.
      /// </summary>
      protected virtual string StmtLoadFromDB(IEnumerable<MemberInfo> keyFields, IEnumerable<MemberInfo> dataFields, string whereStmt)
      {
         return "SELECT " + StmtSelectList(keyFields, dataFields, true) +
                " FROM " + StmtTableName(true) + " " +
                whereStmt;
      }

      /// <summary>
      /// The markers of the SET clause come before those of the WHERE clause, so ExecuteUpdateDB
      /// binds data values before key values.
      /// </summary>
      protected virtual string StmtUpdateDB(IEnumerable<MemberInfo> keyFields, IEnumerable<MemberInfo> dataFields)
      {
         if (keyFields == null || !keyFields.Any())
         {
            throw new ArgumentNullException("keyFields");
         }

         if (dataFields == null || !dataFields.Any())
         {
            throw new ArgumentNullException("dataFields");
         }

         return "UPDATE " + TableName + " SET " + StmtSetList(dataFields) +
                " WHERE " + StmtWhere(keyFields);
      }

      /// <summary>
      /// Yields "SELECT COUNT(*) FROM T WHERE ...", without alias. When an updates counter column
      /// is set, it adds ", MAX(c_Counter) " as a second column, which ExecuteExistsInDB reads as
      /// the stored counter.
      /// </summary>
      protected virtual string StmtExistsInDB(IEnumerable<MemberInfo> keyFields)
      {
         if (keyFields == null || !keyFields.Any())
         {
            throw new ArgumentNullException("keyFields");
         }

         string fmtMaxColumn = string.Empty;

         if (!string.IsNullOrWhiteSpace(UpdatesCounterColumn))
         {
            fmtMaxColumn = ", MAX(" + StmtColumnName(UpdatesCounterColumn) + ") ";
         }

         return "SELECT COUNT(*)" + fmtMaxColumn +" FROM " + TableName + " WHERE " + StmtWhere(keyFields);
      }

      /// <summary>
      /// Example: "DELETE FROM T WHERE c_Id = ?". A non-empty key list is required, so the
      /// statement always has a WHERE clause.
      /// </summary>
      protected virtual string StmtDeleteFromDB(IEnumerable<MemberInfo> keyFields)
      {
         if (keyFields == null || !keyFields.Any())
         {
            throw new ArgumentNullException("keyFields");
         }

         return "DELETE FROM " + TableName + " WHERE " + StmtWhere(keyFields);
      }

      /// <summary>
      /// Appends one new parameter per value in sequence, regardless of parameters already on the
      /// command. A null sequence leaves the command untouched; errors are logged and rethrown.
      /// </summary>
      protected virtual void SetParameters(
         IDbCommand cmd,
         IEnumerable<object?>? values)
      {
         if (cmd == null)
         {
            throw new ArgumentNullException("cmd");
         }

         if (values == null)
         {
            return;
         }

         try
         {
            if (values != null)
            {
               foreach (var value in values)
               {
                  DataParameterUtils.AddParameter(cmd, value);
               }
            }
         }
         catch (Exception ex)
         {
            log.Error(ex.Message, ex);
            throw;
         }
      }

      /// <summary>
      /// Index-based variant for commands that may be reused. Positions below Parameters.Count get
      /// new values through SetParameterValue, which receives index by ref; values beyond are
      /// appended and the index is advanced here. The caller's index carries over between
      /// successive calls that bind key and data into one command.
      /// </summary>
      protected virtual void SetParameters(
         IDbCommand cmd,
         IEnumerable<object> values,
         ref int index)
      {
         if (cmd == null)
         {
            throw new ArgumentNullException("cmd");
         }

         if (values == null)
         {
            return;
         }

         try
         {
            foreach (var value in values)
            {
               // if a parameter already exists beyond the index, then no
               // parameter needs to be added. E.g. for date operators, an empty
               // string must be appended

               if (index < cmd.Parameters.Count)
               {
                  DataParameterUtils.SetParameterValue(cmd, ref index, value);
               }
               else
               {
                  DataParameterUtils.AddParameter(cmd, value);

                  ++index;
               }
            }
         }
         catch (Exception ex)
         {
            log.Error(ex.Message, ex);
            throw;
         }
      }

      /// <summary>
      /// Same as the object overload, but each DBParameterValue is handed to AddParameter as it is.
      /// </summary>
      protected virtual void SetParameters(
         IDbCommand cmd,
         IEnumerable<DBParameterValue>? values)
      {
         if (cmd == null)
         {
            throw new ArgumentNullException("cmd");
         }

         if (values == null)
         {
            return;
         }

         try
         {
            if (values != null)
            {
               foreach (var value in values)
               {
                  DataParameterUtils.AddParameter(cmd, value);
               }
            }
         }
         catch (Exception ex)
         {
            log.Error(ex.Message, ex);
            throw;
         }
      }

      /// <summary>
      /// DBParameterValue counterpart of the index-based overload above; the same
      /// in-place-or-append rule applies.
      /// </summary>
      protected virtual void SetParameters(
         IDbCommand cmd,
         IEnumerable<DBParameterValue> values,
         ref int index)
      {
         if (cmd == null)
         {
            throw new ArgumentNullException("cmd");
         }

         if (values == null)
         {
            return;
         }

         try
         {
            foreach (var value in values)
            {
               // if a parameter already exists beyond the index, then no parameter
               // needs to be added. E.g. for date operators, an empty string must
               // be appended

               if (index < cmd.Parameters.Count)
               {
                  DataParameterUtils.SetParameterValue(cmd, ref index, value);
               }
               else
               {
                  DataParameterUtils.AddParameter(cmd, value);

                  ++index;
               }
            }
         }
         catch (Exception ex)
         {
            log.Error(ex.Message, ex);
            throw;
         }
      }

      /// <summary>
      /// Writes one "column" element with name and type attributes per data member of dataType, or
      /// of the runtime type of data when dataType is null. Each element is appended after its
      /// value is set. If ExportFieldValue returns false the method stops with false, and elements
      /// already appended stay in the document.
      /// </summary>
      public virtual bool Export(XmlElement parent, IDataClassFields data, Type? dataType = null)
      {
         if (parent == null)
         {
            throw new ArgumentNullException("parent");
         }

         if (data == null)
         {
            throw new ArgumentNullException("data");
         }

         try
         {
            foreach (MemberInfo info in (dataType ?? data.GetType()).GetDataMembers())
            {
               XmlElement node = parent.OwnerDocument.CreateElement("column");
               node.SetAttribute("name", info.Name);
               node.SetAttribute("type", info.GetMemberType().ToString());

               if (!ExportFieldValue(node, info, data))
               {
                  return false;
               }

               parent.AppendChild(node);
            }

            return true;
         }
         catch (Exception ex)
         {
            log.Error(ex.Message, ex);
            throw;
         }
      }

      /// <summary>
      /// Strings are written unchanged. Other types use invariant formatting when IFormattable, so
      /// 1.5 becomes "1.5" under any culture, and a null non-string value becomes an empty string.
      /// The base implementation always returns true.
      /// </summary>
      public virtual bool ExportFieldValue(XmlElement node, MemberInfo info, IDataClassFields data)
      {
         if (node == null)
         {
            throw new ArgumentNullException("node");
         }

         if (info == null)
         {
            throw new ArgumentNullException("info");
         }

         if (data == null)
         {
            throw new ArgumentNullException("data");
         }

         var value = info.GetMemberValue<object>(data);
         var v = value as string;

         if (info.GetMemberType() != typeof(string))
         {
            if (value is IFormattable f)
            {
               v = f.ToString(null, CultureInfo.InvariantCulture);
            }
            else
            {
               v = value?.ToString() ?? string.Empty;
            }
         }

         node.InnerText = v;

         return true;
      }

      /// <summary>
      /// For each data member it scans every "column" descendant and imports each element whose
      /// name and type text both match. A renamed member or changed type is therefore skipped
      /// without error, and among duplicates the last matching element wins. Returns false on the
      /// first failed conversion, with earlier members already set.
      /// </summary>
      public virtual bool Import(XmlElement parent, IDataClassFields data, Type? dataType = null)
      {
         if (parent == null)
         {
            throw new ArgumentNullException("parent");
         }

         if (data == null)
         {
            throw new ArgumentNullException("data");
         }

         try
         {
            foreach (MemberInfo info in (dataType ?? data.GetType()).GetDataMembers())
            {
               var list = parent.GetElementsByTagName("column");

               foreach (XmlElement node in list)
               {
                  if (node.GetAttribute("name") == info.Name && node.GetAttribute("type") == info.GetMemberType().ToString())
                  {
                     if (!ImportFieldValue(node, info, data))
                     {
                        return false;
                     }
                  }
               }
            }

            return true;
         }
         catch (Exception ex)
         {
            log.Error(ex.Message, ex);
            throw;
         }
      }

      /// <summary>
      /// Converts the element text to the member's type with invariant culture, e.g. "1.5" into the
      /// double 1.5, while string members take the text directly. The listed conversion errors
      /// return false instead of throwing, and the member keeps its value.
      /// </summary>
      public virtual bool ImportFieldValue(XmlElement node, MemberInfo info, IDataClassFields data)
      {
         if (node == null)
         {
            throw new ArgumentNullException("node");
         }

         if (info == null)
         {
            throw new ArgumentNullException("info");
         }

         if (data == null)
         {
            throw new ArgumentNullException("data");
         }

         object value = node.InnerText;
         Type? memberType = info.GetMemberType();

         if (memberType == null)
         {
            return false;
         }

         if (memberType != typeof(string))
         {
            try
            {
               value = Convert.ChangeType(value, memberType, CultureInfo.InvariantCulture);
            }
            catch (Exception ex)
            when (ex is InvalidCastException || ex is FormatException || ex is OverflowException || ex is ArgumentNullException)
            {
               return false;
            }
         }

         info.SetMemberValue(data, value);

         return true;
      }

      /// <summary>
      /// Erzeugt im Prinzip die finale SQL-Anweisung zum Löschen einer Zeile aus der Datenbank.
      /// quasi eine Demo-Methode. Wird zB von der Data-Console benutzt.
      /// </summary>
      protected virtual string FullStmtDeleteFromDB(
         IDataClassFields key,
         bool applyFilter,
         Func<string, string> escapeString,
         Type? keyType = null)
      {
         if (key == null)
         {
            throw new ArgumentNullException("key");
         }

         if (escapeString == null)
         {
            escapeString = MinimalEscapeString;
         }

         // Builds the same filtered key list as PrepareDeleteFromDB, so the displayed text matches
         // the statement a real delete would run.
         var args = new FilterColumnsEventArgs(
            (keyType ?? key.GetType()).GetDataMembers(),
            null,
            DatabaseOperations.Delete, true, true);

         FilterFields(args, DatabaseOperations.Delete);

         string stmt = StmtDeleteFromDB(args.KeyFields);

         StringBuilder sb = new StringBuilder();
         int index = 0;

         // Each value replaces the next "?" after the previous one: for "DELETE FROM T WHERE c_Id
         // = ?" and key 5 the result is "DELETE FROM T WHERE c_Id = 5". Any text after the last
         // marker is appended below. Values come from GetExportValues, whose count per member
         // follows the same column rules as the markers.
         foreach (object value in GetExportValues(key, args.KeyFields))
         {
            int markerIndex = stmt.IndexOf('?', index);

            // Searching starts after the last marker, and each literal goes into the builder, not
            // into stmt, so a "?" inside a string value is never taken for a marker.
            sb.Append(stmt.Substring(index, markerIndex - index) + ObjectValue(value, escapeString));

            index = markerIndex + 1;
         }

         if (index < stmt.Length)
         {
            sb.Append(stmt.Substring(index));
         }

         return sb.ToString();
      }

      /// <summary>
      /// Erzeugt die finale SQL-Anweisung zum Einfügen einer Zeile in die Datenbank.
      /// quasi eine Demo-Methode. Wird zB von der Data-Console benutzt.
      /// </summary>
      protected virtual string FullStmtInsertIntoDB(
         IDataClassFields key,
         IDataClassFields data,
         bool applyFilter,
         Func<string, string> escapeString,
         Type? keyType = null,
         Type? dataType = null)
      {
         if (key == null)
         {
            throw new ArgumentNullException("key");
         }

         if (data == null)
         {
            throw new ArgumentNullException("data");
         }

         if (escapeString == null)
         {
            escapeString = MinimalEscapeString;
         }

         // Filtering matches PrepareInsertIntoDB, so the inlined text lists the same columns as
         // the executed insert.
         var args = new FilterColumnsEventArgs(
            (keyType ?? key.GetType()).GetDataMembers(),
            (dataType ?? data.GetType()).GetDataMembers(),
            DatabaseOperations.Insert, true, true);

         FilterFields(args, DatabaseOperations.Insert);

         string stmt = StmtInsertIntoDB(args.KeyFields, args.DataFields);

         StringBuilder sb = new StringBuilder();
         int index = 0;

         // Key values are substituted before data values, because the INSERT lists key columns
         // first.
         foreach (object value in GetExportValues(key, args.KeyFields))
         {
            int markerIndex = stmt.IndexOf('?', index);

            sb.Append(stmt.Substring(index, markerIndex - index) + ObjectValue(value, escapeString));

            index = markerIndex + 1;
         }

         foreach (object value in GetExportValues(data, args.DataFields))
         {
            int markerIndex = stmt.IndexOf('?', index);

            sb.Append(stmt.Substring(index, markerIndex - index) + ObjectValue(value, escapeString));

            index = markerIndex + 1;
         }

         if (index < stmt.Length)
         {
            sb.Append(stmt.Substring(index));
         }

         return sb.ToString();
      }

      /// <summary>
      /// Erzeugen der Parameterwerte anhand von DatabaseColumnAttribute. Kümmert sich auch um Verschachtelungen
      /// von Parametern, was bei einfachen Typen wie int, double über Utilities.Reflection.GetDataMemberValues nicht möglich ist
      /// </summary>
      protected IEnumerable<object> GetExportValues(object data, IEnumerable<MemberInfo> members)
      {
         if (members == null)
         {
            throw new ArgumentNullException("members");
         }

         var list = new List<object>();

         // A null data object gives an empty list, so no values are produced for its members.
         if (data == null)
         {
            return list;
         }

         try
         {
            // The attribute delegate needs an index by ref but is given no command, so a throwaway
            // counter is used and only the produced values are kept.
            int dummyIndex = 0;

            foreach (MemberInfo mi in members)
            {
               object value = mi.GetMemberValue(data);
               var dbAttr = mi.GetAttribute<DatabaseColumnAttribute>();

               // Members with a SetCommandParameters delegate may expand to several values, one
               // per column, matching the several markers their attribute names create.
               if (dbAttr != null && dbAttr.SetCommandParameters != null)
               {
                  // Haben mehrere Parameter, die evtl extern hinzugefügt wurden, graut mir jetzt davor, denn
                  // jede evtl hinzugefügt Nummer für DBParameterValue kann ja beliebig sein, so dass hier ein 
                  // konsistentes Ganzes erzeugt werden muss. 

                  list.AddRange(dbAttr.SetCommandParameters(value, null, ref dummyIndex, this, ColumnNamePrefix, ColumnNamePostfix)
                     .Select(i => i.Value));
               }
               else
               {
                  var memberType = mi.GetMemberType();

                  // values of type StringBuilder need to be converted to string
                  if (memberType == typeof(StringBuilder) && value is StringBuilder stringBuilder)
                  {
                     value = stringBuilder.ToString();
                  }

                  // values of type decimal need to be converted to double
                  if (memberType == typeof(decimal) || value is decimal)
                  {
                     // Example: 12.50m becomes the double 12.5, so the literal and the bound value
                     // take the same form.
                     value = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                  }

                  list.Add(value);
               }
            }
            return list;
         }
         catch (Exception ex)
         {
            log.Error(ex.Message, ex);
            throw;
         }
      }

      /// <summary>
      /// Erzeugt die finale SQL-Anweisung zur Aktualisierung einer Zeile.
      /// Quasi eine Demo-Methode. Wird zB von der Data-Console benutzt.
      /// </summary>
      protected virtual string FullStmtUpdateDB(
         IDataClassFields key,
         IDataClassFields data,
         bool applyFilter,
         Func<string, string> escapeString,
         Type? keyType = null,
         Type? dataType = null)
      {
         if (key == null)
         {
            throw new ArgumentNullException("key");
         }

         if (data == null)
         {
            throw new ArgumentNullException("data");
         }

         if (escapeString == null)
         {
            escapeString = MinimalEscapeString;
         }

         // Filtering matches PrepareUpdateDB, so the inlined text lists the same columns as the
         // executed update.
         var args = new FilterColumnsEventArgs(
            (keyType ?? key.GetType()).GetDataMembers(),
            (dataType ?? data.GetType()).GetDataMembers(),
            DatabaseOperations.Update, true, true);

         FilterFields(args, DatabaseOperations.Update);

         string stmt = StmtUpdateDB(args.KeyFields, args.DataFields);

         StringBuilder sb = new StringBuilder();
         int index = 0;

         // Data values come first here, because the SET clause precedes the WHERE clause in the
         // UPDATE text.
         foreach (object value in GetExportValues(data, args.DataFields))
         {
            int markerIndex = stmt.IndexOf('?', index);

            sb.Append(stmt.Substring(index, markerIndex - index) + ObjectValue(value, escapeString));

            index = markerIndex + 1;
         }

         foreach (object value in GetExportValues(key, args.KeyFields))
         {
            int markerIndex = stmt.IndexOf('?', index);

            sb.Append(stmt.Substring(index, markerIndex - index) + ObjectValue(value, escapeString));

            index = markerIndex + 1;
         }

         if (index < stmt.Length)
         {
            sb.Append(stmt.Substring(index));
         }

         return sb.ToString();
      }

      /// <summary>
      /// Doubles each backslash and puts a backslash before each single quote: O'Brien becomes
      /// O\'Brien. The FullStmt methods and ObjectValue use it when no escape function is given.
      /// </summary>
      public static string MinimalEscapeString(string value)
      {
         if (value == null)
         {
            throw new ArgumentNullException("value");
         }

         return value.Replace("\\", "\\\\").Replace("'", "\\'");
      }

      /// <summary>
      /// Null and DBNull become NULL, strings are quoted after escaping, IFormattable values use
      /// invariant culture so 3.5 stays "3.5" and never "3,5", and other objects use ToString.
      /// </summary>
      protected virtual string ObjectValue(object? value, Func<string, string>? escapeString)
      {
         if (value == null || System.DBNull.Value.Equals(value))
         {
            return "NULL";
         }

         if (escapeString == null)
         {
            escapeString = MinimalEscapeString;
         }

         if (value is string s)
         {
            return "'" + escapeString(s) + "'";
         }
         else
         {
            if (value is IFormattable f)
            {
               return f.ToString(null, CultureInfo.InvariantCulture);
            }
            else
            {
               return value.ToString();
            }
         }
      }

      /// <summary>
      /// Records the query as LastStatement and pairs a new command from the connection with the
      /// filtered field lists. Later Execute calls bind exactly the fields the statement was built
      /// from. The returned command belongs to the caller, who must dispose it.
      /// </summary>
      protected virtual PreparedCommand Prepare(IConnectionWithTransaction con, string query, IPreparedCommandInfo infos)
      {
         if (con == null)
         {
            throw new ArgumentNullException("con");
         }

         if (infos == null)
         {
            throw new ArgumentNullException("infos");
         }

         LastStatement = query;

         var cmd = con.CreateCommand();
         cmd.CommandText = query;

         return new PreparedCommand(cmd, infos);
      }

      /// <summary>
      /// Prüfen ob ein DB-Datensatz existiert. Werden von Utilities.Core.Database.DataClass benutzt. Eine
      /// abgeleitete Klasse kann diese Methode überschreiben, um zB. Generierte Spalten zurück zu holen.
      /// </summary>
      protected int ExistsInDB(IConnectionWithTransaction con, IDataClassFields key, out int counterValue, Type? keyType = null)
      {
         if (con == null)
         {
            throw new ArgumentNullException("con");
         }

         if (key == null)
         {
            throw new ArgumentNullException("key");
         }

         // The temporary command is created inside the ref overload and disposed here, even when
         // preparing or executing throws.
         PreparedCommand? cmd = null;

         try
         {
            return ExistsInDB(con, key, out counterValue, ref cmd, keyType);
         }
         finally
         {
            cmd?.Dispose();
         }
      }

      /// <summary>
      /// Prüfen ob ein DB-Datensatz existiert. Werden von Utilities.Core.Database.DataClass benutzt. Eine
      /// abgeleitete Klasse kann diese Methode überschreiben, um zB. Generierte Spalten zurück zu holen.
      /// </summary>
      protected virtual int ExistsInDB(
         IConnectionWithTransaction con,
         IDataClassFields key,
         out int counterValue,
         [NotNull] ref PreparedCommand? cmd,
         Type? keyType = null)
      {
         if (con == null)
         {
            throw new ArgumentNullException("con");
         }

         if (key == null)
         {
            throw new ArgumentNullException("key");
         }

         // The connection hook runs on every call, so the column cache is filled before the first
         // statement for this table is built.
         OnInitializeWithConnection(con);

         // A command from an earlier call is reused as is, keeping the key fields it was built
         // with even if keyType differs this time.
         if (cmd == null)
         {
            cmd = PrepareExistsInDB(con, (keyType ?? key.GetType()).GetDataMembers());
         }

         return ExecuteExistsInDB(cmd, key, out counterValue);
      }

      protected virtual PreparedCommand PrepareExistsInDB(IConnectionWithTransaction con, IEnumerable<MemberInfo> keyFields)
      {
         if (con == null)
         {
            throw new ArgumentNullException("con");
         }

         if (keyFields == null || !keyFields.Any())
         {
            throw new ArgumentNullException("keyFields");
         }

         // No data list is given, since only key columns appear in the exists statement.
         var filter = new FilterColumnsEventArgs(keyFields, null,
            DatabaseOperations.Exists, true, true);

         FilterFields(filter, DatabaseOperations.Exists);

         string stmt = StmtExistsInDB(filter.KeyFields);

         return Prepare(con, stmt, filter);
      }

      protected virtual int ExecuteExistsInDB(PreparedCommand cmd, IDataClassFields key, out int counterValue)
      {
         if (cmd == null)
         {
            throw new ArgumentNullException("cmd");
         }

         if (key == null)
         {
            throw new ArgumentNullException("key");
         }

         // Stays 0 when the reader returns no row.
         int rows = 0;

         int index = 0;

         // set counter to an initial 0
         counterValue = 0;

         // Key values fill the WHERE markers starting at position 0.
         key.SetParameters(cmd.Command, this, cmd.Infos.KeyFields, ref index);

         SetLastParameters(cmd.Command);

         try
         {
            using (IDataReader reader = cmd.Command.ExecuteReader())
            {
               // Only the first row is read. COUNT(*) yields one row, whose first column is the
               // match count; the second is the MAX of the counter column and exists only when
               // that column is configured.
               if (reader.Read())
               {
                  rows = reader.GetAsInteger(0);

                  if (!string.IsNullOrWhiteSpace(UpdatesCounterColumn))
                  {
                     counterValue = reader.GetAsInteger(1);
                  }
               }
            }
         }
         catch (Exception ex)
         {
            log.Error(ex.Message);
            log.Error(cmd.Command.CommandText);
            log.Error(cmd.Infos.DataFields.EmptyIfNull().Select(i => i.Name).JoinAsString(", "));
            throw;
         }

         return rows;
      }

      protected int DeleteFromDB(IConnectionWithTransaction con, IDataClassFields key, Type? keyType = null)
      {
         if (con == null)
         {
            throw new ArgumentNullException("con");
         }

         if (key == null)
         {
            throw new ArgumentNullException("key");
         }

         // Same ownership as in ExistsInDB: the command created for this call is disposed here.
         PreparedCommand? cmd = null;

         try
         {
            return DeleteFromDB(con, key, ref cmd, keyType);
         }
         finally
         {
            cmd?.Dispose();
         }
      }

      protected virtual int DeleteFromDB(
         IConnectionWithTransaction con,
         IDataClassFields key,
         [NotNull] ref PreparedCommand? deleteCmd,
         Type? keyType = null)
      {
         if (con == null)
         {
            throw new ArgumentNullException("con");
         }

         if (key == null)
         {
            throw new ArgumentNullException("key");
         }

         // Runs before the command check, so the cache and event also run when a prepared command
         // is reused.
         OnInitializeWithConnection(con);

         try
         {
            // A caller passing its own variable gets the prepared command back and can reuse it
            // for further keys, disposing it when done.
            if (deleteCmd == null)
            {
               deleteCmd = PrepareDeleteFromDB(con, (keyType ?? key.GetType()).GetDataMembers());
            }

            return ExecuteDeleteFromDB(deleteCmd, key);
         }
         catch (Exception ex)
         {
            log.Error(ex.Message, ex);
            throw;
         }
      }

      protected virtual PreparedCommand PrepareDeleteFromDB(IConnectionWithTransaction con, IEnumerable<MemberInfo> keyFields)
      {
         if (con == null)
         {
            throw new ArgumentNullException("con");
         }

         if (keyFields == null || !keyFields.Any())
         {
            throw new ArgumentNullException("keyFields");
         }

         try
         {
            // Delete uses only key members and the general flags for filtering.
            var args = new FilterColumnsEventArgs(keyFields, null, DatabaseOperations.Delete, true, true);
            FilterFields(args, DatabaseOperations.Delete);

            string stmt = StmtDeleteFromDB(args.KeyFields);

            return Prepare(con, stmt, args);
         }
         catch (Exception ex)
         {
            log.Error(ex.Message, ex);
            throw;
         }
      }

      /// <summary>
      /// Returns the affected-row count from ExecuteNonQuery, e.g. 0 when no row matched the key.
      /// </summary>
      protected virtual int ExecuteDeleteFromDB(PreparedCommand cmd, IDataClassFields key)
      {
         if (cmd == null)
         {
            throw new ArgumentNullException("cmd");
         }

         if (key == null)
         {
            throw new ArgumentNullException("key");
         }

         try
         {
            int index = 0;

            key.SetParameters(cmd.Command, this, cmd.Infos.KeyFields, ref index);

            SetLastParameters(cmd.Command);

            return cmd.Command.ExecuteNonQuery();
         }
         catch (Exception ex)
         {
            log.Error(ex.Message, ex);
            throw;
         }
      }

      /// <summary>
      /// Laden eines DB-Datensatzes. Werden von Utilities.Core.Database.DataClass benutzt. Eine
      /// abgeleitete Klasse kann diese Methode überschreiben, um zB. Generierte Spalten zurück zu holen.
      /// </summary>
      protected DatabaseOperation LoadFromDB(IConnectionWithTransaction con, IDataClassFields key, IDataClassFields data, Type? keyType = null, Type? dataType = null)
      {
         if (con == null)
         {
            throw new ArgumentNullException("con");
         }

         if (key == null)
         {
            throw new ArgumentNullException("key");
         }

         if (data == null)
         {
            throw new ArgumentNullException("data");
         }

         // Same pattern as the other wrappers: prepare on demand in the ref overload, dispose
         // here.
         PreparedCommand? cmd = null;
         try
         {
            return LoadFromDB(con, key, data, ref cmd, keyType, dataType);
         }
         finally
         {
            cmd?.Dispose();
         }
      }

      /// <summary>
      /// Laden eines DB-Datensatzes. Werden von Utilities.Core.Database.DataClass benutzt. Eine
      /// abgeleitete Klasse kann diese Methode überschreiben, um zB. Generierte Spalten zurück zu holen.
      /// </summary>
      protected virtual DatabaseOperation LoadFromDB(IConnectionWithTransaction con, IDataClassFields key, IDataClassFields data, [NotNull] ref PreparedCommand? selectCmd, Type? keyType = null, Type? dataType = null)
      {
         if (con == null)
         {
            throw new ArgumentNullException("con");
         }

         if (key == null)
         {
            throw new ArgumentNullException("key");
         }

         if (data == null)
         {
            throw new ArgumentNullException("data");
         }

         try
         {
            // Only preparing runs OnInitializeWithConnection, so a reused command skips the cache
            // check and the InitializeWithConnection event.
            if (selectCmd == null)
            {
               selectCmd = PrepareLoadFromDB(con, key, data, keyType, dataType);
            }

            return ExecuteLoadFromDB(selectCmd, key, data);
         }
         catch (Exception ex)
         {
            log.Error(ex.Message, ex);

            // The failing statement text is logged too when a command exists; it is null only when
            // preparing itself threw.
            if (selectCmd != null)
            {
               log.Error(selectCmd.Command.CommandText, ex);
            }

            throw;
         }
      }

      /// <summary>
      /// Vorbereiten der Anweisung zum Laden eines DB-Datensatzes. Eine
      /// abgeleitete Klasse kann diese Methode überschreiben, um zB. Generierte Spalten zurück zu holen.
      /// </summary>
      protected virtual PreparedCommand PrepareLoadFromDB(IConnectionWithTransaction con, IDataClassFields key, IDataClassFields data, Type? keyType = null, Type? dataType = null)
      {
         if (con == null)
         {
            throw new ArgumentNullException("con");
         }

         if (key == null)
         {
            throw new ArgumentNullException("key");
         }

         if (data == null)
         {
            throw new ArgumentNullException("data");
         }

         OnInitializeWithConnection(con);

         // Key members go to the WHERE clause and data members to the select list, both filtered
         // with the general flags only.
         var args = new FilterColumnsEventArgs((keyType ?? key.GetType()).GetDataMembers(), (dataType ?? data.GetType()).GetDataMembers(), DatabaseOperations.Select, true, true);
         FilterFields(args, DatabaseOperations.Select);

         string stmt = StmtLoadFromDB(args.KeyFields, args.DataFields);

         return Prepare(con, stmt, args);
      }

      protected virtual DatabaseOperation ExecuteLoadFromDB(PreparedCommand cmd, IDataClassFields key, IDataClassFields data)
      {
         if (cmd == null)
         {
            throw new ArgumentNullException("cmd");
         }

         if (key == null)
         {
            throw new ArgumentNullException("key");
         }

         if (data == null)
         {
            throw new ArgumentNullException("data");
         }

         try
         {
            var result = DatabaseOperation.None;

            int index = 0;

            key.SetParameters(cmd.Command, this, cmd.Infos.KeyFields, ref index);

            SetLastParameters(cmd.Command);

            using (IDataReader reader = cmd.Command.ExecuteReader())
            {
               // Only the first matching row is read; with no row the result stays None and data
               // is left unchanged.
               if (reader.Read())
               {
                  // Reset to 0 because the reader holds only data columns, starting at position 0,
                  // no matter how many key markers were bound.
                  index = 0;

                  data.ReadValues(reader, this, cmd.Infos.DataFields, ref index);

                  result = DatabaseOperation.Select;
               }
            }

            return result;
         }
         catch (Exception ex)
         {
            log.Error(ex.Message, ex);
            throw;
         }
      }

      /// <summary>
      /// Reads key values, then data values, from one record using a running index, matching the
      /// key-then-data column order of the StmtLoadFromDB overload that takes a where clause.
      /// </summary>
      protected virtual void ExecuteLoadFromDB(IDataRecord reader, IDataClassFields key, IDataClassFields data, PreparedCommand cmd)
      {
         if (reader == null)
         {
            throw new ArgumentNullException("reader");
         }

         if (key == null)
         {
            throw new ArgumentNullException("key");
         }

         if (data == null)
         {
            throw new ArgumentNullException("data");
         }

         if (cmd == null)
         {
            throw new ArgumentNullException("cmd");
         }

         try
         {
            int index = 0;

            if (key != null)
            {
               key.ReadValues(reader, this, cmd.Infos.KeyFields, ref index);
            }

            if (data != null)
            {
               data.ReadValues(reader, this, cmd.Infos.DataFields, ref index);
            }
         }
         catch (Exception ex)
         {
            log.Error(ex.Message, ex);
            throw;
         }
      }

      /// <summary>
      /// Looks the member up by name on the runtime type of data, and returns null when it is
      /// missing or fails the column check for the operation.
      /// </summary>
      protected MemberInfo GetDataMemberInfo(IDataClassFields data, string name, DatabaseOperations operation)
      {
         if (data == null)
         {
            throw new ArgumentNullException("data");
         }

         if (string.IsNullOrWhiteSpace(name))
         {
            throw new ArgumentNullException("name");
         }

         // Achtung: wird die mi nicht gefunden, ist das ein Bug in der App
         MemberInfo mi = data.GetType().GetMemberInfo(name);

         if (mi == null || !IsDatabaseColumn(mi, operation))
         {
            return null;
         }

         return mi;
      }

      /// <summary>
      /// liefert den Wert des Änderungs-Counters
      /// </summary>
      protected virtual int GetUpdatesCounter(IDataClassFields data)
      {
         if (data == null)
         {
            throw new ArgumentNullException("data");
         }

         // Uses the Exists operation, so only GeneralFlags decide whether the counter member
         // counts as a column.
         var mi = GetDataMemberInfo(data, UpdatesCounterColumn, DatabaseOperations.Exists);

         try
         {
            int actualCounterValue = mi.GetMemberValue<int>(data);

            return actualCounterValue;
         }
         catch (Exception ex)
         {
            string msg = "Value of updates counter column '" + UpdatesCounterColumn +
                         "' can't be converted to integer: " + ex.Message;

            log.Error(msg, ex);

            // Conversion failures are reported as ArgumentException, with the original as inner
            // exception.
            throw new ArgumentException(msg, ex);
         }
      }

      protected virtual void SetUpdatesCounter(IDataClassFields data, int value)
      {
         if (data == null)
         {
            throw new ArgumentNullException("data");
         }

         log.Info("setting UpdatesCounterColumn " + UpdatesCounterColumn + " to " + value);

         // Same lookup as GetUpdatesCounter, so reading and writing the counter address the same
         // member.
         var mi = GetDataMemberInfo(data, UpdatesCounterColumn, DatabaseOperations.Exists);

         try
         {
            mi.SetMemberValue(data, value);
         }
         catch (Exception ex)
         {
            string msg = "Updates counter column '" + UpdatesCounterColumn + "' can't be assigned an integer: " + ex.Message;

            log.Error(msg, ex);

            throw new ArgumentException(msg, ex);
         }
      }

      /// <summary>
      /// True whenever an updates counter column is configured; drives the counter check in
      /// SaveToDB.
      /// </summary>
      public virtual bool HasUpdatesCounter
      {
         get { return !string.IsNullOrWhiteSpace(UpdatesCounterColumn); }
      }

      /// <summary>
      /// Sichern der Daten in der Datenbank. Von IDataClassDB aufgerufen. Eine Implementierung dieser
      /// Methode kann bei einer abgeleiteten Klasse überschrieben werden, um Sonderfunktionen zu realisieren.
      /// </summary>
      protected DatabaseOperation SaveToDB(IConnectionWithTransaction con, IDataClassFields key, IDataClassFields data, Func<int, int, bool>? onUpdateCounterMismatch = null, Type? keyType = null, Type? dataType = null)
      {
         if (con == null)
         {
            throw new ArgumentNullException("con");
         }

         if (key == null)
         {
            throw new ArgumentNullException("key");
         }

         if (data == null)
         {
            throw new ArgumentNullException("data");
         }

         // Each command is prepared lazily in the ref overload only when its branch is taken, so
         // at most two of the three are created in one call; all are disposed here.
         PreparedCommand? existsCmd = null;
         PreparedCommand? insertCmd = null;
         PreparedCommand? updateCmd = null;
         try
         {
            return SaveToDB(con, key, data, ref existsCmd, ref insertCmd, ref updateCmd, onUpdateCounterMismatch, keyType, dataType);
         }
         finally
         {
            existsCmd?.Dispose();
            insertCmd?.Dispose();
            updateCmd?.Dispose();
         }
      }

      /// <summary>
      /// Sichern der Daten in der Datenbank. Von IDataClassDB aufgerufen. Eine Implementierung dieser
      /// Methode kann bei einer abgeleiteten Klasse überschrieben werden, um Sonderfunktionen zu realisieren.
      /// </summary>
      /// <param name="onUpdateCounterMismatch">wird aufgerufen, wenn der Counter im aktuellen Datensatz verschieden von der DB ist: onUpdateCounterMismatch(actualCounter, dbCounter); liefert der Delegat false, wird nicht gesichert, ansonsten wird der Update mit der DB-Nummer ausgeführt</param>
      protected virtual DatabaseOperation SaveToDB(
         IConnectionWithTransaction con,
         IDataClassFields key,
         IDataClassFields data,
         [NotNull] ref PreparedCommand? existsCmd,
         ref PreparedCommand? insertCmd,
         ref PreparedCommand? updateCmd,
         Func<int, int, bool>? onUpdateCounterMismatch = null,
         Type? keyType = null,
         Type? dataType = null)
      {
         if (con == null)
         {
            throw new ArgumentNullException("con");
         }

         if (key == null)
         {
            throw new ArgumentNullException("key");
         }

         if (data == null)
         {
            throw new ArgumentNullException("data");
         }

         int counterDB;

         // Runs outside the try below, so an exists failure is logged by ExistsInDB's own handlers
         // and not a second time here.
         int count = ExistsInDB(con, key, out counterDB, ref existsCmd, keyType);

         try
         {
            // The branch follows the match count: 0 inserts, 1 updates, and any higher count
            // throws ArgumentException.
            if (count == 0)
            {
               return InsertIntoDB(con, key, data, ref insertCmd, keyType, dataType);
            }
            else if (count == 1)
            {
               // Optimistic check: data carries the counter it was read with, and the database
               // returns its current MAX. Data 4 against database 5 means another save happened in
               // between; the delegate gets (4, 5), and returning false cancels with None. With no
               // delegate the update goes ahead.
               if (HasUpdatesCounter)
               {
                  int expectedCounterValue = GetUpdatesCounter(data);

                  // überprüfen ob der zu sichernde Datensatz veraltet ist (d.h. seit dem Publizieren
                  // wurden für diesen Datensatz von jemand anderem Daten geändert und gesichert)
                  if (expectedCounterValue != counterDB)
                  {
                     log.Warn("expectedCounterValue != counterDB, " + expectedCounterValue + " != " + counterDB);

                     // fragen ob trotzdem gesichert werden soll
                     if (onUpdateCounterMismatch != null && !onUpdateCounterMismatch(expectedCounterValue, counterDB))
                     {
                        log.Warn("expectedCounterValue != counterDB: user does not want to save");

                        return DatabaseOperation.None;
                     }
                  }

                  // in der Update-Anweisung aber von 1 counterDB ausgehen, falls user sichern wollen
                  SetUpdatesCounter(data, counterDB + 1);
               }

               // By now the counter on data is the database value plus one, e.g. 6 when the
               // database held 5, so the update writes the incremented counter as one of its data
               // columns.
               var updateResult = UpdateDB(con, key, data, ref updateCmd, keyType, dataType);
               if (HasUpdatesCounter)
               {
                  log.Info("updateResult = " + updateResult);
               }
               return updateResult;
            }
            else
            {
               // sollte nicht passieren, da wir ja den Primärschlüssel abfragen
               throw new ArgumentException("Es existiert mehr als eine DB-Zeile mit diesem Schlüssel!");
            }
         }
         catch (Exception ex)
         {
            log.Error(ex.Message, ex);
            throw;
         }
      }

      /// <summary>
      /// Einfügen der Daten in der Datenbank. Von IDataClassDB aufgerufen. Eine Implementierung dieser
      /// Methode kann bei einer abgeleiteten Klasse überschrieben werden, um Sonderfunktionen zu realisieren.
      /// </summary>
      protected DatabaseOperation InsertIntoDB(IConnectionWithTransaction con, IDataClassFields key, IDataClassFields data, Type? keyType = null, Type? dataType = null)
      {
         if (con == null)
         {
            throw new ArgumentNullException("con");
         }

         if (key == null)
         {
            throw new ArgumentNullException("key");
         }

         if (data == null)
         {
            throw new ArgumentNullException("data");
         }

         PreparedCommand? cmd = null;

         try
         {
            return InsertIntoDB(con, key, data, ref cmd, keyType, dataType);
         }
         finally
         {
            cmd?.Dispose();
         }
      }

      /// <summary>
      /// Einfügen der Daten in der Datenbank. Von IDataClassDB aufgerufen. Eine Implementierung dieser
      /// Methode kann bei einer abgeleiteten Klasse überschrieben werden, um Sonderfunktionen zu realisieren.
      /// </summary>
      protected virtual DatabaseOperation InsertIntoDB(IConnectionWithTransaction con, IDataClassFields key, IDataClassFields data, [NotNull] ref PreparedCommand? cmd, Type? keyType = null, Type? dataType = null)
      {
         if (con == null)
         {
            throw new ArgumentNullException("con");
         }

         if (key == null)
         {
            throw new ArgumentNullException("key");
         }

         if (data == null)
         {
            throw new ArgumentNullException("data");
         }

         // Runs on every call, including those that reuse a prepared command.
         OnInitializeWithConnection(con);

         try
         {
            // A prepared command passed in is reused with its original field lists; only a null
            // one is built from the current key and data types.
            if (cmd == null)
            {
               cmd = PrepareInsertIntoDB(con, key, data, keyType, dataType);
            }

            return ExecuteInsertIntoDB(cmd, key, data);
         }
         catch (Exception ex)
         {
            log.Error(ex.Message, ex);
            throw;
         }
      }

      protected virtual PreparedCommand PrepareInsertIntoDB(IConnectionWithTransaction con, IDataClassFields key, IDataClassFields data, Type? keyType = null, Type? dataType = null)
      {
         if (con == null)
         {
            throw new ArgumentNullException("con");
         }

         if (key == null)
         {
            throw new ArgumentNullException("key");
         }

         if (data == null)
         {
            throw new ArgumentNullException("data");
         }

         // Key and data members are filtered with GeneralFlags combined with InsertFlags.
         var args = new FilterColumnsEventArgs(
            (keyType ?? key.GetType()).GetDataMembers(),
            (dataType ?? data.GetType()).GetDataMembers(),
            DatabaseOperations.Insert, true, true);

         FilterFields(args, DatabaseOperations.Insert);

         string stmt = StmtInsertIntoDB(args.KeyFields, args.DataFields);

         return Prepare(con, stmt, args);
      }

      protected virtual DatabaseOperation ExecuteInsertIntoDB(PreparedCommand cmd, IDataClassFields key, IDataClassFields data)
      {
         if (cmd == null)
         {
            throw new ArgumentNullException("cmd");
         }

         if (key == null)
         {
            throw new ArgumentNullException("key");
         }

         if (data == null)
         {
            throw new ArgumentNullException("data");
         }

         try
         {
            int index = 0;

            // Keys are bound first and data continues at the same index, matching the
            // key-then-data column order of the INSERT.
            key.SetParameters(cmd.Command, this, cmd.Infos.KeyFields, ref index);

            data.SetParameters(cmd.Command, this, cmd.Infos.DataFields, ref index);

            SetLastParameters(cmd.Command);

            // Only exactly one affected row counts as Insert; any other count gives None without
            // throwing.
            return cmd.Command.ExecuteNonQuery() == 1
                      ? DatabaseOperation.Insert
                      : DatabaseOperation.None;
         }
         catch (Exception ex)
         {
            log.Error(ex.Message + "\nbei\n" + cmd.Command.CommandText, ex);
            throw;
         }
      }

      /// <summary>
      /// Aktualisieren der Daten in der Datenbank. Von IDataClassDB aufgerufen. Eine Implementierung dieser
      /// Methode kann bei einer abgeleiteten Klasse überschrieben werden, um Sonderfunktionen zu realisieren.
      /// </summary>
      protected DatabaseOperation UpdateDB(IConnectionWithTransaction con, IDataClassFields key, IDataClassFields data, Type? keyType = null, Type? dataType = null)
      {
         if (con == null)
         {
            throw new ArgumentNullException("con");
         }

         if (key == null)
         {
            throw new ArgumentNullException("key");
         }

         if (data == null)
         {
            throw new ArgumentNullException("data");
         }

         PreparedCommand? cmd = null;

         try
         {
            return UpdateDB(con, key, data, ref cmd, keyType, dataType);
         }
         finally
         {
            cmd?.Dispose();
         }
      }

      /// <summary>
      /// Aktualisieren der Daten in der Datenbank. Von IDataClassDB aufgerufen. Eine Implementierung dieser
      /// Methode kann bei einer abgeleiteten Klasse überschrieben werden, um Sonderfunktionen zu realisieren.
      /// </summary>
      protected virtual DatabaseOperation UpdateDB(IConnectionWithTransaction con, IDataClassFields key, IDataClassFields data, [NotNull] ref PreparedCommand? cmd, Type? keyType = null, Type? dataType = null)
      {
         if (con == null)
         {
            throw new ArgumentNullException("con");
         }

         if (key == null)
         {
            throw new ArgumentNullException("key");
         }

         if (data == null)
         {
            throw new ArgumentNullException("data");
         }

         // Runs on every call, including those that reuse a prepared command.
         OnInitializeWithConnection(con);

         try
         {
            if (cmd == null)
            {
               cmd = PrepareUpdateDB(con, key, data, keyType, dataType);
            }

            return ExecuteUpdateDB(cmd, key, data);
         }
         catch (Exception ex)
         {
            log.Error(ex.Message, ex);
            throw;
         }
      }

      protected virtual PreparedCommand PrepareUpdateDB(IConnectionWithTransaction con, IDataClassFields key, IDataClassFields data, Type? keyType = null, Type? dataType = null)
      {
         if (con == null)
         {
            throw new ArgumentNullException("con");
         }

         if (key == null)
         {
            throw new ArgumentNullException("key");
         }

         if (data == null)
         {
            throw new ArgumentNullException("data");
         }

         // Key and data members are filtered with GeneralFlags combined with UpdateFlags.
         var args = new FilterColumnsEventArgs(
            (keyType ?? key.GetType()).GetDataMembers(),
            (dataType ?? data.GetType()).GetDataMembers(),
            DatabaseOperations.Update, true, true);

         FilterFields(args, DatabaseOperations.Update);

         string stmt = StmtUpdateDB(args.KeyFields, args.DataFields);

         return Prepare(con, stmt, args);
      }

      protected virtual DatabaseOperation ExecuteUpdateDB(PreparedCommand cmd, IDataClassFields key, IDataClassFields data)
      {
         if (cmd == null)
         {
            throw new ArgumentNullException("cmd");
         }

         if (key == null)
         {
            throw new ArgumentNullException("key");
         }

         if (data == null)
         {
            throw new ArgumentNullException("data");
         }

         try
         {
            int index = 0;

            // Data is bound before key because the SET markers precede the WHERE markers; swapping
            // the two calls would write key values into data columns.
            data.SetParameters(cmd.Command, this, cmd.Infos.DataFields, ref index);

            key.SetParameters(cmd.Command, this, cmd.Infos.KeyFields, ref index);

            SetLastParameters(cmd.Command);

            // Any positive row count gives Update; 0, e.g. when the key no longer matches a row,
            // gives None.
            return cmd.Command.ExecuteNonQuery() > 0
                      ? DatabaseOperation.Update
                      : DatabaseOperation.None;
         }
         catch (Exception ex)
         {
            log.Error(ex.Message, ex);
            throw;
         }
      }
   }
}
