using System.Linq;
using System.Windows.Forms;
using Utilities.Components;
using TestSupport;
using Xunit;

namespace Utilities.Components.Tests
{
    public class SelectorBehaviorTests
    {
        [UiFact]
        public void StartFillsAndLimitsTheEndEntries()
        {
            using var form = new Form();
            var cbStart = new ComboBox();
            var cbEnd = new ComboBox();
            form.Controls.AddRange(new Control[] { cbStart, cbEnd });
            form.Show();

            var selector = new SelectorBehavior<int>(cbStart, cbEnd, null,
                RangeSelectorFlags.StartSetsEndEntries, new[] { 2024, 2022, 2026, 2023, 2025 }, v => "Jahr " + v);

            Assert.Equal(5, cbStart.Items.Count);
            Assert.Equal("Jahr 2022", cbStart.Text);
            Assert.Equal("Jahr 2026", cbEnd.Text);

            Assert.True(selector.SetRangeToIndex(2));

            Assert.Equal(2024, cbStart.SelectedValue);
            Assert.Equal(new[] { 2024, 2025, 2026 }, selector.EndEntries.Select(p => p.First));
            Assert.Equal(3, cbEnd.Items.Count);
            Assert.Equal("Jahr 2024", cbEnd.Text);
            Assert.False(selector.SetRangeToIndex(5));
        }
    }
}
