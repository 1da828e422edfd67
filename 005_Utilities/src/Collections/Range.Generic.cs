/*
 * Models a generic interval between two values of T that are ordered by an IComparer, where each
 * end is inclusive, exclusive or unbounded. The constructors store the values as given and can
 * check their order; the Exclude, Include and Unbound methods return copies with one end changed.
 * Contains tests membership against both ends, and Step, FromStart and FromEnd hand the range to a
 * RangeIterator that walks it. Tuple conversions and ToString give other views of the same four
 * values.
 */
namespace Utilities.Collections;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

using Newtonsoft.Json;

/// <summary>
/// Opt-in serialization means JSON carries only Start, End and the two bound types; the comparer is
/// never written.
/// </summary>
[JsonObject(MemberSerialization = MemberSerialization.OptIn)]
public record Range<T> : IRange<T>
{
    private readonly T start;
    private readonly T end;
    /// <summary>
    /// Record equality compares fields, so two ranges with the same values but different comparer
    /// instances can compare unequal.
    /// </summary>
    private readonly IComparer<T> comparer;
    private readonly BoundType lowerBoundType;
    private readonly BoundType upperBoundType;
    [JsonProperty]
    public T Start => start;
    [JsonProperty]
    public T End => end;
    public IComparer<T> Comparer => comparer;
    [JsonProperty]
    public BoundType LowerBoundType => lowerBoundType;
    [JsonProperty]
    public BoundType UpperBoundType => upperBoundType;

    public Range(T start, T end, bool checkValues = false) : this(start, end, Comparer<T>.Default, BoundType.Inclusive, BoundType.Inclusive, checkValues)
    {
    }

    public Range(T start, T end, IComparer<T> comparer, bool checkValues = false) : this(start, end, comparer, BoundType.Inclusive, BoundType.Inclusive, checkValues)
    {
    }

    /// <summary>
    /// All other constructors chain here, and this is the only place the comparer is null-checked.
    /// Order is checked only when checkValues is true, so an inverted range such as (5, 3) is
    /// accepted by default.
    /// </summary>
    public Range(T start, T end, IComparer<T> comparer, BoundType lowerBoundType, BoundType upperBoundType, bool checkValues = false)
    {
        if (comparer == null)
        {
            throw new ArgumentNullException(nameof(comparer));
        }

        this.start = start;
        this.end = end;
        this.comparer = comparer;
        this.lowerBoundType = lowerBoundType;
        this.upperBoundType = upperBoundType;
        if (checkValues && !HasValidValues())
        {
            throw new ArgumentOutOfRangeException(nameof(end), $"{nameof(start)} must be lower than or equal to {nameof(end)} according to {nameof(this.comparer)}");
        }
    }

    /// <summary>
    /// The order of Start and End is tested only when both ends are bounded: [5; 3] is invalid, but
    /// with an unbounded lower end the same values pass, since an unbounded end's value is ignored.
    /// </summary>
    public bool HasValidValues()
    {
        if (LowerBoundType != BoundType.Unbounded && UpperBoundType != BoundType.Unbounded && Comparer.Compare(Start, End) > 0)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// A single value becomes the one-point inclusive range [v; v].
    /// </summary>
    public Range(T start) : this(start, start, Comparer<T>.Default, BoundType.Inclusive, BoundType.Inclusive)
    {
    }

    public Range(T start, IComparer<T> comparer) : this(start, start, comparer, BoundType.Inclusive, BoundType.Inclusive)
    {
    }

    public Range(T start, IComparer<T> comparer, BoundType lowerBoundType, BoundType upperBoundType, bool checkValues = false) : this(start, start, comparer, lowerBoundType, upperBoundType, checkValues)
    {
    }

    /// <summary>
    /// Returns this unchanged when the end is already exclusive; otherwise it builds a new range,
    /// and only that new range is checked when checkValues is set. The five siblings below follow
    /// the same pattern.
    /// </summary>
    public Range<T> ExcludeEnd(bool checkValues = false) => UpperBoundType == BoundType.Exclusive ? this : new Range<T>(Start, End, Comparer, LowerBoundType, BoundType.Exclusive, checkValues);

    public Range<T> ExcludeStart(bool checkValues = false) => LowerBoundType == BoundType.Exclusive ? this : new Range<T>(Start, End, Comparer, BoundType.Exclusive, UpperBoundType, checkValues);

    public Range<T> IncludeEnd(bool checkValues = false) => UpperBoundType == BoundType.Inclusive ? this : new Range<T>(Start, End, Comparer, LowerBoundType, BoundType.Inclusive, checkValues);

    public Range<T> IncludeStart(bool checkValues = false) => LowerBoundType == BoundType.Inclusive ? this : new Range<T>(Start, End, Comparer, BoundType.Inclusive, UpperBoundType, checkValues);

    public Range<T> UnboundEnd(bool checkValues = false) => UpperBoundType == BoundType.Unbounded ? this : new Range<T>(Start, End, Comparer, LowerBoundType, BoundType.Unbounded, checkValues);

    public Range<T> UnboundStart(bool checkValues = false) => LowerBoundType == BoundType.Unbounded ? this : new Range<T>(Start, End, Comparer, BoundType.Unbounded, UpperBoundType, checkValues);

    /// <summary>
    /// An unbounded end is skipped entirely, so its stored value has no effect. For [1; 5),
    /// Contains(5) finds Compare(5, 5) == 0 on an exclusive end and returns false, while
    /// Contains(1) passes the inclusive lower test.
    /// </summary>
    public bool Contains(T value)
    {
        if (LowerBoundType != BoundType.Unbounded)
        {
            var comparison = Comparer.Compare(Start, value);
            if (comparison > 0 || (comparison == 0 && LowerBoundType == BoundType.Exclusive))
            {
                return false;
            }
        }

        if (UpperBoundType != BoundType.Unbounded)
        {
            var comparison = Comparer.Compare(value, End);
            if (comparison > 0 || (comparison == 0 && UpperBoundType == BoundType.Exclusive))
            {
                return false;
            }
        }

        return true;
    }

    public RangeIterator<T> FromStart(Func<T, T> step) => new(this, step, Comparer);

    public RangeIterator<T> FromEnd(Func<T, T> step) => new(this, step, Comparer, false);

    public static implicit operator Range<T>((T start, T end) tuple) => new(tuple.start, tuple.end);

    /// <summary>
    /// The four-element tuple form always uses Comparer&lt;T&gt;.Default, and converting a range
    /// back to a tuple drops its comparer.
    /// </summary>
    public static implicit operator Range<T>((BoundType lowerBoundType, T start, T end, BoundType upperBound) tuple) => new(tuple.start, tuple.end, Comparer<T>.Default, tuple.lowerBoundType, tuple.upperBound);

    public static implicit operator (T start, T end)(Range<T> range) => (range.Start, range.End);

    public static implicit operator (BoundType lowerBoundType, T start, T end, BoundType upperBoundType)(Range<T> range) => (range.LowerBoundType, range.Start, range.End, range.UpperBoundType);

    /// <summary>
    /// The step is tried once on Start to choose a direction: if it moves Start upward the walk
    /// ascends from Start, and otherwise it descends from End. A step that does nothing falls into
    /// the descending branch, where the RangeIterator constructor rejects it.
    /// </summary>
    public RangeIterator<T> Step(Func<T, T> doStep)
    {
        if (doStep == null)
        {
            throw new ArgumentNullException(nameof(doStep));
        }

        return Comparer.Compare(Start, doStep(Start)) < 0
            ? FromStart(doStep)
            : FromEnd(doStep);
    }

    /// <summary>
    /// Unbounded ends print as angle brackets but still show the stored value, so [1; 5) differs
    /// from &lt;1; 5) only in its first character; null values print as &lt;null&gt;.
    /// </summary>
    public override string ToString()
    {
        var rangeAsString = new StringBuilder();
        switch (LowerBoundType)
        {
            case BoundType.Unbounded:
                rangeAsString.Append('<');
                break;
            case BoundType.Exclusive:
                rangeAsString.Append('(');
                break;
            case BoundType.Inclusive:
                rangeAsString.Append('[');
                break;
        }

        rangeAsString.Append(Start == null ? "<null>" : Start.ToString());
        rangeAsString.Append("; ");
        rangeAsString.Append(End == null ? "<null>" : End.ToString());
        switch (UpperBoundType)
        {
            case BoundType.Unbounded:
                rangeAsString.Append('>');
                break;
            case BoundType.Exclusive:
                rangeAsString.Append(')');
                break;
            case BoundType.Inclusive:
                rangeAsString.Append(']');
                break;
        }

        return rangeAsString.ToString();
    }
}
