/*
 * Draws clickable push buttons directly onto an existing control instead of creating child
 * controls. The constructor hooks the parent's mouse, resize and paint events, and AddButton and
 * RemoveButton edit a list of ButtonInfo records. Each record holds a button's text, image, layout
 * and current visual state. Mouse handlers move buttons between Normal, Hot and Pressed and show
 * one tooltip at a time. A button's OnClick runs when the left mouse button is released over the
 * same button it was pressed on. Paint renders every button with ButtonRenderer, greyed while
 * ReadOnly, and Dispose unhooks the handlers and frees the resized images created here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics.Contracts;

using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms.VisualStyles;
using ContentAlignment = System.Drawing.ContentAlignment;



using Utilities.Collections;
using Utilities.Optional;

namespace Utilities.Components {
    public class VirtualButtons : IDisposable {
        /// <summary>
        /// Shared by all instances; it centres button text both horizontally and vertically inside
        /// the button rectangle.
        /// </summary>
        private static readonly StringFormat sf = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
        private readonly ToolTip toolTips = new ToolTip();
        private bool mReadOnly = false;
        /// <summary>
        /// Tracks whether the tooltip is visible, so that MouseMove shows it once on entering a hot
        /// button rather than on every move.
        /// </summary>
        private bool toolTopShown = false;
        private bool isDisposed = false;
        /// <summary>
        /// Kept so that the MouseLeave lambda can be removed in Dispose; an anonymous handler
        /// cannot be unsubscribed without a reference to it.
        /// </summary>
        private EventHandler parentMouseLeave;

        public Control Parent { get; private set; }

        /// <summary>
        /// Read-only buttons paint as disabled and ignore presses and clicks. Hovering still sets
        /// the Hot state internally and shows tooltips.
        /// </summary>
        public bool ReadOnly
        {
            get
            {
                return mReadOnly;
            }
            set
            {
                if (mReadOnly != value) {
                    mReadOnly = value;
                    // The parent is repainted only on an actual change.
                    Parent.Invalidate();
                }
            }
        }

        /// <summary>
        /// Per-button record. Being private, it is changed only by the VirtualButtons handlers.
        /// </summary>
        private sealed class ButtonInfo {
            public int Id { get; }
            public String Text { get; set; } = string.Empty;
            public Image Image { get; set; }
            /// <summary>
            /// Scaled copy of Image, made on the first read-only paint. It is owned here and
            /// disposed in Dispose, unlike Image.
            /// </summary>
            public Image ResizedImage { get; set; }
            /// <summary>
            /// Null means the image is drawn at its natural size.
            /// </summary>
            public Size? ImageSize { get; set; }

            /// <summary>
            /// When set, Location is an offset from an anchor point on this control chosen by the
            /// alignment. When null, Location is in parent coordinates.
            /// </summary>
            public ImmutablePair<Control, ContentAlignment> LocationRelativeTo { get; set; }

            public PushButtonState DrawState { get; set; } = PushButtonState.Normal;
            public Point Location { get; set; } = Point.Empty;
            public Size Size { get; set; } = Size.Empty;

            /// <summary>
            /// Set by a left press inside the button and cleared on the next mouse up. It ensures a
            /// click fires only when press and release hit the same button.
            /// </summary>
            public Boolean ButtonPressed { get; set; }
            public Action OnClick { get; set; }

            public ButtonInfo(int id) {
                Id = id;
            }

            public String ToolTipText { get; set; } = string.Empty;

            /// <summary>
            /// The computed rectangle is cached in lastButtonRect and returned again while the
            /// reference rectangle appears unchanged; otherwise it is rebuilt.
            /// </summary>
            public Rectangle ButtonRect {
                get {
                    if (lastButtonRect != Rectangle.Empty) {
                        if (LocationRelativeTo == null) {
                            return lastButtonRect;
                        } else if (lastReferenceRect.Location == LocationRelativeTo.First.DisplayRectangle.Location) {
                            if (lastReferenceRect.Size == LocationRelativeTo.First.DisplayRectangle.Size) {
                                return lastButtonRect;
                            }
                        }
                    }

                    if (LocationRelativeTo == null) {
                        lastButtonRect = new Rectangle(Location, Size);
                        return lastButtonRect;
                    }

                    lastReferenceRect = new Rectangle(LocationRelativeTo.First.Location, LocationRelativeTo.First.Size);
                    // The alignment picks the anchor on the reference rectangle, and Location is
                    // added to it. For example, TopRight with a reference control at (10,20) of
                    // size 100x30 and Location (-24,4) puts the button's top-left at (86,24).
                    switch (LocationRelativeTo.Second) {
                    case ContentAlignment.TopLeft:
                        lastButtonRect = new Rectangle(new Point(Location.X + lastReferenceRect.Left, Location.Y + lastReferenceRect.Top), Size);
                        break;
                    case ContentAlignment.TopCenter:
                        lastButtonRect = new Rectangle(new Point(Location.X + lastReferenceRect.Left + (lastReferenceRect.Width / 2), Location.Y + lastReferenceRect.Top), Size);
                        break;
                    case ContentAlignment.TopRight:
                        lastButtonRect = new Rectangle(new Point(Location.X + lastReferenceRect.Right, Location.Y + lastReferenceRect.Top), Size);
                        break;
                    case ContentAlignment.MiddleLeft:
                        lastButtonRect = new Rectangle(new Point(Location.X + lastReferenceRect.Left, Location.Y + lastReferenceRect.Top + (lastReferenceRect.Height / 2)), Size);
                        break;
                    case ContentAlignment.MiddleCenter:
                        lastButtonRect = new Rectangle(new Point(Location.X + lastReferenceRect.Left + (lastReferenceRect.Width / 2), Location.Y + lastReferenceRect.Top + (lastReferenceRect.Height / 2)), Size);
                        break;
                    case ContentAlignment.MiddleRight:
                        lastButtonRect = new Rectangle(new Point(Location.X + lastReferenceRect.Right, Location.Y + lastReferenceRect.Top + (lastReferenceRect.Height / 2)), Size);
                        break;
                    case ContentAlignment.BottomLeft:
                        lastButtonRect = new Rectangle(new Point(Location.X + lastReferenceRect.Left, Location.Y + lastReferenceRect.Bottom), Size);
                        break;
                    case ContentAlignment.BottomCenter:
                        lastButtonRect = new Rectangle(new Point(Location.X + lastReferenceRect.Left + (lastReferenceRect.Width / 2), Location.Y + lastReferenceRect.Bottom), Size);
                        break;
                    case ContentAlignment.BottomRight:
                        lastButtonRect = new Rectangle(new Point(Location.X + lastReferenceRect.Right, Location.Y + lastReferenceRect.Bottom), Size);
                        break;
                    }
                    return lastButtonRect;
                }
            }

            private Rectangle lastReferenceRect = Rectangle.Empty;
            private Rectangle lastButtonRect = Rectangle.Empty;
        }

        private readonly List<ButtonInfo> Buttons = new List<ButtonInfo>();

        /// <param name="locationRelativeTo">Draw the buttons relative to this control's location (e.g: BottomLeft of this control).</param>
        public int AddButton(Point location, Size size, String text, Image image, Action onClick,
            Control locationRelativeTo = null, ContentAlignment alignment = ContentAlignment.TopRight,
            Size? imageSize = null, String toolTipText = "") {

            // Ids come from a per-instance counter that starts at 1, so removed ids are not handed
            // out again and 0 is never returned.
            var b = new ButtonInfo(nextId++) { Text = text, Image = image, Location = location, Size = size, OnClick = onClick, ImageSize = imageSize, ToolTipText = toolTipText ?? string.Empty };
            if (locationRelativeTo != null) {
                b.LocationRelativeTo = new ImmutablePair<Control, ContentAlignment>(locationRelativeTo, alignment);
            }
            Buttons.Add(b);
            // Repaints so the new button appears at once.
            Parent.Invalidate();
            return b.Id;
        }

        public void RemoveButton(int id) {
            // Unknown ids are ignored.
            var idx = Buttons.FindIndex(i => i.Id == id);
            if (idx != -1) {
                Buttons.RemoveAt(idx);
                Parent.Invalidate();
            }
        }

        private int nextId = 1;

        public VirtualButtons(Control parentCtrl) {
            if (parentCtrl == null)
                throw new ArgumentNullException(nameof(parentCtrl));

            this.Parent = parentCtrl;
            Parent.MouseDown += OnParentMouseDown;
            Parent.MouseMove += OnParentMouseMove;
            Parent.MouseUp += OnParentMouseUp;
            Parent.Resize += OnParentResize;
            Parent.Paint += OnParentPaint;
            Parent.MouseHover += OnParentMouseHover;
            // Leaving the parent hides the tooltip and returns the Hot button, if one is found, to
            // Normal. A Pressed button keeps its state until mouse up.
            Parent.MouseLeave += parentMouseLeave = (sender, e) => {
                toolTips.Hide(Parent);
                toolTopShown = false;
                Buttons.FirstOrNone(i => i.DrawState == PushButtonState.Hot).Pipe(info => {
                    info.DrawState = PushButtonState.Normal;
                    Parent.Invalidate();
                });
            };

            OnParentResize(Parent, EventArgs.Empty);
        }

        private void OnParentMouseDown(Object sender, MouseEventArgs e) {
            toolTips.Hide(Parent);

            if (ReadOnly) {
                return;
            }

            var p = e.Location;
            var changed = false;
            foreach (var info in Buttons) {
                // A button is marked pressed only when the left button goes down inside it, and
                // every other button is reset. Because changed is set for every button, any press
                // repaints when at least one button exists.
                if (e.Button == MouseButtons.Left && info.ButtonRect.Contains(p)) {
                    info.DrawState = PushButtonState.Pressed;
                    info.ButtonPressed = true;
                    changed = true;
                } else {
                    info.DrawState = PushButtonState.Normal;
                    info.ButtonPressed = false;
                    changed = true;
                }
            }

            if (changed)
                Parent.Invalidate();
        }

        private void OnParentMouseMove(Object sender, MouseEventArgs e) {
            var p = e.Location;
            var changed = false;
            foreach (var info in Buttons) {
                var oldState = info.DrawState;
                if (info.ButtonRect.Contains(p)) {
                    // Check so if we are pressed we stay pressed.
                    if (info.DrawState != PushButtonState.Pressed) {
                        // Re-entering the pressed button while still holding the left button shows
                        // Pressed again; otherwise plain hover shows Hot.
                        info.DrawState = (info.ButtonPressed && e.Button == MouseButtons.Left) ? PushButtonState.Pressed : PushButtonState.Hot;
                    }
                } else {
                    if (info.DrawState != PushButtonState.Normal) {
                        info.DrawState = PushButtonState.Normal;
                    }
                }

                // Repainting only on an actual state change avoids a repaint on every mouse move.
                changed |= !(info.DrawState == oldState);
            }

            // The tooltip follows the first Hot button and is shown for the tooltip's
            // AutoPopDelay.
            var tooltipButton = Buttons.FirstOrDefault(i => i.DrawState == PushButtonState.Hot);
            if (tooltipButton != null && !toolTopShown) {
                toolTips.Show(tooltipButton.ToolTipText, Parent, this.toolTips.AutoPopDelay);
                toolTopShown = true;
            } else if (tooltipButton == null && toolTopShown) {
                toolTips.Hide(Parent);
                toolTopShown = false;
            }

            if (changed)
                Parent.Invalidate();
        }

        private void OnParentMouseUp(Object sender, MouseEventArgs e) {
            if (ReadOnly) {
                return;
            }

            var p = e.Location;
            Action onClickAction = null;
            foreach (var info in Buttons) {
                // A click needs the left button, a press that began on this button, and a release
                // inside it. For example, pressing on A, dragging to B and releasing fires
                // nothing.
                if (e.Button == MouseButtons.Left && info.ButtonPressed) {
                    if (info.ButtonRect.Contains(p)) {
                        onClickAction = info.OnClick; //! Raise after resetting states
                    }
                }
                info.DrawState = PushButtonState.Normal;
                info.ButtonPressed = false;
            }
            toolTips.Hide(Parent);
            Parent.Invalidate();

            // The click runs last, after the loop has finished, so a handler that adds or removes
            // buttons, changes ReadOnly or disposes does not modify Buttons during the foreach.
            onClickAction?.Invoke();
        }

        private void OnParentMouseHover(Object sender, EventArgs e) {
        }

        /// <summary>
        /// Repaints on resize so the buttons are redrawn at their positions.
        /// </summary>
        private void OnParentResize(Object sender, EventArgs e) {
            Parent.Invalidate();
        }

        private void OnParentPaint(Object sender, PaintEventArgs e) {
            foreach (var info in Buttons) {
                var rect = info.ButtonRect;
                // While ReadOnly, Disabled replaces each button's own state.
                ButtonRenderer.DrawButton(e.Graphics, rect, ReadOnly ? PushButtonState.Disabled : info.DrawState);

                if (!string.IsNullOrEmpty(info.Text)) {
                    e.Graphics.DrawString(info.Text, Parent.Font, Brushes.Black, rect, sf);
                }

                if (info.Image != null) {
                    var imageSize = info.ImageSize ?? info.Image.Size;

                    // The image is centred in the button. For example, a 16x16 image in a 24x24
                    // button at (100,50) is drawn at (104,54).
                    rect = new Rectangle(rect.X + (rect.Width - imageSize.Width) / 2, rect.Y + (rect.Height - imageSize.Height) / 2, imageSize.Width, imageSize.Height);

                    // Try to make an image that looks "disabled", either by drawing a resized image or resizing ourselves.
                    if (ReadOnly) {
                        // The scaled copy is created once and then reused on later paints.
                        if (info.ResizedImage == null)
                            info.ResizedImage = new Bitmap(info.Image, imageSize);
                        // With no ImageSize, the nullable comparison is false, so the resized
                        // copy, which is the same size as the image, is drawn.
                        Image imageToDraw = info.ImageSize == info.Image.Size ?
                            info.Image :
                            info.ResizedImage;

                        // DrawImageDisabled takes no target size, hence the pre-scaled bitmap. It
                        // is drawn at the top-left of rect over the parent's background colour.
                        ControlPaint.DrawImageDisabled(e.Graphics,
                            imageToDraw,
                            rect.X,
                            rect.Y,
                            Parent.BackColor);
                    } else {
                        // When enabled, DrawImage scales the original into rect, so no copy is
                        // needed.
                        e.Graphics.DrawImage(info.Image, rect);
                    }
                }
            }
        }

        public void Dispose() {
            Dispose(true);
            // Suppress finalization.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Runs only once and only from Dispose(). The parent event handlers are detached, and
        /// images passed in by the caller are not disposed here.
        /// </summary>
        protected virtual void Dispose(Boolean disposing) {
            if (isDisposed || !disposing)
                return;

            // Handlers are removed using the same delegates the constructor added, including the
            // saved MouseLeave lambda. After this the parent's events no longer reference or call
            // into this object.
            Parent.MouseDown -= OnParentMouseDown;
            Parent.MouseMove -= OnParentMouseMove;
            Parent.MouseUp -= OnParentMouseUp;
            Parent.Resize -= OnParentResize;
            Parent.Paint -= OnParentPaint;
            Parent.MouseHover -= OnParentMouseHover;
            Parent.MouseLeave -= parentMouseLeave;
            // Repaints so the buttons disappear, since Paint no longer draws them.
            Parent.Invalidate();

            toolTips.Dispose();

            foreach (var info in Buttons) {
                // The resized copies were created by OnParentPaint, so they are released here and
                // the references cleared.
                info.ResizedImage?.Dispose();
                info.ResizedImage = null;
            }

            isDisposed = true;
        }
    }
}
