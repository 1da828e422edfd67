/*
 * Exposes a fixed set of getter and setter delegates as an IList: reading index i calls the i-th
 * getter and writing index i calls the i-th setter, so elements live wherever the delegates point.
 * Both delegate lists are copied once in the constructor and matched by position only. Every
 * member that would change the number of elements throws InvalidOperationException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace Utilities.Collections
{
    public class VirtualListView<T> : IList<T>
    {
        private readonly List<Func<T>> Getters = new List<Func<T>>();
        /// <summary>
        /// May be shorter than Getters or hold nulls; such indices can be read but not written.
        /// </summary>
        private readonly List<Action<T>> Setters = new List<Action<T>>();

        public VirtualListView
            (IEnumerable<Func<T>> getters = null,
             IEnumerable<Action<T>> setters = null)
        {
            if (getters != null)
            {
                Getters.AddRange(getters);
            }

            if (setters != null)
            {
                Setters.AddRange(setters);
            }
        }

        /// <summary>
        /// Each getter is called until one returns an equal value, so the search reflects current
        /// values and costs one call per element checked.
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

        public void Insert(int index, T item)
        {
            throw new InvalidOperationException
                ("VirtualListView does not support Insert()");
        }

        public void RemoveAt(int index)
        {
            throw new InvalidOperationException
                ("VirtualListView does not support RemoveAt()");
        }

        public T this[int index]
        {
            get
            {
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

            // The setter is looked up independently of the getter; with three getters and one
            // setter, only index 0 is writable.
            set
            {
                if (index < Setters.Count && Setters[index] != null)
                {
                    Setters[index](value);
                    return;
                }

                throw new ArgumentOutOfRangeException
                    ("index",
                     string.Format
                         (CultureInfo.CurrentCulture,
                          "no setter defined for index = {0}; number of setters = {1}",
                          index, Setters.Count)
                    );
            }
        }

        public void Add(T item)
        {
            throw new InvalidOperationException
                ("VirtualListView does not support Insert()");
        }

        public void Clear()
        {
            throw new InvalidOperationException
                ("VirtualListView does not support Clear()");
        }

        public bool Contains(T item)
        {
            return !(IndexOf(item) == -1);
        }

        /// <summary>
        /// All arguments are validated before anything is written, so a failed check leaves array
        /// untouched; with Count 3 and arrayIndex 2, array.Length must be at least 5.
        /// </summary>
        public void CopyTo(T[] array, int arrayIndex)
        {
            if (array == null)
            {
                throw new ArgumentNullException(nameof(array));
            }

            if (arrayIndex < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(arrayIndex));
            }

            if (array.Length < arrayIndex + Count)
            {
                throw new ArgumentException
                    ("array.Length < arrayIndex + Count", nameof(array));
            }

            if (array.Rank > 1)
            {
                throw new ArgumentException("array.Rank > 1", nameof(array));
            }

            for (var i = 0; i < Count; i++)
            {
                // Reads through the indexer, so each getter runs once and a null getter raises the
                // indexer's ArgumentOutOfRangeException after earlier items are already copied.
                array[arrayIndex + i] = this[i];
            }
        }

        public bool Remove(T item)
        {
            throw new InvalidOperationException
                ("VirtualListView does not support Remove()");
        }

        /// <summary>
        /// Count comes from Getters alone, so setters at indices beyond it are skipped by CopyTo
        /// and enumeration but still accept writes through the indexer.
        /// </summary>
        public int Count => Getters.Count;

        public bool IsReadOnly => false;

        /// <summary>
        /// Getters are called directly as the sequence is walked, each yielding its current value.
        /// </summary>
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
