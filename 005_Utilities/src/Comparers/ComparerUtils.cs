namespace Utilities.Comparers
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Static extension class with methods for comparers.
    /// </summary>
    public static class ComparerUtils
    {
        /// <summary>
        /// If the <see cref="IComparer{T}"/> is not a <see cref="ReverseComparer{T}"/>
        /// instance this will return the inverse of the current comparison. If it is a
        /// <see cref="ReverseComparer{T}"/>, it will return the inverse of the original
        /// comparison.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="original">Invert this</param>
        /// <returns><see cref="IComparer{T}"/></returns>
        public static IComparer<T> Reverse<T>(this IComparer<T> original)
        {
            // Reversing a reversed comparer unwraps it instead of nesting, so Reverse().Reverse()
            // returns the original instance.
            if (original is ReverseComparer<T> reverse)
            {
                return reverse.OriginalComparer;
            }

            return new ReverseComparer<T>(original);
        }

        /// <summary>
        /// Combine two comparisons into one.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="firstComparer"></param>
        /// <param name="secondComparer"></param>
        /// <returns></returns>
        public static IComparer<T> ThenBy<T>(this IComparer<T> firstComparer,
            IComparer<T> secondComparer) =>
            new LinkedComparer<T>(firstComparer, secondComparer);

        /// <summary>
        /// Compares two objects, with T being a class, but can be null.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <returns></returns>
        public static int CompareToNull<T>(T obj1, T obj2)
            where T : class
        {
            // Only checks for null: two non-null objects return 0 so the caller can go on to
            // compare their contents.
            if ((obj1 == null) && (obj2 == null))
            {
                return 0;
            }

            // Null sorts first: (null, x) gives -1, (x, null) gives 1.
            return obj1 == null ? -1 : obj2 == null ? 1 : 0;
        }

        /// <summary>
        /// Used to invoke multiple Func lambdas for comparisons to make custom comparisons easier to define.
        /// Returns if a comparison is found.
        /// </summary>
        /// <param name="comparions"></param>
        /// <returns></returns>
        public static int CompareTo(params Func<int>[] comparions)
        {
            // Lambdas run lazily in order and stop at the first non-zero result, so later,
            // costlier comparisons are skipped when an earlier one decides.
            foreach (var comparer in comparions)
            {
                var result = comparer();
                if (result != 0)
                {
                    return result;
                }
            }

            // An empty list, or all comparisons equal, returns 0.
            return 0;
        }
    }
}
