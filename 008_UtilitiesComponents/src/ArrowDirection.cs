namespace Utilities.Components
{
    /// <summary>
    /// Which way an Arrow control points, drawn centred in the control.
    /// </summary>
    public enum ArrowDirection
    {
        CenterTopToBottom,
        CenterBottomToTop,
        CenterLeftToRight,
        CenterRightToLeft,
    }
}
