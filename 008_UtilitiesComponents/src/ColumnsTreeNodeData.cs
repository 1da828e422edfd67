using System.Linq;
using System.Windows.Forms;
using Utilities.Collections;

namespace Utilities.Components
{
    /// <summary>
    /// Base class for structured <see cref="Utilities.Components.ColumnsTree"/> implementation
    /// </summary>
    public class ColumnsTreeNodeData
    {
        /// <summary>
        /// A collection holding all datagridviewcolumns assigned to the <see cref="Utilities.Components.ColumnsTree"/> node
        /// </summary>
        private readonly System.Collections.Generic.List<DataGridViewColumn> mColumns;
        /// <summary>
        /// The title of the node. This is also the header of a <see cref="System.Windows.Forms.DataGridViewColumn"/>, 
        /// if only one column is registered in <see cref="Utilities.Components.ColumnsTree.DataGridView"/>
        /// </summary>
        public string Title
        {
            get;
            set;
        }
        /// <summary>
        /// Returns true if this node and all child nodes are visible, false if this node and all child nodes are invisible,
        /// or null if there are child nodes visible and others are invisible
        /// </summary>
        public bool? Visible
        {
            get
            {
                // With no columns both All calls return true, so an empty node reports true.
                bool allVisible = this.Columns.All(c => c.Visible);
                bool allInvisible = this.Columns.All(c => !c.Visible);

                if (allVisible)
                {
                    return true;
                }
                else if (allInvisible)
                {
                    return false;
                }
                // Null only when the columns are mixed, for example two visible and one hidden.
                return null;
            }
            set
            {
                // Assigning null changes nothing, so the mixed state cannot be set directly.
                if (value.HasValue)
                {
                    foreach (var column in this.Columns)
                    {
                        // Only this node's own columns are changed; child nodes hold their own
                        // data and are not touched.
                        column.Visible = (bool)value;
                    }
                }
            }
        }
        /// <summary>
        /// A collection holding all datagridviewcolumns assigned to the <see cref="Utilities.Components.ColumnsTree"/> node
        /// </summary>
        public System.Collections.Generic.IList<DataGridViewColumn> Columns => this.mColumns;
        /// <summary>
        /// Returns a new <see cref="Utilities.Components.ColumnsTreeNodeData"/> instance
        /// </summary>
        /// <param name="title">A title to be used for the node</param>
        /// <param name="columns">A collection of all <see cref="System.Windows.Forms.DataGridViewColumn"/>s associated with this node</param>
        public ColumnsTreeNodeData(string title, System.Collections.Generic.IEnumerable<DataGridViewColumn> columns)
        {
            this.Title = title;
            this.mColumns = new System.Collections.Generic.List<DataGridViewColumn>();
            // The columns are copied into a private list, so later changes to the caller's
            // sequence have no effect; a null sequence throws here.
            this.mColumns.AddRange(columns);
        }
        /// <summary>
        /// Returns a new <see cref="Utilities.Components.ColumnsTreeNodeData"/> instance
        /// </summary>
        /// <param name="title">A title to be used for the node</param>
        /// <param name="column">A single  <see cref="System.Windows.Forms.DataGridViewColumn"/>associated with this node</param>
        public ColumnsTreeNodeData(string title, DataGridViewColumn column)
        {
            this.Title = title;
            // A null column is stored as it is and will throw later when Visible is read or set.
            this.mColumns = new System.Collections.Generic.List<DataGridViewColumn>()
            {
                column
            };
        }
    }
    /// <summary>
    /// Container class representing a simple tree node inside of a <see cref="Utilities.Components.ColumnsTree"/>
    /// </summary>
    public class ColumnsTreeNode : SimpleTreeNode<ColumnsTreeNodeData>
    {
        /// <summary>
        /// Returns true if this node and all child nodes are visible, false if this node and all child nodes are invisible,
        /// or null if there are child nodes visible and others are invisible
        /// </summary>
        public new bool? Visible
        {
            get
            {
                // This node's own columns and each child's state; a node without columns of its
                // own, such as the root, reports its children alone.
                var states = this.Children.Cast<ColumnsTreeNode>().Select(c => c.Visible);
                if (this.Value.Columns.Count > 0 || !this.HasChildren)
                {
                    states = states.Prepend(this.Value.Visible);
                }
                var distinct = states.Distinct().ToList();
                return distinct.Count == 1 ? distinct[0] : null;
            }
            set
            {
                this.Value.Visible = value;
                foreach (ColumnsTreeNode child in this.Children)
                {
                    child.Visible = value;
                }
            }
        }
        /// <summary>
        /// The title of the node. This is also the header of a <see cref="System.Windows.Forms.DataGridViewColumn"/>, 
        /// if only one column is registered in <see cref="Utilities.Components.ColumnsTree.DataGridView"/>
        /// </summary>
        public new string Title
        {
            get
            {
                return this.Value.Title;
            }
            set
            {
                this.Value.Title = value;
            }
        }
        /// <summary>
        /// Adds a <see cref="System.Windows.Forms.DataGridViewColumn"/> to this node
        /// </summary>
        /// <param name="column">The <see cref="System.Windows.Forms.DataGridViewColumn"/> to be added</param>
        public void AddColumn(DataGridViewColumn column) => this.Value.Columns.Add(column);
        /// <summary>
        /// Creates a new <see cref="Utilities.Components.ColumnsTreeNode"/> instance
        /// </summary>
        /// <param name="value">The value of the <see cref="Utilities.Components.ColumnsTreeNode"/> node</param>
        public ColumnsTreeNode(ColumnsTreeNodeData value) : base(value)
        {
        }
        /// <summary>
        /// Creates a new <see cref="Utilities.Components.ColumnsTreeNode"/> instance
        /// </summary>
        /// <param name="title">A title to be used for the node</param>
        /// <param name="items">A collection of all <see cref="System.Windows.Forms.DataGridViewColumn"/>s associated with this node</param>
        public ColumnsTreeNode(string title, params DataGridViewColumn[] items) : this(new ColumnsTreeNodeData(title, items)) { }
        /// <summary>
        /// Creates a new <see cref="Utilities.Components.ColumnsTreeNode"/> instance
        /// </summary>
        /// <param name="title">A title to be used for the node</param>
        /// <param name="items">A collection of all <see cref="System.Windows.Forms.DataGridViewColumn"/>s associated with this node</param>
        public ColumnsTreeNode(string title, System.Collections.Generic.IEnumerable<DataGridViewColumn> items) : this(new ColumnsTreeNodeData(title, items))
        {
        }
        /// <summary>
        /// Creates a new <see cref="Utilities.Components.ColumnsTreeNode"/> instance
        /// </summary>
        /// <param name="title">A title to be used for the node</param>
        /// <param name="item">A single <see cref="System.Windows.Forms.DataGridViewColumn"/> associated with ths node</param>
        public ColumnsTreeNode(string title, DataGridViewColumn item) : this(new ColumnsTreeNodeData(title, item)) { }
        /// <summary>
        /// reates a new <see cref="Utilities.Components.ColumnsTreeNode"/> instance. The <see cref="System.Windows.Forms.DataGridViewColumn.HeaderText">header text</see> is used as the node title.
        /// </summary>
        /// <param name="item">A single <see cref="System.Windows.Forms.DataGridViewColumn"/> associated with ths node</param>
        public ColumnsTreeNode(DataGridViewColumn item) : this(new ColumnsTreeNodeData((item ?? throw new System.ArgumentNullException(nameof(item))).HeaderText, item)) { }
    }
}
