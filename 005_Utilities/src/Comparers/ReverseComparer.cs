using System;
using System.Collections.Generic;

namespace Utilities.Comparers
{
    /// <summary>
    /// Implements an IComparer inversion.
    /// </summary>
    public sealed class ReverseComparer<T> : IComparer<T>
    {
        /// <summary>
        /// The comparer we are inverting.
        /// </summary>
        public IComparer<T> OriginalComparer => this.originalComparer;

        private readonly IComparer<T> originalComparer;

        /// <summary>
        /// Construct the object.
        /// </summary>
        /// <param name="original">Original Comparer to invert.</param>
        public ReverseComparer(IComparer<T> original)
        {
            // Null is rejected so Compare and OriginalComparer never see a null comparer.
            this.originalComparer = original ?? throw new ArgumentNullException(nameof(original));
        }

        /// <summary>
        /// Compare two objects in opposite directions.
        /// </summary>
        public int Compare(T x, T y) => this.originalComparer.Compare(y, x);
    }
}
