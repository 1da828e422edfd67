/*
 * One traversal step: the node, its ancestors and the nodes visited before it, or null when
 * untracked.
 */
using System.Collections.Immutable;

namespace Utilities.Collections
{
  public record TreeEnumeratorItem<TNode, TValue>(TNode Node, IImmutableList<TNode> Path, IImmutableList<TNode> VisitedNodes)
    where TNode :SimpleTreeNode<TValue>;
}
