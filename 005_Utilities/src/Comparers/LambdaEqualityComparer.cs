using System;
using System.Collections.Generic;

namespace Utilities.Comparers
{
    /// <summary>
    /// Simple class used to create an equality based only on Func.
    /// </summary>
    public class LambdaEqualityComparer<T> : EqualityComparer<T>
    {
        private readonly Func<T, T, bool> mEquals;
        private readonly Func<T, int> mGetHashCode;

        /// <summary>
        /// An equality comparer using lambdas. 
        /// Note: The GetHashCode function must always return the same value for the same object.
        /// </summary>
        /// <param name="equalsLambda">If null, an exception is thrown.</param>
        /// <param name="getHashCodeLambda">If null then uses a dummy that returns 0 always.</param>
        /// <exception cref="ArgumentNullException"></exception>
        public LambdaEqualityComparer(Func<T, T, bool> equalsLambda, Func<T, int> getHashCodeLambda = null)
        {
            // The equality lambda is required; without it the comparer has no meaning.
            this.mEquals = equalsLambda ?? throw new ArgumentNullException(nameof(equalsLambda));
            // The default constant hash keeps hashing consistent with any equality, but puts every
            // item in one bucket, making hash lookups linear.
            this.mGetHashCode = getHashCodeLambda ?? (a => 0);
        }

        /// <inheritdoc />
        public override bool Equals(T x, T y) => this.mEquals(x, y);

        /// <inheritdoc />
        public override int GetHashCode(T obj) => this.mGetHashCode(obj);
    }
}
