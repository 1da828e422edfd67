/*
 * Control that edits a TimeSpan as hours, minutes and seconds in three NumericUpDown boxes.
 * Setting Value splits the span into the boxes, and editing a box rebuilds the span through
 * UpdateValue, carrying minute or second overflow into the next larger unit. Both paths end in
 * OnValueChanged, which refreshes the inner text boxes and raises ValueChanged. Arrow keys at a
 * text edge move focus between the boxes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Util = Utilities;

namespace Utilities.Components {
	internal class TimeSpanPicker2: UserControl {

		private System.ComponentModel.IContainer components = null;
		private TableLayoutPanel tlpTimeSpanPicker;
		private NumericUpDown edSeconds;
		private NumericUpDown edMinutes;
		private NumericUpDown edHours;
		protected TextBox edHoursTextBox;
		protected TextBox edMinutesTextBox;
		protected TextBox edSecondsTextBox;

		public bool ShowSeconds {
			get { return mShowSeconds; }
			set {
				mShowSeconds = value;
				edSeconds.Visible = value;
			}
		}
		private bool mShowSeconds;

		public event EventHandler ValueChanged;
		public TimeSpan Value {
			get { return mValue; }
			set {
				if (mValue != value) {
					this.mValue = value;
					// Days fold into hours and the sign is dropped, so -1.03:05:00 shows 27, 5 and
					// 0. Each assignment fires that box's ValueChanged, which runs UpdateValue
					// again.
					edHours.Value = Math.Abs(mValue.Days * 24 + mValue.Hours);
					edMinutes.Value = Math.Abs(mValue.Minutes);
					edSeconds.Value = Math.Abs(mValue.Seconds);
					OnValueChanged(this, EventArgs.Empty);
				}
			}
		}
		protected void OnValueChanged(object sender, EventArgs args) {
			if (edHoursTextBox != null) {
				// The format "00" pads to two digits, so 5 becomes "05", while larger numbers keep
				// all their digits.
				edHoursTextBox.Text = edHours.Value.ToString("00", System.Globalization.CultureInfo.CurrentCulture);
			}
			if (edMinutesTextBox != null) {
				edMinutesTextBox.Text = edMinutes.Value.ToString("00", System.Globalization.CultureInfo.CurrentCulture);
			}
			if (edSecondsTextBox != null) {
				edSecondsTextBox.Text = edSeconds.Value.ToString("00", System.Globalization.CultureInfo.CurrentCulture);
			}
			ValueChanged?.Invoke(sender, args);
		}
		private TimeSpan mValue;
		public TimeSpanPicker2() {
			InitializeComponent();
			Value = new TimeSpan(0);
			ShowSeconds = true;

			edHoursTextBox = GetTextBox(edHours);
			edMinutesTextBox = GetTextBox(edMinutes);
			edSecondsTextBox = GetTextBox(edSeconds);
			edHours.Minimum = 0;
			// These limits replace the designer's. Hours reach TimeSpan.MaxValue.Days * 24 =
			// 256204776, and minutes and seconds accept up to 999 so that typed overflow can be
			// carried.
			edHours.Maximum = TimeSpan.MaxValue.Days * 24;
			edMinutes.Minimum = 0; edMinutes.Maximum = 999;
			edSeconds.Minimum = 0; edSeconds.Maximum = 999;
			edHours.ValueChanged += (sender, e) => UpdateValue();
			edMinutes.ValueChanged += (sender, e) => {
				// Above 60, whole hours move up: 75 minutes add 1 hour and leave 15. Exactly 60
				// stays as typed.
				if (edMinutes.Value > 60) {
					edHours.Value += (int)(edMinutes.Value / 60);
					edMinutes.Value = (int)(edMinutes.Value % 60);
				}
				UpdateValue();
			};
			edSeconds.ValueChanged += (sender, e) => {
				if (edSeconds.Value > 60) {
					edMinutes.Value += (int)(edSeconds.Value / 60);
					edSeconds.Value = (int)(edSeconds.Value % 60);
				}
				UpdateValue();
			};
		}
		/// <summary>
		/// Returns the first TextBox among the NumericUpDown's child controls, or null if it has
		/// none.
		/// </summary>
		protected static TextBox GetTextBox(NumericUpDown nud) {
			foreach (Control item in nud.Controls) {
				if (item is TextBox tb) {
					return tb;
				}
			}
			return null;
		}
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData) {
			System.Diagnostics.Debug.Assert(ActiveControl != null);
			ActiveControl.BackColor = Color.White;
			switch (keyData) {
				case Keys.Right:
					// Right moves on only when the caret sits at the end of the text with nothing
					// selected. From minutes it does so only while seconds are shown.
					if (ActiveControl == edHours || ActiveControl == edMinutes && ShowSeconds) {
						TextBox tb = GetTextBox((NumericUpDown)ActiveControl);
						if (tb != null && tb.SelectionStart == tb.Text.Length && tb.SelectionLength == 0) {
							SelectNextControl(ActiveControl, forward: true, tabStopOnly: true, nested: true, wrap: true);
							return true;
						}
					}
					break;
				case Keys.Left:
					if (ActiveControl == edMinutes || ActiveControl == edSeconds) {
						TextBox tb = GetTextBox((NumericUpDown)ActiveControl);
						if (tb != null && tb.SelectionStart == 0 && tb.SelectionLength == 0) {
							SelectNextControl(ActiveControl, forward: false, tabStopOnly: true, nested: true, wrap: true);
							return true;
						}
					}
					break;
				default:
					base.ProcessCmdKey(ref msg, keyData);
					break;
			}
			return false;
		}
		public void UpdateValue() {
			// Hours beyond a day are split back into days, so 50 hours give 2 days and 2 hours.
			mValue = new TimeSpan((int)edHours.Value / 24,
				(int)edHours.Value % 24,
				(int)edMinutes.Value,
				(int)edSeconds.Value);
			OnValueChanged(this, EventArgs.Empty);
		}
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent() {
			this.edHours = new System.Windows.Forms.NumericUpDown();
			this.edMinutes = new System.Windows.Forms.NumericUpDown();
			this.edSeconds = new System.Windows.Forms.NumericUpDown();
			this.tlpTimeSpanPicker = new System.Windows.Forms.TableLayoutPanel();
			((System.ComponentModel.ISupportInitialize)(this.edHours)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edMinutes)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edSeconds)).BeginInit();
			this.tlpTimeSpanPicker.SuspendLayout();
			this.SuspendLayout();
			// 
			// edHours
			// 
			this.edHours.AutoSize = true;
			this.edHours.Dock = System.Windows.Forms.DockStyle.Fill;
			this.edHours.Location = new System.Drawing.Point(0, 0);
			this.edHours.Margin = new System.Windows.Forms.Padding(0);
			this.edHours.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            0});
			this.edHours.Name = "edHours";
			this.edHours.Size = new System.Drawing.Size(53, 20);
			this.edHours.TabIndex = 0;
			this.edHours.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// edMinutes
			// 
			this.edMinutes.AutoSize = true;
			this.edMinutes.Location = new System.Drawing.Point(53, 0);
			this.edMinutes.Margin = new System.Windows.Forms.Padding(0);
			this.edMinutes.Maximum = new decimal(new int[] {
            60,
            0,
            0,
            0});
			this.edMinutes.Name = "edMinutes";
			this.edMinutes.Size = new System.Drawing.Size(35, 20);
			this.edMinutes.TabIndex = 1;
			this.edMinutes.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// edSeconds
			// 
			this.edSeconds.AutoSize = true;
			this.edSeconds.Location = new System.Drawing.Point(88, 0);
			this.edSeconds.Margin = new System.Windows.Forms.Padding(0);
			this.edSeconds.Maximum = new decimal(new int[] {
            60,
            0,
            0,
            0});
			this.edSeconds.Name = "edSeconds";
			this.edSeconds.Size = new System.Drawing.Size(35, 20);
			this.edSeconds.TabIndex = 2;
			this.edSeconds.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// tlpTimeSpanPicker
			// 
			this.tlpTimeSpanPicker.AutoSize = true;
			this.tlpTimeSpanPicker.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tlpTimeSpanPicker.ColumnCount = 3;
			this.tlpTimeSpanPicker.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tlpTimeSpanPicker.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tlpTimeSpanPicker.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tlpTimeSpanPicker.Controls.Add(this.edHours, 0, 0);
			this.tlpTimeSpanPicker.Controls.Add(this.edSeconds, 2, 0);
			this.tlpTimeSpanPicker.Controls.Add(this.edMinutes, 1, 0);
			this.tlpTimeSpanPicker.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tlpTimeSpanPicker.Location = new System.Drawing.Point(0, 0);
			this.tlpTimeSpanPicker.Name = "tlpTimeSpanPicker";
			this.tlpTimeSpanPicker.RowCount = 1;
			this.tlpTimeSpanPicker.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpTimeSpanPicker.Size = new System.Drawing.Size(123, 20);
			this.tlpTimeSpanPicker.TabIndex = 0;
			// 
			// TimeSpanPicker
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.Controls.Add(this.tlpTimeSpanPicker);
			this.Name = "TimeSpanPicker";
			this.Size = new System.Drawing.Size(123, 20);
			((System.ComponentModel.ISupportInitialize)(this.edHours)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edMinutes)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edSeconds)).EndInit();
			this.tlpTimeSpanPicker.ResumeLayout(false);
			this.tlpTimeSpanPicker.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
