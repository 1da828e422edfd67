/*
 * Starts, commits and rolls back transactions, turning failures into return values instead of
 * exceptions. BeginTransaction may return null. CommitTransaction and RollbackTransaction accept
 * that null and report NoTransaction, so callers can pass the result along without checking it
 * first.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using Utilities.Strings;

namespace Utilities.Database
{
  public static class TransactionUtils
  {
    public static IDbTransaction BeginTransaction(IDbConnection con)
    {
      if (con == null)
        throw new ArgumentNullException(nameof (con));
      // ODBC connections whose driver name starts with "crioceng", in any case, get no
      // transaction. Other connections get null only when starting the transaction throws a
      // DbException or an InvalidOperationException.
      return con is OdbcConnection odbcConnection && StrUtils.SafeStartsWith(odbcConnection.Driver, "crioceng", StringComparison.OrdinalIgnoreCase) ? (IDbTransaction) null : TransactionUtils.InternalBeginTransaction<DbException>(new Func<IDbTransaction>(con.BeginTransaction));
    }

    public static IDbTransaction BeginTransaction(
      IDbConnection con,
      IsolationLevel isolationLevel)
    {
      if (con == null)
        throw new ArgumentNullException(nameof (con));
      return con is OdbcConnection odbcConnection && StrUtils.SafeStartsWith(odbcConnection.Driver, "crioceng", StringComparison.OrdinalIgnoreCase) ? (IDbTransaction) null : TransactionUtils.InternalBeginTransaction<DbException>((Func<IDbTransaction>) (() => con.BeginTransaction(isolationLevel)));
    }

    private static IDbTransaction InternalBeginTransaction<TException>(
      Func<IDbTransaction> beginTransaction)
      where TException : Exception
    {
      try
      {
        return beginTransaction();
      }
      catch (TException ex)
      {
        return (IDbTransaction) null;
      }
      catch (InvalidOperationException ex)
      {
        return (IDbTransaction) null;
      }
    }

    public static CommitResult CommitTransaction(
      IDbTransaction transaction,
      bool doCommit = true)
    {
      // doCommit is tested before the null check, so false returns None even when there is no
      // transaction.
      if (!doCommit)
        return CommitResult.None;
      if (transaction == null)
        return CommitResult.NoTransaction;
      try
      {
        transaction.Commit();
        return CommitResult.Success;
      }
      catch (InvalidOperationException ex)
      {
        return CommitResult.Failure;
      }
      catch (Exception ex)
      {
        return CommitResult.Failure;
      }
    }

    public static RollbackResult RollbackTransaction(
      IDbTransaction transaction)
    {
      if (transaction == null)
        return RollbackResult.NoTransaction;
      try
      {
        transaction.Rollback();
        return RollbackResult.Success;
      }
      catch (InvalidOperationException ex)
      {
        return RollbackResult.Failure;
      }
      catch (Exception ex)
      {
        return RollbackResult.Failure;
      }
    }
  }
}
