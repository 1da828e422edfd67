namespace Utilities.Numerics;

/// <summary>
/// How Rounding.Round rounds a value.
/// </summary>
public enum RoundingMethod
{
    ToEven,
    AwayFromZero,
    Down,
    Up,
    Truncate,
}

/// <summary>
/// The way a value went when it was rounded.
/// </summary>
public enum RoundingDirection
{
    None,
    Up,
    Down,
}
