/*
 * Walks SimpleTreeNode trees in pre-order. A recursive walk calls a callback whose results can
 * prune children or stop remaining siblings. Two lazy iterators, depth-first and breadth-first,
 * yield each node with the path of ancestors from the start node. Optional visited lists are
 * filled in visit order.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;

namespace Utilities.Collections
{
  /// <summary>
  /// SkipChildren stops the descent below a node. SkipSibblings, returned for a child, stops that
  /// child's remaining siblings.
  /// </summary>
  public enum TreeTraverseCallbackResult
  { 
    Continue,
    SkipChildren,
    SkipSibblings
  }
  public static class SimpleTreeUtils
  {
    /// <param name="node">[in]</param>
    /// <param name="function">[in]</param>
    /// <param name="functionArgs">[in]</param>
    /// <param name="path">[in] Usually null. The path to go from the tree root to the current node.  </param>
    /// <param name="visitedNodes">[out]</param>
    public static TreeTraverseCallbackResult TraverseDepthFirst<TNode, TValue, TCallbackArgs>(this TNode node, Func<TNode, TCallbackArgs, ImmutableList<TNode>, IList<TNode>, TreeTraverseCallbackResult> function, TCallbackArgs functionArgs, ImmutableList<TNode> path = null, IList<TNode> visitedNodes = null)
      where TNode: SimpleTreeNode<TValue>
    {
      if (function == null)
        throw new ArgumentNullException(nameof(function));

      // The path passed to the callback ends with the current node. It is immutable, so each
      // branch keeps its own copy.
      path ??= ImmutableList<TNode>.Empty;
      path = path.Add(node);
      if (visitedNodes != null)
        visitedNodes.Add(node);
      var result = function(node, functionArgs, path, visitedNodes);
      // A node that returns SkipSibblings still has its own children visited; the result only
      // affects its parent's loop.
      if (result != TreeTraverseCallbackResult.SkipChildren)
      {
        foreach (var child in node.Children)
        {
          // The first child that is not a TNode ends the loop, skipping it and all later siblings.
          if (!(child is TNode tNode))
            break;

          var r = tNode.TraverseDepthFirst<TNode, TValue, TCallbackArgs>(function, functionArgs, path, visitedNodes);
          if (r == TreeTraverseCallbackResult.SkipSibblings)
            break;
        }
      }

      // Returns this node's own callback result, not its children's results.
      return result;
    }

    public static IEnumerable<TreeEnumeratorItem<TNode, TValue>> TraverseDepthFirst<TNode, TValue>(this TNode startNode, IList<TNode> visitedNodesResult = null)
      where TNode : SimpleTreeNode<TValue>
    {
      // Seeded with a copy of the caller's list, so entries already in it are kept and new visits
      // are appended. Each item's VisitedNodes holds only the nodes before it, and its Path holds
      // ancestors but not the node itself.
      IImmutableList<TNode> visitedNodes = visitedNodesResult?.ToImmutableList();
      var stack = new Stack<Tuple<TNode, ImmutableList<TNode>>>();
      stack.Push(new Tuple<TNode, ImmutableList<TNode>>(startNode, ImmutableList<TNode>.Empty));
      while (stack.Count > 0)
      {
        var current = stack.Pop();
        yield return new TreeEnumeratorItem<TNode, TValue>(current.Item1, current.Item2, visitedNodes);
        visitedNodes = visitedNodes?.Add(current.Item1);

        // Children are pushed in reverse so the first child is popped first, which gives
        // left-to-right pre-order.
        foreach (var childNode in current.Item1.ChildrenReversed)
        {
          // Throws InvalidCastException if a child is not a TNode.
          var tNode = (TNode)childNode;
          stack.Push(Tuple.Create(tNode, current.Item2.Add(current.Item1)));
        }
      }
      // Runs only when enumeration reaches the end. If the caller stops early, the list is left as
      // it was.
      if (visitedNodesResult != null)
      {
        visitedNodesResult.Clear();
        if (visitedNodes != null)
        {
          foreach (var visitedNode in visitedNodes)
          {
            visitedNodesResult.Add(visitedNode);
          }
        }
      }

    }
    public static IEnumerable<TreeEnumeratorItem<TNode, TValue>> TraverseBreathFirst<TNode, TValue>(this TNode startNode, IList<TNode> visitedNodesResult = null)
      where TNode : SimpleTreeNode<TValue>
    {
      IImmutableList<TNode> visitedNodes = visitedNodesResult?.ToImmutableList();
      // Holds one level of the tree, and nextRow collects the level below it. Example: root A with
      // children B and C, where B has child D, yields A with path [], B and C with [A], then D
      // with [A, B].
      var stack = ImmutableList.Create(Tuple.Create(startNode, ImmutableList<TNode>.Empty));
      while (stack.Count > 0)
      {
        var nextRow = ImmutableList.CreateBuilder<Tuple<TNode, ImmutableList<TNode>>>();
        foreach (var pair in stack)
        {
          var (currentNode, currentPath) = pair;
          yield return new TreeEnumeratorItem<TNode, TValue>(currentNode, currentPath, visitedNodes);
          visitedNodes = visitedNodes?.Add(currentNode);
          if (currentNode.HasChildren)
          {
            var newPath = currentPath.Add(currentNode);
            foreach (var childNode in currentNode.Children)
            {
              var tNode = (TNode)childNode;
              nextRow.Add(Tuple.Create(tNode, newPath));
            }
          }
        }

        stack = nextRow.ToImmutable();
      }
      if (visitedNodesResult != null)
      {
        visitedNodesResult.Clear();
        if (visitedNodes != null)
        {
          foreach (var visitedNode in visitedNodes)
          {
            visitedNodesResult.Add(visitedNode);
          }
        }
      }
    }
  }
}
