/*
 * A tree node that holds a value, an ordered list of children and a link to its parent; adding a
 * child sets that child's parent to this node. Root, Depth and Height are recomputed recursively
 * on every access. Json.NET serializes only Value and Children, so Parent is not written.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace Utilities.Collections
{
  [JsonObject(MemberSerialization.OptIn)]
  public class SimpleTreeNode<TValue>
  {
    /// <summary>
    /// Created in the constructor and readonly, so it is never null.
    /// </summary>
    private readonly List<SimpleTreeNode<TValue>> mChildren;

    public SimpleTreeNode<TValue> Parent { get; internal set; }

    [JsonProperty] public TValue Value { get; set; }

    [JsonProperty] public IEnumerable<SimpleTreeNode<TValue>> Children => mChildren;

    public IEnumerable<SimpleTreeNode<TValue>> ChildrenReversed
    {
      get
      {
        if (mChildren == null)
          yield break;

        for (var i = mChildren.Count - 1; i >= 0; i--)
          yield return mChildren[i];
      }
    }

    public int ChildCount => mChildren == null ? 0 : mChildren.Count;

    public bool HasChildren => mChildren != null && mChildren.Count > 0;

    public SimpleTreeNode<TValue> Root => Parent == null ? this : Parent.Root;

    /// <summary>
    /// A leaf has height 0. A node whose deepest branch is child then grandchild has height 2. Each
    /// access walks the whole subtree.
    /// </summary>
    public int Height => !HasChildren ? 0 : Children.Max(n => n.Height) + 1;

    public int Depth => Parent == null ? 0 : Parent.Depth + 1;

    public SimpleTreeNode(TValue value)
    {
      Value = value;
      Parent = null;
      mChildren = new List<SimpleTreeNode<TValue>>();
    }

    #region Add
    
    /// <summary>
    /// Returns this parent, not the new child, so calls chain on the same node.
    /// </summary>
    public SimpleTreeNode<TValue> Add(TValue value)
    {
      return Add(new SimpleTreeNode<TValue>(value));
    }

    /// <summary>
    /// Null is ignored. The returned parent allows chained adds.
    /// </summary>
    public SimpleTreeNode<TValue> Add(SimpleTreeNode<TValue> node)
    {
      if (node != null)
      {
        node.Parent = this;
        mChildren.Add(node);
      }
      return this;
    }

    public SimpleTreeNode<TValue> Add(IEnumerable<SimpleTreeNode<TValue>> nodes)
    {
      if (nodes != null)
      {
        foreach (var node in nodes)
        {
          Add(node);
        }
      }
      return this;
    }

    public SimpleTreeNode<TValue> Add(params SimpleTreeNode<TValue>[] nodes)
    {
      if (nodes != null)
      {
        foreach (var node in nodes)
        {
          Add(node);
        }
      }
      return this;
    }

    #endregion

    /// <inheritdoc />
    public override string ToString()
    {
      return Value == null ? "<null>" : Value.ToString();
    }
  }
}
