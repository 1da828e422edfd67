/*
 * Combines child conditions with AND or OR. It renders the children's text joined by the operator
 * and gathers their parameters in the same child order. Brackets and one-child-per-line output are
 * optional.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Utilities.Strings;

namespace Utilities.Database
{
  public class WhereClauseNode : WhereClause
  {
    private readonly ICollection<WhereClause> mChildren;

    public WhereClauseNode(
      IEnumerable<WhereClause> children,
      LogicalOperator logicalOperator,
      bool brackets = false,
      bool linebreak = false)
    {
      // Children are copied into a new list, so Append never changes the sequence the caller
      // passed in.
      this.mChildren = (ICollection<WhereClause>) new List<WhereClause>(children);
      this.LogicalOperator = logicalOperator;
      this.Brackets = brackets;
      this.Linebreak = linebreak;
    }

    public LogicalOperator LogicalOperator { get; }

    private IEnumerable<WhereClause> Children => (IEnumerable<WhereClause>) this.mChildren;

    public bool Brackets { get; set; }

    public bool Linebreak { get; set; }

    public override string Query => this.ToString(0);

    public override IEnumerable<DBParameterValue> Parameters
    {
      get
      {
        List<DBParameterValue> parameters = new List<DBParameterValue>();
        foreach (WhereClause child in this.Children)
          parameters.AddRange(child.Parameters);
        return (IEnumerable<DBParameterValue>) parameters;
      }
    }

    /// <summary>
    /// Changes this node in place, so every tree that shares this node sees the new child.
    /// </summary>
    public WhereClauseNode Append(WhereClause child)
    {
      this.mChildren.Add(child);
      return this;
    }

    public override string ToString(int indentLevel)
    {
      string indent = indentLevel > 0 ? new string(' ', indentLevel * 2) : string.Empty;
      string operatorText;
      switch (this.LogicalOperator)
      {
        case LogicalOperator.And:
          operatorText = " AND ";
          break;
        case LogicalOperator.Or:
          operatorText = " OR ";
          break;
        default:
          throw new ArgumentException("invalid enum value", nameof (LogicalOperator));
      }
      string separator = operatorText;
      if (this.Linebreak)
        separator = "\n" + separator.TrimStart(Array.Empty<char>());
      // With Linebreak, the separator becomes "\nAND " and bracketed children render one level
      // deeper; without it, children render at level 0. For leaves a=1 and b=2 with Brackets only,
      // the result is "(a=1 AND b=2)".
      return indent + (this.Brackets ? "(" : "") + StrUtils.JoinAsString(this.Children.Select<WhereClause, string>((Func<WhereClause, string>) (c => c.ToString(this.Linebreak ? (this.Brackets ? indentLevel + 1 : indentLevel) : 0))), separator) + (this.Brackets ? indent + ")" : "");
    }
  }
}
