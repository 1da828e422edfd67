/*
 * Range selector for year/month pairs in two combo boxes, where each entry pairs a YearMonth value
 * with its display text. It adds two filters on top of the base behaviour. The start list can be
 * limited to the year of the first entry. The end list depends on the chosen start: a Settlement
 * start allows only itself, and Settlement months are hidden when the entries span several years.
 */
using System.Linq;
using System.Windows.Forms;
using Utilities.Collections;
using Utilities.Dating;

namespace Utilities.Components
{
	public class YearMonthSelectorBehavior : SelectorBehaviorForEnumerable<IPair<YearMonth, string>, YearMonth>
	{
		bool mVonShowsOnlyOneYear = false;
		bool MultipleYears = false;

		public override string ValueMemberName => "First";
		public override string DisplayMemberName => "Second";
		public bool VonShowsOnlyOneYear
		{
			get => mVonShowsOnlyOneYear;
			set
			{
				if (mVonShowsOnlyOneYear !=value)
				{
					mVonShowsOnlyOneYear = value;
					// Changing the flag refilters both lists at once.
					UpdateFilter(true, true);
				}
			}
		}

		public YearMonthSelectorBehavior(ComboBox cmbMonatVon, ComboBox cmbMonatBis, RangeSelectorFlags flags)
			: this(cmbMonatVon, cmbMonatBis, null, flags)
		{}

		public YearMonthSelectorBehavior(ComboBox cmbMonatVon, ComboBox cmbMonatBis, Button refreshButton, RangeSelectorFlags flags)
			: 					   base(cmbMonatVon, cmbMonatBis, refreshButton, flags, new IPair<YearMonth, string>[0] )
		{ }
		public override void UpdateFilter(bool updateStartEntries, bool updateEndEntries)
		{
			MultipleYears = false;

			if (Entries != null && Entries.Any())
			{
				// Entries are treated as spanning several years when the first and last entries
				// differ in year.
				MultipleYears = Entries.First().First.Year != Entries.Last().First.Year;
			}

			base.UpdateFilter(updateStartEntries, updateEndEntries);
		}

		protected override void OnAddStartEntriesFilter(object sender, AddFilterEventArgs<IPair<YearMonth, string>> e)
		{
			base.OnAddStartEntriesFilter(sender, e);

			if (e == null)
				return;
		
			if ( VonShowsOnlyOneYear && Entries != null && Entries.Any())
			{
				var firstEntry = Entries.First();
				e.Query = e.Query.Where(row => row.First.Year == firstEntry.First.Year);
			}
		}

		protected override void OnAddEndEntriesFilter(object sender, AddFilterEventArgs<IPair<YearMonth, string>> e)
		{
			base.OnAddEndEntriesFilter(sender, e);

			if (e == null)
				return;
			
			e.Query = e.Query.Where(row =>
									{
										// The start combo's SelectedValue is read when the query
										// is evaluated; if no YearMonth is selected, every entry
										// passes.
										if (ComboBoxStart.SelectedValue is YearMonth start)
										{
											// Wenn Settlement/Endzahlung ausgewählt ist, dann kann man NUR Settlement auswählen
											if (start.Month == Month.Settlement.Value)
											{
												return row.First == start;
											}

											// Beim übergang von 1 auf mehrer Jahre ist es sinnvoll auch die Endzahlung anzeigen die dazugehört
											// die auf Ende des ersten der beiden Jahre stattfindet
											return !MultipleYears || row.First.Month != Month.Settlement.Value;
										}
										return true;
									});

		}
	}
}
