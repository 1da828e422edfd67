/*
 * Creates ADO.NET connections either from a database name or from a connection class plus a
 * connection string. The name overload looks up both in the settings, falling back to
 * Parameters.Instance, and calls the type overload under a static lock. ODBC is used when the type
 * is null or OdbcConnection, and SqlConnection is built directly. Any other type is created
 * through Activator, with the connection string as its only argument. HidePasswords masks
 * credentials for log output.
 */
using System;
using System.Data;
using System.Globalization;
using System.Reflection;
using System.Data.Odbc;
using System.Data.SqlClient;
using MySqlConnector;
using System.Data.Common;
using log4net;

namespace Utilities.Database
{
    public static class DatabaseFactory
    {

        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Taken only by the name overload, so connections created from settings are built and
        /// opened one at a time.
        /// </summary>
        private static readonly object connectLocker = new object();
        public static IDbConnection Connect(string db, bool open, IDatabaseSettings? settings = null)
        {
            if (settings == null)
            {
                settings = Parameters.Instance;
            }
            Type databaseconnection = settings.DatabaseConnectionClass(db);
            string connectionString = settings.ConnectionString(db);
            if (log.IsDebugEnabled) { log.Debug("connectionsString = " + HidePasswords(connectionString)); }

            lock (DatabaseFactory.connectLocker)
            {
                return Connect(databaseconnection, connectionString, open);
            }
        }


        public static IDbConnection Connect(Type? connectionClass, string connectionString, bool open)
        {
            IDbConnection con;
            if (connectionClass == typeof(OdbcConnection) || connectionClass is null)
            {
                con = new OdbcConnection(connectionString);
            }
            else if (connectionClass == typeof(SqlConnection))
            {
                con = new SqlConnection(connectionString);
            }
            else
            {
                // The type needs a public constructor taking one string and must implement
                // IDbConnection; otherwise Activator or the cast throws.
                con = (IDbConnection)Activator.CreateInstance(connectionClass, connectionString);
            }
            // Tracing needs both TraceConnections and debug logging, and then logs the trace id
            // when the connection is created and when it is disposed.
            if (DBUtils.TraceConnections && log.IsDebugEnabled)
            {
                if (con is DbConnection dbCon) { dbCon.Disposed += (sender, e) => { long disposedId = DBUtils.IDGenerator.GetId(dbCon, out bool _); if (log.IsDebugEnabled) { log.Debug(string.Format(CultureInfo.CurrentCulture, "{0}: {1} disposed ({2})", disposedId, HidePasswords(dbCon.ConnectionString), dbCon.State)); } }; }
                long id = DBUtils.IDGenerator.GetId(con, out bool created);
                if (log.IsDebugEnabled) { log.Debug(string.Format(CultureInfo.CurrentCulture, "{0}: {1} created", id, HidePasswords(con.ConnectionString))); }
            }
            if (open)
            {
                // Opens through DBUtils.OpenAndCacheSchemaInfos, not plain Open.
                DBUtils.OpenAndCacheSchemaInfos(con);
            }
            return con;
        }

        /// <summary>
        /// DbConnectionStringBuilder matches keys case-insensitively, so Password and PWD are
        /// masked too. Null or empty input returns an empty string, and a string the builder cannot
        /// parse yields a fixed placeholder, so the raw text is never logged.
        /// </summary>
        internal static string HidePasswords(string? connectionString)
        {
            if (string.IsNullOrEmpty(connectionString)) { return connectionString ?? string.Empty; }
            try
            {
                DbConnectionStringBuilder builder = new DbConnectionStringBuilder { ConnectionString = connectionString };
                foreach (string key in new[] { "password", "pwd" })
                {
                    if (builder.ContainsKey(key)) { builder[key] = "*****"; }
                }
                return builder.ConnectionString;
            }
            catch (ArgumentException)
            {
                return "<connection string>";
            }
        }
    }
}
