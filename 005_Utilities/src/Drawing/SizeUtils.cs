/*
 * Size extensions for deconstruction, for adding deltas and for scaling by factors, each returning
 * a new Size.
 */
using System.Drawing;

namespace Utilities.Drawing
{
    public static class SizeUtils
    {
        public static void Deconstruct(this Size size, out int width, out int height)
        {
            width = size.Width;
            height = size.Height;
        }

        public static Size Add(this Size size, int deltaWidth, int deltaHeight)
        {
            return new Size(size.Width + deltaWidth, size.Height + deltaHeight);
        }

        public static Size Add(this Size size, (int, int) delta)
        {
            return new Size(size.Width + delta.Item1, size.Height + delta.Item2);
        }

        /// <summary>
        /// Truncates toward zero: 15x9 with factor 0.5 gives 7x4.
        /// </summary>
        public static Size Mul(this Size size, double factor)
        {
            return new Size((int)(size.Width * factor), (int)(size.Height * factor));
        }

        public static Size Mul(this Size size, double widthFactor, double heightFactor)
        {
            return new Size((int)(size.Width * widthFactor), (int)(size.Height * heightFactor));
        }

        /// <summary>
        /// Integer factors multiply exactly, with no truncation step: 15x9 by (2, 3) gives 30x27.
        /// </summary>
        public static Size Mul(this Size size, (int, int) factor)
        {
            return new Size(size.Width * factor.Item1, size.Height * factor.Item2);
        }
    }
}
