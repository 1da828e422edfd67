using System;
using System.Linq;
using System.Windows.Forms;
using Utilities.Components;
using TestSupport;
using Xunit;

namespace Utilities.Components.Tests
{
    public class DialogSelectEntriesTests
    {
        /// <summary>Once the selection dialog shows (inside its modal loop), runs act on it.</summary>
        private static Timer OnDialog(Action<DialogSelectEntries> act)
        {
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                var dlg = Application.OpenForms.OfType<DialogSelectEntries>().FirstOrDefault(f => f.Visible);
                if (dlg == null)
                    return;
                timer.Dispose();
                act(dlg);
            };
            timer.Start();
            return timer;
        }

        [UiFact]
        public void ManualSelectionGivesTheEntriesLeftCheckedAndNoneWhenCancelled()
        {
            using var form = new Form();
            var cbStart = new ComboBox();
            var cbEnd = new ComboBox();
            form.Controls.AddRange(new Control[] { cbStart, cbEnd });
            form.Show();
            var selector = new SelectorBehavior<int>(cbStart, cbEnd, null,
                RangeSelectorFlags.StartSetsEndEntries, new[] { 2022, 2023, 2024, 2025 }, v => "Jahr " + v);

            // every entry of the range comes checked; the caller gets those left checked, in order
            string[] shown = null;
            using (OnDialog(dlg =>
            {
                var boxes = dlg.Controls.Find("Checkbox_1", true).Concat(dlg.Controls.Find("Checkbox_3", true)).Cast<CheckBox>().ToList();
                shown = boxes.Select(b => b.Text + (b.Checked ? " ☑" : " ☐")).ToArray();
                boxes.ForEach(b => b.Checked = false);
                ((Button)dlg.Controls.Find("btOK", true)[0]).PerformClick();
            }))
                Assert.Equal(new[] { 2022, 2024 }, selector.EnumerateRange(true).ToList());
            Assert.Equal(new[] { "2023 ☑", "2025 ☑" }, shown);

            using (OnDialog(dlg => ((Button)dlg.Controls.Find("btCancel", true)[0]).PerformClick()))
                Assert.Empty(selector.EnumerateRange(true).ToList());
        }
    }
}
