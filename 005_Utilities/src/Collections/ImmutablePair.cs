using System;
using System.Collections.Generic;

namespace Utilities.Collections
{
    /// <summary>
    /// Factory class for <see cref="ImmutablePair{TFirst, TSecond}"/>.
    /// </summary>
    public static class ImmutablePair
    {
        /// <summary>
        /// Factory method to produce new instances of <see cref="ImmutablePair{TFirst, TSecond}"/>.
        /// Useful for types with limited amount of possible types to produce since type inference
        /// can be used when calling this method.
        /// </summary>
        /// <param name="first">First item.</param>
        /// <param name="second">Second item.</param>
        /// <returns>The newly created instance.</returns>
        public static ImmutablePair<TFirst, TSecond> Create<TFirst, TSecond>(TFirst first,
            TSecond second) {
            return new ImmutablePair<TFirst, TSecond>(first, second);
        }

        /// <summary>
        /// Gets the name of the property <see cref="ImmutablePair{TFirst, TSecond}.First"/>.
        /// </summary>
        public static string PropertyNameFirst { get; } = nameof(ImmutablePair<object, object>.First);

        /// <summary>
        /// Gets the name of the property <see cref="ImmutablePair{TFirst, TSecond}.Second"/>.
        /// </summary>
        public static string PropertyNameSecond { get; } = nameof(ImmutablePair<object, object>.Second);
    }

    /// <summary>
    /// Provides a simple (immutable) pair of objects. Use <see cref="MutablePair{TFirst, TSecond}"/>
    /// to create a mutable version.
    /// </summary>
    /// <remarks>
    /// Most suitable for types that are small. For all other situations use
    /// <see cref="MutablePair{TFirst, TSecond}"/>.
    /// </remarks>
    /// <typeparam name="TFirst">Type of the first item.</typeparam>
    /// <typeparam name="TSecond">Type of the second item.</typeparam>
    public record ImmutablePair<TFirst, TSecond> :
        IPair<TFirst, TSecond>, IEquatable<IPair<TFirst, TSecond>>,
        IEquatable<ImmutablePair<TFirst, TSecond>>
    {
        /// <summary>
        /// Creates a new instance of the <see cref="ImmutablePair{TFirst, TSecond}"/> class.
        /// </summary>
        /// <param name="First">First item.</param>
        /// <param name="Second">Second item.</param>
        public ImmutablePair(TFirst First, TSecond Second) {
            // The parameter names match the property names, so this is needed to tell the property
            // from the parameter.
            this.First = First;
            this.Second = Second;
        }

        /// <summary>
        /// Returns first value.
        /// </summary>
        public TFirst First { get; init; }

        /// <summary>
        /// Returns the second value.
        /// </summary>
        public TSecond Second { get; init; }

        /// <summary>
        /// Implicit cast operator for ValueTuple.
        /// </summary>
        /// <param name="tuple">Original instance.</param>
        public static implicit operator ImmutablePair<TFirst, TSecond>(
            (TFirst First, TSecond Second) tuple) {
            return new ImmutablePair<TFirst, TSecond>(tuple.First, tuple.Second);
        }

        /// <summary>
        /// Implicit cast operator for ValueTuple.
        /// </summary>
        /// <param name="pair">Original instance.</param>
        public static implicit operator (TFirst First, TSecond Second)(
            ImmutablePair<TFirst, TSecond> pair) {
            return new(pair.First, pair.Second);
        }

        /// <summary>
        /// Deconstructs this pair into its values.
        /// </summary>
        /// <param name="First">Returns the first item.</param>
        /// <param name="Second">Returns the second item.</param>
        public void Deconstruct(out TFirst First, out TSecond Second) {
            First = this.First;
            Second = this.Second;
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>A hash code for the current object.</returns>
        public override int GetHashCode() {
            // Hashes the same (First, Second) tuple as MutablePair. Pairs of both kinds with equal
            // items therefore get equal hashes.
            return (First, Second).GetHashCode();
        }
        #region System.IEquatable<ImmutablePair<TFirst, TSecond>>

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="other">The object to compare with the current object.</param>
        /// <returns>true if the specified object  is equal to the current object; otherwise, false.</returns>
        public virtual bool Equals(ImmutablePair<TFirst, TSecond>? other)
            => ReferenceEquals(this, other)
            || (other is not null
                && EqualityComparer<TFirst>.Default.Equals(First, other.First)
                && EqualityComparer<TSecond>.Default.Equals(Second, other.Second));

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="other">The object to compare with the current object.</param>
        /// <returns>true if the specified object  is equal to the current object; otherwise, false.</returns>
        bool IEquatable<IPair<TFirst, TSecond>>.Equals(IPair<TFirst, TSecond>? other)
            => this == other
            || (other is not null
                && EqualityComparer<TFirst>.Default.Equals(First, other.First)
                && EqualityComparer<TSecond>.Default.Equals(Second, other.Second));
        #endregion
    }
}
