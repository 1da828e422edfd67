/*
 * Defines the shared vocabulary for database access. It covers connection and transaction flags,
 * commit and rollback results, the connection-with-transaction contract, and delegates for binding
 * and reading values. It also holds flag and single-value enums for database objects and
 * operations, join and logical operator kinds, and per-id settings lookups. The three delegates
 * share a ref int position plus column prefix and postfix, so a value spanning several columns or
 * parameters can move the position itself.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Utilities.Collections;

namespace Utilities.Database
{
    /// <summary>
    /// Flags combine by bitwise or: All is 0x1F, while NoAutoCommit is 0x13, meaning Open,
    /// BeginTransaction and BeginTransactionOnOpen without CommitOnDispose or CommitOnClose.
    /// </summary>
    [Flags]
    public enum ConnectionWithTransactionFlags
    {
        None = 0,
        Open = 0x01,
        BeginTransaction = 0x02,
        CommitOnDispose = 0x04,
        CommitOnClose = 0x08,
        BeginTransactionOnOpen = 0x10,
        All = Open | BeginTransaction | CommitOnDispose | CommitOnClose | BeginTransactionOnOpen,
        NoAutoCommit = Open | BeginTransaction | BeginTransactionOnOpen,
    }

    /// <summary>
    /// RollbackResult and CommitResult have the same four members, with NoTransaction kept apart
    /// from Failure.
    /// </summary>
    public enum RollbackResult
    {
        None,
        Success,
        Failure,
        NoTransaction
    }

    public enum CommitResult
    {
        None,
        Success,
        Failure,
        NoTransaction
    }

    public interface IConnectionWithTransaction
    {
        IDbConnection Connection { get; }
        IDbTransaction Transaction { get; }
        IDbCommand CreateCommand();
    }

    /// <summary>
    /// Returns DBParameterValue entries; pos is by ref, so the delegate can move it past the
    /// parameters it binds.
    /// </summary>
    public delegate System.Collections.Generic.IEnumerable<DBParameterValue> SetCommandParametersDelegate(object value, IDbCommand cmd, ref int pos, IGetAvailableColumns getAvailableColumns, string columnNamePrefix, string columnNamePostfix);
    /// <summary>
    /// Unlike ReadValueFromReaderDelegate, which returns a new object, this one receives the
    /// current value by ref and can change or replace it.
    /// </summary>
    public delegate void ModifyValueFromReaderDelegate(IDataRecord reader, ref int pos, ref object value, IGetAvailableColumns getAvailableColumns, string columnNamePrefix, string columnNamePostfix);
    public delegate object ReadValueFromReaderDelegate(IDataRecord reader, ref int pos, IGetAvailableColumns getAvailableColumns, string columnNamePrefix, string columnNamePostfix);

    [Flags]
    public enum DatabaseObjects
    {
        None    = 0x00,
        Table   = 0x01,
        View    = 0x02,
        Index   = 0x04,
        Trigger = 0x08,
        Synonym = 0x10,
        All     = Table | View | Index | Trigger | Synonym
    };

    /// <summary>
    /// Saving is 0x06, Reading 0x09, Writing 0x16 and All 0x1F; test membership with a bitwise and
    /// or HasFlag, since a composite never equals a single operation.
    /// </summary>
    [Flags]
    public enum DatabaseOperations
    {
        None    = 0x00,
        Select  = 0x01,
        Insert  = 0x02,
        Update  = 0x04,
        Exists  = 0x08,
        Delete  = 0x10,
        Saving  = Insert | Update,
        Reading = Select | Exists,
        Writing = Insert | Update | Delete,
        All     = Select | Insert | Update | Exists | Delete
    };

    public enum JoinType
    {
        Inner,
        Left,
        Right,
        Full
    }

    public enum LogicalOperator
    {
        None,
        And,
        Or
    }

    /// <summary>
    /// DatabaseObject and DatabaseOperation repeat the single-bit values of the plural enums
    /// without Flags or composites, so one value converts between them by a cast.
    /// </summary>
    public enum DatabaseObject
    {
        None    = 0x00,
        Table   = 0x01,
        View    = 0x02,
        Index   = 0x04,
        Trigger = 0x08,
        Synonym = 0x10
    }

    public enum DatabaseOperation
    {
        None   = 0x00,
        Select = 0x01,
        Insert = 0x02,
        Update = 0x04,
        Exists = 0x08,
        Delete = 0x10
    }

    public interface IDatabaseSettings
    {
        bool UseSqlIni { get; }
        string SqlIniFileName { get; }
        string SqlIniDirectory { get; }
        string AbalBaseDir { get; }
        string WexaDir { get; }
        bool TraceConnections { get; }

        string Driver(string id);
        string Server(string id);
        string User(string id);
        string Password(string id);
        string DatabaseConnectionClassName(string id);
        string DatabaseConnectionClassAssemblyName(string id);
        System.Reflection.Assembly DatabaseConnectionClassAssembly(string id);
        Type DatabaseConnectionClass(string id);
        string ConnectionString(string id);
        string DatabaseName(string id, bool onlySqlIni);
        string DatabaseName(string id);
        string TableNamePrefix(string id);
        string DefaultTableNamePrefix { get; }
        /// <summary>
        /// TableVersion is looked up by database and table name rather than by an id.
        /// </summary>
        int TableVersion(string databaseName, string tableName);
    }
}
