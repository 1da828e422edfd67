/*
 * Point extensions: deconstruction into x and y for tuple syntax, and component-wise addition that
 * returns a new Point.
 */
using System.Drawing;

namespace Utilities.Drawing
{
    public static class PointUtils
    {
        public static void Deconstruct(this Point point, out int x, out int y)
        {
            x = point.X;
            y = point.Y;
        }

        public static Point Add(this Point point, Point diff)
        {
            return new Point(point.X + diff.X, point.Y + diff.Y);
        }
    }
}
