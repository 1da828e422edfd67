/*
 * Declares a parent node that renders its children between curly braces, optionally under its
 * quoted name.
 */
namespace Utilities.IO.Tdd
{
    public class TddHashNode : TddParentNode
    {
        #region Constructors
        public TddHashNode(string name)
            : base(name, "{", "}")
        { }

        public TddHashNode(string name, params TddNode[] newNodes)
            : base(name, "{", "}", newNodes)
        { }
        #endregion
    }
}
