/*
 * Drives a DgvSearchFilter as a user would, by writing cells of a shown grid, then checks the
 * WHERE text and parameter list that ApplyFilter builds and how the indent buttons move rows.
 * ClickableFilter exposes the protected click handler and the indent column, so a test can press a
 * button by column name and read back every row's indent.
 */
using System.Linq;
using System.Windows.Forms;
using TestSupport;
using Xunit;

namespace Utilities.Components.Tests
{
    public class DgvSearchFilterTests
    {
        [UiFact]
        public void TwoConditionsBecomeOneWhereClause()
        {
            using var form = new Form();
            var grid = new DgvSearchFilter();
            form.Controls.Add(grid);
            var top = new SearchFilter("Top", "Top", typeof(int));
            grid.Populate(new[] { new SearchFilter("Name", "Name", typeof(string)), top });
            grid.Rows.Add(2);
            form.Show();
            grid["colComparisonValue", 0].Value = "Gasse";
            grid["colColumn", 1].Value = top;
            grid["colComparisonValue", 1].Value = "3";
            grid["colLogic", 1].Value = "OR";

            grid.ApplyFilter(out string where, out var parameters);

            // Row 0 keeps the column it starts with, the first filter Name, so its string value is
            // compared with LIKE and wrapped in percent signs; the int filter Top uses = and the
            // text 3 is bound as the number 3.
            Assert.Equal(" Name LIKE ?   OR Top = ? ", where);
            Assert.Equal(new object[] { "%Gasse%", 3 }, parameters);
        }

        private sealed class ClickableFilter : DgvSearchFilter
        {
            public void ClickCell(string column, int row) => OnCellContentClick(new DataGridViewCellEventArgs(Columns[column].Index, row));
            /// <summary>
            /// Leaves out the grid's new-row placeholder, so only the four added rows are read.
            /// </summary>
            public int[] Indents => Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => (int)r.Cells[ColIndentIndex].Value).ToArray();
        }

        [UiFact]
        public void IndentButtonsMoveOnlyTheRowAndItsChildren()
        {
            using var form = new Form();
            var grid = new ClickableFilter();
            form.Controls.Add(grid);
            grid.Populate(new[] { new SearchFilter("Name", "Name", typeof(string)) });
            grid.Rows.Add(4);
            form.Show();
            int[] indents = { 0, 1, 1, 0 };
            for (int r = 0; r < indents.Length; r++)
                grid[grid.ColIndentIndex, r].Value = indents[r];

            // Decreasing row 1 from 1 to 0 leaves row 2 at 1.
            grid.ClickCell("colIndentDec", 1);
            Assert.Equal(new[] { 0, 0, 1, 0 }, grid.Indents);

            // Increasing row 1 back to 1 also raises row 2 from 1 to 2, since row 2 had become
            // deeper than row 1 and moves with it as its child, while rows 0 and 3 stay put.
            grid.ClickCell("colIndentInc", 1);
            Assert.Equal(new[] { 0, 1, 2, 0 }, grid.Indents);
        }
    }
}
