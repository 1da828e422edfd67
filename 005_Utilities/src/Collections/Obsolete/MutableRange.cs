/*
 * Holds an interval over any T whose four parts (start, end and the kind of each bound) can be
 * changed in place, raising PropertyChanged for each actual change so bound views can follow it.
 * Membership is decided by Contains with a caller-supplied IComparer, since T itself carries no
 * ordering, and Step picks a walking direction and hands the range to RangeIterator. Implicit
 * conversions to and from tuples let callers write ranges as (start, end) or (lower, start, end,
 * upper), and ToString prints interval notation such as [1; 5).
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using Newtonsoft.Json;

namespace Utilities.Collections.Obsolete
{
    [JsonObject(MemberSerialization.OptIn)]
    public sealed class MutableRange<T> : IRange<T>, INotifyPropertyChanged
    {
        /// <summary>
        /// Constructors write these backing fields directly, so constructing a range raises no
        /// change events.
        /// </summary>
        private T mStart;
        private T mEnd;
        private BoundType mLowerBoundType;
        private BoundType mUpperBoundType;

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            PropertyChanged?.Invoke(this, e);
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this,
                                    new PropertyChangedEventArgs(propertyName));
        }

        [JsonProperty]
        public T Start
        {
            get => mStart;
            // Equals here is the static object.Equals, so two nulls count as equal and a value
            // type is boxed; assigning an equal value raises no event.
            set
            {
                if (!Equals(this.mStart, value))
                {
                    mStart = value;
                    OnPropertyChanged("Start");
                }
            }
        }

        [JsonProperty]
        public T End
        {
            get => mEnd;
            set
            {
                if (!Equals(this.mEnd, value))
                {
                    mEnd = value;
                    OnPropertyChanged("End");
                }
            }
        }

        [JsonProperty]
        public BoundType LowerBoundType
        {
            get => mLowerBoundType;
            set
            {
                if (this.mLowerBoundType != value)
                {
                    mLowerBoundType = value;
                    OnPropertyChanged("LowerBoundType");
                }
            }
        }

        [JsonProperty]
        public BoundType UpperBoundType
        {
            get => mUpperBoundType;
            set
            {
                if (this.mUpperBoundType != value)
                {
                    mUpperBoundType = value;
                    OnPropertyChanged("UpperBoundType");
                }
            }
        }

        /// <summary>
        /// Both bounds default to Inclusive, so (1, 5) contains 1 and 5 themselves.
        /// </summary>
        public MutableRange(T start, T end)
            : this(start, end, BoundType.Inclusive, BoundType.Inclusive) { }

        public MutableRange
            (T start, T end, BoundType lowerBoundType, BoundType upperBoundType)
        {
            this.mStart = start;
            this.mEnd = end;
            this.mLowerBoundType = lowerBoundType;
            this.mUpperBoundType = upperBoundType;
        }

        /// <summary>
        /// A single-point range with start and end the same value; new MutableRange&lt;int&gt;(7)
        /// prints [7; 7] and contains only values comparing equal to 7.
        /// </summary>
        public MutableRange(T start)
            : this(start, start, BoundType.Inclusive, BoundType.Inclusive) { }

        public MutableRange
            (T start, BoundType lowerBoundType, BoundType upperBoundType)
            : this(start, start, lowerBoundType, upperBoundType) { }

        public static implicit operator MutableRange<T>((T, T) tuple)
        {
            return new MutableRange<T>(tuple.Item1,
                                       tuple.Item2);
        }

        /// <summary>
        /// Tuple order is (lower bound, start, end, upper bound), matching the left-to-right order
        /// of the printed form.
        /// </summary>
        public static implicit operator MutableRange<T>
            ((BoundType, T, T, BoundType) tuple)
        {
            return new MutableRange<T>(tuple.Item2,
                                       tuple.Item3,
                                       tuple.Item1,
                                       tuple.Item4);
        }

        /// <summary>
        /// Drops both bound types, so converting back through the two-item form makes both bounds
        /// Inclusive.
        /// </summary>
        public static implicit operator (T, T)
            (MutableRange<T> range)
        {
            return (range.Start,
                    range.End);
        }

        public static implicit operator (BoundType, T, T, BoundType)
            (MutableRange<T> range)
        {
            return (range.LowerBoundType,
                    range.Start,
                    range.End,
                    range.UpperBoundType);
        }

        public bool Contains(T value, IComparer<T> comparer)
        {
            if (comparer == null)
            {
                throw new ArgumentNullException("comparer");
            }

            // An Unbounded side skips its comparison entirely, and the stored Start or End is then
            // ignored.
            if (mLowerBoundType != BoundType.Unbounded)
            {
                var cmp = comparer.Compare(value, mStart);

                // Example for (1; 5]: value 1 gives cmp 0 with an Exclusive lower bound, so false;
                // value 3 passes on to the upper check.
                if (cmp < 0 || (cmp == 0 && mLowerBoundType == BoundType.Exclusive))
                {
                    return false;
                }
            }

            if (mUpperBoundType != BoundType.Unbounded)
            {
                var cmp = comparer.Compare(value, mEnd);

                // Example for [1; 5): value 5 gives cmp 0 but the upper bound is not Inclusive, so
                // false; value 4 gives cmp below 0, so true.
                return cmp < 0
                       || (cmp == 0 && mUpperBoundType == BoundType.Inclusive);
            }

            return true;
        }

        public RangeIterator<T> FromStart
            (Func<T, T> step, IComparer<T> comparer)
        {
            return new RangeIterator<T>(this, step, comparer);
        }

        public RangeIterator<T> FromEnd
            (Func<T, T> step, IComparer<T> comparer)
        {
            return new RangeIterator<T>
                (this, step, comparer, ascending: false);
        }

        public RangeIterator<T> Step
            (Func<T, T> doStep, IComparer<T> comparer)
        {
            if (doStep == null)
            {
                throw new ArgumentNullException(nameof(doStep));
            }

            if (comparer == null)
            {
                throw new ArgumentNullException(nameof(comparer));
            }

            // doStep is applied once to Start only to learn the direction: with x => x + 1 and
            // Start 3, Compare(3, 4) < 0 selects FromStart, while x => x - 1, or a step returning
            // an equal value, selects FromEnd.
            if (comparer.Compare(Start, doStep(Start)) < 0)
            {
                return FromStart(doStep, comparer);
            }

            return FromEnd(doStep, comparer);
        }

        public override string ToString()
        {
            var sb = new StringBuilder();

            switch (LowerBoundType)
            {
                // Unbounded sides print as angle brackets, yet the stored Start or End value is
                // still printed.
                case BoundType.Unbounded: sb.Append("<"); break;
                case BoundType.Exclusive: sb.Append("("); break;
                case BoundType.Inclusive: sb.Append("["); break;
            }

            sb.Append(Start == null ? "<null>" : Start.ToString());
            sb.Append("; ");
            sb.Append(End == null ? "<null>" : End.ToString());

            switch (UpperBoundType)
            {
                case BoundType.Unbounded: sb.Append(">"); break;
                case BoundType.Exclusive: sb.Append(")"); break;
                case BoundType.Inclusive: sb.Append("]"); break;
            }

            return sb.ToString();
        }
    }
}
