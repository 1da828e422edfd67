/*
 * Holds a share as a count over a total and does arithmetic on it. Percentages, ratio comparison
 * and addition all work on the two decimals. A Total of zero gives no defined ratio, so
 * percentages come back empty, and addition treats a zero-count share as neutral. Addition puts
 * both fractions over the least common multiple of their totals without reducing them. The
 * extension methods fold sequences through that same addition, starting from Zero.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using Utilities.Numerics;
using Utilities.Optional;

namespace Utilities.FacilityManagement;

/// <summary>
/// interpreted as share ratio (100/100 means 100%)
/// </summary>
/// <param name="Count">number of shares held in the facility (0 ≤ x ≤ max)</param>
/// <param name="Total">total number of shares of the facility (0 ≤ max)</param>
public record LandRegisterShares(decimal Count, decimal Total)
{

    /// <summary>
    /// Rounds to 4 decimals and gives 0 when Total is zero, e.g. 1/3 gives 33.3333.
    /// </summary>
    public decimal Percent => GetNullablePercent(4).GetValueOrDefault();

    public Option<decimal> GetPercent(int decimals)
    {
        if (Total == 0)
            return None.Value;

        // Midpoints round away from zero, e.g. 1/8 is 12.5 with one decimal and 13 with zero
        // decimals.
        return Math.Round(Count * 100 / Total, decimals, MidpointRounding.AwayFromZero);
    }

    public decimal? GetNullablePercent(int decimals)
    {
        if (Total == 0)
            return null;

        return Math.Round(Count * 100 / Total, decimals, MidpointRounding.AwayFromZero);
    }

    public static LandRegisterShares Zero { get; } = new(0, 0);


    /// <summary>
    /// 0/0 does not count as 100 percent, even though Count equals Total.
    /// </summary>
    public bool Is100Percent => Total != 0 && Count == Total;

    /// <inheritdoc />
    public override string ToString()
        => ToString(CultureInfo.CurrentCulture);

    /// <summary>
    /// Compares by cross-multiplication, e.g. 1/2 and 2/4 give 1·4 = 2·2. A 0/0 share matches every
    /// share, because both products are then zero.
    /// </summary>
    public bool HasSameRatio(LandRegisterShares other) => this == other || Count * other.Total == other.Count * Total;

    /// <inheritdoc />
    public string ToString(IFormatProvider formatProvider) => string.Format(formatProvider, "{0} / {1}", Count.Normalize(), Total.Normalize());

    /// <summary>
    /// Formatting this object by using placeholders:
    /// <ul>
    /// <li>{count}: replaced by {0}</li>
    /// <li>{total}: replaced by {1}</li>                                                                   
    /// <li>{percent}: replaced by {2}</li>
    /// </ul>                                       
    /// </summary>
    public string ToString(string format, IFormatProvider formatProvider)
    {
        format = format.Replace("{count}", "{0}");
        format = format.Replace("{total}", "{1}");
        format = format.Replace("{percent}", "{2}");

        
        return string.Format(formatProvider, format, Count.Normalize(), Total.Normalize(), Percent);
    }


    public static LandRegisterShares operator +(LandRegisterShares x, LandRegisterShares y)
    {
        if (x is null) throw new ArgumentNullException(nameof(x));
        if (y is null) throw new ArgumentNullException(nameof(y));

        if (!x.TryAdd(y, out var result)) throw new InvalidOperationException("cannot add " + x + " and " + y);
        return result;
    }

    public bool TryAdd(LandRegisterShares y, out LandRegisterShares result)
    {
        // A zero-count share is neutral, so the other share is returned with its own total, e.g.
        // 0/5 + 1/3 gives 1/3.
        if (this == Zero || Count == 0)
        {
            result = y;
            return true;
        }

        if (y == Zero || y.Count == 0)
        {
            result = this;
            return true;
        }

        if (Total == y.Total)
        {
            result = new LandRegisterShares(Count + y.Count, Total);
            return true;
        }

        // e.g. 1/2 + 1/3: the multiple is 6, which gives 3 + 2 = 5, so the sum is 5/6 and is not
        // reduced. Control passes here only when both counts are nonzero and the totals differ. A
        // zero total then makes the addition fail, and operator + turns that into
        // InvalidOperationException.
        if (Total != 0 && y.Total != 0)
        {
            // find least common multiple
            var cd = EuclidExt.LeastCommonMultiple(Total, y.Total);
            result = new LandRegisterShares((Count * cd / Total) + (y.Count * cd / y.Total), cd);
            return true;
        }

        result = Zero;
        return false;
    }

    /// <summary>
    /// Deconstructs the shares ratio x/y into
    /// - x {count}: the numerator or also named 'Zähler'
    /// - y {total}: the denominator or also named 'Nenner'
    /// </summary>
    public void Deconstruct(out decimal Count, out decimal Total)
    {
        Count = this.Count;
        Total = this.Total;
    }
}

public static class LandRegisterSharesExtensions
{
    public static LandRegisterShares Sum(this System.Collections.Generic.IEnumerable<LandRegisterShares> items)
    {
        // An empty sequence yields Zero.
        return items.Aggregate(LandRegisterShares.Zero, (i, j) => i + j);
    }
    public static LandRegisterShares Sum<T>(this System.Collections.Generic.IEnumerable<T> items, Func<T, LandRegisterShares> selector)
    {
        return items.Select(selector).Sum();
    }
    /// <summary>
    /// Each Total is cast to long, so any fractional part is dropped before the multiple is taken.
    /// </summary>
    public static long LCM(this System.Collections.Generic.IEnumerable<LandRegisterShares> items)
    {
        return MathNet.Numerics.Euclid.LeastCommonMultiple(items.Select(i => (long)i.Total).ToArray());
    }
}
