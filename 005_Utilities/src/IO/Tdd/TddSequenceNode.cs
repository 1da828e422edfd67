/*
 * Declares a parent node that renders its children between square brackets, optionally under its
 * quoted name.
 */
namespace Utilities.IO.Tdd
{
    public class TddSequenceNode : TddParentNode
    {
        #region Constructors
        public TddSequenceNode(string name)
            : base(name, "[", "]")
        { }

        public TddSequenceNode(string name, params TddNode[] newNodes)
            : base(name, "[", "]", newNodes)
        { }
        #endregion
    }
}
