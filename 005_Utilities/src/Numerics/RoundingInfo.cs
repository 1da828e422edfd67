/*
 * Records a value before and after rounding, and derives the rounding direction and the value that
 * rounding the other way would give.
 */
using System;

namespace Utilities.Numerics;

public record RoundingInfo(decimal OriginalValue, decimal RoundedValue, int Decimals)
{
    public decimal Remainder => OriginalValue - RoundedValue;

    /// <summary>
    /// A positive remainder means rounding went Down; 1.26 rounded to 1.3 leaves -0.04, so the
    /// direction is Up.
    /// </summary>
    public RoundingDirection Direction => Remainder > 0 ? RoundingDirection.Down : Remainder == 0 ? RoundingDirection.None : RoundingDirection.Up;

    public decimal ReversedDirectionRoundedValue => Direction switch
    {
        RoundingDirection.Up => Rounding.RoundDown(OriginalValue, Decimals),
        RoundingDirection.Down => Rounding.RoundUp(OriginalValue, Decimals),
        _ => RoundedValue
    };
}

public record IndexedRoundingInfo(int Index, decimal OriginalValue, decimal RoundedValue, int Decimals) : RoundingInfo(OriginalValue, RoundedValue, Decimals);
