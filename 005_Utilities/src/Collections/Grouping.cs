/*
 * Builds read-only IGrouping values from a key plus either one item or an existing sequence, by
 * handing the arguments to two private record types whose enumerators yield that one item or walk
 * that sequence.
 */
using System.Collections.Generic;
using System.Linq;

namespace Utilities.Collections
{
    public static class Grouping
    {
        public static IGrouping<TKey, TItem> CreateSingleton<TKey, TItem>(TKey key, TItem item)
        {
            return new SingletonGrouping<TKey, TItem>(key, item);
        }

        public static IGrouping<TKey, TItem> Create<TKey, TItem>(TKey key, IEnumerable<TItem> items)
        {
            return new ImmutableGrouping<TKey, TItem>(key, items);
        }


        private record SingletonGrouping<TKey, TItem>
            (TKey Key, TItem Item) : IGrouping<TKey, TItem>
        {
            public IEnumerator<TItem> GetEnumerator()
            {
                yield return Item;
            }

            System.Collections.IEnumerator
                System.Collections.IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }

        /// <summary>
        /// Items is kept as given and enumerated afresh on every GetEnumerator call, so a lazy
        /// sequence is re-run each time and later changes to a list show through.
        /// </summary>
        private record ImmutableGrouping<TKey, TItem>
            (TKey Key, IEnumerable<TItem> Items) : IGrouping<TKey, TItem>
        {
            public IEnumerator<TItem> GetEnumerator()
            {
                return Items.GetEnumerator();
            }

            System.Collections.IEnumerator
                System.Collections.IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }
    }
}
