/*
 * Header painter built on DgvHeaderPainter that shows a sort over several columns, taken from a
 * DgvCustomSort given directly or read through a callback on every paint. PaintBottom swaps the
 * sort order it receives for the one recorded in the custom sort. PaintTop adds a glyph on a
 * merged header when none of its spanned columns has header text. When the sort covers several
 * columns, PaintSortGlyph shrinks the glyph area, draws the base arrow in the top half and the
 * 1-based sort position below it. A missing sort falls back to a shared empty one.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Utilities.Data;
using System.Globalization;
using Utilities.Optional;

namespace Utilities.Components
{
    public class DgvMultiSortHeaderPainter : DgvHeaderPainter
    {
        /// <summary>
        /// One shared empty instance serves every painter that has no sort to show.
        /// </summary>
        private static readonly DgvCustomSort EmptySortOrder = new DgvCustomSort();
        private readonly Func<DgvCustomSort> GetCurrentSortOrder;

        public DgvMultiSortHeaderPainter(DgvCustomSort sortOrder = null)
        {
            GetCurrentSortOrder = () => sortOrder ?? EmptySortOrder;
        }

        public DgvMultiSortHeaderPainter(Func<DgvCustomSort> sortOrder) : base()
        {
            if (sortOrder != null)
            {
                // The callback runs on each paint, so the painter follows the current sort, and a
                // null result falls back to the empty sort.
                this.GetCurrentSortOrder = () => sortOrder() ?? EmptySortOrder;
            }
            else
            {
                this.GetCurrentSortOrder = () => EmptySortOrder;
            }
        }

        public override void PaintTop(DataGridView dgv, Graphics graphics, IMergedHeadersInfo info,
            Rectangle rect, int columnIndex, StringFormat fmt, Brush backgroundBrush, Brush textBrush, Font font, Image img, string text)
        {
            if (dgv == null)
                throw new ArgumentNullException(nameof(dgv));

            base.PaintTop(dgv, graphics, info, rect, columnIndex, fmt, backgroundBrush, textBrush, font, img, text);

            bool hasColumnTextHeader = false;
            if (info != null)
            {
                // Indexes Columns directly, so the merged header's span must lie within the column
                // collection.
                for (int i = info.ColumnStartIndex; i < info.ColumnStartIndex + info.ColumnSpan; i++)
                {
                    if (!string.IsNullOrEmpty(dgv.Columns[i].HeaderText))
                    {
                        hasColumnTextHeader = true;
                        break;
                    }
                }
            }

            var sortOrder = this.GetCurrentSortOrder();
            // The glyph goes in a 15-pixel strip at the right edge, and only when the span's first
            // column is part of the sort.
            if (!hasColumnTextHeader && info != null)
            {
                var indexInSortOrder = sortOrder.IndexOf(info.ColumnStartIndex);
                if (indexInSortOrder != -1)
                {
                    var order = sortOrder[indexInSortOrder].SortOrder;
                    PaintSortGlyph(dgv, graphics, info, new Rectangle(rect.Right - 15, rect.Y, 15, rect.Height), info.ColumnStartIndex,
                                fmt, textBrush, order);
                }
            }
        }

        public override void PaintBottom(DataGridView dgv, Graphics graphics, IMergedHeadersInfo info,
            Rectangle rect, int columnIndex, StringFormat fmt, Brush backgroundBrush, Brush textBrush, Font font, Image img, string text, SortOrder? order)
        {
            var sortOrder = this.GetCurrentSortOrder();
            // IndexOf returns -1 for a column that is not sorted, and the incoming order is then
            // kept.
            var indexInSortOrder = sortOrder.IndexOf(columnIndex);
            if (indexInSortOrder != -1)
            {
                order = sortOrder[indexInSortOrder].SortOrder;
            }

            base.PaintBottom(dgv, graphics, info, rect, columnIndex, fmt, backgroundBrush, textBrush, font, img, text, order);
        }

        public override void PaintSortGlyph(DataGridView dgv, Graphics graphics, IMergedHeadersInfo info,
            Rectangle rectGlyph, int columnIndex, StringFormat fmt, Brush brush, SortOrder sortOrder)
        {
            var currentSortOrder = this.GetCurrentSortOrder();
            if (currentSortOrder.IsMultiSort)
            {
                var idx = currentSortOrder.IndexOf(columnIndex);
                if (idx != -1)
                {
                    using (Font font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Pixel))
                    {
                        using (StringFormat format = new StringFormat(fmt))
                        {
                            string txtIndex = (idx + 1).ToString(CultureInfo.CurrentCulture);
                            var txtSize = graphics.MeasureString(txtIndex, font, 5000, format);
                            // Sizes the glyph from the digit's text height plus 10 and centres it
                            // vertically. For example, a text height of 12 gives 22, so in a
                            // 30-pixel rectangle it starts 4 pixels down, with an 11-pixel half
                            // for the arrow and 11 for the number.
                            int glyphSize = (int)txtSize.Height + 10;
                            rectGlyph = new Rectangle(rectGlyph.X, rectGlyph.Y + (rectGlyph.Height - glyphSize) / 2, rectGlyph.Width, glyphSize);
                            var rectGlyphTop = new Rectangle(rectGlyph.X, rectGlyph.Y, rectGlyph.Width, rectGlyph.Height/2);

                            base.PaintSortGlyph(dgv, graphics, info, rectGlyphTop, columnIndex, fmt, brush, sortOrder);

                            var rectGlyphBottom = rectGlyphTop;
                            rectGlyphBottom.Offset(0, rectGlyph.Height/2);
                            format.Alignment = StringAlignment.Center;
                            format.LineAlignment = StringAlignment.Center;
                            graphics.DrawString(txtIndex, font, Brushes.DarkBlue, rectGlyphBottom, format);

                            // Returning here skips the plain glyph drawn at the end, which applies
                            // only to single-column sorts or unsorted columns.
                            return;
                        }
                    }
                }
            }

            base.PaintSortGlyph(dgv, graphics, info, rectGlyph, columnIndex, fmt, brush, sortOrder);
        }
    }
}
