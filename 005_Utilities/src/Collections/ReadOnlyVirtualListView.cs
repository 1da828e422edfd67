/*
 * Presents a fixed list of getter delegates as a read-only list: each element is produced by
 * calling its getter at the moment it is read, so values are not cached and may differ between
 * reads. The getters are copied once in the constructor, which fixes Count.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace Utilities.Collections
{
    public class ReadOnlyVirtualListView<T> : IReadOnlyList<T>
    {
        private readonly List<Func<T>> Getters = new List<Func<T>>();

        public ReadOnlyVirtualListView(IEnumerable<Func<T>> getters = null)
        {
            if (getters != null)
            {
                Getters.AddRange(getters);
            }
        }

        /// <summary>
        /// Calls getters in order until one returns a value equal to item under the default
        /// equality comparer, so a miss calls every getter.
        /// </summary>
        public int IndexOf(T item)
        {
            for (var i = 0; i < Getters.Count; i++)
            {
                if (EqualityComparer<T>.Default.Equals(item, Getters[i]()))
                {
                    return i;
                }
            }
            return -1;
        }

        public T this[int index]
        {
            get
            {
                // A null getter makes its index unreadable, and it is reported as out of range.
                if (index < Getters.Count && Getters[index] != null)
                {
                    return Getters[index]();
                }

                throw new ArgumentOutOfRangeException
                    ("index",
                     string.Format
                         (CultureInfo.CurrentCulture,
                          "no getter defined for index = {0}; number of getters = {1}",
                          index, Getters.Count)
                    );
            }
        }

        public bool Contains(T item)
        {
            return !(IndexOf(item) == -1);
        }

        public int Count => Getters.Count;

        public IEnumerator<T> GetEnumerator()
        {
            foreach (Func<T> getter in Getters)
            {
                yield return getter();
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
