/*
 * Builds Range<T> instances through factory methods that pick bound types from the inputs, so
 * callers need not pass BoundType values. A start or end that is missing, empty or equal to a
 * chosen sentinel makes that end unbounded, and nullable inputs fall back to default values. It
 * also provides tuple-style deconstruction of any IRange and standalone IsBetween checks that do
 * not need a Range object.
 */
namespace Utilities.Collections;

using System;
using System.Collections.Generic;

using Newtonsoft.Json;

public static class Range
{
    public static Range<T> Create<T>(T start, T end) => new(start, end);

    /// <summary>
    /// A null or empty string makes its end unbounded and is still stored as the value; comparison
    /// is ordinal.
    /// </summary>
    public static Range<string> Create(string? start, string? end, bool checkValues = false) => new(start!, end!, StringComparer.Ordinal, string.IsNullOrEmpty(start) ? BoundType.Unbounded : BoundType.Inclusive, string.IsNullOrEmpty(end) ? BoundType.Unbounded : BoundType.Inclusive, checkValues);

    /// <summary>
    /// A start or end equal to openBoundaryValue marks that end unbounded. For example, Create(0,
    /// 10, 0) gives &lt;0; 10].
    /// </summary>
    public static Range<T> Create<T>(T start, T end, T openBoundaryValue, bool checkValues = false) => new(start, end, Comparer<T>.Default, Equals(start, openBoundaryValue) ? BoundType.Unbounded : BoundType.Inclusive, Equals(end, openBoundaryValue) ? BoundType.Unbounded : BoundType.Inclusive, checkValues);

    /// <summary>
    /// The bound type is decided on the nullable inputs before the defaults are applied, so with a
    /// null openBoundaryValue a null start is unbounded and is stored as defaultStartValue.
    /// </summary>
    public static Range<T> Create<T>(T? start, T? end, T? openBoundaryValue, T defaultStartValue = default!, T defaultEndValue = default!, bool checkValues = false) where T : struct => new(start ?? defaultStartValue, end ?? defaultEndValue, Comparer<T>.Default, Equals(start, openBoundaryValue) ? BoundType.Unbounded : BoundType.Inclusive, Equals(end, openBoundaryValue) ? BoundType.Unbounded : BoundType.Inclusive, checkValues);

    /// <summary>
    /// With every optional argument left null, CreateDateRange(null, d) gives a lower end that is
    /// unbounded and stored as DateTime.MinValue, and an upper end [d] that is inclusive; a null
    /// end likewise becomes DateTime.MaxValue.
    /// </summary>
    public static Range<DateTime> CreateDateRange(DateTime? start, DateTime? end, DateTime? openBoundaryValue = default, DateTime? defaultStartValue = default, DateTime? defaultEndValue = default, bool checkValues = false) => new(start ?? defaultStartValue ?? DateTime.MinValue, end ?? defaultEndValue ?? DateTime.MaxValue, Comparer<DateTime>.Default, Equals(start, openBoundaryValue) ? BoundType.Unbounded : BoundType.Inclusive, Equals(end, openBoundaryValue) ? BoundType.Unbounded : BoundType.Inclusive, checkValues);

    public static Range<DateOnly> CreateDateOnlyRange(DateOnly? start, DateOnly? end, DateOnly? openBoundaryValue = default, DateOnly? defaultStartValue = default, DateOnly? defaultEndValue = default, bool checkValues = false) => new(start ?? defaultStartValue ?? DateOnly.MinValue, end ?? defaultEndValue ?? DateOnly.MaxValue, Comparer<DateOnly>.Default, Equals(start, openBoundaryValue) ? BoundType.Unbounded : BoundType.Inclusive, Equals(end, openBoundaryValue) ? BoundType.Unbounded : BoundType.Inclusive, checkValues);

    public static Range<T> Create<T>(T start, T end, IComparer<T> comparer) => new(start, end, comparer);

    public static Range<T> Create<T>(T start, T end, IComparer<T> comparer, BoundType lowerBoundType, BoundType upperBoundType) => new(start, end, comparer, lowerBoundType, upperBoundType);

    public static Range<T> Create<T>(T start, IComparer<T> comparer) => new(start, comparer);

    public static Range<T> Create<T>(T start) => new(start);

    public static void Deconstruct<T>(this IRange<T> range, out T item1, out T item2)
    {
        item1 = range.Start;
        item2 = range.End;
    }

    /// <summary>
    /// This check is always inclusive at both ends and ignores any BoundType.
    /// </summary>
    public static bool IsBetween<T>(T value, T start, T end, Comparer<T> comparer) => comparer.Compare(start, value) <= 0 && comparer.Compare(value, end) <= 0;

    public static bool IsBetween<T>(T value, T start, T end) => IsBetween(value, start, end, Comparer<T>.Default);

    /// <summary>
    /// One bound type applies to both ends. Unbounded returns true for any value, and any BoundType
    /// value not listed returns false.
    /// </summary>
    public static bool IsBetween<T>(T value, T start, T end, BoundType bounding, Comparer<T> comparer) =>
        bounding switch
        {
            BoundType.Unbounded => true,
            BoundType.Inclusive => comparer.Compare(start, value) <= 0 && comparer.Compare(value, end) <= 0,
            BoundType.Exclusive => comparer.Compare(start, value) < 0 && comparer.Compare(value, end) < 0,
            _ => false,
        };
}
