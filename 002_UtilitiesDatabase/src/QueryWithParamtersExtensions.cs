/*
 * Runs a QueryWithParamters on a connection: each call creates a fresh command, copies in the
 * query text and parameters, executes it, and disposes the command when the using block ends.
 */
using System.Data;

namespace Utilities.Database
{
  public static class QueryWithParamtersExtensions
  {
    public static int ExecuteNonQuery(this IConnectionWithTransaction con, QueryWithParamters query)
    {
      using (IDbCommand cmd = con.CreateCommand())
      {
        cmd.CommandText = query.CommandText;
        DataParameterUtils.AddParameters(cmd, query.Paramters);
        return cmd.ExecuteNonQuery();
      }
    }

    public static IDataReader ExecuteReader(
      this IConnectionWithTransaction con,
      QueryWithParamters query)
    {
      using (IDbCommand cmd = con.CreateCommand())
      {
        cmd.CommandText = query.CommandText;
        DataParameterUtils.AddParameters(cmd, query.Paramters);
        return cmd.ExecuteReader();
      }
    }
  }
}
