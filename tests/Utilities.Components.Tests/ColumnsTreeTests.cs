/*
 * Checks that a ColumnsTree over a grid's columns hides all of them when set to false, reports
 * false while they agree, and reports null once they differ.
 */
using System.Windows.Forms;
using TestSupport;
using Xunit;

namespace Utilities.Components.Tests
{
    public class ColumnsTreeTests
    {
        [UiFact]
        public void TheRootReportsAndSetsTheColumnsOfItsGroups()
        {
            using var grid = new DataGridView();
            var miete = new DataGridViewTextBoxColumn();
            var kosten = new DataGridViewTextBoxColumn();
            grid.Columns.AddRange(miete, kosten);
            var tree = new ColumnsTree(grid);
            tree.Add(new ColumnsTreeNode("Miete", miete)).Add(new ColumnsTreeNode("Kosten", kosten));

            tree.Visible = false;
            Assert.False(miete.Visible || kosten.Visible);
            Assert.Equal(false, tree.Visible);
            kosten.Visible = true;
            // Showing one column alone leaves the group mixed, which Visible reports as null
            // rather than true or false.
            Assert.Null(tree.Visible);
        }
    }
}
