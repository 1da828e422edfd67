using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace Utilities.Components
{
    /// <summary>
    /// Class to paint headers of a <see cref="System.Windows.Forms.DataGridView"/>
    /// </summary>
    public class DgvHeaderPainter
    {
        /// <summary>
        /// Creates a new <see cref="Utilities.Components.DgvHeaderPainter"/> instance
        /// </summary>
        public DgvHeaderPainter()
        {
        }
        /// <summary>
        /// The number of pixels used to seperate the image and the text
        /// </summary>
        internal const int ImageSpacing = 6;
        /// <summary>
        /// Gets the required size needed to paint the image and the text
        /// </summary>
        /// <param name="graphics">The graphics object used to draw on</param>
        /// <param name="img">The image</param>
        /// <param name="text">The text</param>
        /// <param name="font">The font to use to paint the text</param>
        /// <param name="textSize">The size of the text drawn</param>
        /// <returns>A size needed to paint the image and the text</returns>
        protected virtual Size GetRequiredSize(Graphics graphics, Image img, string text, Font font, out Size textSize)
        {
            if (graphics == null)
            {
                throw new ArgumentNullException(nameof(graphics));
            }

            bool paintText = !string.IsNullOrEmpty(text);
            textSize = Size.Empty;
            Size size = new Size(0, 0);
            if (paintText)
            {
                // MeasureString returns float sizes and ToSize rounds them.
                textSize = graphics.MeasureString(text, font).ToSize();
                size.Width += textSize.Width;
                if (size.Height < textSize.Height)
                {
                    size.Height = textSize.Height;
                }
            }
            if (img != null)
            {
                size.Width += img.Width;
                if (size.Height < img.Height)
                {
                    size.Height = img.Height;
                }
                // The spacing is added only when there is an image, even if there is no text; an
                // image 16 wide with text 40 wide needs 16 + 40 + 6 = 62.
                size.Width += ImageSpacing;
            }
            return size;
        }
        /// <summary>
        /// Gets the coordinates needed to draw image and text
        /// </summary>
        /// <param name="rect">The header rectangle</param>
        /// <param name="requiredSize">The size required to draw image and text</param>
        /// <param name="fmt">The string format for text alignment</param>
        /// <returns>The coordinates</returns>
        protected virtual Point GetPosition(Rectangle rect, Size requiredSize, StringFormat fmt)
        {
            Point pos = rect.Location;
            if (fmt != null)
            {
                if (fmt.Alignment == StringAlignment.Center)
                {
                    // Integer division truncates; with a width of 101 and a required width of 60
                    // the offset is 20. If the content is wider than the rectangle, the offset is
                    // negative and the content starts left of it.
                    pos.X += (rect.Width - requiredSize.Width) / 2;
                }
                else if (fmt.Alignment == StringAlignment.Far)
                {
                    pos.X += rect.Width - requiredSize.Width;
                }

                if (fmt.LineAlignment == StringAlignment.Center)
                {
                    pos.Y += (rect.Height - requiredSize.Height) / 2;
                }
                else if (fmt.LineAlignment == StringAlignment.Far)
                {
                    pos.Y += rect.Height - requiredSize.Height;
                }
            }
            return pos;
        }
        /// <summary>
        /// Draws image and text on a graphics object
        /// </summary>
        /// <param name="graphics">The graphics object to draw on</param>
        /// <param name="area">The area the image and the text have to be drawn into</param>
        /// <param name="img">The image</param>
        /// <param name="text">The text</param>
        /// <param name="font">The font to use to paint text</param>
        /// <param name="textBrush">The brush to use to paint text</param>
        /// <param name="textSize">The size of the text</param>
        protected virtual void DrawImageAndText(Graphics graphics, Rectangle area, Image img, string text, Font font, Brush textBrush, Size textSize)
        {
            if (graphics == null)
            {
                throw new ArgumentNullException(nameof(graphics));
            }

            int widthTotalText = 0;
            if (img != null)
            {
                // The image is offset 3 pixels into the area, but that offset is not counted when
                // the text is placed.
                Point pos = new Point(area.Left + 3, area.Top + (area.Height - img.Height) / 2);
                graphics.DrawImage(img, pos);
                widthTotalText += img.Width + ImageSpacing;
            }
            if (!string.IsNullOrEmpty(text))
            {
                Point pos = new Point(area.X + widthTotalText, area.Y + (area.Height - textSize.Height) / 2);
                graphics.DrawString(text, font, textBrush, pos);
            }
        }
        /// <summary>
        /// Paints a top level header of a <see cref="System.Windows.Forms.DataGridView"/>
        /// </summary>
        /// <param name="dgv">The <see cref="System.Windows.Forms.DataGridView"/> control to operate at</param>
        /// <param name="graphics">The graphics object to draw at</param>
        /// <param name="info">The merged headers informations of this <see cref="System.Windows.Forms.DataGridView"/></param>
        /// <param name="rect">The rectangle to draw the header at</param>
        /// <param name="columnIndex">The index of the column the header to draw is associated with</param>
        /// <param name="fmt">The <see cref="System.Windows.Forms.DataGridView"/> to operate at</param>
        /// <param name="backgroundBrush">The brush to use to paint background</param>
        /// <param name="textBrush">The brush to use to paint text</param>
        /// <param name="font">The font to print the text at</param>
        /// <param name="img">The image to draw besides the text</param>
        /// <param name="text">The text to draw besides the image</param>
        public virtual void PaintTop(DataGridView dgv, Graphics graphics, Data.IMergedHeadersInfo info, Rectangle rect, int columnIndex, StringFormat fmt, Brush backgroundBrush, Brush textBrush, Font font, Image img, string text)
        {
            if (dgv == null)
            {
                throw new ArgumentNullException(nameof(dgv));
            }

            if (graphics == null)
            {
                throw new ArgumentNullException(nameof(graphics));
            }

            bool paintText = !string.IsNullOrEmpty(text);
            // Row index -1 means the column header cell; passing true clips to the part of the
            // header that is currently visible on screen.
            Rectangle areaClip = dgv.GetCellDisplayRectangle(columnIndex, -1, true);
            Size reqSize, textSize;
            reqSize = this.GetRequiredSize(graphics, img, text, font ?? dgv.Font, out textSize);
            Point position = this.GetPosition(rect, reqSize, fmt);
            Rectangle area = new Rectangle(position, reqSize);

            try
            {
                graphics.SetClip(areaClip);
                // Drawing is limited to where the header cell is visible and the given rectangle
                // overlap, so merged headers do not paint over neighbouring cells.
                graphics.IntersectClip(rect);
                if (VisualStyleRenderer.IsSupported)
                {
                    VisualStyleRenderer visualStyleRenderer = new VisualStyleRenderer(VisualStyleElement.Header.Item.Normal);
                    visualStyleRenderer.DrawBackground(graphics, rect);
                }
                else
                {
                    graphics.FillRectangle(backgroundBrush, rect);
                }
            }
            finally
            {
                // The clip is reset in finally so that an exception while drawing does not leave
                // the grid's Graphics clipped.
                graphics.ResetClip();
            }
            if (paintText || img != null)
            {
                try
                {
                    graphics.SetClip(areaClip);
                    // Text and image are clipped to their own computed area, so overlong content
                    // is cut off instead of spilling outside it.
                    graphics.IntersectClip(area);
                    this.DrawImageAndText(graphics, area, img, text, font ?? dgv.Font, textBrush, textSize);
                }
                finally
                {
                    graphics.ResetClip();
                }
            }
        }
        /// <summary>
        /// Paints a bottom level header of a <see cref="System.Windows.Forms.DataGridView"/>
        /// </summary>
        /// <param name="dgv">The <see cref="System.Windows.Forms.DataGridView"/> control to operate at</param>
        /// <param name="graphics">The graphics object to draw at</param>
        /// <param name="info">The merged headers informations of this <see cref="System.Windows.Forms.DataGridView"/></param>
        /// <param name="rect">The rectangle to draw the header at</param>
        /// <param name="columnIndex">The index of the column the header to draw is associated with</param>
        /// <param name="fmt">The <see cref="System.Windows.Forms.DataGridView"/> to operate at</param>
        /// <param name="backgroundBrush">The brush to use to paint background</param>
        /// <param name="textBrush">The brush to use to paint text</param>
        /// <param name="font">The font to print the text at</param>
        /// <param name="img">The image to draw besides the text</param>
        /// <param name="text">The text to draw besides the image</param>
        /// <param name="order">Optional, the <see cref="System.Windows.Forms.SortOrder" /> sort-level, if any.</param>
        public virtual void PaintBottom(DataGridView dgv, Graphics graphics, Data.IMergedHeadersInfo info, Rectangle rect, int columnIndex, StringFormat fmt, Brush backgroundBrush, Brush textBrush, Font font, Image img, string text, SortOrder? order)
        {
            if (dgv == null)
            {
                throw new ArgumentNullException(nameof(dgv));
            }

            if (graphics == null)
            {
                throw new ArgumentNullException(nameof(graphics));
            }

            Size reqSize, textSize;
            reqSize = this.GetRequiredSize(graphics, img, text, font ?? dgv.Font, out textSize);
            Point position = this.GetPosition(rect, reqSize, fmt);
            Rectangle area = new Rectangle(position, reqSize);

            try
            {
                graphics.SetClip(dgv.GetCellDisplayRectangle(columnIndex, -1, true));
                graphics.IntersectClip(rect);
                Rectangle rectGlyph = Rectangle.Empty;
                // An explicit order wins; otherwise the grid's own sort is used only when this
                // column is the sorted one.
                if (!order.HasValue && dgv.SortedColumn != null && dgv.SortedColumn.Index == columnIndex)
                {
                    order = dgv.SortOrder;
                }
                if (order.HasValue)
                {
                    // Reserves a fixed strip 15 pixels wide at the right for the arrow. Narrowing
                    // rect does not move the text area, which was computed from the full width.
                    rectGlyph = new Rectangle(rect.Right - 15, rect.Top, 15, rect.Height);
                    rect.Width -= 15;
                }
                // When the column is 15 pixels wide or less, only the arrow is drawn.
                if (rect.Width > 0)
                {
                    this.DrawImageAndText(graphics, area, img, text, font ?? dgv.Font, textBrush, textSize);
                }
                if (order.HasValue)
                {
                    this.PaintSortGlyph(dgv, graphics, info, rectGlyph, columnIndex, fmt, textBrush, order.Value);
                }
            }
            finally
            {
                graphics.ResetClip();
            }
        }
        /// <summary>
        /// Paints the sort indicator
        /// </summary>
        /// <param name="dgv">The <see cref="System.Windows.Forms.DataGridView"/> control to operate at</param>
        /// <param name="graphics">The graphics object to draw at</param>
        /// <param name="info">The merged headers informations of this <see cref="System.Windows.Forms.DataGridView"/></param>
        /// <param name="rectGlyph">The rectangle to draw the sort indicator</param>
        /// <param name="columnIndex">The index of the coluimn, the byGroup indicator is painted for</param>
        /// <param name="fmt">A string format for the group</param>
        /// <param name="brush">The brush to paint the sort indicator</param>
        /// <param name="sortOrder">The sort order of the group</param>
        public virtual void PaintSortGlyph(DataGridView dgv, Graphics graphics, Data.IMergedHeadersInfo info, Rectangle rectGlyph, int columnIndex, StringFormat fmt, Brush brush, SortOrder sortOrder)
        {
            if (dgv == null)
            {
                throw new ArgumentNullException(nameof(dgv));
            }
            if (graphics == null)
            {
                throw new ArgumentNullException(nameof(graphics));
            }
            if (fmt == null)
            {
                throw new ArgumentNullException(nameof(fmt));
            }

            if (sortOrder == SortOrder.Ascending)
            {
                if (VisualStyleRenderer.IsSupported)
                {
                    VisualStyleRenderer visualStyleRenderer = new VisualStyleRenderer(VisualStyleElement.Header.SortArrow.SortedUp);
                    visualStyleRenderer.DrawBackground(graphics, rectGlyph);
                }
                else
                {
                    // The caller's StringFormat is changed in place, so its alignment stays
                    // centered after this call returns.
                    fmt.LineAlignment = StringAlignment.Center;
                    fmt.Alignment = StringAlignment.Center;
                    // This fallback text arrow is used only when visual styles are off, and it
                    // uses the grid's font, not the header font.
                    graphics.DrawString("▲", dgv.Font, brush, rectGlyph, fmt);
                }
            }
            else if (sortOrder == SortOrder.Descending)
            {
                if (VisualStyleRenderer.IsSupported)
                {
                    VisualStyleRenderer visualStyleRenderer = new VisualStyleRenderer(VisualStyleElement.Header.SortArrow.SortedDown);
                    visualStyleRenderer.DrawBackground(graphics, rectGlyph);
                }
                else
                {
                    fmt.LineAlignment = StringAlignment.Center;
                    fmt.Alignment = StringAlignment.Center;
                    graphics.DrawString("▼", dgv.Font, brush, rectGlyph, fmt);
                }
            }
        }
    }
}
