namespace Utilities.MigraDoc
{
    /// <summary>
    /// How AutoSizeColumns sizes a column. The callers name the three kinds in several words, so
    /// each further name stands for one of them.
    /// </summary>
    public enum SizeType
    {
        /// <summary>Keeps the width set on the column, within the min and max bounds.</summary>
        Absolute,
        /// <summary>Takes a share of the width left by the other columns, weighted by Percent.</summary>
        Percent,
        /// <summary>Keeps the width that its contents gave it when they were added.</summary>
        AutoSize,

        Fixed = Absolute,
        FixedWidth = Absolute,
        Sized = Absolute,
        FmtWidth = Absolute,
        NoWrap = Absolute,

        Fill = Percent,
        FillRemaining = Percent,
        Fraction = Percent,
        ProportionalToRemainingSpace = Percent,
        Relative = Percent,
        Total = Percent,
        FmtWwWidth = Percent,
        MaximumWidth30 = Percent,

        Auto = AutoSize,
        Base = AutoSize,
        AutoFit = AutoSize,
        AutomaticallyAdjusted = AutoSize,
        Minimum = AutoSize,
    }
}
