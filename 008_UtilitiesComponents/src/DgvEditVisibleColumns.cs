using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Utilities.Components
{
    /// <summary>
    /// Use this instead of <see cref="Utilities.Components.DgvShowHideColumns"/> if you want to use a <see cref="Utilities.Components.ColumnsTree"/> to display struktured columns
    /// </summary>
    public class DgvEditVisibleColumns : TreeView
    {
        /// <summary>
        /// A <see cref="Utilities.Components.ColumnsTree"/> to display struktured columns
        /// </summary>
        private ColumnsTree mColumns;
        /// <summary>
        /// A <see cref="Utilities.Components.ColumnsTree"/> to display struktured columns
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ColumnsTree Columns
        {
            get
            {
                return this.mColumns;
            }
            set
            {
                // Assigning the same tree again does nothing, so nodes are only rebuilt when a
                // different instance is set.
                if (this.mColumns != value)
                {
                    this.mColumns = value;
                    // Rebuilding clears every node and the enabled map, so any greyed-out state
                    // from earlier checks is lost.
                    this.UpdateColumns();
                }
            }
        }

        /// <summary>
        /// Check wether check boxes are displayed for tree nodes
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new bool CheckBoxes
        {
            get
            {
                return base.CheckBoxes;
            }
            set
            {
                // The setter ignores the value and always forces check boxes on, because the
                // control is useless without them.
                base.CheckBoxes = true;
            }
        }
        /// <summary>
        /// A dictionary to hold info wether a node is enabled or not
        /// </summary>
        private readonly Dictionary<TreeNode, bool> NodeEnabled = new Dictionary<TreeNode, bool>();
        /// <summary>
        /// Creates a new <see cref="Utilities.Components.DgvEditVisibleColumns"/> instance
        /// </summary>
        public DgvEditVisibleColumns()
        {
            // Goes through the overriding setter, which forces the value to true whatever is
            // assigned.
            this.CheckBoxes = true;
        }

        /// <summary>
        /// Updates the columns in tree view
        /// </summary>
        protected void UpdateColumns()
        {
            this.Nodes.Clear();
            // Cleared together with the nodes so no stale TreeNode keys keep the old nodes alive
            // or answer lookups.
            this.NodeEnabled.Clear();
            if (this.Columns != null)
            {
                // The root itself gets no tree node; only its children become top-level nodes.
                this.UpdateColumns(this.Nodes, this.Columns);
            }
        }
        /// <summary>
        /// Updates the columns in tree view
        /// </summary>
        /// <param name="tvParentNodes">The tree node collection to hold the tree nodes</param>
        /// <param name="parentNode">The parent tree node</param>
        protected void UpdateColumns(TreeNodeCollection tvParentNodes, ColumnsTreeNode parentNode)
        {
            if (tvParentNodes == null)
            {
                throw new ArgumentNullException(nameof(tvParentNodes));
            }
            if (parentNode == null)
            {
                throw new ArgumentNullException(nameof(parentNode));
            }

            // Recurses depth-first, so each child's sub-nodes are added before its next sibling.
            foreach (ColumnsTreeNode child in parentNode.Children)
            {
                var tvNode = new TreeNode(child.Value.Title)
                {
                    Checked = false
                };
                // Ends up checked if any column is visible, because the loop stops at the first
                // visible column. A node with no columns stays unchecked and gets no entry in
                // NodeEnabled.
                foreach (var column in child.Value.Columns)
                {
                    tvNode.Checked = column.Visible;
                    // Every node starts enabled even when its parent is unchecked; nothing greys
                    // out sub-groups while the tree is built.
                    this.NodeEnabled[tvNode] = true;

                    if (column.Visible)
                        break;
                }
                // The tag is the data object itself, so later checks change the same columns that
                // the tree holds.
                tvNode.Tag = child.Value;
                tvParentNodes.Add(tvNode);
                // Nodes are passed in after being added to their parent collection.
                this.UpdateColumns(tvNode.Nodes, child);
            }
        }
        /// <summary>
        /// Sets the enabled state of all child nodes
        /// </summary>
        /// <param name="children">Collection of child nodes</param>
        /// <param name="value">Wether to enable or to disable the child node</param>
        protected void SetEnableForChildNodes(TreeNodeCollection children, bool value)
        {
            if (children == null)
            {
                throw new ArgumentNullException(nameof(children));
            }

            foreach (TreeNode child in children)
            {
                // A re-enabled node takes the tree's current ForeColor, not whatever color it had
                // before.
                child.ForeColor = value ? this.ForeColor : System.Drawing.Color.Gray;
                this.NodeEnabled[child] = value;
                // Disables the whole subtree but leaves the children's checked state and their
                // columns' visibility untouched.
                this.SetEnableForChildNodes(child.Nodes, value);
            }
        }

        protected override void OnBeforeSelect(TreeViewCancelEventArgs e)
        {
            base.OnBeforeSelect(e);

            if (e == null)
                return; // for safety reason.

            // Nodes with no entry in the map count as enabled.
            if (this.NodeEnabled.TryGetValue(e.Node, out bool enabled) && !enabled)
                e.Cancel = true;
        }
        protected override void OnBeforeCheck(TreeViewCancelEventArgs e)
        {
            base.OnBeforeCheck(e);

            if (e == null)
                return; // for safety reason.

            // Disabled nodes cannot be toggled by the user; check changes made in code also raise
            // this event and are cancelled too.
            if (this.NodeEnabled.TryGetValue(e.Node, out bool enabled) && !enabled)
                e.Cancel = true;
        }
        protected override void OnAfterCheck(TreeViewEventArgs e)
        {
            base.OnAfterCheck(e);

            if (e == null)
                return; // for safety reason.

            // Setting Visible on every column of the group makes the group's checkbox decide for
            // all of its columns at once, even if they differed before.
            if (e.Node.Tag is ColumnsTreeNodeData cd)
            {
                foreach (var column in cd.Columns)
                {
                    column.Visible = e.Node.Checked;
                }
                // Unchecking a group greys out and locks all its descendants; checking it unlocks
                // them again without re-checking them.
                this.SetEnableForChildNodes(e.Node.Nodes, e.Node.Checked);
            }
        }
    }
}
