using System;
using Utilities.Collections;
using Utilities.Reflection;

namespace Utilities.Data
{
    /// <summary>
    /// Maps between the single AggregationType and the flags AggregationTypes, and lists the
    /// aggregations a value type allows.
    /// </summary>
    public static class AggregationUtils
    {
        /// <summary>
        /// Values not listed, such as a new enum member, map to None rather than throwing.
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
        /// The input is matched as one exact value; combined flags such as Sum | Count fall to the
        /// default and give None.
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
        /// Count, First and Last apply to every type; the rest depend on whether the type can be
        /// compared or added.
        /// </summary>
        public static AggregationTypes GetSupportedAggregationTypes(Type valueType)
        {
            AggregationTypes aggregationTypes = AggregationTypes.Count | AggregationTypes.First | AggregationTypes.Last;
            // Any IComparable, strings and dates included, allows Maximum and Minimum.
            if (ReflectionUtils.IsInstanceOfAnyType(valueType, typeof(IComparable))) {
                aggregationTypes |= AggregationTypes.Maximum | AggregationTypes.Minimum;
            }
            // Only the exact primitive integer types get arithmetic aggregations; nullable forms
            // like int? do not match here.
            if (valueType == typeof(int) || valueType == typeof(long) || valueType == typeof(uint) || valueType == typeof(ulong) || valueType == typeof(sbyte) || valueType == typeof(byte) || valueType == typeof(short) || valueType == typeof(ushort)) {
                aggregationTypes |= AggregationTypes.Sum | AggregationTypes.Average | AggregationTypes.Median;
            }
            if (valueType == typeof(decimal) || valueType == typeof(double) || valueType == typeof(float)) {
                aggregationTypes |= AggregationTypes.Sum | AggregationTypes.Average | AggregationTypes.Median;
            }
            // TimeSpan is summed and averaged like a number, so durations can be totalled.
            if (valueType == typeof(TimeSpan)) {
                aggregationTypes |= AggregationTypes.Sum | AggregationTypes.Average | AggregationTypes.Median;
            }
            return aggregationTypes;
        }
    }
}
