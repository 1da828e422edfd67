/*
 * Drops a decimal's trailing fractional zeros by dividing by a 28-digit one.
 */
namespace Utilities.Numerics;

public static class DecimalExtensions
{
    private const decimal DecimalDivisor = 1.0000000000000000000000000000m;

    public static decimal Normalize(this decimal number)
        => number / DecimalDivisor;
}
