using System;

namespace Utilities.Drawing
{
    /// <summary>The corners <see cref="DrawUtils.CreateRoundedRectanglePath"/> rounds.</summary>
    [Flags]
    public enum RoundedRectangleFlags
    {
        None = 0,
        TopLeft = 1,
        TopRight = 2,
        BottomRight = 4,
        BottomLeft = 8,
        All = TopLeft | TopRight | BottomRight | BottomLeft
    }
}
