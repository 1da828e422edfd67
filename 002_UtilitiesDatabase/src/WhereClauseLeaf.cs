/*
 * Holds a fixed condition text and its parameters; ToString indents it two spaces per level, so
 * level 2 gives four leading spaces.
 */
using System.Collections.Generic;

namespace Utilities.Database
{
  public class WhereClauseLeaf : WhereClause
  {
    public WhereClauseLeaf(string query, IEnumerable<DBParameterValue> parameters)
    {
      this.Query = query;
      this.Parameters = parameters;
    }

    public override string Query { get; }

    public override IEnumerable<DBParameterValue> Parameters { get; }

    public override string ToString(int indentLevel) => new string(' ', indentLevel * 2) + this.Query;
  }
}
