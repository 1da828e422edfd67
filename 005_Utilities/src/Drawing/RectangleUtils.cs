/*
 * Rectangle extensions that scale width and height while the top-left corner stays fixed, and that
 * test whether a point lies inside.
 */
using System.Drawing;

namespace Utilities.Drawing
{
    public static class RectangleUtils
    {
        /// <summary>
        /// Scaled sizes are truncated toward zero: width 15 with factor 0.5 becomes 7.
        /// </summary>
        public static Rectangle MulSize(this Rectangle rect, double factor)
        {
            return new Rectangle(rect.X, rect.Y, (int)(rect.Width * factor), (int)(rect.Height * factor));
        }

        public static Rectangle MulSize(this Rectangle rect, double widthFactor, double heightFactor)
        {
            return new Rectangle(rect.X, rect.Y, (int)(rect.Width * widthFactor), (int)(rect.Height * heightFactor));
        }

        /// <summary>
        /// Every edge counts as inside: with X 0 and Width 10, X = 10 passes. Rectangle's own
        /// Contains(Point) and Contains(int, int) take precedence in method-call syntax, so these
        /// two run only when called as RectangleUtils.Contains.
        /// </summary>
        public static bool Contains(this Rectangle rect, Point point)
        {
            return point.X >= rect.X && point.Y >= rect.Y && point.X <= rect.Right && point.Y <= rect.Bottom;
        }

        public static bool Contains(this Rectangle rect, int pointX, int pointY)
        {
            return pointX >= rect.X && pointY >= rect.Y && pointX <= rect.Right && pointY <= rect.Bottom;
        }

        public static bool Contains(this Rectangle rect, (int, int) point)
        {
            return point.Item1 >= rect.X && point.Item2 >= rect.Y && point.Item1 <= rect.Right && point.Item2 <= rect.Bottom;
        }
    }
}
