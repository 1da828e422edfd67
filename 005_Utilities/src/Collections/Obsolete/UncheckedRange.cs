/*
 * Immutable record form of the same interval: start, end and a BoundType for each side, fixed at
 * construction and serialized through the four [JsonProperty] members only. The Include, Exclude
 * and Unbound methods derive a range that differs in one bound type, returning the same instance
 * when nothing would change. Contains tests a value with a caller-supplied IComparer, and the
 * tuple conversions and ToString use the same layouts as MutableRange.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Newtonsoft.Json;

namespace Utilities.Collections.Obsolete
{
    [JsonObject(MemberSerialization.OptIn)]
    [Obsolete]
    public record UncheckedRange<T> : IRange<T>
    {
        [JsonProperty]
        public T Start { get; }

        [JsonProperty]
        public T End { get; }

        [JsonProperty]
        public BoundType LowerBoundType { get; }

        [JsonProperty]
        public BoundType UpperBoundType { get; }

        /// <summary>
        /// Inclusive on both sides, so (2, 4) contains 2, 3 and 4 for ints.
        /// </summary>
        public UncheckedRange(T start, T end)
            : this(start, end, BoundType.Inclusive, BoundType.Inclusive) { }

        /// <summary>
        /// Values are stored as given with no check that Start comes before End; with Start 5 and
        /// End 1, both bounded, Contains returns false for every value, since anything not below 5
        /// is above 1.
        /// </summary>
        public UncheckedRange
            (T start, T end, BoundType lowerBoundType, BoundType upperBoundType)
        {
            this.Start = start;
            this.End = end;
            this.LowerBoundType = lowerBoundType;
            this.UpperBoundType = upperBoundType;
        }

        /// <summary>
        /// Single-point range [start; start].
        /// </summary>
        public UncheckedRange(T start)
            : this(start, start, BoundType.Inclusive, BoundType.Inclusive) { }

        public UncheckedRange
            (T start, BoundType lowerBoundType, BoundType upperBoundType)
            : this(start, start, lowerBoundType, upperBoundType) { }

        /// <summary>
        /// Returning this when the upper bound is already Exclusive keeps the instance, so calls
        /// can be chained; the copy otherwise differs only in this one bound type.
        /// </summary>
        public UncheckedRange<T> ExcludeEnd()
        {
            if (UpperBoundType == BoundType.Exclusive)
            {
                return this;
            }

            return new UncheckedRange<T>(this.Start,
                                         this.End,
                                         this.LowerBoundType,
                                         BoundType.Exclusive);
        }

        public UncheckedRange<T> ExcludeStart()
        {
            if (LowerBoundType == BoundType.Exclusive)
            {
                return this;
            }

            return new UncheckedRange<T>(this.Start,
                                         this.End,
                                         BoundType.Exclusive,
                                         this.UpperBoundType);
        }

        public UncheckedRange<T> IncludeEnd()
        {
            if (UpperBoundType == BoundType.Inclusive)
            {
                return this;
            }

            return new UncheckedRange<T>(this.Start,
                                         this.End,
                                         this.LowerBoundType,
                                         BoundType.Inclusive);
        }

        public UncheckedRange<T> IncludeStart()
        {
            if (LowerBoundType == BoundType.Inclusive)
            {
                return this;
            }

            return new UncheckedRange<T>(this.Start,
                                         this.End,
                                         BoundType.Inclusive,
                                         this.UpperBoundType);
        }

        /// <summary>
        /// The stored End is kept; it no longer affects Contains but still appears in ToString, for
        /// example [1; 5&gt;.
        /// </summary>
        public UncheckedRange<T> UnboundEnd()
        {
            if (UpperBoundType == BoundType.Unbounded)
            {
                return this;
            }

            return new UncheckedRange<T>(this.Start,
                                         this.End,
                                         this.LowerBoundType,
                                         BoundType.Unbounded);
        }

        public UncheckedRange<T> UnboundStart()
        {
            if (LowerBoundType == BoundType.Unbounded)
            {
                return this;
            }

            return new UncheckedRange<T>(this.Start,
                                         this.End,
                                         BoundType.Unbounded,
                                         this.UpperBoundType);
        }

        public static implicit operator UncheckedRange<T>((T, T) tuple)
        {
            return new UncheckedRange<T>(tuple.Item1,
                                         tuple.Item2);
        }

        /// <summary>
        /// Tuple order is (lower, start, end, upper); (BoundType.Exclusive, 0, 10,
        /// BoundType.Inclusive) becomes (0; 10].
        /// </summary>
        public static implicit operator UncheckedRange<T>
            ((BoundType, T, T, BoundType) tuple)
        {
            return new UncheckedRange<T>(tuple.Item2,
                                         tuple.Item3,
                                         tuple.Item1,
                                         tuple.Item4);
        }

        /// <summary>
        /// Loses both bound types; the reverse conversion restores them as Inclusive.
        /// </summary>
        public static implicit operator (T, T)
            (UncheckedRange<T> range)
        {
            return (range.Start,
                    range.End);
        }

        public static implicit operator (BoundType, T, T, BoundType)
            (UncheckedRange<T> range)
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

            // A value below Start, or equal to it with an Exclusive bound, is outside; for (0; 10]
            // the value 0 is rejected here.
            if (LowerBoundType != BoundType.Unbounded)
            {
                var cmp = comparer.Compare(value, Start);

                if (cmp < 0 || (cmp == 0 && LowerBoundType == BoundType.Exclusive))
                {
                    return false;
                }
            }

            if (UpperBoundType != BoundType.Unbounded)
            {
                var cmp = comparer.Compare(value, End);

                // The upper check decides the result: below End is inside, and equal to End only
                // when Inclusive, so for (0; 10] the value 10 is inside while 11 is not.
                return cmp < 0
                       || (cmp == 0 && UpperBoundType == BoundType.Inclusive);
            }

            // Reached only when the upper side is Unbounded and the lower check passed.
            return true;
        }

        public override string ToString()
        {
            var sb = new StringBuilder();

            switch (LowerBoundType)
            {
                case BoundType.Unbounded: sb.Append("<"); break;
                case BoundType.Exclusive: sb.Append("("); break;
                case BoundType.Inclusive: sb.Append("["); break;
            }

            // Null bounds print as <null>, so a null Start or End does not cause a
            // NullReferenceException.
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
