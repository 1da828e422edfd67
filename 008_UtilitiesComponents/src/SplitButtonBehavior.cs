/*
 * Turns an ordinary Button into a split button. The constructor reserves right padding as a
 * drop-down zone, subscribes to the button's paint, click, size, padding and menu-change events,
 * and computes the arrow geometry once. Button_SizeChanged recomputes the separator line and arrow
 * triangle that Button_Paint draws. Button_Click uses the mouse X position to decide whether to
 * open the context menu or raise ButtonClick. The menu is either passed in or built on the first
 * click by a factory. Button_ContextMenuStripChanged keeps a VisibleChanged subscription on the
 * current menu, so the arrow repaints when the menu opens or closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Utilities.Components
{
    /// <summary>
    /// Sets up the given button with the behavior of a split button.
    /// </summary>
    public class SplitButtonBehavior
    {
        /// <summary>
        /// The button that was set up to use this behavior.
        /// </summary>
        public Button Button { get; protected set; }

        /// <summary>
        /// The value 20 is used only as the right padding for a button that has none. Every size or
        /// padding change overwrites it with Padding.Right - 2.
        /// </summary>
        private int dropdownWidth = 20;
        private readonly Point[] triangle = new Point[3];
        private readonly Func<ContextMenuStrip>? menuStripCreator;
        /// <summary>
        /// This tracks the menu whose VisibleChanged event is subscribed, so the handler can be
        /// removed when the button gets a different menu.
        /// </summary>
        private ContextMenuStrip? currentMenu;
        private Point startPoint;
        private Point endPoint;

        /// <summary>
        /// Handlers werden aufgerufen wenn der Button auf der eigentlichen Bedienoberfläche geklickt wird
        /// </summary>
        public event EventHandler? ButtonClick;

        protected void OnButtonClick(object sender, EventArgs args)
        {
            ButtonClick?.Invoke(sender, args);
        }

        public SplitButtonBehavior(Button button, Func<ContextMenuStrip> menuStripCreator, string buttonText = null, Image buttonImage = null, EventHandler? onClick = null, bool performLayout = true) : this(button, menu: null, buttonText: buttonText, buttonImage: buttonImage, onClick: onClick, menuStripCreator: menuStripCreator, performLayout: performLayout)
        {
        }

        public SplitButtonBehavior(Button button, ContextMenuStrip menu, string buttonText = null, Image buttonImage = null, EventHandler? onClick = null, bool performLayout = true) : this(button, menu: menu, buttonText: buttonText, buttonImage: buttonImage, onClick: onClick, menuStripCreator: null, performLayout: performLayout)
        {

        }

        /// <summary>
        /// Both public constructors forward here with named arguments. A given menu is assigned at
        /// once, while a factory is only called on the first click that finds no menu.
        /// </summary>
        protected SplitButtonBehavior(Button button, ForceParameterNames fpn = 0, ContextMenuStrip menu = null, string buttonText = null, Image buttonImage = null, EventHandler? onClick = null, Func<ContextMenuStrip>? menuStripCreator = null, bool performLayout = true)
        {
            if (button == null) { throw new ArgumentNullException("button"); }
            this.Button = button;
            this.menuStripCreator = menuStripCreator;
            if (menu != null)
            {
                this.Button.ContextMenuStrip = menu;
            }
            // Layout is suspended so that the padding, text and image changes are applied
            // together. ResumeLayout(false) is followed by PerformLayout only if performLayout is
            // true.
            this.Button.SuspendLayout();
            try
            {
                // Only a zero right padding is replaced, so a padding set by the caller decides
                // the width of the drop-down zone.
                if (Button.Padding.Right == 0)
                {
                    button.Padding = new Padding(button.Padding.Left, Button.Padding.Top, dropdownWidth, Button.Padding.Bottom);
                }

                if (buttonText != null)
                {
                    button.Text = buttonText;
                }

                if (buttonImage != null)
                {
                    // Color.Transparent selects the Image overload's "no transparent colour" case,
                    // so the image is assigned unchanged.
                    button.SetImage(buttonImage, Color.Transparent);
                }

                Button.Paint += Button_Paint;
                Button.Click += Button_Click;
                Button.SizeChanged += Button_SizeChanged;
                Button.PaddingChanged += Button_SizeChanged;
                Button.ContextMenuStripChanged += Button_ContextMenuStripChanged;
                // Both handlers are called directly so an already assigned menu is hooked and the
                // arrow geometry exists before the first paint.
                this.Button_ContextMenuStripChanged(button, EventArgs.Empty);
                this.Button_SizeChanged(this.Button, EventArgs.Empty);

                if (onClick != null)
                {
                    ButtonClick += onClick;
                }
            }
            finally
            {
                this.Button.ResumeLayout(false);
                if (performLayout)
                {
                    this.Button.PerformLayout();
                }
            }
        }

        private void Button_ContextMenuStripChanged(object sender, EventArgs e)
        {
            if (currentMenu != null)
            {
                currentMenu.VisibleChanged -= Button_ContextMenuStrip_VisibleChanged;
            }
            currentMenu = Button.ContextMenuStrip;
            if (Button.ContextMenuStrip != null)
            {
                Button.ContextMenuStrip.VisibleChanged += Button_ContextMenuStrip_VisibleChanged;
            }
        }

        private void Button_ContextMenuStrip_VisibleChanged(object sender, EventArgs e)
        {
            this.Button.Invalidate();
        }

        private void Button_SizeChanged(object sender, EventArgs e)
        {
            // Example: with Padding.Right 20, Width 100 and Height 30, dropdownWidth is 18. The
            // line runs from (82, 5) to (82, 23). The triangle's corner p is (82 + 4 - 1, 10) =
            // (85, 10), giving points (85, 10), (95, 10) and (90, 20).
            this.dropdownWidth = this.Button.Padding.Right - 2;
            this.startPoint = new Point(this.Button.Width - this.dropdownWidth, 5);
            this.endPoint = new Point(this.Button.Width - this.dropdownWidth, this.Button.Height - 7);
            int size = 10;
            var p = new Point(startPoint.X + (dropdownWidth - size) / 2 - 1, (Button.Height - size) / 2);

            this.triangle[0] = new Point(p.X, p.Y);
            this.triangle[1] = new Point(p.X + size, p.Y);
            this.triangle[2] = new Point(p.X + size / 2, p.Y + size);
            this.Button.Invalidate();
        }

        private void Button_Paint(object sender, PaintEventArgs e)
        {
            Brush brush = SystemBrushes.ControlText;

            if (Button.Enabled == false)
            {
                brush = Brushes.DarkGray;
            }
            else if (this.Button.ContextMenuStrip != null && this.Button.ContextMenuStrip.Visible)
            {
                // The arrow is drawn dark gray when the button is disabled and red while the menu
                // is open, matching the Invalidate calls made on menu visibility changes.
                brush = Brushes.Red;
            }

            e.Graphics.FillPolygon(brush, this.triangle);
            e.Graphics.DrawLine(Pens.DarkGray, this.startPoint, this.endPoint);
        }

        private void Button_Click(object sender, EventArgs e)
        {
            // The factory runs once. After that the created menu stays assigned to the button, so
            // later clicks reuse it.
            if (Button.ContextMenuStrip == null && menuStripCreator != null)
            {
                Button.ContextMenuStrip = menuStripCreator();
            }
            // A click to the right of Width - dropdownWidth opens the menu below and to the left
            // of the button's bottom-right corner. If the menu is already open, that click does
            // nothing. A click in that zone while no menu exists raises ButtonClick like a click
            // on the main area.
            if (this.Button.PointToClient(Control.MousePosition).X > this.Button.Width - this.dropdownWidth && Button.ContextMenuStrip != null)
            {
                if (!this.Button.ContextMenuStrip.Visible)
                {
                    this.Button.ContextMenuStrip.Show(this.Button.PointToScreen(new Point(this.Button.Width, this.Button.Height)), ToolStripDropDownDirection.BelowLeft);
                }
            }
            else
            {
                this.OnButtonClick(sender, e);
            }
        }
    }
}
