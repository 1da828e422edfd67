/*
 * Helpers for TableLayoutPanel layouts: listing or measuring the controls of one row or column,
 * giving a column the same width across several panels, and drawing group-box frames around row
 * ranges. Column alignment first finds the widest non-spanning control in that column across all
 * panels. It then enforces that width either with a spacer panel in an added row or with an
 * absolute column style. AddGroupBoxes shifts the existing controls down to free a header row and
 * a gap row per group, then paints the frames on every Paint of the panel.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Utilities.Collections;

namespace Utilities.Components
{
	/// <summary>
	/// Immutable text plus row range for one group frame, in the form AddGroupBoxes reads.
	/// </summary>
	public class TlpGroupBoxInfos : ITlpGroupBoxInfos
	{
		public string Text			{ get; }
		public IRange<int> RowSpan	{ get; }

		public TlpGroupBoxInfos(string text, int rowStart, int RowEnd)
		{
			Text = text;
			RowSpan = Range.Create(rowStart, RowEnd);
		}
	}


	public static class LayoutUtils
	{
		const string SpacerCtrlName = "__SPACER__";

		public static IEnumerable<Control> GetControlsInColumn(this TableLayoutPanel panel, int col, Predicate<Control> check = null)
		{
			for (int row = 0; row < panel.RowCount; row++)
			{
				var ctrl = panel.GetControlFromPosition(col, row);

				if (ctrl != null && (check?.Invoke(ctrl) ?? true))
					yield return ctrl;
			}
		}

		/// <summary>
		/// Returns the widest control in the column, or 0 if the column is empty. AutoSize controls
		/// are measured with GetPreferredSize against the whole panel size, and all others by their
		/// current Size.
		/// </summary>
		public static int GetPreferredWith(this TableLayoutPanel panel, int col, Predicate<Control> check = null)
		{
			var maxWidth = 0;
			for (int row = 0; row < panel.RowCount; row++)
			{
				var ctrl = panel.GetControlFromPosition(col, row);

				if (ctrl != null && (check?.Invoke(ctrl) ?? true))
				{
					var size = ctrl.AutoSize ? ctrl.GetPreferredSize(panel.Size) : ctrl.Size;

					if (maxWidth < size.Width)
						maxWidth = size.Width;
				}
			}

			return maxWidth;
		}

		public static IEnumerable<Control> GetControlsInRow(this TableLayoutPanel panel, int row, Predicate<Control> check = null)
		{
			for (int col = 0; col < panel.ColumnCount; col++)
			{
				var ctrl = panel.GetControlFromPosition(col, row);

				if (ctrl != null && (check?.Invoke(ctrl) ?? true))
					yield return ctrl;
			}
		}

		public static int GetPreferredHeight(this TableLayoutPanel panel, int row, Predicate<Control> check = null)
		{
			var maxHeight = 0;
			for (int col = 0; col < panel.ColumnCount; col++)
			{
				var ctrl = panel.GetControlFromPosition(col, row);

				if (ctrl != null && (check?.Invoke(ctrl) ?? true))
				{
					var size = ctrl.AutoSize ? ctrl.GetPreferredSize(panel.Size) : ctrl.Size;

					if (maxHeight < size.Height)
						maxHeight = size.Height;
				}
			}

			return maxHeight;
		}

		/// <summary>Einfügen, bzw. ändern eines "Abstandhalters"</summary>
		public static int AlignColumnWithSpacer(int col, bool checkVisible, params TableLayoutPanel[] panels)
		{
			var maxWidth = 0;
			foreach (var panel in panels)
			{
				for (int i = 0; i < panel.RowCount; i++)
				{
					var ctrl = panel.GetControlFromPosition(col, i);
					if (ctrl != null && (!checkVisible || ctrl.Visible))
					{
						// Controls spanning several columns, and spacers from earlier calls, are
						// left out so they do not set the column width.
						if (panel.GetColumnSpan(ctrl) > 1 ||
							ctrl.Name == SpacerCtrlName)
							continue;

						var size = ctrl.AutoSize ? ctrl.GetPreferredSize(panel.Size) : ctrl.Size;

						if (maxWidth < size.Width)
							maxWidth = size.Width;
					}
				}
			}

			foreach (var panel in panels)
			{
				using (LayoutSuspenderHelper.CreateLayoutSuspender(panel, performLayout: true))
				{
					// An existing spacer for this column is reused, so repeated calls only resize
					// it instead of adding more rows.
					var ctrl = panel.Controls.Cast<Control>().FirstOrDefault(c => c.Name == SpacerCtrlName && panel.GetColumn(c) == col);

					if (ctrl == null)
					{
						// A new spacer goes into an extra row whose style is an absolute height of
						// 0, so it forces the column width without adding visible height.
						ctrl = new Panel { Name = SpacerCtrlName, Size = new Size(maxWidth, 1) };

						panel.RowCount++;

						panel.RowStyles.Add(new RowStyle(SizeType.Absolute, 0));

						panel.Controls.Add(ctrl, col, panel.RowCount - 1);
					}
					ctrl.Size = new Size(maxWidth, 1);
				}
			}
			return maxWidth;
		}

		/// <summary>Einfügen, bzw. Ändern eines "Abstandhalters"</summary>
		public static int AlignColumnFixedSize(int col, bool checkVisible, params TableLayoutPanel[] panels)
		{
			var maxWidth = 0;

			foreach (var panel in panels)
			{
				for (int i = 0; i < panel.RowCount; i++)
				{
					var ctrl = panel.GetControlFromPosition(col, i);
					if (ctrl != null && (!checkVisible || ctrl.Visible))
					{
						if (panel.GetColumnSpan(ctrl) > 1 ||
							ctrl.Name == SpacerCtrlName)
							continue;

						// Unlike AlignColumnWithSpacer, margins are added, because the result
						// becomes the column width itself; e.g. width 80 with margins 3 and 3
						// gives 86.
						var size = ctrl.AutoSize ? ctrl.PreferredSize : ctrl.Size;

						if (maxWidth < size.Width + ctrl.Margin.Left + ctrl.Margin.Right)
							maxWidth = size.Width + ctrl.Margin.Left + ctrl.Margin.Right;
					}
				}
			}

			foreach (var panel in panels)
			{
				using (panel.CreateLayoutSuspender(performLayout: true))
				{
					// Requires ColumnStyles to already contain an entry at index col.
					panel.ColumnStyles[col].Width = maxWidth;
					panel.ColumnStyles[col].SizeType = SizeType.Absolute;
				}
			}
			return maxWidth;
		}

		/// <summary>Eventuell ist noch ein Refreh erforderlich, ist wohl von Version und environment abhängig</summary>
		public static void AddGroupBoxes(this TableLayoutPanel tlp, bool performLayout, params ITlpGroupBoxInfos[] groups)
		{
			if (tlp == null)
				throw new ArgumentNullException(nameof(tlp));

			using (LayoutSuspenderHelper.CreateLayoutSuspender(tlp, performLayout: performLayout))
			{
				// Widens the left and right padding by 6 each time the method is called.
				tlp.Padding = new Padding(tlp.Padding.Left + 6, tlp.Padding.Top, tlp.Padding.Right + 6, tlp.Padding.Bottom);

				var controlsInTable = new List<ImmutablePair<Control, TableLayoutPanelCellPosition>>(tlp.Controls.Count);
				
				foreach(Control ctrl in tlp.Controls)
				{
					controlsInTable.Add(new ImmutablePair<Control, TableLayoutPanelCellPosition>(ctrl, tlp.GetPositionFromControl(ctrl)));
				}

				// Each group adds two rows: a 17-high header row at its start row and a 6-high gap
				// row after its end row. Styles are inserted from the last group backwards, so
				// each insertion leaves the indices of the earlier groups unchanged.
				tlp.RowCount += groups.Length * 2;
				for (int i=groups.Length -1; i>=0; i--)
				{
					tlp.RowStyles.Insert(groups[i].RowSpan.End + 1, new RowStyle(SizeType.Absolute, 6));
					tlp.RowStyles.Insert(groups[i].RowSpan.Start, new RowStyle(SizeType.Absolute, 17));
				}

				for (int i = groups.Length - 1; i >= 0; i--) // move controls from end to start, they will be overwritten if not!
				{
					var updateList = controlsInTable.Where(item => item.Second.Row >= groups[i].RowSpan.Start)
													.OrderByDescending(item => item.Second.Row)
													.ThenByDescending(item => item.Second.Column);

					foreach (var moveCtrl in updateList)
					{
						// A control at or after group i's start moves down by 2i+1 rows: the two
						// rows of each earlier group plus this group's header. It moves one row
						// further if it lies after the group's end. Example: with one group on
						// rows 2–4, row 3 goes to 4 and row 5 goes to 7.
						int newRow = moveCtrl.Second.Row + i * 2 + 1;

						if (moveCtrl.Second.Row > groups[i].RowSpan.End)
							newRow++;

						tlp.SetCellPosition(moveCtrl.First, new TableLayoutPanelCellPosition(moveCtrl.Second.Column, newRow));

					}
					// Moved controls leave the pending list, so the earlier groups handled next do
					// not shift them a second time.
					controlsInTable.RemoveAll(item=> updateList.Any(x => x.First == item.First));
				}

				var newGroups = new List<TlpGroupBoxInfos>();
				for (int i = 0; i < groups.Length; i++)
				{
					// Translates each group into the new row numbers: group i starts at its header
					// row Start+2i and ends at its gap row End+2i+2.
					newGroups.Add(new TlpGroupBoxInfos(groups[i].Text, groups[i].RowSpan.Start + i * 2, groups[i].RowSpan.End + i * 2 + 2));
				}

				// This handler is added on each call and is not removed here, so the frames are
				// redrawn on every paint of the panel.
				tlp.Paint += (sender, e) =>
				{
					var rowHeights = tlp.GetRowHeights();

					foreach (var gbInfo in newGroups)
					{
						// The top is the summed height of the rows before the header, plus 2, and
						// the bottom is the summed height through the gap row minus 1. Example:
						// rows 17, 20 and 6 high give Y 2 and Height 43-1-2 = 40.
						var groupPos = new Rectangle(2, rowHeights.Take(gbInfo.RowSpan.Start).Sum(),
													tlp.Width - 2, rowHeights.Take(gbInfo.RowSpan.End + 1).Sum() - 1);

						groupPos.Y += 2;
						groupPos.Height -= groupPos.Top;

						GroupBoxRenderer.DrawGroupBox(e.Graphics, groupPos, gbInfo.Text, tlp.Font, System.Windows.Forms.VisualStyles.GroupBoxState.Normal);

					}
				};
			}
		}
	}
}
