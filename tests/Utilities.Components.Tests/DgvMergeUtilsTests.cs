/*
 * SortByDisplayIndex orders columns by a preferred display index when one exists. Columns reported
 * under the same merged header are kept side by side.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Utilities.Components;
using Utilities.Data;
using Utilities.Optional;
using TestSupport;
using Xunit;

namespace Utilities.Components.Tests
{
    public class DgvMergeUtilsTests
    {
        [UiFact]
        public void SortByDisplayIndex_KeepsTheColumnsOfAMergedHeaderTogether()
        {
            using var dgv = new DataGridView();
            foreach (var name in new[] { "A", "B", "C", "D" })
                dgv.Columns.Add(name, name);
            var header = new DgvMergedHeaders(dgv, -1).Add(0, 1, "Gruppe");
            // B prefers 0, D prefers 2, A prefers 5, and C has no preference.
            var preferred = new Dictionary<string, int> { ["A"] = 5, ["B"] = 0, ["D"] = 2 };

            var sorted = DgvMergeUtils.SortByDisplayIndex(dgv.Columns.Cast<DataGridViewColumn>(),
                c => preferred.TryGetValue(c.Name, out var i) ? i : (Option<int>)None.Value,
                c => c.Name is "A" or "C" ? header : (Option<IMergedHeadersInfo>)None.Value);

            // C shares the merged header with A, so the two stay together and land between B and
            // D, ahead of D despite A's preferred index of 5.
            Assert.Equal(new[] { "B", "C", "A", "D" }, sorted.Select(c => c.Name));
        }
    }
}
