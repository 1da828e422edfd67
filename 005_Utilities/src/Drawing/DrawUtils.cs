/*
 * Builds GDI+ outlines for capsule and rounded-rectangle shapes, draws a text label on such a
 * shape, strokes a rounded rectangle and makes transparent copies of images.
 * CreateRoundedRectanglePath hands off to CreateCapsulePath once the radius reaches half the
 * shorter side. DrawTextWithBorder sizes a background from the measured text, then fills and
 * outlines the path it gets back. Paths returned by the Create methods belong to the caller, who
 * must dispose them.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace Utilities.Drawing
{
    public static class DrawUtils
    {
        /// <summary>
        /// The capsule is two half circles whose diameter is the shorter side. GraphicsPath joins
        /// the first arc's end to the second arc's start with a straight edge, and CloseFigure adds
        /// the opposite edge.
        /// </summary>
        [SuppressMessage("Interoperability", "CA1416:This call site is reachable on all platforms.", Justification = "Required files are present")]
        public static GraphicsPath CreateCapsulePath(this Graphics graphics, RectangleF rectangle)
        {
            float diameter;
            RectangleF arcRect;
            GraphicsPath path = new GraphicsPath();

            try
            {
                // Wide case, e.g. 100x40: the diameter is 40. The left arc sweeps clockwise from
                // the bottom (90°) to the top, and the right arc at X = Right - 40 sweeps from the
                // top round to the bottom.
                if (rectangle.Width > rectangle.Height)
                {
                    diameter = rectangle.Height;
                    SizeF sizeF = new SizeF(diameter, diameter);
                    arcRect = new RectangleF(rectangle.Location, sizeF);

                    path.AddArc(arcRect, 90f, 180f);

                    // Right arc
                    arcRect.X = rectangle.Right - diameter;
                    path.AddArc(arcRect, 270f, 180f);
                }
                else if (rectangle.Width < rectangle.Height)
                {
                    // Tall case: the top arc runs from left to right over the top, and the bottom
                    // arc at Y = Bottom - Width runs from right to left under the bottom.
                    diameter = rectangle.Width;
                    SizeF sizeF = new SizeF(diameter, diameter);
                    arcRect = new RectangleF(rectangle.Location, sizeF);

                    path.AddArc(arcRect, 180f, 180f);

                    // Bottom arc
                    arcRect.Y = rectangle.Bottom - diameter;
                    path.AddArc(arcRect, 0f, 180f);
                }
                else // (rectangle.Width == rectangle.Height)
                {
                    path.AddEllipse(rectangle);
                }
            }
            catch
            {
                path.ClearMarkers();
                // If an arc call throws, an ellipse over the whole rectangle is appended so that a
                // shape is still returned.
                path.AddEllipse(rectangle);
            }
            finally
            {
                path.CloseFigure();
            }

            return path;
        }

        /// <summary>
        /// Rounds only the corners selected in flags, each with the given radius, and leaves the
        /// other corners square. On an exception the partial path is disposed and the exception
        /// rethrown, so callers receive only finished paths.
        /// </summary>
        [SuppressMessage("Interoperability", "CA1416:This call site is reachable on all platforms.", Justification = "Required files are present")]
        public static GraphicsPath CreateRoundedRectanglePath(this Graphics graphics, RectangleF rectangle, float radius, RoundedRectangleFlags flags)
        {
            GraphicsPath path = new GraphicsPath();
            try
            {
                if (radius <= 0f || flags == RoundedRectangleFlags.None)
                {
                    path.AddRectangle(rectangle);
                    path.CloseFigure();

                    return path;
                }
                else if (radius >= (Math.Min(rectangle.Width, rectangle.Height) / 2.0))
                {
                    return graphics.CreateCapsulePath(rectangle);
                }

                // arc is one corner square with side 2 * radius, moved clockwise: X to the right,
                // then Y to the bottom, then X back to the left. Each move keeps the coordinate
                // set by the step before.
                float diameter = radius * 2f;
                SizeF sizeF = new SizeF(diameter, diameter);
                RectangleF arc = new RectangleF(rectangle.Location, sizeF);

                // Top left arc  
                if ((flags & RoundedRectangleFlags.TopLeft) == RoundedRectangleFlags.TopLeft)
                {
                    path.AddArc(arc, 180f, 90f);
                }
                else
                {
                    path.AddLine(arc.X, (arc.Y + (arc.Height / 2f)), arc.X, arc.Y);
                    path.AddLine(arc.X, arc.Y, arc.X + arc.Width, arc.Y);
                }

                // Top right arc
                arc.X = rectangle.Right - diameter;
                if ((flags & RoundedRectangleFlags.TopRight) == RoundedRectangleFlags.TopRight)
                {
                    path.AddArc(arc, 270f, 90f);
                }
                else
                {
                    path.AddLine(arc.X, arc.Y, arc.X + arc.Width, arc.Y);
                    path.AddLine((arc.X + arc.Width), (arc.Y + (arc.Height / 2f)), (arc.X + arc.Width), arc.Y);
                }

                // Bottom right arc
                arc.Y = rectangle.Bottom - diameter;
                // X is at the right and Y is now at the bottom; the arc sweeps 0° to 90°, from the
                // right side to the bottom.
                if ((flags & RoundedRectangleFlags.BottomRight) == RoundedRectangleFlags.BottomRight)
                {
                    path.AddArc(arc, 0f, 90f);
                }
                else
                {
                    path.AddLine(arc.X + arc.Width, (arc.Y + (arc.Height / 2f)), arc.X + arc.Width, arc.Y + arc.Height);
                    path.AddLine(arc.X, arc.Y + arc.Height, arc.X + arc.Width, arc.Y + arc.Height);
                }

                // Bottom left arc
                arc.X = rectangle.Left;
                // X is back at the left and Y is still at the bottom; the arc sweeps 90° to 180°,
                // from the bottom to the left side.
                if ((flags & RoundedRectangleFlags.BottomLeft) == RoundedRectangleFlags.BottomLeft)
                {
                    path.AddArc(arc, 90f, 90f);
                }
                else
                {
                    path.AddLine(arc.X + arc.Width, arc.Y + arc.Height, arc.X, arc.Y + arc.Height);
                    path.AddLine(arc.X, arc.Y + arc.Height, arc.X, (arc.Y + (arc.Height / 2f)));
                }

                path.CloseFigure();
            }
            catch
            {
                // Dispose the partial path so it does not leak, then rethrow.
                path?.Dispose();
                throw;
            }
            return path;
        }
        public static void DrawTextWithBorder(this Graphics graphics, string text, Font font, RectangleF pos)
        {
            DrawTextWithBorder(graphics, text, font, pos, RoundedRectangleFlags.None);
        }
        /// <summary>
        /// Centers text in pos over a yellow, black-outlined background that is as wide as the text
        /// plus one radius.
        /// </summary>
        [SuppressMessage("Interoperability", "CA1416:This call site is reachable on all platforms.", Justification = "Required files are present")]
        [SuppressMessage("Interoperability", "SYSLIB0010:Obsolete", Justification = "Required files are present")]
        public static void DrawTextWithBorder(this Graphics graphics, string text, Font font, RectangleF pos, RoundedRectangleFlags flags)
        {
            if (graphics == null)
            {
                throw new ArgumentNullException(nameof(graphics));
            }

            var size = graphics.MeasureString(text, font);
            // Example: pos height 30 and text width 60 give radius 14, background width 74 and
            // path height 29. Since 14 is below half of 29, the rounded corners are kept rather
            // than switching to a capsule.
            float radius = pos.Height / 2f - 1f;
            float width = size.Width + radius;

            using var path = CreateRoundedRectanglePath(graphics, new RectangleF(pos.Left + ((pos.Width - width) / 2f), pos.Top, width, pos.Height - 1f), radius, flags);
            graphics.FillPath(Brushes.Yellow, path);
            graphics.DrawPath(Pens.Black, path);

            StringFormat sf = new StringFormat
            {
                Alignment = StringAlignment.Center,
                LineAlignment = StringAlignment.Center
            };
            using (sf)
            {
                graphics.DrawString(text, font, Brushes.DarkBlue, pos, sf);
            }
        }

        /// <summary>
        /// Returns the shared ImageUtils.TransparentBitmap1x1 for null. Returns the input itself
        /// for a 0x0 image, or for an alpha-format image when no color is given. Otherwise it
        /// returns a new Bitmap, and only that case is a fresh object the caller may dispose.
        /// </summary>
        [SuppressMessage("Interoperability", "CA1416:This call site is reachable on all platforms.", Justification = "Required files are present")]
        public static Image CloneAndMakeTransparent(this Image img, Color? color)
        {
            if (img == null)
            {
                return ImageUtils.TransparentBitmap1x1;
            }
            if (img.Width == img.Height && img.Width == 0)
            {
                return img;
            }
            if (color == null)
            {
                if (Image.IsAlphaPixelFormat(img.PixelFormat))
                {
                    return img;
                }
            }
            // Copy the image, then make transparent either the given color or, when none is given,
            // the top-left pixel's color.
            Bitmap bitmap = new Bitmap(img);
            bitmap.MakeTransparent(color ?? bitmap.GetPixel(0, 0));
            return bitmap;
        }

        /// <summary>
        /// Strokes a clockwise outline of edges and corner arcs, each arc in a square with side 2 *
        /// radius. GraphicsPath joins each segment's end to the next segment's start with a
        /// straight line. The path is disposed after drawing.
        /// </summary>
        public static void DrawRoundRect(this Graphics graphics, Pen p, float X, float Y, float width, float height, float radius)
        {
            if (graphics == null)
            {
                throw new ArgumentNullException(nameof(graphics));
            }
            using GraphicsPath gp = new GraphicsPath();
            gp.AddLine(X + radius, Y, X + width - (radius * 2), Y);
            gp.AddArc(X + width - (radius * 2), Y, radius * 2, radius * 2, 270, 90);
            gp.AddLine(X + width, Y + radius, X + width, Y + height - (radius * 2));
            gp.AddArc(X + width - (radius * 2), Y + height - (radius * 2), radius * 2, radius * 2, 0, 90);
            gp.AddLine(X + width - (radius * 2), Y + height, X + radius, Y + height);
            gp.AddArc(X, Y + height - (radius * 2), radius * 2, radius * 2, 90, 90);
            gp.AddLine(X, Y + height - (radius * 2), X, Y + radius);
            gp.AddArc(X, Y, radius * 2, radius * 2, 180, 90);
            gp.CloseFigure();
            graphics.DrawPath(p, gp);
        }
    }
}
