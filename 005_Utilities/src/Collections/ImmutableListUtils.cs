using Utilities.Optional;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;

namespace Utilities.Collections
{
    /// <summary>
    /// Extension helpers for immutable and read-only lists. Each method that changes content
    /// returns a new list and leaves the argument as it was.
    /// </summary>
    public static class ImmutableListUtils
    {
        /// <summary>
        /// Swaps the items at two positions and returns the new list. Both indexes must lie in the
        /// list; when pos1 equals pos2 the result holds the same items.
        /// </summary>
        public static ImmutableList<T> SwapItems<T>(this ImmutableList<T> list,
            int pos1, int pos2) {
            if (list is null) {
                throw new ArgumentNullException(nameof(list));
            }

            // Both items are read from the original list before any SetItem call. Reading item2
            // after the first SetItem would read back item1 and lose the other value.
            T item1 = list[pos1];
            T item2 = list[pos2];
            // SetItem returns a new list, so the second call must be chained on the result of the
            // first. Calling it on list would drop the first change.
            return list.SetItem(pos2, item1).SetItem(pos1, item2);
        }

        /// <summary>
        /// Splits the given list int sublists of a certain maximum length.
        /// </summary>
        /// <typeparam name="T">Type of the items in the lists</typeparam>
        /// <param name="list">List to be split</param>
        /// <param name="chunkLength">Maximum lenght of the parts</param>
        /// <returns>An enumarble of lists</returns>
        public static IEnumerable<ImmutableList<T>> Chunk<T>(this ImmutableList<T> list,
            int chunkLength) {
            // Because this is an iterator, the null check runs only when enumeration starts, not
            // at the call.
            if (list is null) {
                throw new ArgumentNullException(nameof(list));
            }

            // chunkLength must be positive. Zero loops forever returning empty ranges, and a
            // negative value makes GetRange throw. An empty list yields no chunks at all.
            for (int i = 0; i < list.Count; i += chunkLength) {
                // The last chunk is shorter when Count is not a multiple of chunkLength. For
                // example, 10 items with chunkLength 4 give ranges (0,4), (4,4) and (8,2).
                yield return list.GetRange(i, Math.Min(chunkLength, list.Count - i));
            }
        }

        /// <summary>
        /// Extension form of Contains that uses IndexOf with the default equality comparer.
        /// </summary>
        public static bool Contains<T>(this IImmutableList<T> list, T item) {
            return list.IndexOf(item) >= 0;
        }

        /// <summary>
        /// Same as Contains, but the caller's comparer decides equality.
        /// </summary>
        public static bool Contains<T>(this IImmutableList<T> list, T item,
            IEqualityComparer<T> equalityComparer) {
            return list.IndexOf(item, equalityComparer) >= 0;
        }

        /// <summary>
        /// Returns the zero-based index of the first occurrence of an item (as defined by a
        /// <see cref="Predicate{T}"/> that continues the search at a given point in the list.
        /// </summary>
        /// <typeparam name="T">Type of the items in the list.</typeparam>
        /// <param name="list">List to be searched.</param>
        /// <param name="startIndex">The zero-based index at which the search continues.</param>
        /// <param name="equalityComparer"> A <see cref="Predicate{T}"/> that defines when
        /// an item is considered equal to another.</param>
        /// <returns>The zero-based index of the first occurrence of the parameter item in the
        /// sub list beginning at the <see cref="startIndex"/> if that is found; otherwise –1.
        /// </returns>
        public static int IndexOf<T>(this IImmutableList<T> list, int startIndex,
            Predicate<T> equalityComparer) {
            // The predicate is matched against each item, not compared with a stored item. A
            // startIndex at or past Count returns -1, and a negative startIndex throws on the
            // first access.
            for (int i = startIndex; i < list.Count; i++) {
                if (equalityComparer.Invoke(list[i])) {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Returns the zero-based index of the first occurrence of an item (as defined by a
        /// <see cref="Predicate{T}"/> that continues the search at a given point in the list.
        /// </summary>
        /// <typeparam name="T">Type of the items in the list.</typeparam>
        /// <param name="list">List to be searched.</param>
        /// <param name="startIndex">The zero-based index at which the search continues.</param>
        /// <param name="equalityComparer"> A <see cref="Predicate{T}"/> that defines when
        /// an item is considered equal to another.</param>
        /// <returns>The zero-based index of the first occurrence of the parameter item in the
        /// sub list beginning at the <see cref="startIndex"/> if that is found; otherwise –1.
        /// </returns>
        public static int IndexOf<T>(this ImmutableList<T> list, int startIndex,
            Predicate<T> equalityComparer) {
            // Overload for the concrete ImmutableList type. It avoids going through the interface
            // when the call resolves to ImmutableList.
            for (int i = startIndex; i < list.Count; i++) {
                if (equalityComparer.Invoke(list[i])) {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Returns the zero-based index of the first occurrence of an item (as defined by a
        /// <see cref="Predicate{T}"/> that continues the search at a given point in the list.
        /// </summary>
        /// <typeparam name="T">Type of the items in the list.</typeparam>
        /// <param name="list">List to be searched.</param>
        /// <param name="startIndex">The zero-based index at which the search continues.</param>
        /// <param name="equalityComparer"> A <see cref="Predicate{T}"/> that defines when
        /// an item is considered equal to another.</param>
        /// <returns>The zero-based index of the first occurrence of the parameter item in the
        /// sub list beginning at the <see cref="startIndex"/> if that is found; otherwise –1.
        /// </returns>
        public static int IndexOf<T>(this ImmutableArray<T> list, int startIndex,
            Predicate<T> equalityComparer) {
            // ImmutableArray is a struct and has Length instead of Count. A default, uninitialised
            // array throws when Length is read.
            for (int i = startIndex; i < list.Length; i++) {
                if (equalityComparer.Invoke(list[i])) {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Returns the zero-based index of the first occurrence of an item (as defined by a
        /// <see cref="Predicate{T}"/> that continues the search at a given point in the list.
        /// </summary>
        /// <typeparam name="T">Type of the items in the list.</typeparam>
        /// <param name="list">List to be searched.</param>
        /// <param name="startIndex">The zero-based index at which the search continues.</param>
        /// <param name="equalityComparer"> A <see cref="Predicate{T}"/> that defines when
        /// an item is considered equal to another.</param>
        /// <returns>The zero-based index of the first occurrence of the parameter item in the
        /// sub list beginning at the <see cref="startIndex"/> if that is found; otherwise –1.
        /// </returns>
        public static int IndexOf<T>(this List<T> list, int startIndex,
            Predicate<T> equalityComparer) {
            // Overload for List<T>. Without it a call on a List<T> would be ambiguous between the
            // IList and IReadOnlyList overloads, since List<T> implements both.
            for (int i = startIndex; i < list.Count; i++) {
                if (equalityComparer.Invoke(list[i])) {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Returns the zero-based index of the first occurrence of an item (as defined by a
        /// <see cref="Predicate{T}"/> that continues the search at a given point in the list.
        /// </summary>
        /// <typeparam name="T">Type of the items in the list.</typeparam>
        /// <param name="list">List to be searched.</param>
        /// <param name="startIndex">The zero-based index at which the search continues.</param>
        /// <param name="equalityComparer"> A <see cref="Predicate{T}"/> that defines when
        /// an item is considered equal to another.</param>
        /// <returns>The zero-based index of the first occurrence of the parameter item in the
        /// sub list beginning at the <see cref="startIndex"/> if that is found; otherwise –1.
        /// </returns>
        public static int IndexOf<T>(this IReadOnlyList<T> list, int startIndex,
            Predicate<T> equalityComparer) {
            // Overload for any read-only list. It runs the same forward scan as the other
            // overloads.
            for (int i = startIndex; i < list.Count; i++) {
                if (equalityComparer.Invoke(list[i])) {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Returns the zero-based index of the first occurrence of an item (as defined by a
        /// <see cref="Predicate{T}"/> that continues the search at a given point in the list.
        /// </summary>
        /// <typeparam name="T">Type of the items in the list.</typeparam>
        /// <param name="list">List to be searched.</param>
        /// <param name="startIndex">The zero-based index at which the search continues.</param>
        /// <param name="equalityComparer"> A <see cref="Predicate{T}"/> that defines when
        /// an item is considered equal to another.</param>
        /// <returns>The zero-based index of the first occurrence of the parameter item in the
        /// sub list beginning at the <see cref="startIndex"/> if that is found; otherwise –1.
        /// </returns>
        public static int IndexOf<T>(this IList<T> list, int startIndex,
            Predicate<T> equalityComparer) {
            // Overload for mutable IList implementations. It runs the same forward scan.
            for (int i = startIndex; i < list.Count; i++) {
                if (equalityComparer.Invoke(list[i])) {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Adds an item to a list if it is there.
        /// </summary>
        /// <typeparam name="TItem">Type of the items in the list.</typeparam>
        /// <param name="list">List to be searched.</param>
        /// <param name="optionalItem">The optional to be added.</param>
        /// <returns>The resulting list.</returns>
        public static IImmutableList<TItem> AddIfSome<TItem>(this IImmutableList<TItem> list,
            Option<TItem> optionalItem) {
            // When the option has a value, Map produces a list with that value added. Reduce falls
            // back to the unchanged list when the option is empty, so an empty option never adds
            // anything.
            return optionalItem.Map(i => list.Add(i)).Reduce(list);
        }

        /// <summary>
        /// Adds an item to a list if it is there.
        /// </summary>
        /// <typeparam name="TItem">Type of the items in the list.</typeparam>
        /// <param name="list">List to be searched.</param>
        /// <param name="optionalItem">The optional to be added.</param>
        /// <returns>The resulting list.</returns>
        public static ImmutableList<TItem> AddIfSome<TItem>(this ImmutableList<TItem> list,
            Option<TItem> optionalItem) {
            // Typed overload so that callers holding an ImmutableList get an ImmutableList back
            // instead of the interface.
            return optionalItem.Map(i => list.Add(i)).Reduce(list);
        }

        /// <summary>
        /// Adds an item to a list if it is there.
        /// </summary>
        /// <typeparam name="TItem">Type of the items in the list.</typeparam>
        /// <param name="list">List to be searched.</param>
        /// <param name="optionalItem">The optional to be added.</param>
        /// <returns>The resulting list.</returns>
        public static ImmutableArray<TItem> AddIfSome<TItem>(this ImmutableArray<TItem> list,
            Option<TItem> optionalItem) {
            // ImmutableArray.Add returns a new array. The original array is returned unchanged
            // when there is no value.
            return optionalItem.Map(i => list.Add(i)).Reduce(list);
        }
    }
}
