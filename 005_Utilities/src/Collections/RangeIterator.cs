/*
 * Enumerates the values of a bounded range by applying a step function over and over, going up
 * from Start or down from End. The constructor checks that the step moves in the chosen direction,
 * and the enumerator yields values lazily while honouring each end's inclusive or exclusive bound.
 */
namespace Utilities.Collections;

using System;
using System.Collections;
using System.Collections.Generic;

using Utilities.Comparers;

public class RangeIterator<T> : IEnumerable<T>
{
    public IRange<T> Range { get; }
    public Func<T, T> Step { get; }
    private readonly bool ascending;
    public bool Ascending => ascending;
    public IComparer<T> Comparer { get; }

    public RangeIterator(IRange<T> range, Func<T, T> step, IComparer<T> comparer) : this(range, step, comparer, true)
    {
    }

    /// <summary>
    /// The step is called once here, on Start when ascending or on End when descending, and must
    /// move strictly in that direction, or an ArgumentException is thrown.
    /// </summary>
    public RangeIterator(IRange<T> range, Func<T, T> step, IComparer<T> comparer, bool ascending)
    {
        if (range == null)
        {
            throw new ArgumentNullException(nameof(range));
        }

        if (step == null)
        {
            throw new ArgumentNullException(nameof(step));
        }

        if (comparer == null)
        {
            throw new ArgumentNullException(nameof(comparer));
        }

        Comparer = comparer;
        if ((ascending && Comparer.Compare(range.Start, step(range.Start)) >= 0)
            || (!ascending && Comparer.Compare(range.End, step(range.End)) <= 0))
        {
            throw new ArgumentException("step does nothing, or progresses the wrong way");
        }

        this.ascending = ascending;
        Range = range;
        Step = step;
    }

    /// <summary>
    /// This is an iterator method, so the unbounded check runs on the first MoveNext, not when
    /// GetEnumerator is called. For [1; 5) with step +2 it yields 1 and 3; with [1; 5] it also
    /// yields 5. For [1; 6] the loop stops at 7, which is not equal to 6, so 6 is never produced.
    /// </summary>
    public IEnumerator<T> GetEnumerator()
    {
        if (Range.LowerBoundType == BoundType.Unbounded || Range.UpperBoundType == BoundType.Unbounded)
        {
            throw new ArgumentException("cannot create enumerator for an unbounded range");
        }

        var includesStart = ascending
            ? Range.LowerBoundType == BoundType.Inclusive
            : Range.UpperBoundType == BoundType.Inclusive;
        var includesEnd = ascending
            ? Range.UpperBoundType == BoundType.Inclusive
            : Range.LowerBoundType == BoundType.Inclusive;
        // A descending walk swaps the ends and the inclusivity flags and compares with
        // Comparer.Reverse().
        var start = ascending ? Range.Start : Range.End;
        var end = ascending ? Range.End : Range.Start;
        var comparer = ascending ? Comparer : Comparer.Reverse();
        var item = start;
        // When the start equals an exclusive end, as in [3; 3), nothing is yielded at all.
        if (includesStart && (includesEnd || comparer.Compare(item, end) < 0))
        {
            yield return item;
        }

        item = Step(item);
        while (comparer.Compare(item, end) < 0)
        {
            yield return item;
            item = Step(item);
        }

        if (includesEnd && comparer.Compare(item, end) == 0)
        {
            yield return item;
        }
    }

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}
