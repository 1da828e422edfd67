/*
 * Converts between the single-value AggregationType and the flag set AggregationTypes, works out
 * which aggregations a column type supports, and computes one aggregation over a column's values.
 * Aggregate first checks the requested kind against GetSupportedAggregationTypes through
 * ToAggregationTypes. It then handles Count, First, Last, Maximum and Minimum on the raw values.
 * Sum, Average and Median work on decimals: TimeSpans become their tick counts and every other
 * value goes through Convert.ToDecimal. At the end the result is turned back into the column's
 * type, or into the result type that the summary names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Utilities.Collections;
using Utilities.Optional;
using Utilities.Reflection;

namespace Utilities.Data
{
    public static class AggregationUtils
    {
        /// <summary>
        /// Maps each named value to the flag of the same name. A value outside the listed cases
        /// gives None.
        /// </summary>
        public static AggregationTypes ToAggregationTypes(this AggregationType value)
        {
            switch (value) {
                        case AggregationType.None: {
                            return AggregationTypes.None;
                        }
                        case AggregationType.Count: {
                            return AggregationTypes.Count;
                        }
                        case AggregationType.Sum: {
                            return AggregationTypes.Sum;
                        }
                        case AggregationType.Average: {
                            return AggregationTypes.Average;
                        }
                        case AggregationType.Median: {
                            return AggregationTypes.Median;
                        }
                        case AggregationType.Maximum: {
                            return AggregationTypes.Maximum;
                        }
                        case AggregationType.Minimum: {
                            return AggregationTypes.Minimum;
                        }
                        case AggregationType.First: {
                            return AggregationTypes.First;
                        }
                        case AggregationType.Last: {
                            return AggregationTypes.Last;
                        }
                default: {
                    return AggregationTypes.None;
                        }
            }
        }

        /// <summary>
        /// Only a single flag maps to a named value. A combination such as Count | Sum matches no
        /// case and gives None.
        /// </summary>
        public static AggregationType ToAggregationType(this AggregationTypes value)
        {
            switch (value) {
                        case AggregationTypes.None: {
                            return AggregationType.None;
                        }
                        case AggregationTypes.Count: {
                            return AggregationType.Count;
                        }
                        case AggregationTypes.Sum: {
                            return AggregationType.Sum;
                        }
                        case AggregationTypes.Average: {
                            return AggregationType.Average;
                        }
                        case AggregationTypes.Median: {
                            return AggregationType.Median;
                        }
                        case AggregationTypes.Maximum: {
                            return AggregationType.Maximum;
                        }
                        case AggregationTypes.Minimum: {
                            return AggregationType.Minimum;
                        }
                        case AggregationTypes.First: {
                            return AggregationType.First;
                        }
                        case AggregationTypes.Last: {
                            return AggregationType.Last;
                        }
                default: {
                    return AggregationType.None;
                        }
            }
        }

        /// <summary>
        /// Count, First and Last are offered for every type. Maximum and Minimum are added when
        /// ReflectionUtils.IsInstanceOfAnyType reports the type as IComparable. Sum, Average and
        /// Median are added only for the eight integer types, decimal, double, float and TimeSpan.
        /// Example: string can get Count, First, Last, Maximum and Minimum, but never Sum.
        /// </summary>
        public static AggregationTypes GetSupportedAggregationTypes(Type valueType)
        {
            AggregationTypes aggregationTypes = AggregationTypes.Count | AggregationTypes.First | AggregationTypes.Last;
            if (ReflectionUtils.IsInstanceOfAnyType(valueType, typeof(IComparable))) {
                aggregationTypes |= AggregationTypes.Maximum | AggregationTypes.Minimum;
            }
            if (valueType == typeof(int) || valueType == typeof(long) || valueType == typeof(uint) || valueType == typeof(ulong) || valueType == typeof(sbyte) || valueType == typeof(byte) || valueType == typeof(short) || valueType == typeof(ushort)) {
                aggregationTypes |= AggregationTypes.Sum | AggregationTypes.Average | AggregationTypes.Median;
            }
            if (valueType == typeof(decimal) || valueType == typeof(double) || valueType == typeof(float)) {
                aggregationTypes |= AggregationTypes.Sum | AggregationTypes.Average | AggregationTypes.Median;
            }
            if (valueType == typeof(TimeSpan)) {
                aggregationTypes |= AggregationTypes.Sum | AggregationTypes.Average | AggregationTypes.Median;
            }
            return aggregationTypes;
        }
    
        /// <summary>
        /// Aggregates the values of a column of type valueType. None when the type does not
        /// support the aggregation, or when there are no values (Count then gives 0). Sum keeps
        /// the value type; Average and Median give decimal (double for double and float, a
        /// TimeSpan for TimeSpan); Median of an even count is the mean of the two middle values.
        /// </summary>
        public static Option<object> Aggregate(IEnumerable<object> values, AggregationType aggregationType, Type valueType)
        {
            if (values == null)
                throw new ArgumentNullException(nameof(values));
            // Rejects None and unsupported kinds before the sequence is enumerated, so it is never
            // read for them.
            if (aggregationType == AggregationType.None || !GetSupportedAggregationTypes(valueType).HasFlag(aggregationType.ToAggregationTypes()))
                return None.Value;
            // Materialised once, so Count, indexing and the later conversions all read the same
            // snapshot of the sequence.
            var list = values.ToList();
            // Count is checked before the empty test so that an empty column yields 0 rather than
            // None.
            if (aggregationType == AggregationType.Count)
                return list.Count;
            if (list.Count == 0)
                return None.Value;
            switch (aggregationType) {
                case AggregationType.First:
                    return list[0];
                case AggregationType.Last:
                    return list[list.Count - 1];
                case AggregationType.Maximum:
                    // Each element is cast to IComparable and compared through it. An element that
                    // does not implement it throws InvalidCastException.
                    return (object)list.Max(v => (IComparable)v);
                case AggregationType.Minimum:
                    return (object)list.Min(v => (IComparable)v);
            }
            bool isTimeSpan = valueType == typeof(TimeSpan);
            bool isDouble = valueType == typeof(double) || valueType == typeof(float);
            // Sorted ascending for the median lookup. Convert.ToDecimal throws OverflowException
            // for a double or float outside decimal's range.
            var numbers = list.Select(v => isTimeSpan ? ((TimeSpan)v).Ticks : Convert.ToDecimal(v, System.Globalization.CultureInfo.InvariantCulture)).OrderBy(d => d).ToList();
            decimal result;
            switch (aggregationType) {
                case AggregationType.Sum:
                    result = numbers.Sum();
                    // The decimal sum is converted back with Convert.ChangeType, so a sum that
                    // does not fit the column type throws OverflowException, for example ints
                    // summing past int.MaxValue. A TimeSpan sum is rebuilt from the tick total.
                    return isTimeSpan ? TimeSpan.FromTicks((long)result) : Convert.ChangeType(result, valueType, System.Globalization.CultureInfo.InvariantCulture);
                case AggregationType.Average:
                    result = numbers.Average();
                    break;
                default:
                    // Median on the sorted list. For 1, 5, 9, middle is 1 and the result is 5. For
                    // 1, 2, 3, 4, middle is 2 and the result is (2 + 3) / 2 = 2.5.
                    int middle = numbers.Count / 2;
                    result = numbers.Count % 2 == 1 ? numbers[middle] : (numbers[middle - 1] + numbers[middle]) / 2;
                    break;
            }
            // The averaged or median tick count can be fractional. Math.Round on a decimal rounds
            // halves to even before the ticks become a TimeSpan.
            if (isTimeSpan)
                return TimeSpan.FromTicks((long)Math.Round(result));
            // double and float columns get a double. Decimal and all integer columns get the
            // decimal itself, so the average of the ints 1 and 2 is 1.5m.
            return isDouble ? (object)(double)result : result;
        }
    }
}
