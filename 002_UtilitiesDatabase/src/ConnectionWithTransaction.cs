/*
 * Wraps one ADO.NET connection together with at most one open transaction, and binds commands
 * created through it to that transaction. The constructor and the static Create helpers open the
 * connection as the flags ask and may start the transaction. Close and Dispose then commit or roll
 * back a pending transaction before closing, according to CommitOnClose and CommitOnDispose.
 * Close(delay) defers closing through a Windows Forms timer that a later Open cancels, and one
 * lock serializes the open and close steps. Commands that derive from DbCommand are tracked until
 * they are disposed, so a close can warn about commands still alive.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;
using System.Data.Odbc;
using System.Linq;
using System.Runtime.Serialization;
using MySqlConnector;
using System.Data.Common;
using System.Globalization;

namespace Utilities.Database
{
    /// <summary>
    /// ConnectionWithTransaction ist eine Datenbankverbindung und die aktuelle Transaktion für alle DBOperationen auf dieser Verbindung
    /// </summary>
    public class ConnectionWithTransaction : IConnectionWithTransaction, IDisposable
    {
        /// <summary>
        /// One logger shared by all instances of this class.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Current transaction, or null when none is open; BeginTransaction sets it and every
        /// commit or rollback resets it to null.
        /// </summary>
        private IDbTransaction mTransaction;
        /// <summary>
        /// Label used in log messages: the connection string with passwords masked, prefixed by a
        /// trace id when connection tracing is on.
        /// </summary>
        private readonly string id;
        /// <summary>
        /// Created by the first delayed Close, and its tick closes the connection; as a Windows
        /// Forms timer its ticks are raised on the UI message loop.
        /// </summary>
        private Timer? mTimer;
        /// <summary>
        /// Commands created through CreateCommand that have not been disposed yet; the
        /// ActiveCommands property creates the list on first use.
        /// </summary>
        private List<IDbCommand>? mActiveCommands;
        /// <summary>
        /// Die Datenbankverbindung, muss geöffnet sein
        /// </summary>
        public IDbConnection Connection { get; }
        /// <summary>
        /// die aktuelle Transaktion
        /// </summary>
        public IDbTransaction? Transaction => this.mTransaction;
        /// <summary>
        /// Legt beim Öffnen der Verbindung autom. die Transaktion fest
        /// </summary>
        public bool BeginTransactionOnOpen { get; set; }
        /// <summary>
        /// Commited bei Dispose autom. die offene Transaktion
        /// </summary>
        public bool CommitOnDispose { get; set; }
        /// <summary>
        /// Commited bei Close autom. die offene Transaktion
        /// </summary>
        public bool CommitOnClose { get; set; }
        /// <summary>
        /// Isolation level used by the parameterless BeginTransaction; null or Unspecified selects
        /// the TransactionUtils overload without a level.
        /// </summary>
        public IsolationLevel? DefaultIsolationLevel { get; set; }
        /// <summary>
        /// Builds the log label. The trace id is added only when DBUtils.TraceConnections is set,
        /// and a SerializationException while getting it is logged, so the masked connection string
        /// alone is returned and construction goes on.
        /// </summary>
        private static string GetId(IDbConnection con)
        {
            string ret = DatabaseFactory.HidePasswords(con.ConnectionString);
            try
            {
                if (DBUtils.TraceConnections)
                {
                    long id = DBUtils.IDGenerator.GetId(con, out _);
                    ret = string.Format(CultureInfo.InvariantCulture, "{0} {1}", id, ret);
                }
            }
            catch (SerializationException ex)
            {
                log.Error("konnte id nicht ermitteln: " + ex.Message, ex);
            }
            return ret;
        }

        /// <summary>
        /// Serializes Open, Close and Close(delay), so a timer-driven close cannot interleave with
        /// a reopen of the same instance.
        /// </summary>
        private readonly object openAndCloseLock = new object();
        /// <summary>
        /// Erstellt die ConnectionWithTransaction
        /// </summary>
        /// <param name="con">Die Datenbankverbindung</param>
        /// <param name="flags">Verhalten von ConnectionWithTransaction</param>
        public ConnectionWithTransaction(IDbConnection con, ConnectionWithTransactionFlags flags, IsolationLevel? isolationLevel = null)
        {
            this.DefaultIsolationLevel = isolationLevel;
            // Checked before GetId, which reads the connection string and would otherwise fail on
            // the null connection.
            if (con == null)
            {
                throw new ArgumentException("Connection must be valid");
            }
            this.id = GetId(con);
            try
            {
                bool debug = log.IsDebugEnabled;
                if (debug) { log.Debug("Creating ConnectionWithTransaction for db " + this.id + " with flags = " + flags.ToString()); }
                // Opens the raw connection only when it is not already open, for example when
                // DatabaseFactory already opened it for Create.
                if ((flags & ConnectionWithTransactionFlags.Open) == ConnectionWithTransactionFlags.Open)
                {
                    if (con.State != ConnectionState.Open)
                    {
                        con.Open();
                        if (debug) { log.Debug("Opened ConnectionWithTransaction with for db " + this.id + ", flags = " + flags.ToString()); }
                    }
                }
                this.Connection = con;
                this.BeginTransactionOnOpen = flags.HasFlag(ConnectionWithTransactionFlags.BeginTransactionOnOpen);
                // With Open, BeginTransaction starts a transaction immediately without enabling it on later
                // Open calls. BeginTransactionOnOpen does both.
                if (flags.HasFlag(ConnectionWithTransactionFlags.Open)) { this.Open(this.BeginTransactionOnOpen || flags.HasFlag(ConnectionWithTransactionFlags.BeginTransaction)); }
                this.CommitOnClose = flags.HasFlag(ConnectionWithTransactionFlags.CommitOnClose);
                this.CommitOnDispose = flags.HasFlag(ConnectionWithTransactionFlags.CommitOnDispose);
                if (debug) { log.Debug("Created ConnectionWithTransaction for db " + this.id + ", flags = " + flags.ToString()); }
            }
            catch (Exception ex)
            {
                // Logs with the masked id and rethrows unchanged, so callers see the original
                // exception.
                log.Error("Failed creating ConnectionWithTransaction for db " + this.id + ", flags = " + flags.ToString() + ": " + ex.Message, ex);
                throw;
            }
        }

        /// <summary>
        /// creates a ConnectionWithTransaction
        /// </summary>
        /// <param name="flags">Verhalten von ConnectionWithTransaction</param>
        /// <returns>ConnectionWithTransaction</returns>
        public static ConnectionWithTransaction Create(string dbName, ConnectionWithTransactionFlags flags, IsolationLevel? isolationLevel = null, IDatabaseSettings settings = null)
        {
            // With the Open flag set, DatabaseFactory opens the connection itself, and the
            // constructor then only starts a transaction if the flags ask for one.
            return new ConnectionWithTransaction(DatabaseFactory.Connect(dbName, flags.HasFlag(ConnectionWithTransactionFlags.Open), settings), flags, isolationLevel);
        }

        /// <summary>
        /// creates a ConnectionWithTransaction for odbc connections
        /// </summary>
        /// <param name="flags">Verhalten von ConnectionWithTransaction</param>
        /// <returns>ConnectionWithTransaction</returns>
        public static ConnectionWithTransaction CreateOdbc(string dsn, string user, string pwd, ConnectionWithTransactionFlags flags, IsolationLevel? isolationLevel = null)
        {
            IDbConnection con = DBUtils.ConnectOdbc(dsn, user, pwd);
            // Opens through DBUtils.OpenAndCacheSchemaInfos rather than plain Open, so the
            // constructor finds the connection already open.
            if (flags.HasFlag(ConnectionWithTransactionFlags.Open) && con.State != ConnectionState.Open) { DBUtils.OpenAndCacheSchemaInfos(con); }
            return new ConnectionWithTransaction(con, flags, isolationLevel);
        }

        /// <summary>
        /// Pass-through properties that read the wrapped connection directly.
        /// </summary>
        public string? ConnectionString => this.Connection.ConnectionString;
        public int ConnectionTimeout => this.Connection.ConnectionTimeout;
        public string? Database => this.Connection.Database;
        public ConnectionState State => this.Connection.State;

        public IDbTransaction BeginTransaction()
        {
            if (this.mTransaction == null)
            {
                // Example: DefaultIsolationLevel set to ReadCommitted uses the overload with that
                // level, while null or Unspecified uses the overload without one.
                this.mTransaction = this.DefaultIsolationLevel == null || this.DefaultIsolationLevel.Value == IsolationLevel.Unspecified ? TransactionUtils.BeginTransaction(this.Connection) : TransactionUtils.BeginTransaction(this.Connection, this.DefaultIsolationLevel.Value);
                if (log.IsDebugEnabled) { log.Debug("started transaction for db " + this.id + " " + (this.mTransaction != null ? "success" : "<null>")); }
            }
            else
            {
                // A second call neither nests nor replaces the transaction: it logs a warning and
                // returns the one already open, which keeps its first isolation level.
                log.Warn("There can only be one transaction per connection; returning exisiting transaction for db " + this.id);
            }
            return this.mTransaction;
        }
        /// <summary>
        /// Same single-transaction rule, but with an explicit level that overrides
        /// DefaultIsolationLevel; the level is ignored when a transaction already exists.
        /// </summary>
        public IDbTransaction BeginTransaction(IsolationLevel isolationLevel)
        {
            if (this.mTransaction == null)
            {
                this.mTransaction = TransactionUtils.BeginTransaction(this.Connection, isolationLevel);
                if (log.IsDebugEnabled) { log.Debug("started transaction for db " + this.id + " " + (this.mTransaction != null ? "success" : "<null>")); }
            }
            else
            {
                log.Warn("There can only be one transaction per connection; returning exisiting transaction for db " + this.id);
            }
            return this.mTransaction;
        }

        /// <summary>
        /// Commits the transaction if it hasn't been locked previously
        /// </summary>
        /// <returns>Succeeded</returns>
        public CommitResult CommitTransaction()
        {
            // Passes the field to TransactionUtils even when it is null; once the call returns,
            // the transaction is disposed and cleared, so the next BeginTransaction starts a fresh
            // one.
            CommitResult ret = TransactionUtils.CommitTransaction(this.mTransaction, true);
            this.mTransaction?.Dispose();
            this.mTransaction = null;
            if (log.IsDebugEnabled) { log.Debug("committed transaction for db " + this.id + " " + ret.ToString()); }
            return ret;
        }

        /// <summary>
        /// Rollbackt die Transaktion wenn sie nicht vorher gesperrt wurde
        /// </summary>
        /// <returns>Erfolg</returns>
        public RollbackResult RollbackTransaction()
        {
            // Same sequence as CommitTransaction: the rollback result is reported, and the field
            // is disposed and cleared afterwards.
            RollbackResult ret = TransactionUtils.RollbackTransaction(this.mTransaction);
            this.mTransaction?.Dispose();
            this.mTransaction = null;
            if (log.IsDebugEnabled) { log.Debug("rolled back transaction for db " + this.id + " " + ret.ToString()); }
            return ret;
        }

        #region Open / Close

        /// <summary>
        /// Disabling before changing Interval and re-enabling restarts the countdown, so each
        /// delayed Close moves the deadline to delay ms from now; the tick handler is attached only
        /// once, when the timer is created.
        /// </summary>
        private void StartTimer(int delay)
        {
            if (this.mTimer == null)
            {
                this.mTimer = new Timer();
                this.mTimer.Tick += (sender, e) =>
                {
                    // Closes, which commits or rolls back as CommitOnClose says, then disables the
                    // timer so it fires once per StartTimer.
                    this.Close();
                    this.mTimer.Enabled = false;
                };
            }
            this.mTimer.Enabled = false;
            this.mTimer.Interval = delay;
            this.mTimer.Enabled = true;
        }

        /// <summary>
        /// Cancels a pending delayed close; does nothing before the first Close(delay).
        /// </summary>
        private void StopTimer()
        {
            if (this.mTimer != null)
            {
                this.mTimer.Enabled = false;
            }
        }
        /// <summary>
        /// Öffnet eine noch nicht offene Datenbankverbindung und setzt wenn Transaction == null eine neue Transaction
        /// </summary>
        public void Open(bool? beginTransaction = null)
        {
            // Stopping the timer first, under the lock, keeps a pending delayed close from
            // shutting the connection that is being reused.
            lock (this.openAndCloseLock)
            {
                this.StopTimer();
                if (this.Connection.State != ConnectionState.Open)
                {
                    this.Connection.Open();
                }
                // false never starts a transaction, null starts one only when
                // BeginTransactionOnOpen is set, and true starts one; in each case an existing
                // transaction is kept as it is.
                if (beginTransaction == false) { return; }
                if (!beginTransaction.HasValue && !this.BeginTransactionOnOpen) { return; }
                if (this.Transaction == null)
                {
                    this.BeginTransaction();
                }
            }
        }
        /// <summary>
        /// Schließt die Datenbankverbindung nach <code>delay</code> Millisekunden wenn es keine Operationen auf der Datenbank gibt
        /// </summary>
        /// <param name="delay">Wartezeit auf zB den nächsten Datensatz in Millisekunden</param>
        public void Close(int delay)
        {
            // Only schedules the close; the timer tick later calls Close(), which takes the same
            // lock.
            lock (this.openAndCloseLock)
            {
                this.StartTimer(delay);
            }
        }
        /// <summary>
        /// schließt die DB-Verbindung
        /// </summary>
        public void Close()
        {
            lock (this.openAndCloseLock)
            {
                // Counts only commands derived from DbCommand, since only those are tracked; the
                // warning does not stop the close.
                if (this.ActiveCommands.Count > 0)
                {
                    log.Warn(string.Format(CultureInfo.CurrentCulture, "connection is closed while {0} commands were not disposed", this.ActiveCommands.Count));
                }
                // An already closed connection is left alone; otherwise the transaction is
                // committed when CommitOnClose is set and rolled back when it is not, and then the
                // connection is closed.
                if (this.Connection.State != ConnectionState.Closed)
                {
                    if (this.CommitOnClose) { this.CommitTransaction(); } else { this.RollbackTransaction(); }
                    this.Connection.Close();
                }
            }
        }
        #endregion
        /// <summary>
        /// erstellt ein Commandobjekt mit der aktuellen Verbindung und der aktuellen Transaktion
        /// </summary>
        /// <returns>Kommandoobjekt</returns>
        public IDbCommand CreateCommand()
        {
            // Passes null, so the provider's default command timeout is kept.
            return this.CreateCommand(null);
        }
        /// <summary>
        /// Creates the tracking list on first access.
        /// </summary>
        private List<IDbCommand> ActiveCommands
        {
            get
            {
                if (this.mActiveCommands == null)
                {
                    this.mActiveCommands = new List<IDbCommand>();
                }
                return this.mActiveCommands;
            }
        }
        public IDbCommand CreateCommand(int? commandTimeout)
        {
            IDbCommand cmd = this.Connection.CreateCommand();


            // Only DbCommand exposes the Disposed event, so only such commands are tracked, and
            // the handler removes each one from the list when it is disposed.
            if (cmd is DbCommand dbCommand)
            {
                this.ActiveCommands.Add(cmd);
                dbCommand.Disposed += (a, b) =>
                {
                    if (log.IsDebugEnabled) { log.Debug("Command Disposed"); }
                    this.ActiveCommands.Remove(cmd);
                };
            }
            // Binds the transaction that is current at creation time; a transaction started later
            // is not attached to commands created before it.
            if (this.Transaction != null)
            {
                cmd.Transaction = this.Transaction;
            }
            // Overrides the provider's command timeout only when a value is given.
            if (commandTimeout.HasValue)
            {
                cmd.CommandTimeout = commandTimeout.Value;
            }
            return cmd;
        }

        /// <summary>
        /// Set at the end of a disposing call that completed; guards against disposing twice.
        /// </summary>
        private bool isDisposed;
        protected virtual void Dispose(bool disposing)
        {
            if (log.IsDebugEnabled) { log.Debug("Disposing ConnectionWithTransaction for db " + this.id); }
            if (this.isDisposed)
            {
                log.Warn("Disposed was called more than once for db " + this.id);
                return;
            }
            // The timer is disposed whatever the value of disposing, so no delayed Close can fire
            // afterwards.
            this.mTimer?.Dispose();
            this.mTimer = null;
            if (disposing)
            {
                try
                {
                    // Settles any open transaction before closing, by CommitOnDispose and
                    // independent of CommitOnClose.
                    if (this.CommitOnDispose) { this.CommitTransaction(); } else { this.RollbackTransaction(); }
                    if (this.Connection != null)
                    {
                        this.Connection.Close();
                        this.Connection.Dispose();
                    }
                    this.isDisposed = true;
                    if (log.IsDebugEnabled) { log.Debug("Disposed ConnectionWithTransaction for db " + this.id); }
                }
                catch (Exception ex)
                when (ex is ObjectDisposedException || ex is InvalidOperationException || DBUtils.IsDbException(ex))
                {
                    // Only ObjectDisposedException, InvalidOperationException and database
                    // exceptions are caught and logged here; any other exception propagates.
                    log.Error("Error while disposing db " + this.id, ex);
                }
            }
        }
        /// <summary>
        /// Runs the disposing path and tells the GC to skip finalization.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);//http://stackoverflow.com/questions/538060/proper-use-of-the-idisposable-interface
        }
    }
}
