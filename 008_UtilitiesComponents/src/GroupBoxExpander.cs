/*
 * Adds a collapse/expand push button at the top-right edge of a WinForms GroupBox by hooking the
 * box's mouse, resize and paint events. A left press inside the button area arms it. Later mouse
 * moves redraw it pressed or normal, depending on whether the cursor is still inside. Releasing
 * inside toggles Expanded, which shows or hides every child control. Enable and Disable attach and
 * detach the handlers, and Disable also forces the box back to expanded.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace Utilities.Components
{
    /// <summary>Draw an Expansion button on a GroupBox</summary>
    public class GroupBoxExpander
    {
        public GroupBox GroupBox
        {
            get; protected set;
        }

        public bool Expanded
        {
            get { return mExpanded; }
            set
            {
                if (mExpanded != value)
                {
                    mExpanded = value;
                    // Only the visibility of the child controls changes here; the GroupBox's own
                    // size is not set.
                    foreach (Control ctl in GroupBox.Controls)
                    {
                        ctl.Visible = mExpanded;
                    }
                }
            }
        }
         
        public bool IsEnabled
        {
            get; protected set;
        }

        private bool mExpanded = true;
        private bool mButtonPressed = false;
        private PushButtonState mDrawState = PushButtonState.Normal;
        /// <summary>
        /// Only X is recalculated, on resize; Y 0, width 40 and height 16 stay fixed, so the button
        /// always sits at the top edge.
        /// </summary>
        private Rectangle mButtonRect = new Rectangle(70, 0, 40, 16);


        public GroupBoxExpander(GroupBox gb)
        {
            GroupBox = gb;
            Enable();
        }

        public void Enable()
        {
            IsEnabled = true;
            // Fixes the current width as the minimum width and allows heights down to 10.
            GroupBox.MinimumSize = new Size(GroupBox.Width, 10);
            GroupBox.MouseDown += GroupBox_MouseDown;
            GroupBox.MouseMove += GroupBox_MouseMove;
            GroupBox.MouseUp += GroupBox_MouseUp;
            GroupBox.Resize += GroupBox_Resize;
            GroupBox.Paint += GroupBox_Paint;
            // Calling the resize handler once places the button against the current right edge
            // before the first paint.
            GroupBox_Resize(GroupBox, System.EventArgs.Empty);
        }

        public void Disable()
        {
            IsEnabled = false;
            // Set before unhooking, so the children become visible again while no button remains
            // to reopen them.
            Expanded = true;
            GroupBox.MinimumSize = new Size(GroupBox.Width, 10);
            GroupBox.MouseDown -= GroupBox_MouseDown;
            GroupBox.MouseMove -= GroupBox_MouseMove;
            GroupBox.MouseUp -= GroupBox_MouseUp;
            GroupBox.Resize -= GroupBox_Resize;
            GroupBox.Paint -= GroupBox_Paint;
            GroupBox.Invalidate();
        }

        private void GroupBox_MouseDown(object sender, MouseEventArgs e)
        {
            var p = e.Location;

            // The button is armed only by a left press inside mButtonRect; any other press disarms
            // it, so a drag that starts outside can never toggle.
            if (e.Button == MouseButtons.Left &&
                mButtonRect.Contains(p))
            {
                mDrawState = PushButtonState.Pressed;
                mButtonPressed = true;
                GroupBox.Invalidate();
            }
            else
            {
                mDrawState = PushButtonState.Normal;
                mButtonPressed = false;
            }
        }
        private void GroupBox_MouseMove(object sender, MouseEventArgs e)
        {
            var p = e.Location;

            if (e.Button == MouseButtons.Left)
            {
                // While dragging, leaving the button draws it normal and returning draws it
                // pressed again; the box is invalidated only when the state actually changes.
                if (mButtonPressed && mButtonRect.Contains(p))
                {
                    if (mDrawState != PushButtonState.Pressed)
                    {
                        mDrawState = PushButtonState.Pressed;
                        GroupBox.Invalidate();
                    }
                }
                else
                {
                    if (mDrawState != PushButtonState.Normal)
                    {
                        mDrawState = PushButtonState.Normal;
                        GroupBox.Invalidate();
                    }
                }
            }
        }
        private void GroupBox_MouseUp(object sender, MouseEventArgs e)
        {
            var p = e.Location;

            // A toggle needs both the press to have started inside the button and the release to
            // land inside it.
            if (e.Button == MouseButtons.Left &&
                mButtonPressed &&
                mButtonRect.Contains(p))
            {
                Expanded = !Expanded;
            }
            mDrawState = PushButtonState.Normal;
            GroupBox.Invalidate();
            mButtonPressed = false;

        }
        private void GroupBox_Resize(object sender, System.EventArgs e)
        {
            // Example: a GroupBox 300 wide puts the button at X = 300 - 40 - 5 = 255.
            mButtonRect.X = GroupBox.Width - mButtonRect.Width - 5;
            GroupBox.Invalidate();
        }
        private void GroupBox_Paint(object sender, PaintEventArgs e)
        {
            ButtonRenderer.DrawButton(e.Graphics, mButtonRect, mDrawState);
            using (var fmt = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            {
                // The arrow is chosen from the visibility of the first child control rather than
                // from Expanded.
                e.Graphics.DrawString(GroupBox.Controls[0].Visible ? "▲" : "▼", GroupBox.Font, Brushes.Black, mButtonRect, fmt);
            }
        }
    }
}
