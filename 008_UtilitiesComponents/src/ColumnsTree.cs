using System.Windows.Forms;

namespace Utilities.Components
{
    /// <summary>
    /// Container class representing a struktured list of <see cref="System.Windows.Forms.DataGridViewColumn"/>s
    /// </summary>
    public class ColumnsTree : ColumnsTreeNode
    {
        /// <summary>
        /// The <see cref="System.Windows.Forms.DataGridView"/>, this collection teplate is associated with
        /// </summary>
        public DataGridView DataGridView
        {
            // Read-only and set only by the constructor, so the grid association is fixed for the
            // tree's lifetime.
            get;
        }
        /// <summary>
        /// Creates a new <see cref="Utilities.Components.ColumnsTree"/> instance
        /// </summary>
        /// <param name="dgv">The <see cref="System.Windows.Forms.DataGridView"/> this collection teplate is associated with</param>
        public ColumnsTree(DataGridView dgv) : base(new ColumnsTreeNodeData(string.Empty, System.Collections.Immutable.ImmutableArray<DataGridViewColumn>.Empty))
        {
            // A null grid is accepted here without a check.
            this.DataGridView = dgv;
        }
    }
}
