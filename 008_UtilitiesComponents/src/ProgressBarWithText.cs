/*
 * Subclasses ProgressBar so that, where visual styles are supported, it takes over painting to
 * draw the bar, its fill and centred Text. Otherwise the constructor leaves the default painting
 * in place.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Utilities.Components {
	public class ProgressBarWithText : ProgressBar {
		public ProgressBarWithText() {
			if (!ProgressBarRenderer.IsSupported) {
				return;
			}
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.UserPaint, true);
		}

		protected override void OnPaint(PaintEventArgs e) {
			base.OnPaint(e);

			if (e == null) {
				return;
			}

			Graphics g = e.Graphics;
			Rectangle bounds = new Rectangle(0, 0, Width, Height);

			ProgressBarRenderer.DrawHorizontalBar(g, bounds);

			// Multiplying before dividing keeps integer precision: Width 200, Value 30 and Maximum
			// 100 give 6000/100 = 60.
			bounds.Width *= Value;
			bounds.Width /= Maximum;

			// Add some space left-right and top-bottom to bar shape
			bounds.X += 1;
			bounds.Y += 1;
			bounds.Width -= 2;
			bounds.Height -= 2;

			ProgressBarRenderer.DrawHorizontalChunks(g, bounds);

			SizeF size = g.MeasureString(Text, Font, new SizeF(Width, Height));
			PointF point = new PointF(Width / 2 - size.Width / 2, Height / 2 - size.Height / 2);

			g.DrawString(Text, Font, Brushes.Black, point);
		}
	}
}
