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

            grid.ApplyFilter(out string where);

            Assert.Equal(" Name LIKE ?   OR Top = ? ", where);
        }
    }
}
