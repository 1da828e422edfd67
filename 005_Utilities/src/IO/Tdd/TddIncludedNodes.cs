/*
 * Groups nodes with no name and no markers, so they are written inline at the enclosing level.
 */
using System;

namespace Utilities.IO.Tdd
{
    public class TddIncludedNodes : TddParentNode
    {
        #region Constructors
        public TddIncludedNodes(params TddNode[] newNodes)
            : base(String.Empty, String.Empty, String.Empty, newNodes)
        { }
        #endregion
    }
}
