/*
 * Represents an interest rate stored as a percent, which converts to and from the fractional rate
 * and from the growth and shrink factors built on it. Ordering, equality and hashing all use the
 * stored decimal percent, and the extension method multiplies an amount by the fractional rate.
 */
using System;
using Utilities.Booking;

namespace Utilities.Numerics;

public readonly struct InterestRate : IFormattable, IEquatable<InterestRate>, IComparable<InterestRate>
{
    public static InterestRate Zero { get; } = new InterestRate(0.0m);

    public decimal Percent { get; }

    /// <summary>
    /// For 5 percent: DiffMultiplier is 0.05, IncMultiplier 1.05 and DecMultiplier 0.95.
    /// </summary>
    public decimal DiffMultiplier => Percent / 100;

    public decimal IncMultiplier => 1.0m + DiffMultiplier;

    public decimal DecMultiplier => 1.0m - DiffMultiplier;

    private InterestRate(decimal percent) => Percent = percent;

    public override bool Equals(object? obj)
    {
        if (obj is InterestRate interestRate)
        {
            return Equals(interestRate);
        }

        return false;
    }

    public bool Equals(InterestRate other)
        => CompareTo(other) == 0;

    public override int GetHashCode() => Percent.GetHashCode();

    public int CompareTo(InterestRate other)
        => Percent.CompareTo(other.Percent);

    public static InterestRate FromPercent(decimal percent)
        => new InterestRate(percent);

    public static InterestRate FromDiffMultiplier(decimal multiplier)
        => new InterestRate(multiplier * 100.0m);

    /// <summary>
    /// Inverts IncMultiplier: a factor of 1.05 gives (1.05 - 1) * 100 = 5 percent, and factors
    /// below 1 give negative rates.
    /// </summary>
    public static InterestRate FromIncMultiplier(decimal factor)
        => new InterestRate((factor - 1.0m) * 100.0m);

    public static InterestRate FromDecMultiplier(decimal factor)
        => new InterestRate((1.0m - factor) * 100.0m);

    public override string ToString()
        => Percent.ToString();

    public string ToString(string format, IFormatProvider formatProvider)
        => Percent.ToString(format, formatProvider);

    public static bool operator <(InterestRate x, InterestRate y) => x.CompareTo(y) < 0;

    public static bool operator >(InterestRate x, InterestRate y) => x.CompareTo(y) > 0;

    public static bool operator <=(InterestRate x, InterestRate y) => x.CompareTo(y) <= 0;

    public static bool operator >=(InterestRate x, InterestRate y) => x.CompareTo(y) >= 0;
}

public static class InterestRateExtensions
{
    /// <summary>
    /// Returns only the interest, not the amount plus interest, because the amount is multiplied by
    /// DiffMultiplier, e.g. 0.05 at 5 percent.
    /// </summary>
    public static T GetInterest<T>(this T amount, InterestRate interestRate) where T : IAmountOfMoney, IMultiplyable<T, decimal>
    {
        return amount.Multiply(interestRate.DiffMultiplier);
    }
}
