using System.Collections.Generic;
using Utilities.Strings;

namespace Utilities.Database
{
  /// <summary>
  /// Composable SQL condition; &amp; and | build trees whose Query text and Parameters list stay in
  /// the same order.
  /// </summary>
  public abstract class WhereClause
  {
    public static WhereClause operator &(
      WhereClause clause1,
      WhereClause clause2)
    {
      // A new AND node is always built, so an existing node on the left side is never changed and
      // can safely be shared between conditions.
      return (WhereClause) new WhereClauseNode((IEnumerable<WhereClause>) new WhereClause[2]
      {
        clause1,
        clause2
      }, LogicalOperator.And);
    }

    public static WhereClause operator |(
      WhereClause clause1,
      WhereClause clause2)
    {
      // Same as & for OR nodes: a new node is always built around both sides.
      return (WhereClause) new WhereClauseNode((IEnumerable<WhereClause>) new WhereClause[2]
      {
        clause1,
        clause2
      }, LogicalOperator.Or);
    }

    public abstract string Query { get; }

    public abstract IEnumerable<DBParameterValue> Parameters { get; }

    public abstract string ToString(int indentLevel);
  }
}
