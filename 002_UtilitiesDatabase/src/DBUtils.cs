using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Security;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Utilities.Collections;
using Utilities.Data;
using Utilities.Optional;
using Utilities.Reflection;
using Utilities.Strings;
using Microsoft.Win32;
using log4net;
using Newtonsoft.Json;

namespace Utilities.Database {
  /// <summary>
  ///   Some useful database methods
  /// </summary>
  public static class DBUtils {

    /// <summary>
    /// One logger for the whole class. Connect failures are logged at Error, swallowed query
    /// failures at Warn, and open tracing and table-check fallbacks at Debug.
    /// </summary>
    private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// Filled only by CacheSchemaInfos and never cleared by any method here. Two connections of the
    /// same type with an identical connection string share one entry, so the first cached table
    /// answers for both.
    /// </summary>
    public static Dictionary<string, DataSourceInformationCache> DataSourceInformation { get; } = new Dictionary<string, DataSourceInformationCache>();

    /// <summary>
    /// Gives each connection object a number that stays the same across calls, so trace lines from
    /// the same connection can be matched in the log.
    /// </summary>
    public static ObjectIDGenerator IDGenerator { get; } = new ObjectIDGenerator();

    /// <summary>
    /// Read on every open. An open is traced only when this flag is set and debug logging is
    /// enabled.
    /// </summary>
    public static bool TraceConnections => Parameters.Instance.TraceConnections;

    /// <summary>
    /// The key is the runtime type name plus the raw connection string, for example "SqlConnection:
    /// Server=s;Database=d". A null connection throws here, which is how the lookup helpers that
    /// call this without a null check of their own reject null.
    /// </summary>
    public static string GetKeyName(IDbConnection con) {
      if (con == null) {
        throw new ArgumentNullException(nameof(con));
      }
      return con.GetType().Name + ": " + con.ConnectionString;
    }

    /// <summary>
    /// A connection that is already open skips the DSN check and the open loop but is still traced
    /// and cached. For a closed one, the user decides through modal dialogs whether a failed open
    /// is retried; choosing Cancel rethrows the last error to the caller.
    /// </summary>
    public static void OpenAndCacheSchemaInfos(this IDbConnection con) {
      if (con == null) {
        throw new ArgumentNullException(nameof(con));
      }

      // success doubles as the loop condition below, so an open connection never enters the retry
      // loop.
      var success = con.State == ConnectionState.Open;

      if (!success) {
        // Pre-check DSN if connection string mentions one
        var connectionParts = con.ConnectionString.Split(';');
        // The prefix test is case-sensitive and the segments are not trimmed, so "dsn=x" or "
        // DSN=x" is not prechecked and goes straight to Open.
        var dsnIndex = ((IList<string>)connectionParts).IndexOf(0, t => t.StartsWith("DSN="));
        if (dsnIndex != -1) {
          // For "DSN=Sales;UID=u" this gives "Sales".
          var dsnName = connectionParts[dsnIndex].Substring("DSN=".Length);
          // A DSN missing from the registry fails at once with an error dialog and
          // MyOdbcException, without the retry loop.
          if (!OdbcDsnExists(dsnName)) {
            var msg = "Die Datenquelle " + dsnName + " existiert nicht";
            log.Error(msg);
            MessageBox.Show("Fehler beim Herstellen der Verbindung:" + Environment.NewLine + Environment.NewLine + con.ConnectionString + Environment.NewLine + con.State + Environment.NewLine + Environment.NewLine + msg,"Verbindung konnte nicht hergestellt werden",MessageBoxButtons.OK,MessageBoxIcon.Error);
            throw new MyOdbcException(msg);
          }
        }
      }

      // Retry logic for connection opening
      while (!success) {
        // Each failed Open is logged and then offered for retry. Retry loops back to Open, and any
        // other choice rethrows the caught exception with its original stack.
        try {
          con.Open();
          success = true;
        } catch (Exception ex) {
          log.Error("Fehler beim Herstellen der Verbindung", ex);
          // An ODBC exception can carry several error records, and each one is logged on its own
          // line with its SQLState and native code.
          if (ex is OdbcException odbcEx) {
            log.Error("OdbcException", ex);
            log.Error("\tMessage = " + odbcEx.Message);
            log.Error("\tErrorCode = " + odbcEx.ErrorCode.ToString(CultureInfo.InvariantCulture));
            foreach (OdbcError odbcEr in odbcEx.Errors) {
              log.Error("\tError = " + odbcEr.SQLState + " " + odbcEr.NativeError.ToString(CultureInfo.InvariantCulture) + " " + odbcEr.Message);
            }
            log.Error("\tTargetSite = " + odbcEx.TargetSite.ToString());
            if (odbcEx.InnerException != null) {
              log.Error("\tInner Exception = " + odbcEx.InnerException.Message);
            }
          }
          // The dialog shows the connection string, the current state and the error message, and
          // asks whether to try again.
          var result = MessageBox.Show("Fehler beim Herstellen der Verbindung:" + Environment.NewLine + Environment.NewLine + con.ConnectionString + Environment.NewLine + con.State + Environment.NewLine + Environment.NewLine + ex.Message + Environment.NewLine + Environment.NewLine + "Nochmals versuchen?","Verbindung konnte nicht hergestellt werden",MessageBoxButtons.RetryCancel,MessageBoxIcon.Error);
          if (result != DialogResult.Retry) {
            throw;
          }
        }
      }

      // isNewKey is discarded; only the stable id is logged, next to the connection string with
      // its password masked.
      if (TraceConnections && log.IsDebugEnabled) {
        var id = IDGenerator.GetId(con, out var isNewKey);
        log.Debug(string.Format(CultureInfo.InvariantCulture, "{0}: {1} opened", id, WithoutPassword(con.ConnectionString)));
      }

      // Caching happens only once the connection is open, which CacheSchemaInfos requires.
      CacheSchemaInfos(con);
    }

    /// <summary>
    /// Replaces the values of the PWD and Password keys with asterisks. DbConnectionStringBuilder
    /// looks up keys case-insensitively, so "pwd" is masked too. A string the builder cannot parse
    /// gives an empty string, so that trace line then shows no connection details.
    /// </summary>
    private static string WithoutPassword(string connectionString) {
      try {
        var builder = new DbConnectionStringBuilder { ConnectionString = connectionString };
        foreach (var key in new[] { "PWD", "Password" }) {
          if (builder.ContainsKey(key)) {
            builder[key] = "*****";
          }
        }
        return builder.ConnectionString;
      } catch (ArgumentException) {
        return string.Empty;
      }
    }

    /// <summary>
    /// Does nothing for a closed connection or a key that is already cached. Only DbConnection
    /// subclasses can be asked for GetSchema, so other IDbConnection types stay uncached and the
    /// dialect helpers fall back to their defaults for them.
    /// </summary>
    public static void CacheSchemaInfos(this IDbConnection con) {
      if (con == null) {
        throw new ArgumentNullException(nameof(con));
      }

      if (con.State != ConnectionState.Open) {
        return;
      }

      // Because the first cached table wins, a later connection with the same type and connection
      // string reuses it without querying the server.
      var key = GetKeyName(con);
      if (DataSourceInformation.ContainsKey(key)) {
        return;
      }

      if (con is DbConnection dbCon) {
        // This runs a live GetSchema call, so it must happen while the connection is open, which
        // the state check above ensures.
        DataSourceInformation[key] = new DataSourceInformationCache(dbCon.GetSchema(DbMetaDataCollectionNames.DataSourceInformation));
      }
    }

    /// <summary>
    /// Reads the IdentifierCase column of the first cached row. It returns Unknown when nothing is
    /// cached or the table has no rows, and it never fills the cache itself.
    /// </summary>
    public static IdentifierCase GetIdentifierCase(this IDbConnection con) {
      return DataSourceInformation.TryGetValue(GetKeyName(con), out var dsic) && dsic.DataSourceInformation.Rows.Count > 0
               ? (IdentifierCase)dsic.DataSourceInformation.Rows[0][DbMetaDataColumnNames.IdentifierCase]
               : IdentifierCase.Unknown;
    }

    /// <summary>
    /// Returns the SQL function used to upper-case a value. When the source compares identifiers
    /// case-insensitively and the name is for a comparison, it returns "" so the caller can leave
    /// the value unwrapped. "UPPER" is returned only for SQL Server with a cached table; every
    /// other case, including a SqlConnection that is not cached yet, gets "UCASE".
    /// </summary>
    public static string GetFunctionNameUpper(this IDbConnection con, bool forComparisons = true) {
      if (con == null) {
        throw new ArgumentNullException(nameof(con));
      }
      if (DataSourceInformation.TryGetValue(GetKeyName(con), out var dsic) && dsic.DataSourceInformation.Rows.Count > 0) {
        var idCase = (IdentifierCase)dsic.DataSourceInformation.Rows[0][DbMetaDataColumnNames.IdentifierCase];
        if (idCase == IdentifierCase.Insensitive && forComparisons) {
          return string.Empty;
        }
        if (con.IsSqlServer()) {
          return "UPPER";
        }
      }
      return "UCASE";
    }

    /// <summary>
    /// Unlike the upper-case variant, this checks IsSqlServer even when nothing is cached, so a
    /// SqlConnection always gets "LOWER". GetIdentifierCase runs first, so on a non-SqlConnection
    /// that is not yet cached the first call sees Unknown and cannot return "", even though
    /// IsSqlServer may cache it afterwards.
    /// </summary>
    public static string GetFunctionNameLower(this IDbConnection con, bool forComparisons = true) {
      if (con == null) {
        throw new ArgumentNullException(nameof(con));
      }

      if (con.GetIdentifierCase() == IdentifierCase.Insensitive && forComparisons) {
        return string.Empty;
      }

      if (con.IsSqlServer()) {
        return "LOWER";
      }

      return "LCASE";
    }

    /// <summary>
    ///   Try to connect to an ODBC DB
    /// </summary>
    public static OdbcConnection ConnectOdbc(string db, string user, string password) {
      // Opens directly: there is no DSN precheck, no retry dialog and no schema caching, and the
      // caller owns the open connection it gets back. Only DbException and NotSupportedException
      // are logged before being rethrown; other exceptions propagate without a log entry.
      try {
        var con = new OdbcConnection("DSN=" + db + ";UID=" + user + ";PWD=" + password + ";");
        con.Open();
        return con;
      } catch (Exception ex) when (ex is DbException or NotSupportedException) {
        log.Error(ex.Message, ex);
        throw;
      }
    }

    /// <summary>
    /// A 4-byte pointer gives 32 and an 8-byte pointer gives 64, the only two keys in the registry
    /// path dictionaries below.
    /// </summary>
    private static int GetApplicatonBits() => IntPtr.Size * 8;

    /// <summary>
    /// Chooses the registry path for the DSN list by process bitness: both use the plain key,
    /// which Windows redirects to the Wow6432Node one for a 32-bit process on a 64-bit system.
    /// </summary>
    private static readonly Lazy<ImmutableDictionary<int, string>> mOdbcIniRegPath =
      new(() => ImmutableDictionary<int, string>.Empty.Add(32, "Software\\ODBC\\ODBC.INI\\").Add(64, "Software\\ODBC\\ODBC.INI\\"));
    public static ImmutableDictionary<int, string> OdbcIniRegPath => mOdbcIniRegPath.Value;

    /// <summary>
    /// For the driver list, a 32-bit process gets the plain key and a 64-bit process gets the
    /// Wow6432Node key.
    /// </summary>
    private static readonly Lazy<ImmutableDictionary<int, string>> mOdbcInstIniRegPath =
      new(() => ImmutableDictionary<int, string>.Empty.Add(32, "Software\\ODBC\\ODBCINST.INI\\").Add(64, "Software\\Wow6432Node\\ODBC\\ODBCINST.INI\\"));
    public static ImmutableDictionary<int, string> OdbcInstIniRegPath => mOdbcInstIniRegPath.Value;

    /// <summary>
    /// True when the DSN name appears as a value under ODBC Data Sources, first in the machine hive
    /// for the process bitness and then in the current user hive. Only whether the value exists is
    /// checked; its data is not read.
    /// </summary>
    public static bool OdbcDsnExists(string dsnName) {
      RegistryKey rk = null;
      RegistryKey rkCurrentUser = null;
      try {
        int appBits = GetApplicatonBits();
        rk = Registry.LocalMachine.OpenSubKey(OdbcIniRegPath[appBits] + "ODBC Data Sources");
        // A missing machine key and a missing value are handled the same way: both fall through to
        // the user hive.
        if (rk == null || rk.GetValue(dsnName) == null) {
          rkCurrentUser = Registry.CurrentUser.OpenSubKey("SOFTWARE\\ODBC\\ODBC.INI\\ODBC Data Sources");
          if (rkCurrentUser == null || rkCurrentUser.GetValue(dsnName) == null) {
            return false;
          }
        }
        return true;
      } catch (Exception ex) when (ex is ArgumentNullException or
                                          ArgumentException or
                                          ObjectDisposedException or
                                          SecurityException or
                                          IOException or
                                          UnauthorizedAccessException) {
        // The listed registry and permission errors count as "DSN not found" rather than escaping
        // to the caller.
        return false;
      } finally {
        // Both keys are closed on every path, including the early false return.
        rk?.Close();
        rkCurrentUser?.Close();
      }
    }

    /// <summary>
    /// Convenience overload that packs the separate values into SqlServerConnectionOptions.
    /// </summary>
    public static SqlConnection ConnectSqlServer(string server, string db, string user, string pw, bool trustedConnection, bool throwExceptions)
      => ConnectSqlServer(new SqlServerConnectionOptions(server, db, user, pw, trustedConnection), throwExceptions);

    /// <summary>
    ///   Connects to the sql server and if throwException == true throws an exception if something goes wrong
    /// </summary>
    public static SqlConnection ConnectSqlServer(SqlServerConnectionOptions options, bool throwExceptions) {
      // Opening goes through OpenAndCacheSchemaInfos, so a failure shows the retry dialog before
      // this catch is reached. With throwExceptions false, any exception, including the user
      // choosing Cancel, becomes a null return.
      try {
        var sqlConn = new SqlConnection(options.GetConnectionString());
        OpenAndCacheSchemaInfos(sqlConn);
        return sqlConn;
      } catch {
        if (throwExceptions) {
          throw;
        }
        return null;
      }
    }

    /// <summary>
    /// Looks for the DSN's own registry key in three places, in this order: the machine hive under
    /// WOW6432Node, the user hive, and the plain machine hive. The first key that exists is used.
    /// User and password come from the arguments, not the registry.
    /// </summary>
    public static Option<SqlServerConnectionOptions> GetSqlServerOptionsFromOdbcDataSource(string odbcDSN, string user, string password) {
      RegistryKey rk = null;
      try {
        if (rk == null) {
          rk = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\WOW6432Node\ODBC\ODBC.INI\" + odbcDSN);
        }
      } catch (SecurityException) {
        // A SecurityException counts as "not here", so the search moves on to the next location
        // instead of failing.
        rk = null;
      }
      try {
        if (rk == null) {
          rk = Registry.CurrentUser.OpenSubKey(@"Software\ODBC\ODBC.INI\" + odbcDSN);
        }
      } catch (SecurityException) {
        rk = null;
      }
      try {
        if (rk == null) {
          rk = Registry.LocalMachine.OpenSubKey("SOFTWARE\\ODBC\\ODBC.INI\\" + odbcDSN);
        }
      } catch (SecurityException) {
        rk = null;
      }
      if (rk == null) {
        return None.Value;
      }
      try {
        // A missing Server or Database value becomes "". A trusted connection is used only when
        // Trusted_Connection equals "yes", ignoring case, and a missing value counts as "no".
        return new SqlServerConnectionOptions((string)rk.GetValue("Server", ""), (string)rk.GetValue("Database", ""), user, password, string.Equals("yes", (string)rk.GetValue("Trusted_Connection", "no"), StringComparison.OrdinalIgnoreCase));
      } catch (Exception ex) when (ex is SecurityException or IOException or UnauthorizedAccessException) {
        return None.Value;
      }
    }

    /// <summary>
    ///   Executes a query and returns the number of affected rows, -1 in case of an exception
    /// </summary>
    public static int ExecuteNonQuery(this IConnectionWithTransaction con, string query, IEnumerable<DBParameterValue> parameters = null) {
      // Same as the overload below, with the exception discarded.
      return con.ExecuteNonQuery(query, out _, parameters);
    }

    /// <summary>
    ///   Executes a query and returns the number of affected rows, -1 and in case of an exception the exception
    /// </summary>
    public static int ExecuteNonQuery(this IConnectionWithTransaction con, string query, out Exception exception, IEnumerable<DBParameterValue> parameters = null) {
      // A blank or whitespace query is rejected with ArgumentNullException, not ArgumentException.
      if (con == null) {
        throw new ArgumentNullException(nameof(con));
      }
      if (string.IsNullOrWhiteSpace(query)) {
        throw new ArgumentNullException(nameof(query));
      }

      exception = null;

      // Only InvalidCastException and DbException become -1; other exception types propagate. Some
      // providers, SqlClient among them, also return -1 for statements that report no row count,
      // so a -1 by itself does not mean failure: check the exception output.
      try {
        using IDbCommand com = con.CreateCommand();
        com.CommandText = query;
        if (parameters != null) {
          com.AddParameters(parameters);
        }
        return com.ExecuteNonQuery();
      } catch (Exception ex) when (ex is InvalidCastException or DbException) {
        // The log entry holds the query text and the parameters serialized as JSON, which shows as
        // "null" when no parameters were given.
        log.Warn("Fehler beim Ausführen von Query " + query + " mit Parametern " + JsonConvert.SerializeObject(parameters), ex);
        exception = ex;
        return -1;
      }
    }

    /// <summary>
    ///   Loads the first column of the first row of the given query
    /// </summary>
    public static bool LoadStringFromDB(this IConnectionWithTransaction con, string query, out string result, IEnumerable<DBParameterValue> parameters = null, string defaultValue = "", string nullValue = "") {
      // Returns false only when a caught exception occurs. A query with no rows still returns
      // true, with result left at defaultValue. Both defaults are "", so to tell "no row" from
      // "NULL value" pass different values, for example defaultValue "-" and nullValue "".
      if (con == null) {
        throw new ArgumentNullException(nameof(con));
      }
      if (string.IsNullOrWhiteSpace(query)) {
        throw new ArgumentNullException(nameof(query));
      }

      // Set before the try so that both the failure path and the no-row path leave result at
      // defaultValue.
      result = defaultValue;

      try {
        using (var com = con.CreateCommand()) {
          com.CommandText = query;
          if (parameters != null) {
            com.AddParameters(parameters);
          }
          using (var dr = com.ExecuteReader()) {
            if (dr.Read()) {
              result = dr.GetAsString(0, nullValue);
              return true;
            }
          }
        }
        // if the result returns no rows, we still return true, because it was successful
        return true;
      } catch (Exception ex) when (ex is InvalidCastException or DbException) {
        log.Warn("Fehler beim Auslesen eines Strings mit dem Query " + query + " mit Parametern " + JsonConvert.SerializeObject(parameters), ex);
        return false;
      }
    }

    /// <summary>
    ///   Loads a list of strings from the first column of a query
    /// </summary>
    public static List<string> LoadStringListFromDB(this IConnectionWithTransaction con, string query, IEnumerable<DBParameterValue> parameters = null, string nullValue = "") {
      if (con == null) {
        throw new ArgumentNullException(nameof(con));
      }
      if (string.IsNullOrWhiteSpace(query)) {
        throw new ArgumentNullException(nameof(query));
      }

      // Rows are added in reader order, one string per row from the first column.
      var result = new List<string>();
      
      try {
        using (var com = con.CreateCommand()) {
          com.CommandText = query;
          if (parameters != null) {
            com.AddParameters(parameters);
          }
          using (var dr = com.ExecuteReader()) {
            while (dr.Read()) {
              result.Add(dr.GetAsString(0, nullValue));
            }
          }
        }
        return result;
      } catch (Exception ex) when (ex is InvalidCastException or DbException) {
        log.Warn("Fehler beim Auslesen einer String-Liste mit dem Query " + query + " mit Parametern " + JsonConvert.SerializeObject(parameters), ex);
        // On failure the rows read so far are returned. A partial list therefore looks like a full
        // one and is visible only in the log.
        return result;
      }
    }

    /// <summary>
    ///   Loads the first row of the given query
    /// </summary>
    public static Option<TTuple> LoadTupleFromDB<TTuple>(this IConnectionWithTransaction con, string query, IEnumerable<DBParameterValue> parameters, Func<IDataReader, TTuple> readItem) {
      if (con == null) {
        throw new ArgumentNullException(nameof(con));
      }
      if (string.IsNullOrWhiteSpace(query)) {
        throw new ArgumentNullException(nameof(query));
      }
      if (readItem == null) {
        throw new ArgumentNullException(nameof(readItem));
      }

      // Only DbException is caught here. An InvalidCastException or any other exception thrown by
      // readItem reaches the caller, unlike in the scalar loaders.
      try {
        using (var com = con.CreateCommand()) {
          com.CommandText = query;
          if (parameters != null) {
            com.AddParameters(parameters);
          }
          using (var dr = com.ExecuteReader()) {
            if (dr.Read()) {
              return readItem(dr);
            }
          }
        }
        // No row and a caught DbException both give None, so the two cannot be told apart from the
        // result.
        return None.Value;
      } catch (DbException ex) {
        log.Warn("Fehler beim Auslesen eines " + typeof(TTuple).Name + " mit dem Query " + query + " mit Parametern " + JsonConvert.SerializeObject(parameters), ex);
        return None.Value;
      }
    }

    /// <summary>
    ///   Loads the rows of the given query within the given range
    /// </summary>
    public static List<T> LoadListFromDB<T>(this IConnectionWithTransaction con, string query, IEnumerable<DBParameterValue> parameters, Func<IDataReader, T> readItem, Range<int> range = null) {
      if (con == null) {
        throw new ArgumentNullException(nameof(con));
      }
      if (string.IsNullOrWhiteSpace(query)) {
        throw new ArgumentNullException(nameof(query));
      }
      if (readItem == null) {
        throw new ArgumentNullException(nameof(readItem));
      }

      // With no range given, every row is read.
      if (range == null) {
        range = Collections.Range.Create(0, int.MaxValue);
      }

      var result = new List<T>();
      try {
        using (var com = con.CreateCommand()) {
          com.CommandText = query;
          if (parameters != null) {
            com.AddParameters(parameters);
          }
          using (var dr = com.ExecuteReader()) {
            var index = 0;
            // Rows with indexes from Start through End inclusive are mapped by readItem. With
            // Start 2 and End 4, rows 0 and 1 are skipped, rows 2, 3 and 4 are added, and the loop
            // stops right after row 4 without reading further. If End is less than Start, the loop
            // stops at End with nothing added.
            while (dr.Read()) {
              if (index >= range.Start) {
                result.Add(readItem(dr));
              }
              if (index >= range.End) {
                break;
              }
              index++;
            }
          }
        }
        return result;
      } catch (DbException ex) {
        log.Warn("Fehler beim Auslesen einer " + typeof(T).Name + "-Liste mit dem Query " + query + " mit Parametern " + JsonConvert.SerializeObject(parameters), ex);
        // As with the string list, a failure partway through returns the items read so far.
        return result;
      }
    }

    /// <summary>
    ///   Loads the first column of the first row of the given query
    /// </summary>
    public static bool LoadIntFromDB(this IConnectionWithTransaction con, string query, out int result, int defaultValue = 0, int nullValue = 0, IEnumerable<DBParameterValue> parameters = null) {
      // Works like LoadStringFromDB: true for success with or without a row, false only for a
      // caught InvalidCastException or DbException, and a NULL first column gives nullValue
      // through GetAsInteger.
      if (con == null) {
        throw new ArgumentNullException(nameof(con));
      }
      if (string.IsNullOrWhiteSpace(query)) {
        throw new ArgumentNullException(nameof(query));
      }

      result = defaultValue;

      try {
        using (var com = con.CreateCommand()) {
          com.CommandText = query;
          if (parameters != null) {
            com.AddParameters(parameters);
          }
          using (var dr = com.ExecuteReader()) {
            if (dr.Read()) {
              result = dr.GetAsInteger(0, nullValue);
              return true;
            }
          }
        }
        // if the result returns no rows, we still return true, because it was successful
        return true;
      } catch (Exception ex) when (ex is InvalidCastException or DbException) {
        log.Warn("Fehler beim Auslesen eines Integers mit dem Query " + query + " mit Parametern " + JsonConvert.SerializeObject(parameters), ex);
        return false;
      }
    }

    /// <summary>
    ///   Loads the first column of the first row of the given query
    /// </summary>
    public static bool LoadLongFromDB(this IConnectionWithTransaction con, string query, out long result, long defaultValue = 0, long nullValue = 0, IEnumerable<DBParameterValue> parameters = null) {
      // The long version of the same pattern, reading through GetAsLong.
      if (con == null) {
        throw new ArgumentNullException(nameof(con));
      }
      if (string.IsNullOrWhiteSpace(query)) {
        throw new ArgumentNullException(nameof(query));
      }

      result = defaultValue;
      try {
        using (var com = con.CreateCommand()) {
          com.CommandText = query;
          if (parameters != null) {
            com.AddParameters(parameters);
          }
          using (var dr = com.ExecuteReader()) {
            if (dr.Read()) {
              result = dr.GetAsLong(0, nullValue);
              return true;
            }
          }
        }
        // if the result returns no rows, we still return true, because it was successful
        return true;
      } catch (Exception ex) when (ex is InvalidCastException or DbException) {
        log.Warn("Fehler beim Auslesen eines Integers mit dem Query " + query + " mit Parametern " + JsonConvert.SerializeObject(parameters), ex);
        return false;
      }
    }

    /// <summary>
    ///   Loads the first column of the first row of the given query
    /// </summary>
    public static bool LoadDecimalFromDB(this IConnectionWithTransaction con, string query, out decimal result, decimal defaultValue = 0m, decimal nullValue = 0m, IEnumerable<DBParameterValue> parameters = null) {
      // The decimal version of the same pattern, reading through GetAsDecimal.
      if (con == null) {
        throw new ArgumentNullException(nameof(con));
      }
      if (string.IsNullOrWhiteSpace(query)) {
        throw new ArgumentNullException(nameof(query));
      }

      result = defaultValue;
      try {
        using (var com = con.CreateCommand()) {
          com.CommandText = query;
          if (parameters != null) {
            com.AddParameters(parameters);
          }
          using (var dr = com.ExecuteReader()) {
            if (dr.Read()) {
              result = dr.GetAsDecimal(0, nullValue);
              return true;
            }
          }
        }
        // if the result returns no rows, we still return true, because it was successful
        return true;
      } catch (Exception ex) when (ex is InvalidCastException or DbException) {
        log.Warn("Fehler beim Auslesen eines Decimals mit dem Query " + query + " mit Parametern " + JsonConvert.SerializeObject(parameters), ex);
        return false;
      }
    }

    /// <summary>
    ///   Loads the first column of the first row of the given query
    /// </summary>
    public static int LoadIntFromDB(this IConnectionWithTransaction con, string query, int defaultValue = 0, int nullValue = 0, IEnumerable<DBParameterValue> parameters = null) {
      if (con == null) {
        throw new ArgumentNullException(nameof(con));
      }
      if (string.IsNullOrWhiteSpace(query)) {
        throw new ArgumentNullException(nameof(query));
      }

      // A failure and an empty result both give defaultValue, because result already holds
      // defaultValue on the failure path.
      return con.LoadIntFromDB(query, out var result, defaultValue, nullValue, parameters) ? result : defaultValue;
    }

    /// <summary>
    ///   Loads an optional integer
    /// </summary>
    public static Option<int> LoadOptionalIntFromDB(this IConnectionWithTransaction con, string query, int defaultValue = 0, int nullValue = 0, IEnumerable<DBParameterValue> parameters = null) {
      if (con == null) {
        throw new ArgumentNullException(nameof(con));
      }
      if (string.IsNullOrWhiteSpace(query)) {
        throw new ArgumentNullException(nameof(query));
      }

      // None appears only on failure. A query with no rows gives defaultValue wrapped as a value;
      // with the default of 0 that is Some(0), not None.
      return con.LoadIntFromDB(query, out var result, defaultValue, nullValue, parameters) ? result : None.Value;
    }

    public static long LoadLongFromDB(this IConnectionWithTransaction con, string query, long defaultValue = 0, long nullValue = 0, IEnumerable<DBParameterValue> parameters = null) {
      if (con == null) {
        throw new ArgumentNullException(nameof(con));
      }
      if (string.IsNullOrWhiteSpace(query)) {
        throw new ArgumentNullException(nameof(query));
      }

      // As with the int overload, a failure and an empty result both yield defaultValue.
      return con.LoadLongFromDB(query, out var result, defaultValue, nullValue, parameters) ? result : defaultValue;
    }

    public static Option<long> LoadOptionalLongFromDB(this IConnectionWithTransaction con, string query, long defaultValue = 0, long nullValue = 0, IEnumerable<DBParameterValue> parameters = null) {
      if (con == null) {
        throw new ArgumentNullException(nameof(con));
      }
      if (string.IsNullOrWhiteSpace(query)) {
        throw new ArgumentNullException(nameof(query));
      }

      // None appears only on failure; a query with no rows gives defaultValue as a present value.
      return con.LoadLongFromDB(query, out var result, defaultValue, nullValue, parameters) ? result : None.Value;
    }

    public static decimal LoadDecimalFromDB(this IConnectionWithTransaction con, string query, decimal defaultValue = 0m, decimal nullValue = 0m, IEnumerable<DBParameterValue> parameters = null) {
      if (con == null) {
        throw new ArgumentNullException(nameof(con));
      }
      if (string.IsNullOrWhiteSpace(query)) {
        throw new ArgumentNullException(nameof(query));
      }

      // A failure and an empty result both yield defaultValue.
      return con.LoadDecimalFromDB(query, out var result, defaultValue, nullValue, parameters) ? result : defaultValue;
    }

    public static Option<decimal> LoadOptionalDecimalFromDB(this IConnectionWithTransaction con, string query, decimal defaultValue = 0m, decimal nullValue = 0m, IEnumerable<DBParameterValue> parameters = null) {
      if (con == null) {
        throw new ArgumentNullException(nameof(con));
      }
      if (string.IsNullOrWhiteSpace(query)) {
        throw new ArgumentNullException(nameof(query));
      }

      // None appears only on failure; a query with no rows gives defaultValue as a present value.
      return con.LoadDecimalFromDB(query, out var result, defaultValue, nullValue, parameters) ? result : None.Value;
    }

    public static bool IsSqlServer(this QueryBuilderOptions options) {
      // Passes the options' connection on to the IDbConnection check.
      return (options ?? throw new ArgumentNullException(nameof(options))).Connection.IsSqlServer();
    }

    public static bool IsSqlServer(this IConnectionWithTransaction con) {
      // Passes the wrapped connection on to the IDbConnection check.
      return (con ?? throw new ArgumentNullException(nameof(con))).Connection.IsSqlServer();
    }

    /// <summary>
    /// A SqlConnection is recognised by type alone. Any other connection, for example ODBC to SQL
    /// Server, is cached first if it is open, then matched on a product name containing "SQL
    /// Server", ignoring case. A closed connection that is not cached gives false.
    /// </summary>
    public static bool IsSqlServer(this IDbConnection con) {
      if (con is SqlConnection) {
        return true;
      }

      var result = false;
      con.CacheSchemaInfos();
      if (DataSourceInformation.TryGetValue(GetKeyName(con), out var dsic) && dsic.DataSourceInformation.Rows.Count > 0) {
        result = ((string)dsic.DataSourceInformation.Rows[0][DbMetaDataColumnNames.DataSourceProductName]).Contains("SQL Server", StringComparison.OrdinalIgnoreCase);
      }

      return result;
    }

    /// <summary>
    /// Same product-name test on a DataSourceInformation table that is already loaded. An empty
    /// table gives false.
    /// </summary>
    internal static bool IsSqlServer(this DataTable dt) => dt.Rows.Count > 0 &&
                                                           ((string)dt.Rows[0][DbMetaDataColumnNames.DataSourceProductName]).Contains("SQL Server", StringComparison.OrdinalIgnoreCase);

    /// <summary>
    ///   Returns true if the table exists, another value otherwise
    /// </summary>
    public static bool TableExists(this IConnectionWithTransaction con, string tableName, bool checkSynonyms = true) {
      // Passes the wrapped transaction so the probe commands run inside the caller's transaction,
      // which providers such as SqlClient require while a transaction is pending.
      return con == null
               ? throw new ArgumentNullException(nameof(con))
               : string.IsNullOrWhiteSpace(tableName)
                 ? throw new ArgumentNullException(nameof(tableName))
                 : con.Connection.TableExists(tableName, con.Transaction, checkSynonyms);
    }

    /// <summary>
    /// Per connection string: true means the information_schema query has worked, false means the
    /// probe fallback is used from then on, and no entry means information_schema is tried first.
    /// </summary>
    private static readonly Dictionary<string, bool> DbHasInformationSchemaTable = new();

    /// <summary>
    /// Allows only word characters, dot, $, #, square brackets, double quotes and backticks. For
    /// example "dbo.[Orders]" passes, while "[Order Details]" fails because of the space, so the
    /// fallback probe returns false for it without querying.
    /// </summary>
    private static readonly Regex PlainIdentifierRegex = new(@"^[\w.$#\[\]""`]+$");

    private static bool IsPlainIdentifier(string name) => PlainIdentifierRegex.IsMatch(name);

    /// <summary>
    ///   Returns true if the table exists, another value otherwise
    /// </summary>
    public static bool TableExists(this IDbConnection con, string tableName, IDbTransaction transaction, bool checkSynonyms = true) {
      if (con == null) {
        throw new ArgumentNullException(nameof(con));
      }
      if (string.IsNullOrWhiteSpace(tableName)) {
        throw new ArgumentNullException(nameof(tableName));

      }

      // One command is reused for both strategies, so its parameters are cleared before the probe.
      using var com = con.CreateCommand();
      com.Transaction = transaction;

      // Criteria DB does not support information_schema.tables
      if (con is OdbcConnection odbcCon && odbcCon.Driver.SafeStartsWith("crioceng", StringComparison.OrdinalIgnoreCase)) {
        DbHasInformationSchemaTable[con.ConnectionString] = false;
        if (log.IsDebugEnabled) {
          log.Debug("using fallback for TableExists from now on because Criteria DB does not support information_schema.tables");
        }
      }

      // The information_schema query runs when this connection string has no entry yet or its
      // entry is true.
      if (!DbHasInformationSchemaTable.TryGetValue(con.ConnectionString, out var dbHasInformationSchemaTable) || dbHasInformationSchemaTable) {
        try {
          com.CommandText = "SELECT COUNT(*) FROM information_schema.tables WHERE table_name = ?";
          com.AddParameter(tableName);
          // Only a count of exactly 1 means the table was found. A count of 0, or of 2 or more
          // when the name exists in several schemas, gives false here, and then synonyms are
          // checked if requested.
          var exists = Convert.ToInt32(com.ExecuteScalar(), CultureInfo.InvariantCulture) == 1;
          if (!exists && checkSynonyms) {
            exists = SynonymExists(con, tableName, transaction);
          }
          dbHasInformationSchemaTable = true;
          DbHasInformationSchemaTable[con.ConnectionString] = true;
          return exists;
        } catch (Exception ex) {
          if (log.IsDebugEnabled) {
            log.Debug("using fallback for TableExists from now on because " + ex.Message);
          }
          dbHasInformationSchemaTable = false;
          DbHasInformationSchemaTable[con.ConnectionString] = false;
        }
      }
      com.Parameters.Clear();
      if (!IsPlainIdentifier(tableName)) {
        return false;
      }
      // The WHERE 1 = 0 query returns no rows, so a successful execution only shows that the name
      // resolves and can be read. A missing table, a missing permission or a syntax error all give
      // false.
      com.CommandText = "SELECT 1 FROM " + tableName + " WHERE 1 = 0";
      try {
        // The reader is disposed at once; only whether execution succeeds matters.
        using (com.ExecuteReader()) { return true; }
      } catch {
        return false;
      }
    }

    /// <summary>
    ///   Returns true if a synonym with the given name exists
    /// </summary>
    public static bool SynonymExists(this IDbConnection con, string synonymName, IDbTransaction transaction) {
      // Checks synonyms only on SQL Server; every other source gives false without a query.
      if (con == null) {
        throw new ArgumentNullException(nameof(con));
      }
      if (string.IsNullOrWhiteSpace(synonymName)) {
        throw new ArgumentNullException(nameof(synonymName));
      }
      if (!con.IsSqlServer()) {
        return false;
      }

      using var com = con.CreateCommand();
      com.Transaction = transaction;
      try {
        com.CommandText = "SELECT COUNT(*) FROM sys.synonyms WHERE name = ?";
        com.AddParameter(synonymName);
        // The name is compared with the unqualified synonym name, so a value such as "dbo.x" does
        // not match. As with tables, only a count of exactly 1 gives true, and any exception gives
        // false.
        var exists = Convert.ToInt32(com.ExecuteScalar(), CultureInfo.InvariantCulture) == 1;
        return exists;
      } catch (Exception) {
        return false;
      }
    }

    public static bool MatchesDataSourceProductName(this DatabaseManagementSystem dbms, IConnectionWithTransaction con) {
      // Passes the wrapped connection on to the IDbConnection overload.
      return dbms.MatchesDataSourceProductName(con.Connection);
    }

    /// <summary>
    /// Only consults the cache and never fills it, so an uncached connection gives false for every
    /// database system.
    /// </summary>
    public static bool MatchesDataSourceProductName(this DatabaseManagementSystem dbms, IDbConnection con) {
      var result = false;
      if (DataSourceInformation.TryGetValue(GetKeyName(con), out var dsic)) {
        result = dbms.MatchesDataSourceProductName(dsic.DataSourceInformation);
      }

      return result;
    }

    /// <summary>
    /// An empty DataSourceInformation table gives false; otherwise only the first row is tested.
    /// </summary>
    public static bool MatchesDataSourceProductName(this DatabaseManagementSystem dbms, DataTable dataTable) => dataTable.Rows.Count > 0 &&
                                                                                                                dbms.MatchesDataSourceProductName(dataTable.Rows[0]);

    /// <summary>
    /// Reads the product name column from the row and passes it to the string overload.
    /// </summary>
    public static bool MatchesDataSourceProductName(this DatabaseManagementSystem dbms, DataRow dataRow) =>
      MatchesDataSourceProductName(dbms, (string)dataRow[DbMetaDataColumnNames.DataSourceProductName]);

    /// <summary>
    /// Case-insensitive IsMatch: the pattern only has to match somewhere in the product name unless
    /// it is anchored itself.
    /// </summary>
    public static bool MatchesDataSourceProductName(this DatabaseManagementSystem dbms, string dataSourceProductName) => Regex.IsMatch(dataSourceProductName, dbms.OdbcDataSourceProductNameRegex, RegexOptions.IgnoreCase);

    /// <summary>
    /// Decides whether a field or property maps to a column for the given version and flags. A
    /// field starts as included and a property as excluded. A field holding a non-byte array
    /// returns false at once, before any attribute is read, so no attribute can include it. Methods
    /// and other member kinds are always excluded.
    /// </summary>
    public static bool IsDatabaseColumn(this MemberInfo mi, int version, int flags) {
      bool result;
      if (mi is FieldInfo fi) {
        result = true;
        if (fi.FieldType.IsArray) {
          if (fi.FieldType.GetElementType() != typeof(byte)) { // kein binary Feld
            return false;
          }
        }
      } else if (mi is PropertyInfo pi) {
        result = false;
        if (pi.PropertyType.IsArray) {
          if (pi.PropertyType.GetElementType() != typeof(byte)) { // bei binary Feldern nicht
            result = false;
          }
        }
        if (pi.GetIndexParameters().Length != 0) {
          result = false;
        }
      } else {
        return false;
      }

      // An explicit IsDatabaseColumnAttribute replaces the default in either direction.
      var dbFormAttr = mi.GetAttribute<IsDatabaseColumnAttribute>();
      if (dbFormAttr is not null) {
        result = dbFormAttr.IsDatabaseColumn;
      }
      // A DatabaseColumnAttribute is read after it and sets the member to included, so it
      // overrides even an IsDatabaseColumnAttribute of false, before the version and flag limits
      // apply.
      var attr = mi.GetAttribute<DatabaseColumnAttribute>();
      if (attr != null) {
        result = true;
        // Version 0 skips the window check, and a bound of 0 means no bound on that side. With
        // SinceVersion 3 and UntilVersion 5, version 2 gives false, 4 gives true and 6 gives
        // false.
        if (version != 0) {
          if (attr.SinceVersion != 0) {
            if (version < attr.SinceVersion) {
              result = false;
            }
          }
          if (attr.UntilVersion != 0) {
            if (version > attr.UntilVersion) {
              result = false;
            }
          }
        }
        // With flags 0 this check is skipped. Every RequiredFlags bit must be set in flags and no
        // ForbiddenFlags bit may be set: Required 0b011 with flags 0b111 passes, but adding
        // Forbidden 0b100 makes it fail.
        if (flags != 0) {
          bool requiredFlagsOk = true;
          bool forbiddenFlagsOk = true;
          if (attr.RequiredFlags != 0) {
            requiredFlagsOk = (attr.RequiredFlags & flags) == attr.RequiredFlags;
          }
          if (attr.ForbiddenFlags != 0) {
            forbiddenFlagsOk = (attr.ForbiddenFlags & flags) == 0;
          }
          result = result && requiredFlagsOk && forbiddenFlagsOk;
        }
      }

      return result;
    }

    /// <summary>
    ///   Emulates dbConnection.GetSchema but doesn't need a real connection (stored in DataSourceInformation)
    /// </summary>
    public static DataTable GetSchema(this IDbConnection con, string id, bool throwException) {
      // Only the DataSourceInformation collection is served from the cache, so it works without a
      // live call once cached. Every other collection goes to the live DbConnection.GetSchema,
      // which needs an open connection.
      if (con == null) {
        throw new ArgumentNullException(nameof(con));
      }
      if (id == null) {
        throw new ArgumentNullException(nameof(id));
      }

      if (id.Equals(DbMetaDataCollectionNames.DataSourceInformation, StringComparison.Ordinal) &&
          DataSourceInformation.TryGetValue(GetKeyName(con), out var dsic)) {
        return dsic.DataSourceInformation;
      }

      // A connection that is not a DbConnection either throws NotSupportedException or returns
      // null, depending on throwException.
      if (con is not DbConnection dbCon) {
        if (throwException) {
          throw new NotSupportedException("Connector " + con + " is not a derived class of DbConnection");
        }

        return null;
      }

      return dbCon.GetSchema(id);
    }

    /// <summary>
    /// Created once with the default seed and shared by RandomizeData and RandomString, so
    /// successive calls continue one random sequence.
    /// </summary>
    private static readonly Random random = new();

    /// <summary>
    /// Loads every row matched by whereStmt into memory, replaces non-key values by column type,
    /// and writes each row back with one UPDATE keyed by its original key values. whereStmt is
    /// appended as written after the table name, for example "WHERE id &gt; ?" with matching
    /// parameters, and "" selects every row.
    /// </summary>
    public static void RandomizeData(IConnectionWithTransaction con, string tableName, string whereStmt, IEnumerable<DBParameterValue> parameters, string[] skipColumns) {
      if (con == null) {
        throw new ArgumentNullException(nameof(con));
      }
      if (string.IsNullOrWhiteSpace(tableName)) {
        throw new ArgumentNullException(nameof(tableName));
      }
      if (whereStmt == null) {
        throw new ArgumentNullException(nameof(whereStmt));
      }

      // Column metadata drives both which columns are changed and which appear in the UPDATE.
      // Result columns with no match in it are neither randomized nor written back.
      var columns = TableColumnInfoList.Create(con, tableName);
      string[] columnNames = null;

      // read data in a list
      var rows = new List<object[]>();
      using (var com = con.CreateCommand()) {
        com.CommandText = "SELECT * FROM " + tableName + " " + whereStmt;
        com.AddParameters(parameters);
        using (var dr = com.ExecuteReader()) {
          // Column names come from the reader, so positions in columnNames match the positions in
          // each row array.
          columnNames = new string[dr.FieldCount];
          for (var i = 0; i < dr.FieldCount; i++) {
            columnNames[i] = dr.GetName(i);
          }

          while (dr.Read()) {
            var row = new object[dr.FieldCount];
            dr.GetValues(row);
            rows.Add(row);
          }
        }
      }

      // randomize all columns except PK columns
      for (var j = 0; j < columnNames.Length; j++) {
        var column = columns.FindColumn(columnNames[j]);
        // Key columns keep their values, because those values identify the row in the UPDATE's
        // WHERE clause.
        if (column == null || column.IsKey) {
          continue;
        }
        // Columns named in skipColumns keep their values but still appear in the SET list, so they
        // are written back unchanged. The name comparison is case-sensitive.
        if (skipColumns != null) { // in einem Update manche namentlich nicht berühren
          if (Array.IndexOf(skipColumns, column.ColumnName) != -1) {
            continue;
          }
        }
        if (column.FieldType == typeof(string)) {
          for (var i = 0; i < rows.Count; i++) {
            // A random string fills the column's full declared size.
            rows[i][j] = DBUtils.RandomString(column.ColumnSize);
          }
        }
        if (column.FieldType == typeof(short) || column.FieldType == typeof(ushort)) {
          for (var i = 0; i < rows.Count; i++) {
            // Short and ushort columns get 0 to 32766; types not listed in these branches, such as
            // dates or booleans, keep their original values.
            rows[i][j] = random.Next(32767);
          }
        }
        if (column.FieldType == typeof(byte) || column.FieldType == typeof(sbyte)) {
          for (var i = 0; i < rows.Count; i++) {
            // Byte and sbyte columns get 0 to 126.
            rows[i][j] = random.Next(127);
          }
        }
        if (column.FieldType == typeof(int) || column.FieldType == typeof(int)) {
          for (var i = 0; i < rows.Count; i++) {
            // Int columns get 0 to int.MaxValue minus one.
            rows[i][j] = random.Next(int.MaxValue);
          }
        }
        if (column.FieldType == typeof(long) || column.FieldType == typeof(ulong)) {
          for (var i = 0; i < rows.Count; i++) {
            var value = -1L;
            // Draws with the sign bit set are thrown away and drawn again, so the stored value is
            // between 0 and long.MaxValue; on average about half of all draws are rejected.
            while (value < 0) {
              var bytes = new byte[8];
              random.NextBytes(bytes);
              value = BitConverter.ToInt64(bytes, 0);
            }
            rows[i][j] = value;
          }
        }
        if (column.FieldType == typeof(decimal) || column.FieldType == typeof(double) || column.FieldType == typeof(float)) {
          for (var i = 0; i < rows.Count; i++) {
            // Integer part has precision minus scale digits and the fraction has scale digits;
            // e.g. precision 5, scale 2 gives at most 999.99.
            var leftDigits = Math.Pow(10, column.NumericPrecision - column.NumericScale);
            var rightDigits = Math.Pow(10, column.NumericScale);
            // For precision 5 and scale 2, leftDigits is 1000 and rightDigits is 100. Draws of
            // 0.4567 and 0.123 give 456 plus 12 divided by 100, which is 456.12. The stored value
            // is a double even for decimal columns.
            rows[i][j] = Math.Floor(random.NextDouble() * leftDigits) + (Math.Floor(random.NextDouble() * rightDigits) / rightDigits);
          }
        }
      }

      // set data

      using (var com = con.CreateCommand()) {
        // Both lists are built in reader column order, the same order the parameter loop below
        // uses, so each "?" lines up with its value.
        var columnsWithoutKey = new List<string>();
        var keyColumns = new List<string>();
        for (int j = 0; j < columnNames.Length; j++) {
          var column = columns.FindColumn(columnNames[j]);
          if (column != null) {
            if (column.IsKey) {
              keyColumns.Add(column.ColumnName + " = ?");
            } else {
              columnsWithoutKey.Add(column.ColumnName + " = ?");
            }
          }
        }
        // The SET placeholders come before the WHERE placeholders, which is why the row values are
        // bound before the key values for each row.
        com.CommandText = "UPDATE " + tableName + " SET " + string.Join(", ", columnsWithoutKey) + " WHERE " + string.Join(" AND ", keyColumns);

        foreach (var row in rows) {
          var rowData = new List<DBParameterValue>();
          var keyData = new List<DBParameterValue>();
          for (var j = 0; j < columnNames.Length; j++) {
            var column = columns.FindColumn(columnNames[j]);
            if (column != null) {
              if (column.IsKey) {
                keyData.Add(DBParameterValue.Create(row[j]));
              } else {
                rowData.Add(DBParameterValue.Create(row[j]));
              }
            }
          }
          // The one command is reused for every row, so the previous row's parameters are removed
          // before binding.
          com.Parameters.Clear();
          com.AddParameters(rowData);
          com.AddParameters(keyData);
          com.ExecuteNonQuery();
        }
      }
    }

    /// <summary>
    /// Each character is drawn independently from the 36 upper-case letters and digits. A length of
    /// 0 gives an empty string, and a negative length makes Enumerable.Repeat throw.
    /// </summary>
    private static string RandomString(int length) {
      return new string(Enumerable.Repeat("ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789", length).Select(s => s[random.Next(s.Length)]).ToArray());
    }

    /// <summary>
    ///   Gets the next available id for the table.
    ///   In the where statement you can update individual options
    /// </summary>
    public static int GetNextAvailableId(this IConnectionWithTransaction conCH, string tableName, string columnName, string whereStmt = "", IEnumerable<DBParameterValue> parameters = null, int defaultValue = 1) {
      // Works in two modes. Without whereStmt, MAX(column) is read and one is added in code. With
      // whereStmt, MAX(column)+1 is computed in SQL and returned as it is. Parameters are bound
      // only when whereStmt is given.
      if (conCH == null) {
        throw new ArgumentNullException(nameof(conCH));
      }
      if (string.IsNullOrWhiteSpace(tableName)) {
        throw new ArgumentNullException(nameof(tableName));
      }
      if (string.IsNullOrWhiteSpace(columnName)) {
        throw new ArgumentNullException(nameof(columnName));
      }

      var query = "SELECT MAX(" + columnName + ") FROM " + tableName;
      if (!string.IsNullOrWhiteSpace(whereStmt)) {
        query = "SELECT MAX(" + columnName + ")+1 FROM " + tableName;
      }
      using (var com = conCH.CreateCommand()) {
        com.CommandText = query;
        if (!string.IsNullOrWhiteSpace(whereStmt)) {
          com.CommandText += " " + whereStmt;
          if (parameters != null) {
            com.AddParameters(parameters);
          }
        }
        try {
          var result = 0;
          var scalar = com.ExecuteScalar();
          // NULL from an empty table or an empty match leaves result at 0, which the check below
          // then replaces.
          if (scalar != null && !DBNull.Value.Equals(scalar)) {
            result = Convert.ToInt32(scalar, CultureInfo.InvariantCulture);
          }
          // Any result of 0 or less is replaced by defaultValue before the final step.
          if (result <= 0) {
            result = defaultValue;
          }
          // Without whereStmt, a MAX of 41 returns 42, and an empty table gives 0, then
          // defaultValue 1, then 2. With whereStmt, a computed 42 is returned as is, and no
          // matching rows give defaultValue 1.
          return string.IsNullOrWhiteSpace(whereStmt) ? result + 1 : result;
        } catch (Exception ex) {
          log.Warn("error executing " + query, ex);
          // A failed query returns defaultValue as it is, without the increment.
          return defaultValue;
        }
      }
    }

    /// <summary>
    /// Tests the cached product name against each known system in a fixed order, and the first
    /// match wins, so the order matters if patterns overlap. A connection with nothing cached
    /// matches none of them and gets ArgumentException.
    /// </summary>
    public static DatabaseManagementSystem GetDatabaseManagementSystem(IConnectionWithTransaction con) {
      if (DatabaseManagementSystem.SqlServer.MatchesDataSourceProductName(con)) {
        return DatabaseManagementSystem.SqlServer;
      }
      if (DatabaseManagementSystem.Prologue.MatchesDataSourceProductName(con)) {
        return DatabaseManagementSystem.Prologue;
      }
      if (DatabaseManagementSystem.MySQL.MatchesDataSourceProductName(con)) {
        return DatabaseManagementSystem.MySQL;
      }
      if (DatabaseManagementSystem.PostgreSQL.MatchesDataSourceProductName(con)) {
        return DatabaseManagementSystem.PostgreSQL;
      }
      if (DatabaseManagementSystem.Oracle.MatchesDataSourceProductName(con)) {
        return DatabaseManagementSystem.Oracle;
      }
      if (DatabaseManagementSystem.DB2.MatchesDataSourceProductName(con)) {
        return DatabaseManagementSystem.DB2;
      }
      if (DatabaseManagementSystem.Access.MatchesDataSourceProductName(con)) {
        return DatabaseManagementSystem.Access;
      }
      throw new ArgumentException("unknown DSMS");
    }

    public static string ConvertCreateTable(IConnectionWithTransaction con, string input) {
      // Converts for the database system detected from the connection's cached product name.
      return DBUtils.ConvertCreateTable(input, GetDatabaseManagementSystem(con));
    }

    public static string ConvertCreateTable(string input, DatabaseManagementSystem targetDB) {
      // Converts for the given system by its name.
      return ConvertCreateTable(input, targetDB.Name);
    }

    /// <summary>
    /// Rewrites CREATE TABLE and CREATE INDEX text for one target, line by line with text
    /// replacements, without parsing SQL. Target names are compared ignoring case, and an empty
    /// target selects the Prologue rules. Each line is handled by one branch: the AbalSignature
    /// rules, the index rules, or the per-target table rules.
    /// </summary>
    public static string ConvertCreateTable(string input, string targetDB) {
      if (input == null) {
        throw new ArgumentNullException(nameof(input));
      }

      log.Info("ConvertCreateTable mit targetDB = " + targetDB + " für " + input);
      bool convertToSQLServerTable = targetDB.Equals(DatabaseManagementSystem.SqlServer.Name, StringComparison.OrdinalIgnoreCase);
      bool convertToPrologueTable = string.IsNullOrEmpty(targetDB) || targetDB.Equals(DatabaseManagementSystem.Prologue.Name, StringComparison.OrdinalIgnoreCase);
      bool convertToAccessTable = targetDB.Equals(DatabaseManagementSystem.Access.Name, StringComparison.OrdinalIgnoreCase);
      bool convertToAbalSignatureTable = targetDB.Equals(DatabaseManagementSystem.AbalSignature.Name, StringComparison.OrdinalIgnoreCase);
      bool convertToMySqlTable = targetDB.Equals(DatabaseManagementSystem.MySQL.Name, StringComparison.OrdinalIgnoreCase);
      bool convertToOracleTable = targetDB.Equals(DatabaseManagementSystem.Oracle.Name, StringComparison.OrdinalIgnoreCase);

      string createTable = string.Empty;
      string pre = string.Empty;
      string prevLine = string.Empty;

      // The appended newline makes sure the last statement ends with a line break, and tabs become
      // eight spaces so that the whitespace compaction below treats them like spaces.
      string inputFormat = input + Environment.NewLine;
      inputFormat = inputFormat.Replace("\t", "        ");

      bool index = false;
      int begincomment = inputFormat.IndexOf("/*");
      int endcomment = inputFormat.IndexOf("*/");
      while (begincomment != -1 && endcomment != -1 && begincomment < endcomment) {
        inputFormat = inputFormat.Substring(0, begincomment) + inputFormat.Substring(endcomment + 2); // delete comment
        begincomment = inputFormat.IndexOf("/*");
        endcomment = inputFormat.IndexOf("*/");
      }

      // das für einen create index an und für die primary keys ableisten
      var lines = inputFormat.SplitLines(true, StringSplitOptions.RemoveEmptyEntries).
                              Select(s => {
                                // Removes everything from "//" on, so "col int // note" keeps "col
                                // int ".
                                var tokenBegin = s.IndexOf("//", StringComparison.Ordinal);
                                if (tokenBegin == -1) {
                                  return s;
                                }
                                return s.SafeSubstring(0, tokenBegin); // strip inline comments
                              }).
                              Select(s => s.Replace(";", "").Trim()); // keep empty lines, because there could be multiple ; per line
      // Every semicolon has been removed and each line trimmed, so statement boundaries are no
      // longer marked in the text.
      foreach (var s in lines) {
        var line = s;
        // Collapses runs of whitespace other than line breaks inside the line into single spaces,
        // so the two-word matches below such as " not null" find their target.
        line = StrUtils.CompactInnerWhitespace(line.Trim(), @"[^\S\r\n]", " ");

        // Once an index statement is seen, the flag stays set for every remaining line of the
        // input, and those lines follow the index rules from then on.
        if (line.StartsWith("create index", StringComparison.OrdinalIgnoreCase)) {
          index = true;
        }
        if (line.StartsWith("create UNIQUE INDEX", StringComparison.OrdinalIgnoreCase)) {
          index = true;
        }

        // The AbalSignature target replaces types with single symbols: smallint becomes %, tinyint
        // becomes #, numeric and decimal become =, char and varchar become $, and integer becomes
        // "=(10,0)". Colons are removed, and the whole result is later compacted.
        if (convertToAbalSignatureTable) {
          line = line.Replace(":", "");

          // A CREATE line turns into an opening bracket.
          if (line.StartsWith("create ", StringComparison.OrdinalIgnoreCase)) {
            line = "[";
          }
          if (line.StartsWith("(", StringComparison.Ordinal)) {
            // pre and prevLine hold the output and the line from the previous iteration, so this
            // rewrites the previous column line without its last character (its trailing comma)
            // and closes the bracket; prevLine being empty here makes Substring throw.
            createTable = pre + prevLine.Substring(0, prevLine.Length - 1) + "]," + Environment.NewLine;
          }
          // A primary key line or a line starting with # is dropped, and the previous line is
          // written again without its last character.
          if (line.StartsWith("primary ", StringComparison.OrdinalIgnoreCase) || line.StartsWith("#", StringComparison.Ordinal)) {
            createTable = pre + prevLine.Substring(0, prevLine.Length - 1) + Environment.NewLine;
            line = "";
          }
          line = line.Replace(" smallint", "%", StringComparison.OrdinalIgnoreCase);
          line = line.Replace(" tinyint", "#", StringComparison.OrdinalIgnoreCase);
          line = line.Replace(" numeric", "=", StringComparison.OrdinalIgnoreCase);
          line = line.Replace(" decimal", "=", StringComparison.OrdinalIgnoreCase);
          line = line.Replace(" char(", "$(", StringComparison.OrdinalIgnoreCase);
          line = line.Replace(" varchar(", "$(", StringComparison.OrdinalIgnoreCase);

          line = line.Replace(" not null", " ", StringComparison.OrdinalIgnoreCase);
          line = line.Replace(" collate Latin1_General_CS_AS", " ", StringComparison.OrdinalIgnoreCase);

          line = line.Replace(" integer", "=(10" + ",0)", StringComparison.OrdinalIgnoreCase);

          if (index) {
            // In index statements the part from " as " on is cut, keeping a trailing comma: "col1
            // as c," becomes "col1,".
            var m = line.IndexOf(" as ", StringComparison.OrdinalIgnoreCase); // das wegmachen für Index Create Statements
            if (m > 1) {
              if (line.EndsWith(",", StringComparison.Ordinal)) {
                line = line.Substring(0, m) + ",";
              } else {
                line = line.Substring(0, m);
              }
            }
          }
          if (line == ")" && inputFormat == ");\n") {
            line = "";
          }
        } else if (index) {
          // In index lines, a line starting with a colon is dropped, and for the Prologue target
          // UNIQUE INDEX becomes plain INDEX.
          if (line.StartsWith(":", StringComparison.Ordinal)) {
            line = "";
          }
          if (convertToPrologueTable) {
            line = line.Replace("UNIQUE INDEX", "INDEX", StringComparison.OrdinalIgnoreCase);
          }

          // The trailing punctuation is saved first, so that cutting off the type below can put it
          // back: "name varchar(20)," becomes "name,".
          var comma = string.Empty;
          if (line.EndsWith("," + ")", StringComparison.Ordinal)) {
            comma = "," + ")";
          } else if (line.EndsWith(",", StringComparison.Ordinal)) {
            comma = ",";
          } else if (line.EndsWith(")", StringComparison.Ordinal)) {
            comma = ")";
          } else {
            comma = "";
          }
          if (line.Contains(" varchar(", StringComparison.OrdinalIgnoreCase)) {
            line = line.Substring(0, line.IndexOf(" varchar(", StringComparison.OrdinalIgnoreCase)) + comma;
          }
          if (line.Contains(" tinyint", StringComparison.OrdinalIgnoreCase)) {
            line = line.Substring(0, line.IndexOf(" tinyint", StringComparison.OrdinalIgnoreCase)) + comma;
          }
          if (line.Contains(" smallint", StringComparison.OrdinalIgnoreCase)) {
            line = line.Substring(0, line.IndexOf(" smallint", StringComparison.OrdinalIgnoreCase)) + comma;
          }
          if (line.Contains(" numeric(", StringComparison.OrdinalIgnoreCase)) {
            line = line.Substring(0, line.IndexOf(" numeric(", StringComparison.OrdinalIgnoreCase)) + comma;
          }
          if (line.Contains(" char(", StringComparison.OrdinalIgnoreCase)) {
            line = line.Substring(0, line.IndexOf(" char(", StringComparison.OrdinalIgnoreCase)) + comma;
          }
          // A line wrapped in parentheses loses them: "(a)" becomes "a", and "(a)," becomes "a,".
          if (line.StartsWith("(", StringComparison.Ordinal)) {
            if (line.EndsWith(")", StringComparison.Ordinal)) {
              line = line.Substring(1, line.Length - 2);
            } else {
              line = line.Substring(1, line.Length - 3) + ",";
            }
          }
        } else {
          if (line.StartsWith(":", StringComparison.Ordinal)) {
            line = "";
          }
          if (convertToPrologueTable) {
            if (line.StartsWith("create ", StringComparison.OrdinalIgnoreCase)) {
              // interface:table name
              int tn = line.IndexOf(".");
              if (tn != -1) {
                int m;
                for (m = tn; line[m] != ' '; m--) {
                  ;
                }
                line = line.Substring(0, m + 1) + line.Substring(tn + 1);
              }
            }
            // For Prologue, NOT NULL and the collation are removed, type names are upper-cased,
            // decimal becomes NUMERIC and varchar becomes CHAR.
            line = line.Replace(" not null", "", StringComparison.OrdinalIgnoreCase);
            line = line.Replace(" smallint", " SMALLINT", StringComparison.OrdinalIgnoreCase);
            line = line.Replace(" tinyint", " TINYINT", StringComparison.OrdinalIgnoreCase);
            line = line.Replace(" decimal(", " NUMERIC(", StringComparison.OrdinalIgnoreCase);
            line = line.Replace(" char(", " CHAR(", StringComparison.OrdinalIgnoreCase);
            line = line.Replace(" varchar(", " CHAR(", StringComparison.OrdinalIgnoreCase);
            line = line.Replace(" collate Latin1_General_CS_AS", " ", StringComparison.OrdinalIgnoreCase);
            //
            // temporary table
            //
            if (line.StartsWith("(", StringComparison.Ordinal) || line.StartsWith("#", StringComparison.Ordinal)) {
              line = "";
            }
          } else if (convertToSQLServerTable) {
            // For SQL Server, # becomes a space, tinyint widens to SMALLINT and numeric becomes
            // DECIMAL.
            line = line.Replace("#", " ");
            line = line.Replace(" char(", " CHAR(", StringComparison.OrdinalIgnoreCase);
            line = line.Replace(" tinyint", " SMALLINT", StringComparison.OrdinalIgnoreCase);
            line = line.Replace(" numeric(", " DECIMAL(", StringComparison.OrdinalIgnoreCase);
            line = line.Replace(" decimal(", " DECIMAL(", StringComparison.OrdinalIgnoreCase);
            if (convertToSQLServerTable) {
              line = line.Replace(" varchar(", " VARCHAR(", StringComparison.OrdinalIgnoreCase);
            } else {
              line = line.Replace(" varchar(", " NVARCHAR(", StringComparison.OrdinalIgnoreCase);
            }
            // Removes the leading parenthesis and the two closing characters and appends a comma,
            // so "(id int)," becomes "id int,".
            if (line.StartsWith("(", StringComparison.Ordinal)) {
              line = line.Substring(1, line.Length - 3) + ",";
            }
          } else if (convertToMySqlTable) {
            // For MySQL, smallint becomes DECIMAL(7,0), tinyint becomes DECIMAL(5,0) and decimal
            // becomes numeric.
            line = line.Replace("#", " ");
            line = line.Replace(" collate Latin1_General_CS_AS", " ", StringComparison.OrdinalIgnoreCase);
            line = line.Replace(" smallint", " DECIMAL(7,0)", StringComparison.OrdinalIgnoreCase);
            line = line.Replace(" tinyint", " DECIMAL(5,0)", StringComparison.OrdinalIgnoreCase);
            line = line.Replace(" decimal(", " numeric(", StringComparison.OrdinalIgnoreCase);
            line = line.Replace(" char(", " CHAR(", StringComparison.OrdinalIgnoreCase);
            line = line.Replace(" varchar(", " VARCHAR(", StringComparison.OrdinalIgnoreCase);
            if (line.StartsWith("(", StringComparison.Ordinal)) {
              line = line.Substring(1, line.Length - 3) + ",";
            }
          } else if (convertToOracleTable) {
            // For Oracle, numeric becomes NUMBER, varchar becomes VARCHAR2, and both small integer
            // types become SMALLINT.
            line = line.Replace("#", " ");
            line = line.Replace(" collate Latin1_General_CS_AS", " ", StringComparison.OrdinalIgnoreCase);
            line = line.Replace(" smallint", " SMALLINT", StringComparison.OrdinalIgnoreCase);
            line = line.Replace(" tinyint", " SMALLINT", StringComparison.OrdinalIgnoreCase);
            line = line.Replace(" numeric(", " NUMBER(", StringComparison.OrdinalIgnoreCase);
            line = line.Replace(" char(", " CHAR(", StringComparison.OrdinalIgnoreCase);
            line = line.Replace(" varchar(", " VARCHAR2(", StringComparison.OrdinalIgnoreCase);
            if (line.StartsWith("(", StringComparison.Ordinal)) {
              line = line.Substring(1, line.Length - 3) + ",";
            }
          } else if (convertToAccessTable) {
            // For Access, both small integer types become SMALLINT, numeric becomes FLOAT, and
            // varchar becomes CHAR except for the special lengths handled below.
            line = line.Replace("#", " ");
            line = line.Replace(" collate Latin1_General_CS_AS", " ", StringComparison.OrdinalIgnoreCase);
            line = line.Replace(" smallint", " SMALLINT", StringComparison.OrdinalIgnoreCase);
            line = line.Replace(" tinyint", " SMALLINT", StringComparison.OrdinalIgnoreCase);
            if (line.Contains("numeric", StringComparison.OrdinalIgnoreCase)) {
              var i = line.IndexOf("numeric", StringComparison.OrdinalIgnoreCase);
              // The first ")" in the line closes numeric(p,s), so "amount numeric(9,2) NULL,"
              // becomes "amount  FLOAT NULL,".
              var j = line.IndexOf(")", StringComparison.Ordinal);
              // Swaps the numeric(p,s) type for FLOAT and keeps the rest of the line after it.
              line = line.Substring(0, i) + " FLOAT" + line.Substring(j + 1, line.Length - j - 1);
            }
            // Matching " char(" with its leading space leaves "varchar(" alone. The fixed lengths
            // 256 and 4000 are replaced before the general varchar rule, which would otherwise
            // take them first.
            line = line.Replace(" char(", "  CHAR(", StringComparison.OrdinalIgnoreCase);
            line = line.Replace("varchar(256)", "VARCHAR(255)", StringComparison.OrdinalIgnoreCase);
            line = line.Replace("varchar(4000)", "MEMO", StringComparison.OrdinalIgnoreCase);
            line = line.Replace("varchar(", "CHAR(", StringComparison.OrdinalIgnoreCase);
            if (line.StartsWith("(", StringComparison.Ordinal)) {
              line = line.Substring(1, line.Length - 3) + ",";
              line = "";
            }
          }
        }

        // pre holds the output before the current line and prevLine holds the current line, so the
        // next iteration can rewrite this line in place.
        pre = createTable;
        prevLine = line;

        createTable = createTable + line + Environment.NewLine;
      }
      // The AbalSignature result is compacted into one line with no spaces or line breaks and ends
      // with a semicolon.
      if (convertToAbalSignatureTable) {
        createTable = createTable.Replace(" ", "");
        createTable = createTable.Replace(Environment.NewLine, "");
        createTable = createTable.Replace("\n", "");
        createTable = createTable.Replace("\r", "");
        createTable += ";";
      }
      return createTable;
    }

    /// <summary>
    /// Counts DbException, InvalidOperationException and InvalidCastException as database errors.
    /// That is wider than the catch filters above, which do not include InvalidOperationException.
    /// </summary>
    public static bool IsDbException(this Exception exception) => exception is DbException || exception is InvalidOperationException || exception is InvalidCastException;
  }
}
