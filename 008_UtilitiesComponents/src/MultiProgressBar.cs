/*
 * Draws a vertical stack of horizontal progress bars inside one control, keeping each bar's
 * settings in a nested attributes object that is created the first time its index is used. The
 * Count, BarHeight and Spacing setters re-run SetBoundsCore, which forces the control's height to
 * fit the stack and requests a repaint. Attribute setters call back into the owning control's
 * ScheduleInvalidate. Between SuspendInvalidate and ResumeInvalidate those calls only set a
 * pending flag, so a batch of changes causes one Invalidate. OnPaint draws an optional label
 * column on the left, then each bar using either the visual-styles renderer or plain system
 * brushes.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Utilities.Components {
	public class MultiProgressBar : Control {
		private int mCount;
		private int mSpacing;
		private int mBarHeight;
		private bool mShowLabels;

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		private Dictionary<int, ProgressBarAttributes> Bars;

		// Painting can be suspended while a batch of values is being updated
		private bool suspendingInvalidate; // suspend painting
		/// <summary>
		/// Set when a repaint was requested during suspension; ResumeInvalidate, ScheduleInvalidate
		/// and OnPaint all clear it.
		/// </summary>
		private bool invalidatePening; // invalidate is pening until ResumeInvalidate

		public bool UseRenderer { get; set; }

		public int Count {
			get => mCount;
			set {
				mCount = value;
				// Passing the current size lets the override recompute the height from the new
				// value, while the width stays as it was.
				SetBoundsCore(Left, Top, Width, Height, BoundsSpecified.Size);
			}
		}

		public int Spacing {
			get => mSpacing;
			set {
				mSpacing = value;
				SetBoundsCore(Left, Top, Width, Height, BoundsSpecified.Size);
			}
		}

		public int BarHeight {
			get => mBarHeight;
			set {
				mBarHeight = value;
				SetBoundsCore(Left, Top, Width, Height, BoundsSpecified.Size);
			}
		}

		public bool ShowLabels {
			get => mShowLabels;
			set {
				if (mShowLabels != value) {
					mShowLabels = value;
					ScheduleInvalidate(false);
				}
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ProgressBarAttributes this[int bar] {
			get {
				if (Bars == null) {
					Bars = new Dictionary<int, ProgressBarAttributes>();
				}
				// The indexer never returns null. An unknown index gets and stores a new
				// attributes object with range 0 to 100 and value 0. Reads such as those in
				// OnPaint create entries too.
				if (!Bars.TryGetValue(bar, out var x)) {
					x = new ProgressBarAttributes(this);
					Bars.Add(bar, x);
				}
				return x;
			}
		}

		public MultiProgressBar() {
			Count = 1;
			BarHeight = 23;
			Spacing = 2;

			AutoSize = false;
			ShowLabels = false;
			// OnPaint also checks IsSupported, so setting this to true has no effect where visual
			// styles are unavailable.
			UseRenderer = ProgressBarRenderer.IsSupported;

			DoubleBuffered = true;
		}

		protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified) {
			// The height is always derived rather than taken from the caller. For example, Count
			// 3, BarHeight 23 and Spacing 2 give 3*23 + 2*2 = 73.
			int totalHeight = Count * BarHeight + (Count - 1) * Spacing;
			base.SetBoundsCore(x, y, width, totalHeight, specified);
			ScheduleInvalidate(false);
		}

		public void SuspendInvalidate() {
			suspendingInvalidate = true;
		}

		public void ResumeInvalidate() {
			suspendingInvalidate = false;
			if (invalidatePening) {
				invalidatePening = false;
				Invalidate();
			}
		}

		// Don't call Invalidate() right after writing a property value while suspended
		// Let the control know the value has been modified and then call Invalidate() once later
		private void ScheduleInvalidate(bool force) {
			// The force flag bypasses suspension, although every call in this class passes false.
			if (suspendingInvalidate && !force) {
				invalidatePening = true;
				return;
			}
			invalidatePening = false;
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e) {
			try {
				// Painting draws the current values, so it clears the pending flag and a later
				// ResumeInvalidate does not repaint again.
				invalidatePening = false;
				base.OnPaint(e);

				if (e == null) {
					return;
				}

				// labels
				int left = 0;
				// free space used to draw the exact progress
				int usedSpace = Width;
				if (ShowLabels) {
					for (int i = 0; i < Count; ++i) {
						string text = this[i].Label;
						SizeF size = e.Graphics.MeasureString(text, Font);
						// The label column is as wide as the widest label.
						if (left < size.Width) {
							left = (int)size.Width;
						}

						// Each label is vertically centred in its bar's row, whose top is
						// i*(Spacing + BarHeight).
						e.Graphics.DrawString(text, Font, Brushes.Black, 0, i * Spacing + i * BarHeight + (BarHeight - size.Height) / 2);
					}
					left += Spacing;
					// Bars start after the label column plus one Spacing and lose that width.
					usedSpace -= left;
				}

				for (int i = 0; i < Count; ++i) {
					Rectangle bounds = new Rectangle(
						x: left,
						y: i * Spacing + i * BarHeight,
						width: usedSpace,
						height: BarHeight);

					Rectangle progress = bounds;

					// add some space left-right and top-bottom to bar shape
					progress.X += 1;
					progress.Y += 1;
					progress.Width -= 2;
					progress.Height -= 2;

					var barAttributes = this[i];

					// An empty or inverted range draws no fill and avoids dividing by zero.
					if (barAttributes.Minimum >= barAttributes.Maximum) {
						progress.Width = 0;
					} else {
						// For example, bounds width 200 gives an inner width of 198; with range 0
						// to 100 and Value 25, 198*25/100 = 49.5 truncates to 49.
						progress.Width = (int)((float)progress.Width * (barAttributes.Value - barAttributes.Minimum) / (barAttributes.Maximum - barAttributes.Minimum));
					}

					if (ProgressBarRenderer.IsSupported && UseRenderer) {
						ProgressBarRenderer.DrawHorizontalBar(e.Graphics, bounds);
						ProgressBarRenderer.DrawHorizontalChunks(e.Graphics, progress);
					} else {
						// DrawRectangle paints one pixel beyond the width and height, so shrinking
						// by one keeps the outline inside the bar's row.
						bounds.Width -= 1;
						bounds.Height -= 1;
						e.Graphics.FillRectangle(SystemBrushes.Control, bounds);
						e.Graphics.DrawRectangle(SystemPens.MenuHighlight, bounds);
						e.Graphics.FillRectangle(SystemBrushes.MenuHighlight, progress);
					}
					if (barAttributes.ShowText) {
						string text = barAttributes.Text;
						SizeF size = e.Graphics.MeasureString(text, Font);
						// The text is centred over the whole bar, not only the filled part.
						e.Graphics.DrawString(text, Font, Brushes.Black, bounds.Left + (bounds.Width - size.Width) / 2, bounds.Top + (bounds.Height - size.Height) / 2);
					}
				}
			} catch (System.Exception) {
				// Do not log anything here
			}
		}

		public class ProgressBarAttributes {
			/// <summary>
			/// Each setter uses Owner to schedule a repaint, and only when the value actually
			/// changes.
			/// </summary>
			private readonly MultiProgressBar Owner;

			private bool mShowText;
			private int mMinimum;
			private int mMaximum = 100;
			private int mValue;
			private string mText;
			private string mLabel = string.Empty;

			public bool ShowText {
				get => mShowText;
				set {
					if (mShowText != value) {
						mShowText = value;
						Owner.ScheduleInvalidate(false);
					}
				}
			}
			public int Minimum {
				get => mMinimum;
				set {
					if (mMinimum != value) {
						mMinimum = value;
						Owner.ScheduleInvalidate(false);
					}
				}
			}
			public int Maximum {
				get => mMaximum;
				set {
					if (mMaximum != value) {
						mMaximum = value;
						Owner.ScheduleInvalidate(false);
					}
				}
			}
			public int Value {
				get => mValue;
				set {
					if (mValue != value) {
						mValue = value;
						Owner.ScheduleInvalidate(false);
					}
				}
			}
			public string Text {
				get {
					if (mText == null) {
						// The default text is relative to Minimum. For example, Minimum 10,
						// Maximum 110 and Value 35 give "25 / 100".
						return string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0} / {1}", Value - Minimum, Maximum - Minimum);
					}
					return mText;
				}
				set {
					if (mText != value) {
						mText = value;
						Owner.ScheduleInvalidate(false);
					}
				}
			}
			public string Label {
				get => mLabel ?? string.Empty;
				set {
					if (mLabel != value) {
						mLabel = value;
						Owner.ScheduleInvalidate(false);
					}
				}
			}

			public ProgressBarAttributes(MultiProgressBar owner) {
				Owner = owner;
			}
		}
	}
}
