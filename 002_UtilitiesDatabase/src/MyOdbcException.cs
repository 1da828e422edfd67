using System.Data.Common;

namespace Utilities.Database
{
    /// <summary>
    /// A database error raised by this library itself (missing DSN, missing column), caught like the
    /// provider's own DbExceptions.
    /// </summary>
    public class MyOdbcException : DbException
    {
        public MyOdbcException(string message) : base(message)
        {
        }
    }
}
