/*
 * Panel that draws an ITabularData grid. Text cells are drawn as strings, in bold for the header
 * row and the optional header column, image cells are drawn as images, and Control cells are
 * hosted as child controls and positioned during painting. Column widths and row heights are the
 * largest measured cell sizes; GetAutoSize computes them into colSize and rowSize, and recalc
 * marks those caches as stale. Changes to properties, data or a child's size go through
 * ResizeForAutoSize, which marks the caches stale, resizes when AutoSize is on and repaints;
 * OnPaint recomputes stale caches before laying out cells.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Utilities.Collections;

namespace Utilities.Components
{
	public class TabularDataViewer : Panel
	{
		private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		private ITabularData mData;
		private int mRowSpacing = 5;
		private int mColumnSpacing = 10;
		private bool mDisableDrawing;
		private bool mShowHeaderRow;
		private bool mShowHeaderCol;
		/// <summary>
		/// Keyed by column index. rowSize is keyed by row index, with -1 for the header row. Both
		/// stay null until GetAutoSize first runs.
		/// </summary>
		private Dictionary<int, int> colSize;
		private Dictionary<int, int> rowSize;
		private bool recalc = true;

		[Browsable(false)]
		public ITabularData Data
		{
			get => mData;
			set
			{
				// The old data's Changed event is unsubscribed before the new one is subscribed,
				// so only the current data triggers updates. The handler is then called directly
				// to sync child controls and size.
				if (mData != value)
				{
					if (mData != null)
					{
						if (mData is IMutableTabularData oldMutData)
							oldMutData.Changed -= OnDataChanged;
					}

					mData = value;

					if (mData != null)
					{
						if (mData is IMutableTabularData mutData)
							mutData.Changed += OnDataChanged;
					}
					
					OnDataChanged(this, EventArgs.Empty);
				}
			}
		}

		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded(e);

			if (e == null)
				return;

			// A hosted control's size feeds into its cell's size, so a resize recomputes the
			// layout.
			e.Control.SizeChanged += SubControl_SizeChanged;
		}

		protected override void OnControlRemoved(ControlEventArgs e)
		{
			base.OnControlRemoved(e);

			if (e == null)
				return;

			e.Control.SizeChanged -= SubControl_SizeChanged;
		}

		private void SubControl_SizeChanged(object sender, EventArgs e)
		{
			ResizeForAutoSize();
		}

		private void OnDataChanged(object sender, EventArgs e)
		{
			// Collects Control values from data cells only; the header row (-1) is skipped because
			// r starts at 0.
			var controls = new List<Control>();
			if (mData != null)
			{
				for (int c = 0; c < mData.ColCount; c++)
				{
					for (int r = 0; r < mData.RowCount; r++)
					{
						if (GetValue(r, c, string.Empty) is Control ctrl)
							controls.Add(ctrl);
					}
				}
			}

			if (controls.Count > 0 || Controls.Count > 0)
			{
				// The two sets are compared in both directions, so the children are rebuilt only
				// when membership differs, not when only the order differs.
				if (Controls.Cast<Control>().Except(controls).Any()
				    || controls.Except(Controls.Cast<Control>()).Any())
				{
					using (this.CreateLayoutSuspender(false, false))
					{
						Controls.Clear();
						Controls.AddRange(controls.ToArray());
					}
				}
			}

			ResizeForAutoSize();
		}

		public bool DisableDrawing
		{
			get => mDisableDrawing;
			set
			{
				mDisableDrawing = value;
				// Size updates are skipped while drawing is disabled, so turning drawing back on
				// runs the pending update.
				if (!mDisableDrawing)
					ResizeForAutoSize();
			}
		}

		public int RowSpacing
		{
			get => mRowSpacing;
			set
			{
				if (mRowSpacing != value)
				{
					mRowSpacing = value;
					ResizeForAutoSize();
				}
			}
		}

		public int ColumnSpacing
		{
			get => mColumnSpacing;
			set
			{
				if (mColumnSpacing != value)
				{
					mColumnSpacing = value;
					ResizeForAutoSize();
				}
			}
		}

		/// <summary>
		/// Row -1 returns the column header text; any other row reads Data with column first, then
		/// row. Only the upper bounds are checked, and null data or an index past the end returns
		/// defaultValue.
		/// </summary>
		public object GetValue(int row, int col, object defaultValue)
		{
			if (Data == null)
				return defaultValue;

			if (col >= Data.ColCount)
				return defaultValue;

			if (row >= Data.RowCount)
				return defaultValue;

			if (row == -1)
				return Data.GetColHeaderText(col);

			return Data.GetCellValue(col, row);
		}

		public bool ShowHeaderRow
		{
			get => mShowHeaderRow;
			set
			{
				if (mShowHeaderRow != value)
				{
					mShowHeaderRow = value;
					ResizeForAutoSize();
				}
			}
		}

		public bool ShowHeaderCol
		{
			get => mShowHeaderCol;
			set
			{
				if (mShowHeaderCol != value)
				{
					mShowHeaderCol = value;
					ResizeForAutoSize();
				}
			}
		}

		public TabularDataViewer()
		{
			Padding = new Padding(7);
			Data = null;
			AutoSizeMode = AutoSizeMode.GrowAndShrink;
		}

		private void ResizeForAutoSize()
		{
			if (DisableDrawing)
				return;

			recalc = true;
			if (AutoSize)
				SetBoundsCore(Left, Top, Width, Height, BoundsSpecified.Size);
			Invalidate();
		}

		/// <summary>
		/// Rebuilds the size caches and clears recalc. The total is the column widths plus spacing
		/// between columns, and likewise for rows, raised to MinimumSize, then padding is added.
		/// Example: widths 40 and 60, spacing 10, padding 7 on each side gives 40 + 60 + 10 + 14 =
		/// 124.
		/// </summary>
		private Size GetAutoSize()
		{
			recalc = false;
			int defaultStartingRow = ShowHeaderRow ? -1 : 0;

			if (Data == null)
				return new Size(Padding.Left + Padding.Right, Padding.Top + Padding.Bottom);

			Size result;
			using (Graphics g = CreateGraphics())
			using (Font headerFont = new Font(Font.FontFamily, Font.Size, Font.Style | FontStyle.Bold, Font.Unit))
			{
				colSize = new Dictionary<int, int>(Data.ColCount);
				// The <= bound adds one entry past the last column and row; the loops below are
				// limited by both the data counts and the cache sizes.
				for (int c = 0; c <= Data.ColCount; c++)
					colSize[c] = 0;
				rowSize = new Dictionary<int, int>(Data.RowCount + (ShowHeaderRow ? 1 : 0));
				if (ShowHeaderRow)
					rowSize[-1] = 0;
				for (int r = 0; r <= Data.RowCount; r++)
					rowSize[r] = 0;
				for (int col = 0; col < Data.ColCount && col < colSize.Count; col++)
					for (int row = defaultStartingRow; row < Data.RowCount && row < rowSize.Count; row++)
					{
						object value = GetValue(row, col, string.Empty);
						if (value != null && !DBNull.Value.Equals(value))
						{
							Size size;
							if (value is Image img)
							{
								size = img.Size;
							}
							else if (value is Control ctrl)
							{
								size = ctrl.Size;
							}
							else
							{
								string text = value.ToString();
								// A cell uses the bold font when it is in the header row, or in
								// the first column while ShowHeaderCol is on.
								bool header = (ShowHeaderCol && col == 0) || row == -1;
								size = g.MeasureString(text, header ? headerFont : Font).ToSize();
							}

							if (rowSize[row] < size.Height)
								rowSize[row] = size.Height;
							if (colSize[col] < size.Width)
								colSize[col] = size.Width;
						}
					}

				result = new Size((Data.ColCount - 1) * ColumnSpacing, (Data.RowCount - 1 + (ShowHeaderRow ? 1 : 0)) * RowSpacing);
				for (int col = 0; col < Data.ColCount && col < colSize.Count; col++)
					result.Width += colSize[col];
				for (int row = defaultStartingRow; row < Data.RowCount && row < rowSize.Count; row++)
					result.Height += rowSize[row];

				if (result.Width < MinimumSize.Width)
					result.Width = MinimumSize.Width;
				if (result.Height < MinimumSize.Height)
					result.Height = MinimumSize.Height;

				result.Width += Padding.Left + Padding.Right;
				result.Height += Padding.Top + Padding.Bottom;
			}
			return result;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (e == null)
				return;

			try
			{
				if (Data == null)
					return;

				if (DisableDrawing)
					return;

				// GetAutoSize is called only to refresh the caches; its size result is not used
				// here.
				if (recalc)
					GetAutoSize();

				if (colSize == null || rowSize == null)
					return;

				Graphics g = e.Graphics;

				int defaultStartingRow = ShowHeaderRow ? -1 : 0;

				using (Font headerFont = new Font(Font.FontFamily, Font.Size, Font.Style | FontStyle.Bold, Font.Unit))
				{
					// colPositions[c] is the left edge of column c, built from cumulative widths
					// plus spacing. Example: padding 7, widths 40 and 60, spacing 10 gives 7, 57
					// and 127.
					int left = Padding.Left;
					Dictionary<int, int> colPositions = new Dictionary<int, int>();
					colPositions[0] = left;
					for (int c = 0; c < Data.ColCount && c < colSize.Count; c++)
					{
						left += colSize[c] + ColumnSpacing;
						colPositions[c + 1] = left;
					}
					int top = Padding.Top;
					Dictionary<int, int> rowPositions = new Dictionary<int, int>();
					// When the header row is shown, positions start at row -1.
					rowPositions[defaultStartingRow] = top;
					for (int r = defaultStartingRow; r < Data.RowCount && r < rowSize.Count; r++)
					{
						top += rowSize[r] + RowSpacing;
						rowPositions[r + 1] = top;
					}

					using (Brush brush = new SolidBrush(ForeColor))
					{
						for (int col = 0; col < Data.ColCount && col < colPositions.Count; col++)
							for (int row = defaultStartingRow; row < Data.RowCount && row < rowPositions.Count; row++)
							{
								object value = GetValue(row, col, string.Empty);
								if (value != null && !DBNull.Value.Equals(value))
								{
									if (value is Image img)
									{
										g.DrawImage(img, colPositions[col], rowPositions[row]);
									}
									else if (value is Control ctrl)
									{
										// Control cells are moved here instead of being painted;
										// they draw themselves as children.
										ctrl.Location = new Point(colPositions[col], rowPositions[row]);
									}
									else
									{
										string text = value.ToString();
										bool header = (ShowHeaderCol && col == 0) || row == -1;
										g.DrawString(text, header ? headerFont : Font, brush, new PointF(colPositions[col], rowPositions[row]));
									}
								}
							}
					}
				}
			}
			catch (Exception ex)
			{
				// Exceptions during painting are logged and not rethrown.
				log.Error(ex.Message + Environment.NewLine + ex.StackTrace, ex);
			}
		}

		public override Size GetPreferredSize(Size proposedSize)
		{
			// proposedSize is ignored; the preferred size is the content size from GetAutoSize.
			return GetAutoSize();
		}

		protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
		{
			// With AutoSize on, any request that includes size gets the computed content size,
			// while location-only requests pass through unchanged.
			if (AutoSize && (specified & BoundsSpecified.Size) != 0)
			{
				var size = GetAutoSize();
				width = size.Width;
				height = size.Height;
			}
			base.SetBoundsCore(x, y, width, height, specified);
		}
	}
}
