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
      // When the left side is already an AND node, clause2 is appended to it in place, so a & b &
      // c yields one flat node but also mutates a's node if it is shared.
      return clause1 is WhereClauseNode whereClauseNode && whereClauseNode.LogicalOperator == LogicalOperator.And ? whereClauseNode.Append(clause2) : (WhereClause) new WhereClauseNode((IEnumerable<WhereClause>) new WhereClause[2]
      {
        clause1,
        clause2
      }, LogicalOperator.And);
    }

    public static WhereClause operator |(
      WhereClause clause1,
      WhereClause clause2)
    {
      // Same flattening as & for OR nodes; mixing operators nests a new node instead.
      return clause1 is WhereClauseNode whereClauseNode && whereClauseNode.LogicalOperator == LogicalOperator.Or ? whereClauseNode.Append(clause2) : (WhereClause) new WhereClauseNode((IEnumerable<WhereClause>) new WhereClause[2]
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
