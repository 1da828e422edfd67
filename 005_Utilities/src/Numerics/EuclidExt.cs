/*
 * Computes least common multiples with MathNet's Euclid, which works on longs. When the two
 * decimals are not both whole, both are scaled by ten until they are, and the integer result is
 * divided back by that power of ten. The sequence overloads pass longs through, or fold decimals
 * pairwise starting from the first one's absolute value.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using MathNet.Numerics;

namespace Utilities.Numerics;

public static class EuclidExt
{
    public static decimal LeastCommonMultiple(decimal x, decimal y)
    {
        if (Math.Truncate(x) == x && Math.Truncate(y) == y)
        {
            return Euclid.LeastCommonMultiple((long)x, (long)y);
        }

        var decimals = 0;
        var divisor = 1m;

        // Example: 0.5 and 0.75 become 5 and 7.5, then 50 and 75 with divisor 100; their LCM of
        // 150 divided by 100 gives 1.5.
        do
        {
            decimals++;
            x *= 10m;
            y *= 10m;
            // The decimal divisor holds every step up to decimal's 28 fractional digits.
            divisor *= 10m;
        } while (Math.Truncate(x) != x || Math.Truncate(y) != y);

        var result = Euclid.LeastCommonMultiple((long)x, (long)y) / divisor;
        Trace.WriteLine(result);

        return result;
    }

    public static long LeastCommonMultiple(IEnumerable<long> numbers)
    {
        return Euclid.LeastCommonMultiple(numbers.ToArray());
    }

    public static long LeastCommonMultiple(IEnumerable<int> numbers)
    {
        return Euclid.LeastCommonMultiple(numbers.Select(number => (long)number).ToArray());
    }

    public static decimal LeastCommonMultiple(IEnumerable<decimal> numbers)
    {
        if(numbers is null) throw new ArgumentNullException(nameof(numbers));

        // An empty sequence yields 1.
        if (!numbers.Any())
        {
            return 1;
        }

        var result = Math.Abs(numbers.First());

        foreach (var number in numbers.Skip(1))
        {
            result = LeastCommonMultiple(result, number);
        }

        return result;
    }
}
