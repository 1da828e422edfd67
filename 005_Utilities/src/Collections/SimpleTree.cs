/*
 * A tree root node, built from the root's value.
 */
namespace Utilities.Collections
{
  public class SimpleTree<TValue>
    : SimpleTreeNode<TValue>
  {
    public SimpleTree(TValue rootValue): base(rootValue)
    {
    }
  }
}
