using System;
using System.Runtime.CompilerServices;

namespace Utilities.Invoicing;

/// <summary>
/// Allows tax rate data to be easily retrieved with the tax rate's actual percentage value, and the tax rate's multiplier.
/// </summary>
/// <param name="Percent">The actual percentage value representing this instance's tax rate.</param>
public record TaxRate(decimal Percent) : IFormattable, IComparable<TaxRate>
{
    /// <summary>
    /// An instance representing an empty tax rate.
    /// </summary>
    public static TaxRate Zero { get; } = new TaxRate(decimal.Zero);

    /// <summary>
    /// Gets the multiplied equivalent to the tax rate percentage value provided.
    /// </summary>
    public decimal Multiplier => Percent / 100m;

    /// <summary>
    /// Compares the current <see cref="TaxRate"/> instance with another <see cref="TaxRate"/> instance
    /// and returns an indicator of whether the current <see cref="TaxRate"/> instance has a greater, equal, 
    /// or lesser value in relation to the other <see cref="TaxRate"/> provided.
    /// </summary>
    /// <param name="other">The <see cref="TaxRate"/> instance being compared to the current <see cref="TaxRate"/> instance.</param>
    /// <returns>
    /// An <see cref="int"/> containing a value determining if the current <see cref="TaxRate"/> instance has a lower, equal, or higher value in relation to the given tax rate.
    /// </returns>
    public int CompareTo(TaxRate other)
    {
        // A null comparand throws instead of sorting first, so the comparison operators also throw
        // when their right side is null; a null left side fails on the method call itself.
        return other is null
            ? throw new ArgumentNullException(nameof(other))
            : Percent.CompareTo(other.Percent);
    }

    /// <inheritdoc cref="ToString(string, IFormatProvider)"/>
    public override string ToString() => Percent.ToString();

    /// <inheritdoc cref="decimal.ToString(string, IFormatProvider)" />
    public string ToString(string format, IFormatProvider? formatProvider) => Percent.ToString(format, formatProvider);

    /// <inheritdoc cref="CompareTo(TaxRate)"/>
    public static bool operator <(TaxRate x, TaxRate y) => x.CompareTo(y) < 0;

    /// <inheritdoc cref="CompareTo(TaxRate)"/>
    public static bool operator >(TaxRate x, TaxRate y) => x.CompareTo(y) > 0;

    /// <inheritdoc cref="CompareTo(TaxRate)"/>
    public static bool operator <=(TaxRate x, TaxRate y) => x.CompareTo(y) <= 0;

    /// <inheritdoc cref="CompareTo(TaxRate)"/>
    public static bool operator >=(TaxRate x, TaxRate y) => x.CompareTo(y) >= 0;
}
