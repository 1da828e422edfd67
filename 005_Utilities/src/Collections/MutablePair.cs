using System;
using System.Collections.Generic;

namespace Utilities.Collections
{
    /// <summary>
    /// Provides a simple pair (mutable, comparable) of objects.
    /// Use the class <see cref="ImmutablePair{TFirst, TSecond}"/> to create a immutable version.
    /// </summary>
    /// <typeparam name="TFirst">Type of the first item.</typeparam>
    /// <typeparam name="TSecond">Type of the second item.</typeparam>
    public class MutablePair<TFirst, TSecond> :
        IPair<TFirst, TSecond>, IEquatable<IPair<TFirst, TSecond>>,
        IEquatable<MutablePair<TFirst, TSecond>>
    {
        /// <summary>
        /// Gets or sets the first value.
        /// </summary>
        public TFirst First { get; set; }

        /// <summary>
        /// Gets or sets the second value.
        /// </summary>
        public TSecond Second { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="MutablePair{TFirst, TSecond}"/> class.
        /// </summary>
        /// <param name="first">First item.</param>
        /// <param name="second">Second item.</param>
        public MutablePair(TFirst first, TSecond second) {
            First = first;
            Second = second;
        }

        #region Conversion operators

        /// <summary>
        /// Implicit cast operator for ValueTuple.
        /// </summary>
        /// <param name="tuple">Original instance.</param>
        public static implicit operator MutablePair<TFirst, TSecond>(
            (TFirst First, TSecond Second) tuple) {
            return new MutablePair<TFirst, TSecond>(tuple.First, tuple.Second);
        }

        /// <summary>
        /// Implicit cast operator for ValueTuple.
        /// </summary>
        /// <param name="pair">Original instance.</param>
        public static implicit operator (TFirst First, TSecond Second)(
            MutablePair<TFirst, TSecond> pair) {
            return new(pair.First, pair.Second);
        }
        #endregion
        #region System.IEquatable<IPair<TFirst, TSecond>>

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>true if the specified object  is equal to the current object;
        /// otherwise, false.</returns>
        public override bool Equals(object? obj) {
            // Any IPair with equal items counts as equal, whatever its concrete type.
            return obj is IPair<TFirst, TSecond> other
                && ((IEquatable<IPair<TFirst, TSecond>>)this).Equals(other);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>A hash code for the current object.</returns>
        public override int GetHashCode() {
            // The hash is taken from the current values. A pair whose fields change after it is
            // put into a hashed collection can no longer be found there.
            return (First, Second).GetHashCode();
        }
        #endregion
        #region System.IEquatable<MutablePair<TFirst, TSecond>>
        #region IEquatable.Equals() implementation

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="other">The object to compare with the current object.</param>
        /// <returns>true if the specified object  is equal to the current object;
        /// otherwise, false.</returns>
        public virtual bool Equals(MutablePair<TFirst, TSecond>? other)
            => this == other
            || (other is not null
                && EqualityComparer<TFirst>.Default.Equals(First, other.First)
                && EqualityComparer<TSecond>.Default.Equals(Second, other.Second));

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="other">The object to compare with the current object.</param>
        /// <returns>true if the specified object  is equal to the current object;
        /// otherwise, false.</returns>
        bool IEquatable<IPair<TFirst, TSecond>>.Equals(IPair<TFirst, TSecond>? other)
            => this == other
            || (other is not null
                && EqualityComparer<TFirst>.Default.Equals(First, other.First)
                && EqualityComparer<TSecond>.Default.Equals(Second, other.Second));
        #endregion
        #endregion
    }
}
