/*
 * Rounds decimal values to a given number of decimal places by one of several methods, and rounds
 * lists so their rounded items add up to the rounded total. RoundUp, RoundDown and Truncate split
 * a value into integer and fraction and scale the fraction by a power of ten from pow10. Round and
 * RoundEx pick one of these, or Math.Round, from a RoundingMethod. The list methods first round
 * each item the preferred way and compare the result with the preferred rounding of the exact sum.
 * On a mismatch, RoundDownUp floors every item and raises the largest leftovers, while
 * RoundFlipDirection reverses chosen items and keeps a running total.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace Utilities.Numerics
{
    public static class Rounding
    {
        /// <summary>
        /// Exact scale factors for 0 to 12 decimals; larger counts fall back to Math.Pow in double,
        /// cast to decimal.
        /// </summary>
        private static readonly decimal[] pow10 = new[] { 1m, 10m, 100m, 1000m, 10000m, 100000m, 1000000m, 10000000m, 100000000m, 1000000000m, 10000000000m, 100000000000m, 1000000000000m };
        /// <summary>
        /// Returns the value unchanged and ignores decimals, with the same parameter shape as the
        /// other single-value methods.
        /// </summary>
        public static decimal DoNotRound(decimal value, int decimals) => value;

        /// <summary>
        /// Rounds toward positive infinity. Negative values go to Truncate, since cutting digits
        /// toward zero already moves them up. For 2.341 at 2 decimals, f*p is 34.1 and
        /// Math.Truncate(35.1) is 35, giving 2 + 0.35 = 2.35.
        /// </summary>
        public static decimal RoundUp(decimal value, int decimals)
        {
            if (value < decimal.Zero)
                return Truncate(value, decimals);

            decimal i = Math.Truncate(value);
            decimal f = value - i;
            decimal p = decimals < pow10.Length ? pow10[decimals] : (decimal)Math.Pow(10d, decimals);
            // A value with no digits past the limit is returned as is, which also keeps its scale;
            // without this check, adding one below would push an exact value a whole step up.
            if (Math.Truncate(f * p) == f * p)
                return value;

            return i + Math.Truncate(f * p + decimal.One) / p;
        }

        /// <summary>
        /// Mirror of RoundUp, rounding toward negative infinity: non-negative values are truncated,
        /// and for negatives the fraction is taken as a positive amount and subtracted. For -2.341
        /// at 2 decimals, i is -2, f*p is 34.1, and -2 - 35/100 gives -2.35.
        /// </summary>
        public static decimal RoundDown(decimal value, int decimals)
        {
            if (value >= decimal.Zero)
                return Truncate(value, decimals);

            decimal i = Math.Truncate(value);
            decimal f = Math.Abs(value - i);
            decimal p = decimals < pow10.Length ? pow10[decimals] : (decimal)Math.Pow(10d, decimals);
            if (Math.Truncate(f * p) == f * p)
                return value;

            return i - Math.Truncate(f * p + decimal.One) / p;
        }
        public static decimal RoundAwayFromZero(decimal value, int decimals)
        {
            return Math.Round(value, decimals, MidpointRounding.AwayFromZero);
        }
        public static decimal RoundToEven(decimal value, int decimals)
        {
            return Math.Round(value, decimals, MidpointRounding.ToEven);
        }
        /// <summary>
        /// Drops digits past the limit toward zero for both signs, because Math.Truncate does. For
        /// 2.349 at 2 decimals, 34.9 truncates to 34, giving 2.34; for -2.349 the fraction -0.349
        /// gives -34, so -2.34.
        /// </summary>
        public static decimal Truncate(decimal value, int decimals)
        {
            if (decimals == 0) return Math.Truncate(value);
            decimal intPart = Math.Truncate(value);
            decimal fracPart = value - intPart;
            decimal p = decimals < pow10.Length ? pow10[decimals] : (decimal)Math.Pow(10d, decimals);
            decimal truncatedFrac = Math.Truncate(fracPart * p) / p;
            return intPart + truncatedFrac;
        }
        /// <summary>
        /// Dispatches to one rounding routine by method; any value outside the five handled enum
        /// members throws ArgumentException.
        /// </summary>
        public static decimal Round(decimal value, int decimals, RoundingMethod preferredRoundingMethod)
        {
            decimal roundedValue;
            switch (preferredRoundingMethod)
            {
                case RoundingMethod.ToEven:
                    roundedValue = RoundToEven(value, decimals);
                    break;
                case RoundingMethod.AwayFromZero:
                    roundedValue = RoundAwayFromZero(value, decimals);
                    break;
                case RoundingMethod.Down:
                    roundedValue = RoundDown(value, decimals);
                    break;
                case RoundingMethod.Up:
                    roundedValue = RoundUp(value, decimals);
                    break;
                case RoundingMethod.Truncate:
                    roundedValue = Truncate(value, decimals);
                    break;
                default:
                    throw new ArgumentException("not a valid enum value", nameof(preferredRoundingMethod));
            }
            return roundedValue;
        }
        /// <summary>
        /// Same dispatch as Round, but packs the input, the rounded result and the decimal count
        /// into a RoundingInfo.
        /// </summary>
        public static RoundingInfo RoundEx(decimal value, int decimals, RoundingMethod preferredRoundingMethod)
        {
            RoundingInfo roundedValue;
            switch (preferredRoundingMethod)
            {
                case RoundingMethod.ToEven:
                    roundedValue = new RoundingInfo(value, RoundToEven(value, decimals), decimals);
                    break;
                case RoundingMethod.AwayFromZero:
                    roundedValue = new RoundingInfo(value, RoundAwayFromZero(value, decimals), decimals);
                    break;
                case RoundingMethod.Down:
                    roundedValue = new RoundingInfo(value, RoundDown(value, decimals), decimals);
                    break;
                case RoundingMethod.Up:
                    roundedValue = new RoundingInfo(value, RoundUp(value, decimals), decimals);
                    break;
                case RoundingMethod.Truncate:
                    roundedValue = new RoundingInfo(value, Truncate(value, decimals), decimals);
                    break;
                default:
                    throw new ArgumentException("not a valid enum value", nameof(preferredRoundingMethod));
            }
            return roundedValue;
        }

        /// <summary>
        /// Overload that discards the rounded total.
        /// </summary>
        public static IEnumerable<decimal> RoundDownUp(IEnumerable<decimal> values, int decimals, RoundingMethod preferredRoundingMethod)
        {
            return RoundDownUp(values, decimals, preferredRoundingMethod, out _);
        }

        /// <summary>
        /// Rounds each item so that, where the fallback can reach it, the items add up to the
        /// preferred rounding of the exact sum. values is enumerated several times, so it must
        /// yield the same items on each pass. At 0 decimals with ToEven, 0.4, 0.4, 0.4 each round
        /// to 0 but 1.2 rounds to 1; the fallback floors all three, then raises the first, giving
        /// 1, 0, 0.
        /// </summary>
        public static IEnumerable<decimal> RoundDownUp(IEnumerable<decimal> values, int decimals, RoundingMethod preferredRoundingMethod, out decimal roundedSum)
        {
            List<decimal> rounded = new();
            foreach (decimal v in values)
            {
                decimal r = Round(v, decimals, preferredRoundingMethod);
                rounded.Add(r);
            }

            decimal summedValue = values.Sum();
            roundedSum = Round(summedValue, decimals, preferredRoundingMethod);

            // If plain per-item rounding already matches the total, that list is returned and the
            // fallback is skipped.
            if (roundedSum == rounded.Sum())
                return rounded;

            List<(int Index, decimal Value, decimal Diff)> differences = new();

            // Fallback starts over from every item floored, so each recorded difference is zero or
            // positive and the sum can only need raising.
            rounded.Clear();
            foreach (decimal v in values)
            {
                decimal r = RoundDown(v, decimals);
                rounded.Add(r);

                decimal d = v - r;
                differences.Add(new ValueTuple<int, decimal, decimal>(rounded.Count - 1, v, d));
            }

            // OrderByDescending is stable, so items with equal differences are raised in input
            // order.
            differences = differences.OrderByDescending(r => r.Diff).ToList();

            // Items are raised one at a time, recomputing the sum on each pass, until it matches;
            // if every item gets raised first, the list is returned as it stands. Raising an item
            // whose difference is zero leaves it unchanged, because RoundUp returns exact values
            // as they are.
            foreach ((int Index, decimal Value, decimal _) difference in differences)
            {
                if (roundedSum == rounded.Sum())
                    break;

                rounded[difference.Index] = RoundUp(difference.Value, decimals);
            }

            return rounded;
        }

        public static IEnumerable<decimal?> RoundDownUp(IEnumerable<decimal?> values, int decimals, RoundingMethod preferredRoundingMethod)
        {
            return RoundDownUp(values, decimals, preferredRoundingMethod, out _);
        }

        /// <summary>
        /// Same algorithm for nullable items: a null stays null, counts as zero in every sum, gets
        /// a difference of zero so it sorts last, and is skipped when raising.
        /// </summary>
        public static IEnumerable<decimal?> RoundDownUp(IEnumerable<decimal?> values, int decimals, RoundingMethod preferredRoundingMethod, out decimal roundedSum)
        {
            List<decimal?> rounded = new();
            foreach (decimal? v in values)
            {
                decimal? r = v.HasValue ? Round(v.Value, decimals, preferredRoundingMethod) : null;
                rounded.Add(r);
            }

            decimal summedValue = values.Sum(d => d ?? 0);
            roundedSum = Round(summedValue, decimals, preferredRoundingMethod);

            if (roundedSum == rounded.Sum())
                return rounded;

            List<(int Index, decimal? Value, decimal Diff)> differences = new();

            rounded.Clear();
            foreach (decimal? v in values)
            {
                decimal? r = v.HasValue ? RoundDown(v.Value, decimals) : null;
                rounded.Add(r);

                decimal d = v.HasValue && r.HasValue ? v.Value - r.Value : decimal.Zero;
                differences.Add(new ValueTuple<int, decimal?, decimal>(rounded.Count - 1, v, r is null ? 0m : d));
            }

            differences = differences.OrderByDescending(r => r.Diff).ToList();

            foreach ((int Index, decimal? Value, decimal _) difference in differences)
            {
                if (roundedSum == rounded.Sum(d => d ?? 0))
                    break;

                if (difference.Value.HasValue)
                    rounded[difference.Index] = RoundUp(difference.Value.Value, decimals);
            }

            return rounded;
        }

        /// <summary>
        /// After preferred rounding, items are flipped to their opposite rounding direction one at
        /// a time until the items add up to the rounded total. They are taken in ascending
        /// Remainder order when the items are too high, in descending order when too low.
        /// </summary>
        public static IEnumerable<decimal> RoundFlipDirection(IEnumerable<decimal> values, int decimals, RoundingMethod preferredRoundingMethod, out decimal roundedSum)
        {
            // values is enumerated three times and must yield the same items on each pass.
            List<decimal> rounded = new();
            foreach (decimal v in values)
            {
                decimal r = Round(v, decimals, preferredRoundingMethod);
                rounded.Add(r);
            }

            decimal summedValue = values.Sum();
            roundedSum = Round(summedValue, decimals, preferredRoundingMethod);
            decimal totalRounded = rounded.Sum();

            if (roundedSum == totalRounded)
                return rounded;

            // Each IndexedRoundingInfo gets the current list count as its index, which equals the
            // item's position in values, so rounded[infos.Count] pairs it with its own rounded
            // value; the index lets a flip land on the right slot after sorting.
            List<IndexedRoundingInfo> infos = new(rounded.Count);
            foreach (decimal v in values)
                infos.Add(new IndexedRoundingInfo(infos.Count, v, rounded[infos.Count], decimals));

            infos = (roundedSum < totalRounded ? infos.OrderBy(r => r.Remainder) : infos.OrderByDescending(r => r.Remainder)).ToList();
            foreach (IndexedRoundingInfo info in infos)
            {
                if (roundedSum == totalRounded)
                    break;

                decimal roundedValue = info.ReversedDirectionRoundedValue;
                rounded[info.Index] = roundedValue;
                // The running total is adjusted by the change in the flipped item instead of
                // summing the list again; the loop stops once it equals roundedSum, or after every
                // item has been flipped.
                totalRounded += roundedValue - info.RoundedValue;
            }

            return rounded;
        }

        /// <summary>
        /// Generic form of RoundFlipDirection: getValue reads the number from an item and
        /// updateValue returns an item carrying a new number, so results are built from updated
        /// items rather than raw decimals.
        /// </summary>
        public static IEnumerable<T> RoundFlipDirection<T>(IEnumerable<T> values, int decimals, RoundingMethod preferredRoundingMethod, out decimal roundedSum, Func<T, decimal> getValue, Func<T, decimal, T> updateValue)
        {
            List<T> result = new();
            foreach (T v in values)
            {
                decimal r = Round(getValue(v), decimals, preferredRoundingMethod);
                result.Add(updateValue(v, r));
            }

            decimal summedValue = values.Sum(v => getValue(v));
            roundedSum = Round(summedValue, decimals, preferredRoundingMethod);
            decimal totalRounded = result.Sum(v => getValue(v));

            if (roundedSum == totalRounded)
                return result;

            List<IndexedRoundingInfo> infos = new(result.Count);
            foreach (T v in values)
                infos.Add(new IndexedRoundingInfo(infos.Count, getValue(v), getValue(result[infos.Count]), decimals));

            // Unlike the decimal overload, candidates are taken by descending absolute Remainder,
            // whichever way the total is off.
            infos = infos.OrderByDescending(r => Math.Abs(r.Remainder)).ToList();
            foreach (IndexedRoundingInfo info in infos)
            {
                if (roundedSum == totalRounded)
                    break;

                decimal roundedValue = info.ReversedDirectionRoundedValue;
                // The update is applied to the already rounded item in result, not to the original
                // input item.
                result[info.Index] = updateValue(result[info.Index], roundedValue);
                totalRounded += roundedValue - info.RoundedValue;
            }

            return result;
        }
    }
}
