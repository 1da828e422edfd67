/*
 * Represents a percentage as its percent value, with the fractional multiplier and the increase
 * and decrease factors derived from it. Comparison, equality and the relational operators all go
 * through CompareTo on that decimal. Arithmetic works on percents, except when two percentages are
 * multiplied, which multiplies their fractions. The extension methods apply a percentage to a
 * plain decimal.
 */
using System;

namespace Utilities.Numerics;

public readonly struct Percentage : IFormattable, IEquatable<Percentage>, IComparable<Percentage>
{
    public static Percentage Zero { get; } = new Percentage(0.0m);
    public static Percentage OneHundred { get; } = new Percentage(100.0m);

    public decimal Percent { get; }

    public decimal Multiplier => Percent / 100;

    public decimal IncMultiplier => 1.0m + Multiplier;

    public decimal DecMultiplier => 1.0m - Multiplier;

    private Percentage(decimal percent) => Percent = percent;

    public override bool Equals(object? obj)
    {
        if (obj is Percentage percentage)
        {
            return Equals(percentage);
        }

        return false;
    }

    public bool Equals(Percentage other)
        => CompareTo(other) == 0;

    public override int GetHashCode() => Percent.GetHashCode();

    public int CompareTo(Percentage other)
        => Percent.CompareTo(other.Percent);

    public static Percentage FromPercent(decimal percent)
        => new Percentage(percent);

    public static Percentage FromMultiplier(decimal multiplier)
        => new Percentage(multiplier * 100.0m);

    public static Percentage FromIncMultiplier(decimal multiplier)
        => new Percentage((multiplier - 1.0m) * 100.0m);

    public static Percentage FromDecMultiplier(decimal multiplier)
        => new Percentage((1.0m - multiplier) * 100.0m);

    public override string ToString()
        => Percent.ToString();

    public string ToString(string format, IFormatProvider formatProvider)
       => Percent.ToString(format, formatProvider);

    /// <summary>
    /// Comparison uses the decimal's value, not its scale, so 5.0 and 5.00 percent are equal.
    /// </summary>
    public static bool operator ==(Percentage x, Percentage y) => x.CompareTo(y) == 0;

    public static bool operator !=(Percentage x, Percentage y) => x.CompareTo(y) != 0;

    public static bool operator <(Percentage x, Percentage y) => x.CompareTo(y) < 0;

    public static bool operator >(Percentage x, Percentage y) => x.CompareTo(y) > 0;

    public static bool operator <=(Percentage x, Percentage y) => x.CompareTo(y) <= 0;

    public static bool operator >=(Percentage x, Percentage y) => x.CompareTo(y) >= 0;

    /// <summary>
    /// Scales the percent itself: 20 percent times 1.5 gives 30 percent.
    /// </summary>
    public static Percentage operator *(Percentage x, decimal mul) => new Percentage(x.Percent * mul);

    /// <summary>
    /// Multiplies fractions, not percents: 50 percent times 20 percent is 0.5 * 0.2 = 0.1, which is
    /// 10 percent.
    /// </summary>
    public static Percentage operator *(Percentage x, Percentage y) => FromMultiplier(x.Multiplier * y.Multiplier);

    /// <summary>
    /// Adds and subtracts percents directly, so 10 percent plus 5 percent is 15 percent.
    /// </summary>
    public static Percentage operator +(Percentage x, Percentage y) => new Percentage(x.Percent + y.Percent);

    public static Percentage operator -(Percentage x, Percentage y) => new Percentage(x.Percent - y.Percent);

    /// <summary>
    /// The caller supplies the rounding function, such as Math.Round, which receives the percent
    /// and the digit count.
    /// </summary>
    public Percentage Round(Func<decimal, int, decimal> round, int decimals)
        => FromPercent(round(Percent, decimals));
}

public static class PercentageExtensions
{
    /// <summary>
    /// For 200 and 15 percent: ApplyPercentage gives 30, IncrementBy gives 230 and DecrementBy
    /// gives 170.
    /// </summary>
    public static decimal ApplyPercentage(this decimal value, Percentage percentage)
    {
        return value * percentage.Multiplier;
    }

    public static decimal IncrementBy(this decimal value, Percentage percentage)
    {
        return value * percentage.IncMultiplier;
    }
    public static decimal DecrementBy(this decimal value, Percentage percentage)
    {
        return value * percentage.DecMultiplier;
    }
}
