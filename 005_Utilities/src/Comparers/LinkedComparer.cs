using System;
using System.Collections.Generic;

namespace Utilities.Comparers
{
    /// <summary>
    /// Links two comparers together.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    internal class LinkedComparer<T> : IComparer<T>
    {
        private readonly IComparer<T> primary;
        private readonly IComparer<T> secondary;

        public LinkedComparer(IComparer<T> primary, IComparer<T> secondary)
        {
            // Both comparers are checked here so Compare never needs null checks.
            if (primary == null) { throw new ArgumentNullException(nameof(primary)); }
            if (secondary == null) { throw new ArgumentNullException(nameof(secondary)); }
            this.primary = primary;
            this.secondary = secondary;
        }

        /// <summary>
        /// Performs a comparison of two objects of the same type and returns a value indicating whether one object is less than, equal to, or greater than the other.
        /// </summary>
        /// <param name="x">Left value to test.</param>
        /// <param name="y">Right value to test.</param>
        /// <returns>
        /// A signed integer that indicates the relative values of <paramref name="x"/> and <paramref name="y" />, as shown in the following table.Value Meaning Less than 0<paramref name="x"/> is less than <paramref name="y" />.0<paramref name="x"/> equals <paramref name="y" />.Greater than 0<paramref name="x"/> is greater than <paramref name="y" />.
        /// </returns>
        int IComparer<T>.Compare(T x, T y)
        {
            // The secondary comparer is consulted only to break ties of the primary, e.g. sort by
            // surname then first name.
            int result = this.primary.Compare(x, y);
            if (result != 0)
            {
                return result;
            }

            return this.secondary.Compare(x, y);
        }
    }
}
