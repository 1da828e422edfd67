/*
 * Pairs a connection and transaction supplied by the caller and binds each command it creates to
 * that transaction; it never opens, closes, commits or rolls back anything itself.
 */
using System.Data;

namespace Utilities.Database
{
    public class ConnectionWithTransactionWrapper : IConnectionWithTransaction
    {
        public IDbConnection Connection { get; }

        public IDbTransaction Transaction { get; private set; }

        public IDbCommand CreateCommand()
        {
            IDbCommand cmd = this.Connection.CreateCommand();
            cmd.Transaction = this.Transaction;
            return cmd;
        }

        public ConnectionWithTransactionWrapper(IDbConnection con, IDbTransaction transaction)
        {
            this.Connection = con;
            this.Transaction = transaction;
        }
    }
}
