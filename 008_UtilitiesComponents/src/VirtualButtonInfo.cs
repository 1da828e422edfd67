using System;
using System.Drawing;
using System.Windows.Forms;
using Utilities.Collections;

namespace Utilities.Components
{
    /// <summary>
    /// Immutable description of a button drawn by its host instead of being a real control.
    /// </summary>
    public class VirtualButtonInfo
    {
        /// <summary>
        /// Text for button.
        /// </summary>
        public string Text { get; }
        /// <summary>
        /// image to draw in button
        /// </summary>
        public Image? Image { get; }
        /// <summary>
        /// size of image if different from VirtualButton.Size
        /// </summary>
        public Size? ImageSize { get; }
        /// <summary>
        /// location of button relative to locationRelativeTo
        /// </summary>
        public Point Location { get; }
        /// <summary>
        /// parent to "locationRelativeTo"
        /// </summary>
        public ImmutablePair<Control, ContentAlignment>? LocationRelativeTo { get; }
        /// <summary>
        /// size of button
        /// </summary>
        public Size Size { get; }
        /// <summary>
        /// Aktion die bei einem Click auf den Schalter ausgeführt wird.
        /// </summary>
        public Action? OnClick { get; }
        /// <summary>
        /// Text für das Tooltip der Schaltfläche (wird nur wirksam wenn das virtuelle Button als Kind einem ToolTip zugwiesen wird).
        /// </summary>
        public string? ToolTipText { get; }

        public VirtualButtonInfo(Point location, Size size, string text, Image? image, Action? onClick,
            Control? locationRelativeTo = null, ContentAlignment alignment = ContentAlignment.TopRight, Size? imageSize = null,
            string toolTipText = "")
        {
            this.Location = location;
            this.Size = size;
            if (locationRelativeTo != null)
            {
                // Without a reference control the alignment argument is dropped and
                // LocationRelativeTo stays null.
                LocationRelativeTo = new ImmutablePair<Control, ContentAlignment>(locationRelativeTo, alignment);
            }
            else
            {
                LocationRelativeTo = null;
            }
            this.Text = text;
            this.ToolTipText = toolTipText;
            this.Image = image;
            this.ImageSize = imageSize;
            this.OnClick = onClick;
        }
    }
}
