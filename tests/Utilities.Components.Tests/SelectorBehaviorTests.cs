/*
 * Tests range selection over a start and an end combo box. SelectorBehavior sorts its entries,
 * preselects the first and last, and with StartSetsEndEntries limits the end list to entries from
 * the start onward. EnumerateRange(true) opens DialogSelectEntries, which OnDialog drives from a
 * timer during its modal loop. The list-based base class, BindingList edits and the parseable
 * combo box's null handling are tested too.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Utilities.Collections;
using Utilities.Components;
using Utilities.Optional;
using TestSupport;
using Xunit;

namespace Utilities.Components.Tests
{
    public class SelectorBehaviorTests
    {
        /// <summary>A range selector over the years on a shown form's two combo boxes, start and end.</summary>
        private static SelectorBehavior<int> Selector(Form form, params int[] years)
        {
            var cbStart = new ComboBox();
            var cbEnd = new ComboBox();
            form.Controls.AddRange(new Control[] { cbStart, cbEnd });
            form.Show();
            // Each year is shown as "Jahr " plus its value.
            return new SelectorBehavior<int>(cbStart, cbEnd, null,
                RangeSelectorFlags.StartSetsEndEntries, years, v => "Jahr " + v);
        }

        /// <summary>Once the selection dialog shows (inside its modal loop), runs act on it.</summary>
        private static Timer OnDialog(Action<DialogSelectEntries> act)
        {
            // This WinForms timer ticks on the UI thread, so it keeps firing inside the dialog's
            // modal message loop.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // Only a visible dialog counts; one that is open but not yet shown is skipped
                // until a later tick.
                var dlg = Application.OpenForms.OfType<DialogSelectEntries>().FirstOrDefault(f => f.Visible);
                if (dlg == null)
                    return;
                // The timer is disposed before act runs, so the action runs once only.
                timer.Dispose();
                act(dlg);
            };
            timer.Start();
            return timer;
        }

        [UiFact]
        public void StartFillsAndLimitsTheEndEntries()
        {
            using var form = new Form();
            // The years are passed unsorted. The start box shows the lowest year and the end box
            // the highest, so the entries are sorted.
            var selector = Selector(form, 2024, 2022, 2026, 2023, 2025);
            var cbStart = (ComboBox)form.Controls[0];
            var cbEnd = (ComboBox)form.Controls[1];

            Assert.Equal(5, cbStart.Items.Count);
            Assert.Equal("Jahr 2022", cbStart.Text);
            Assert.Equal("Jahr 2026", cbEnd.Text);

            // Index 2 of 2022..2026 is 2024, so the end entries shrink to 2024..2026 and the end
            // box moves to 2024. Index 5 is past the last entry and returns false.
            Assert.True(selector.SetRangeToIndex(2));

            Assert.Equal(2024, cbStart.SelectedValue);
            Assert.Equal(new[] { 2024, 2025, 2026 }, selector.EndEntries.Select(p => p.First));
            Assert.Equal(3, cbEnd.Items.Count);
            Assert.Equal("Jahr 2024", cbEnd.Text);
            Assert.False(selector.SetRangeToIndex(5));
        }

        [UiFact]
        public void ManualSelectionGivesTheEntriesLeftCheckedAndNoneWhenCancelled()
        {
            using var form = new Form();
            var selector = Selector(form, 2022, 2023, 2024, 2025);

            // every entry of the range comes checked; the caller gets those left checked, in order
            string[] shown = null;
            // Checkbox_1 and Checkbox_3 are the second and fourth entries, 2023 and 2025.
            // Unchecking them and pressing OK leaves 2022 and 2024. ToList enumerates inside the
            // using block while the timer is alive.
            using (OnDialog(dlg =>
            {
                var boxes = dlg.Controls.Find("Checkbox_1", true).Concat(dlg.Controls.Find("Checkbox_3", true)).Cast<CheckBox>().ToList();
                shown = boxes.Select(b => b.Text + (b.Checked ? " ☑" : " ☐")).ToArray();
                boxes.ForEach(b => b.Checked = false);
                ((Button)dlg.Controls.Find("btOK", true)[0]).PerformClick();
            }))
                Assert.Equal(new[] { 2022, 2024 }, selector.EnumerateRange(true).ToList());
            Assert.Equal(new[] { "2023 ☑", "2025 ☑" }, shown);

            // Cancel gives an empty range.
            using (OnDialog(dlg => ((Button)dlg.Controls.Find("btCancel", true)[0]).PerformClick()))
                Assert.Empty(selector.EnumerateRange(true).ToList());
        }

        public sealed class Year
        {
            public int Value { get; set; }
            public string Text => "Jahr " + Value;
        }

        /// <summary>
        /// Binds Year objects to both boxes by their Value and Text members, with no flags.
        /// </summary>
        private sealed class YearRange : AuswahlBehaviorListImplOptionalBase<Year, int>
        {
            public YearRange(ComboBox start, ComboBox end, IEnumerable<Year> years)
                : base(start, end, null, RangeSelectorFlags.None, years, null, null) { }
            public override string ValueMemberName => nameof(Year.Value);
            public override string DisplayMemberName => nameof(Year.Text);
        }

        [UiFact]
        public void RangeWithoutStartEndsWithTheEnd_AndEditsOfABindingListReachTheLists()
        {
            using var form = new Form();
            var cbStart = new ComboBox();
            var cbEnd = new ComboBox();
            form.Controls.AddRange(new Control[] { cbStart, cbEnd });
            form.Show();
            var years = new BindingList<Year>(new[] { 2022, 2023, 2024, 2025 }.Select(y => new Year { Value = y }).ToList());
            var range = new YearRange(cbStart, cbEnd, years);

            // With no start, the range runs from the first entry to the end: 2022, 2023, 2024.
            range.Von = None.Value;
            range.Bis = 2024;
            Assert.Equal(new[] { 2022, 2023, 2024 }, range.GetBereich().ToList());

            // Adding to the BindingList must show up in both boxes, 4 + 1 = 5 items.
            years.Add(new Year { Value = 2026 });
            Assert.Equal(5, cbStart.Items.Count);
            Assert.Equal(5, cbEnd.Items.Count);
        }

        [UiFact]
        public void ParseableComboBox_TakesNullAsNoSelection()
        {
            using var form = new Form();
            var combo = new BindableAndParseableComboBox { DisplayMember = nameof(Year.Text), ValueMember = nameof(Year.Value) };
            form.Controls.Add(combo);
            form.Show();
            combo.DataSource = new List<Year> { new Year { Value = 2022 }, new Year { Value = 2023 } };

            // A null clears the selection to index -1 and empties the text.
            combo.SelectedValueOrText = null;

            Assert.Equal(-1, combo.SelectedIndex);
            Assert.Equal(string.Empty, combo.Text);
        }

        [UiFact]
        public void BindingListEditsShowAndNoStartGivesAnEmptyRange()
        {
            using var form = new Form();
            var cbStart = new ComboBox();
            var cbEnd = new ComboBox();
            form.Controls.AddRange(new Control[] { cbStart, cbEnd });
            form.Show();
            // CreateValues pairs each year with its display text, and the pairs go into a
            // BindingList whose additions must reach StartEntries.
            var entries = new BindingList<IPair<int, string>>(SelectorBehavior<int>.CreateValues(new[] { 2022, 2023 }, v => "Jahr " + v).ToList());
            var selector = new SelectorBehavior<int>(cbStart, cbEnd, null,
                RangeSelectorFlags.StartSetsEndEntries, entries, v => "Jahr " + v);

            entries.Add(ImmutablePair.Create(2024, "Jahr 2024"));
            Assert.Equal(new[] { 2022, 2023, 2024 }, selector.StartEntries.Select(p => p.First));

            // With no start selected, the range is empty.
            cbStart.SelectedIndex = -1;
            Assert.Empty(selector.EnumerateRange());
        }
    }
}
