/*
 * Resolves database connection settings and legacy directory paths from the shared settings store
 * and the command line, through one lazily created instance. Most per-database values take an id
 * and look first in section "Database.<id>", then in "Database", then fall back to a built-in
 * default, so one id can override shared values. ConnectionString and DatabaseConnectionClass are
 * built from these lookups, and DatabaseName can also map an id through sql.ini when UseSqlIni is
 * on.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using System.Data.OleDb;
using System.Globalization;
using System.IO;
using System.Reflection;
using MySqlConnector;
using Utilities.Optional;
using Utilities.Settings;
using Utilities.Strings;

namespace Utilities.Database
{
  public class Parameters : IDatabaseSettings
  {
    private const string SectionAbal = "Abal";
    private const string SectionDatabase = "Database";
    private static readonly log4net.ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod()!.DeclaringType!);
    /// <summary>
    /// Lazy&lt;T&gt; in its default mode creates the instance once, even when several threads ask
    /// at the same time.
    /// </summary>
    private static readonly Lazy<Parameters> mInstance = new (() => new ());
    private bool? mTraceConnections;

    public static Parameters Instance => Parameters.mInstance.Value;

    private ISettings Settings => Utilities.Settings.Parameters.Instance.Settings;

    private ISettings Commandline => Utilities.Settings.Parameters.Instance.Commandline;

    protected Parameters()
    {
    }

    public string IniFileName => Utilities.Settings.Parameters.Instance.IniFileName;

    /// <summary>
    /// Command-line flags win, checked as "-usesqlini" then "--usesqlini". Without either, the
    /// sql.ini "Use" key decides, and a missing key counts as true: no key gives true, while "Use"
    /// set to false gives false.
    /// </summary>
    public virtual bool UseSqlIni
    {
      get
      {
        if (this.Commandline.GetBoolean("", "-usesqlini", out var value, false))
          return value;
        if (this.Commandline.GetBoolean("", "--usesqlini", out value, false))
          return value;
        return !this.Settings.GetBoolean("sql.ini", "Use", out value, false) || value;
      }
    }

    /// <summary>
    /// A configured Location is made a full path; without one, "sql.ini" is resolved against the
    /// current working directory.
    /// </summary>
    public virtual string SqlIniFileName => this.Settings.GetString("sql.ini", "Location").MapAndReduce<string, string>((Func<string, string>) (value => Path.GetFullPath(value)), (Func<string>) (() => Path.GetFullPath("sql.ini")));

    public virtual string SqlIniDirectory => Path.GetDirectoryName(this.SqlIniFileName);

    public virtual string AbalBaseDir => this.Settings.GetString("Abal", "BaseDirectory").Reduce((Func<string>) (() => Path.GetDirectoryName(this.SqlIniFileName)));

    /// <summary>
    /// WexaDirectory falls back to AbalBaseDir, which in turn falls back to the directory holding
    /// sql.ini.
    /// </summary>
    public virtual string WexaDir => this.Settings.GetString("Abal", "WexaDirectory").Reduce((Func<string>) (() => this.AbalBaseDir));

    public virtual bool TraceConnections
    {
      get
      {
        // The setting is read once and cached for the life of the instance, so later changes are
        // not seen; a missing key leaves false.
        if (!this.mTraceConnections.HasValue)
        {
          this.mTraceConnections = new bool?(false);
          bool value;
          if (this.Settings.GetBoolean("Database", "TraceConnections", out value, false))
            this.mTraceConnections = new bool?(value);
        }
        return this.mTraceConnections.Value;
      }
    }

    public virtual string Driver(string id)
    {
      string str;
      if (this.Settings.GetString("Database." + id, "Driver", out str, string.Empty))
        return str;
      return this.Settings.GetString("Database", "Driver", out str, string.Empty) ? str : string.Empty;
    }

    public virtual string Server(string id)
    {
      string str;
      if (this.Settings.GetString("Database." + id, "Server", out str, string.Empty))
        return str;
      return this.Settings.GetString("Database", "Server", out str, string.Empty) ? str : "localhost";
    }

    public virtual string User(string id)
    {
      string str;
      if (this.Settings.GetString("Database." + id, "User", out str, string.Empty))
        return str;
      return this.Settings.GetString("Database", "User", out str, string.Empty) ? str : "SYSADM";
    }

    public virtual string Password(string id)
    {
      string str;
      if (this.Settings.GetString("Database." + id, "Password", out str, string.Empty))
        return str;
      return this.Settings.GetString("Database", "Password", out str, string.Empty) ? str : "SYSADM";
    }

    public virtual string DatabaseConnectionClassName(string id)
    {
      string str;
      if (this.Settings.GetString("Database." + id, "Class", out str, string.Empty))
        return str;
      return this.Settings.GetString("Database", "Class", out str, string.Empty) ? str : typeof (OdbcConnection).ToString();
    }

    public virtual string DatabaseConnectionClassAssemblyName(
      string id)
    {
      string str;
      if (this.Settings.GetString("Database." + id, "Assembly", out str, string.Empty))
        return str;
      return this.Settings.GetString("Database", "Assembly", out str, string.Empty) ? str : "System.Data";
    }

    /// <summary>
    /// A name ending in ".dll", in any case, is loaded as a file, which Assembly.LoadFile needs as
    /// an absolute path; any other name is loaded by partial assembly name.
    /// </summary>
    public virtual Assembly DatabaseConnectionClassAssembly(string id)
    {
      string connectionClassAssemblyName = this.DatabaseConnectionClassAssemblyName(id);
      return !connectionClassAssemblyName.EndsWith(".dll", StringComparison.OrdinalIgnoreCase) ? Assembly.LoadWithPartialName(connectionClassAssemblyName) : Assembly.LoadFile(connectionClassAssemblyName);
    }

    /// <summary>
    /// The four built-in connection types are matched by exact full type name without loading
    /// anything. Only an unknown name loads the configured assembly and looks the type up there,
    /// and Assembly.GetType returns null when the type is not found.
    /// </summary>
    public virtual Type DatabaseConnectionClass(string id)
    {
      string connectionClassName = this.DatabaseConnectionClassName(id);
      if (connectionClassName == typeof (OdbcConnection).ToString())
        return typeof (OdbcConnection);
      if (connectionClassName == typeof (MySqlConnection).ToString())
        return typeof(MySqlConnection);
      return connectionClassName == typeof (System.Data.SqlClient.SqlConnection).ToString() ? typeof (System.Data.SqlClient.SqlConnection) : (connectionClassName == typeof (OleDbConnection).ToString() ? typeof (OleDbConnection) : this.DatabaseConnectionClassAssembly(id).GetType(connectionClassName));
    }

    /// <summary>
    /// With a ConnectionString from either section, the placeholders ${Driver}, ${Server},
    /// ${DatabaseName}, ${User} and ${Password} are replaced case-insensitively by the matching
    /// lookups for id. Otherwise an ODBC DSN string is built: for id "Sales" with no other
    /// settings, the result is "DSN=Sales;UID=…;PWD=…;" with the default user and password.
    /// </summary>
    public virtual string ConnectionString(string id)
    {
      string connectionString;
      if (this.Settings.GetString("Database." + id, "ConnectionString", out connectionString, string.Empty) || this.Settings.GetString("Database", "ConnectionString", out connectionString, string.Empty))
      {
        StringComparison ignoreCase = StringComparison.OrdinalIgnoreCase;
        return connectionString.Replace("${Driver}", (Func<string>) (() => this.Driver(id)), ignoreCase, true).Replace("${Server}", (Func<string>) (() => this.Server(id)), ignoreCase, true).Replace("${DatabaseName}", (Func<string>) (() => this.DatabaseName(id)), ignoreCase, true).Replace("${User}", (Func<string>) (() => this.User(id)), ignoreCase, true).Replace("${Password}", (Func<string>) (() => this.Password(id)), ignoreCase, true);
      }
      return string.Format((IFormatProvider) CultureInfo.InvariantCulture, "DSN={0};UID={1};PWD={2};", (object) this.DatabaseName(id), (object) this.User(id), (object) this.Password(id));
    }

    /// <summary>
    /// | binds tighter than &amp;&amp;, so the key "remotedbname=&lt;id&gt;,dsn" in sql.ini\odbcrtr
    /// is tried when UseSqlIni or onlySqlIni is true; for id "ABC" that key is
    /// "remotedbname=ABC,dsn". With onlySqlIni and no such key, id comes back and the Database
    /// sections are skipped.
    /// </summary>
    public virtual string DatabaseName(string id, bool onlySqlIni)
    {
      string str;
      if (this.UseSqlIni | onlySqlIni && this.Settings.GetString("sql.ini\\odbcrtr", "remotedbname=" + id + ",dsn", out str, string.Empty))
        return str;
      if (onlySqlIni)
        return id;
      return this.Settings.GetString("Database." + id, "Name", out str, string.Empty) ? str : (this.Settings.GetString("Database", "Name", out str, string.Empty) ? str : id);
    }

    /// <summary>
    /// Same lookup order as the other overload with onlySqlIni false, but each outcome is logged at
    /// debug level.
    /// </summary>
    public virtual string DatabaseName(string id)
    {
      string str;
      if (this.UseSqlIni && this.Settings.GetString("sql.ini\\odbcrtr", "remotedbname=" + id + ",dsn", out str, string.Empty))
      {
        if (Parameters.log.IsDebugEnabled)
          Parameters.log.Debug((object) ("id => DatabaseName: " + id + " => " + str));
        return str;
      }
      if (this.Settings.GetString("Database." + id, "Name", out str, string.Empty))
      {
        if (Parameters.log.IsDebugEnabled)
          Parameters.log.Debug((object) ("id => DatabaseName: " + id + " => " + str));
        return str;
      }
      if (this.Settings.GetString("Database", "Name", out str, string.Empty))
      {
        if (Parameters.log.IsDebugEnabled)
          Parameters.log.Debug((object) ("id => DatabaseName: " + id + " => " + str));
        return str;
      }
      if (Parameters.log.IsDebugEnabled)
        Parameters.log.Debug((object) ("id => DatabaseName (Default): " + id + " => " + id));
      return id;
    }

    /// <summary>
    /// Falls back to DefaultTableNamePrefix, which itself falls back to "ch".
    /// </summary>
    public virtual string TableNamePrefix(string id) => this.Settings.GetString("Database." + id, "TableNamePrefix").Reduce(this.DefaultTableNamePrefix);

    public string DefaultTableNamePrefix => this.Settings.GetString("Database", "TableNamePrefix").Reduce("ch");

    /// <summary>
    /// For databaseName "db" and tableName "orders" the section is "db.orders"; a missing Version
    /// gives 1.
    /// </summary>
    public virtual int TableVersion(string databaseName, string tableName) => this.Settings.GetInteger(databaseName + "." + tableName, "Version").Reduce(1);

    public virtual bool UpdateHabitationStates => this.Settings.GetBoolean("Monatsuebertrag", "UpdateHabitationStates").Reduce(false);
  }
}
