/*
 * Resizes a tab control so that its display area just holds the furthest right and bottom edges of
 * the controls on any of its pages, plus optional extra space.
 */
using System;
using System.Windows.Forms;

namespace Cylanor
{
	public static class TabControlLayout
	{
		public static void CalculateSize(TabControl tc, int extraWidth = 0, int extraHeight = 0)
		{
			if (tc == null) throw new ArgumentNullException(nameof(tc));

			int maxRight = 0;
			int maxBottom = 0;
			foreach (TabPage tp in tc.TabPages)
			{
				foreach (Control c in tp.Controls)
				{
					int right = c.Location.X + c.Width;
					int bottom = c.Location.Y + c.Height;
					if (right > maxRight) maxRight = right;
					if (bottom > maxBottom) maxBottom = bottom;
				}
			}
			maxRight += extraWidth;
			maxBottom += extraHeight;
			// The control's outer size minus its display rectangle is the frame and header
			// overhead. For example, Width 300 with DisplayRectangle.Width 292 and maxRight 400
			// gives a new width of 408. Pages without controls shrink the display area to just the
			// extras.
			tc.Size = new System.Drawing.Size(tc.Width + maxRight - tc.DisplayRectangle.Width, tc.Height + maxBottom - tc.DisplayRectangle.Height);
		}
	}
}
