/*
 * Declares the contracts for mapping classes to database tables. A data class describes its table
 * and column naming through IDataClassBase or IDataClassOptions. Its key and data parts implement
 * IDataClassFields to read columns from an IDataRecord and to bind command parameters. IDataClass
 * runs exists, insert, update, load, save and delete against an IConnectionWithTransaction, and
 * the IDataClassList forms do the same for many rows, returning int counts. The other interfaces
 * describe prepared command metadata, progress over list items, and small capabilities such as a
 * length or create statements.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using Newtonsoft.Json;
using Utilities;
using Utilities.Collections;

namespace Utilities.Database
{
    /// <summary>
    /// Table name, column name prefix and postfix, version and the general, insert and update flag
    /// sets describe how members map to columns; Options exposes the same kind of settings as a
    /// separate object.
    /// </summary>
    public interface IDataClassBase
    {
        string TableName { get; }
        string ColumnNamePrefix { get; }
        string ColumnNamePostfix { get; }
        int Version { get; }
        int GeneralFlags { get; }
        int InsertFlags { get; }
        int UpdateFlags { get; }

        IDataClassOptions Options { get; }
    }

    public interface IDataClassFields : IAssignable
    {
        /// <summary>
        /// Decides for each member whether it maps to a column for a given version and flag set;
        /// IDataClassBase carries a Version and three flag sets of the kind this call takes.
        /// </summary>
        bool IsDatabaseColumn(MemberInfo mi, int version, int flags);
        bool IsAssignable(MemberInfo mi);
        /// <summary>
        /// pos is passed by ref, so ReadValues and SetParameters can start at a column or parameter
        /// index and hand the reached index back, letting key and data fields be read or bound one
        /// after the other in one record or command.
        /// </summary>
        void ReadValues(IDataRecord reader, IDataClassBase dc, IEnumerable<MemberInfo> mi, ref int pos);
        void SetParameters(IDbCommand cmd, IDataClassBase dc, IEnumerable<MemberInfo> members, ref int pos);
        void CommitChanges();
        IEnumerable<string> GetModifiedMembers();
        string ToJson(bool indent);
    }

    public interface IDataClass : IDataClassBase, IAssignable
    {
        bool HasUpdatesCounter { get; }
        string UpdatesCounterColumn { get; }

        event FilterColumnsEventHandler FilterColumns;
        void FilterFields(FilterColumnsEventArgs args, DatabaseOperations operation);

        /// <summary>
        /// onUpdateCounterMismatch defaults to null and receives two int values, returning a bool;
        /// the list SaveToDB adds an object argument to the same callback.
        /// </summary>
        bool SaveToDB(IConnectionWithTransaction con, Func<int, int, bool> onUpdateCounterMismatch = null);
        /// <summary>
        /// Each ref PreparedCommand parameter is marked NotNull, which tells nullable analysis the
        /// variable holds a non-null command once the call returns, so a caller may pass null and
        /// keep the returned command for later calls.
        /// </summary>
        bool SaveToDB(IConnectionWithTransaction con, [NotNull] ref PreparedCommand existsCmd, ref PreparedCommand insertCmd, ref PreparedCommand updateCmd, Func<int, int, bool> onUpdateCounterMismatch = null);
        
        bool ExistsInDB(IConnectionWithTransaction con);
        /// <summary>
        /// The ExistsInDB overloads differ only in whether they also hand back an int through out
        /// counterValue and whether they take a prepared command.
        /// </summary>
        bool ExistsInDB(IConnectionWithTransaction con, out int counterValue);
        bool ExistsInDB(IConnectionWithTransaction con, [NotNull] ref PreparedCommand existsCmd);
        bool ExistsInDB(IConnectionWithTransaction con, out int counterValue, [NotNull] ref PreparedCommand existsCmd);

        bool InsertIntoDB(IConnectionWithTransaction con);
        bool InsertIntoDB(IConnectionWithTransaction con, [NotNull] ref PreparedCommand insertCmd);

        bool UpdateDB(IConnectionWithTransaction con);
        bool UpdateDB(IConnectionWithTransaction con, [NotNull] ref PreparedCommand updateCmd);

        bool LoadFromDB(IConnectionWithTransaction con);
        bool LoadFromDB(IConnectionWithTransaction con, [NotNull] ref PreparedCommand selectCmd);

        bool DeleteFromDB(IConnectionWithTransaction con);
        bool DeleteFromDB(IConnectionWithTransaction con, [NotNull] ref PreparedCommand deleteCmd);

        /// <summary>
        /// Takes a reader plus separate key and data field sets, each with its own member list.
        /// </summary>
        void ExecuteLoadFromDB(IDataRecord reader, IDataClassFields key, IEnumerable<MemberInfo> keyMembers, IDataClassFields data, IEnumerable<MemberInfo> dataMembers);
    }

    /// <summary>
    /// Key and Data are settable while KeyRef and DataRef are get-only; IDataClassReadOnly exposes
    /// only the get side of Key and Data.
    /// </summary>
    public interface IDataClass<TKey, TData>
    {
        TKey Key { get; set; }
        TData Data { get; set; }

        TKey KeyRef { get; }
        TData DataRef { get; }
    }

    public interface IDataClassReadOnly<TKey, TData>
    {
        TKey Key { get;  }
        TData Data { get;  }
    }

    /// <summary>
    /// Extends the non-generic IList, so items are untyped here; SaveToDB and DeleteFromDB return
    /// an int and take deleteRemovedValues, which defaults to false.
    /// </summary>
    public interface IDataClassList : IList
    {
        string TableName { get; }

        int SaveToDB(IConnectionWithTransaction con, Func<int, int, object, bool> onUpdateCounterMismatch = null, bool deleteRemovedValues = false);
        int DeleteFromDB(IConnectionWithTransaction con, bool deleteRemovedValues = false);

        /// <summary>
        /// This LoadFromDB has no defaults; the generic overload defaults maxCount to -1 and
        /// preloadCount to false and can take a createItem factory.
        /// </summary>
        int LoadFromDB(IConnectionWithTransaction con, string whereStmt, IEnumerable<DBParameterValue> values, int maxCount, bool preloadCount);
        int LoadCountFromDB(IConnectionWithTransaction con, string whereStmt, IEnumerable<DBParameterValue> values);

        bool MonitorChanges { get; set; } 
    }

    /// <summary>
    /// Joins the untyped list contract with IList&lt;TItem&gt;, and adds a typed load, a count load
    /// taking LoadingEventArgs&lt;TItem&gt;, and Sort with a caller-supplied comparer.
    /// </summary>
    public interface IDataClassList<TItem> : IDataClassList, IList<TItem>, IAssignable
    {
        int LoadFromDB(IConnectionWithTransaction con, string whereStmt, IEnumerable<DBParameterValue> values, int maxCount = -1, bool preloadCount = false, Func<TItem> createItem = null);
        int LoadCountFromDB(IConnectionWithTransaction con, string whereStmt, IEnumerable<DBParameterValue> values, LoadingEventArgs<TItem> args);
        void Sort(IComparer<TItem> comparer);
    }

    public interface IDataClassList<TKey, TData> : IDataClassList
    {
        Dictionary<TKey, TData> Dictionary { get; }
    }

    /// <summary>
    /// Carries the same naming, version and flag settings as IDataClassBase, plus Alias and
    /// UpdatesCounterColumn.
    /// </summary>
    public interface IDataClassOptions
    {
        string TableName { get; }
        string Alias { get; }
        string ColumnNamePrefix { get; }
        string ColumnNamePostfix { get; }
        int Version { get; }
        int GeneralFlags { get; }
        int InsertFlags { get; }
        int UpdateFlags { get; }
        string UpdatesCounterColumn { get; }
    }

    /// <summary>
    /// Records which members serve as key and data fields and the operation a command was prepared
    /// for; the immutable lists cannot be changed through this interface.
    /// </summary>
    public interface IPreparedCommandInfo
    {
        IImmutableList<MemberInfo> KeyFields { get; }
        IImmutableList<MemberInfo> DataFields { get; }
        DatabaseOperations Operation { get; }
    }

    /// <summary>
    /// Progress state over list items: total, position, current item and its outcome, counts of
    /// successes, failures and skipped, the overall outcome, and Skip and Cancel flags. The counts,
    /// outcomes and flags are marked JsonProperty; LastException, CurrentItem and ItemType are not.
    /// </summary>
    public interface IListEventArgs
    {

        Exception LastException { get; }

        [JsonProperty()]
        int TotalCount { get; }

        [JsonProperty()]
        int Position { get; }

        object CurrentItem { get; }

        [JsonProperty()]
        Utilities.Threading.ExecutionOutcome CurrentOutcome { get; }

        [JsonProperty()]
        int Successes { get; }

        [JsonProperty()]
        int Failures { get; }

        [JsonProperty()]
        int Skipped { get; }

        [JsonProperty()]
        Utilities.Threading.ExecutionOutcome Outcome { get; }

        [JsonProperty()]
        bool Skip { get; }

        [JsonProperty()]
        bool Cancel { get; }

        Type ItemType { get; }
    }

    public interface IListEventArgs<T> : IListEventArgs
    {
        /// <summary>
        /// new hides the object-typed CurrentItem with a T-typed one; code holding only
        /// IListEventArgs still sees the object version.
        /// </summary>
        new T CurrentItem { get; }
    }

    public interface IIsDatabaseColumn
    {
        bool IsDatabaseColumn { get; }
    }

    public interface IHasLength
    {
        long Length { get; }
    }

    /// <summary>
    /// SetCommandParametersDelegate, ModifyValueFromReaderDelegate and ReadValueFromReaderDelegate
    /// take this interface as an argument.
    /// </summary>
    public interface IGetAvailableColumns
    {
        TableColumnInfoList GetAvailableColumns();
    }

    public interface IHasGetCreateStatements
    {
        /// <summary>
        /// filter is a DatabaseObjects flags value, so one call can ask for any combination of
        /// tables, views, indexes, triggers and synonyms.
        /// </summary>
        IEnumerable<CreateStatementInfo> GetCreateStatements(IDbConnection con, string prefix, DatabaseObjects filter);
    }

    public interface IHasGetCreateTableStatements
    {
        IEnumerable<CreateStatementInfo> GetCreateTableStatements(IDbConnection con, string prefix);
    }

    public interface IHasRaisePropertyChangedForAll
    {
        void RaisePropertyChangedForAll();
    }
}
