using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Utilities.Collections
{
    /// <summary>
    /// Provides a logical view of several lists.
    /// </summary>
    /// <typeparam name="T">Type of the Items in the lists.</typeparam>
    public class MergedLists<T> : IList<T>, IList
    {
        /// <summary>
        /// Manages the sublists.
        /// </summary>
        public IList<IList<T>> Lists => mLists;
#pragma warning disable CA1002, CA2227
        /// <summary>
        /// The sublists are held by reference, not copied. Changes made to them directly show
        /// through in this view, including changes to Count.
        /// </summary>
        private readonly List<IList<T>> mLists = new List<IList<T>>();
#pragma warning restore CA2227, CA1002

        /// <summary>
        /// Returns a lock object that can be used to sync access to this class.
        /// </summary>
        protected object SyncRoot { get; } = new object();

        /// <summary>
        /// Creates a new logical view of several lists.
        /// </summary>
        public MergedLists() {
        }

        /// <summary>
        /// Creates a new instance of a <see cref="MergedLists{T}"/>.
        /// </summary>
        /// <param name="lists">Lists to be merged.</param>
        public MergedLists(IEnumerable<IList<T>> lists) {
            // The constructor appends the sublists in the given order, and that order fixes the
            // global index layout.
            AddRange(lists);
        }

        /// <summary>
        /// Adds a (sub)list to this class.
        /// </summary>
        /// <param name="list">The list to be added.</param>
        public void Add(IList<T> list) {
            // This adds a whole sublist to the view. It differs from Add(T), which always throws.
            mLists.Add(list);
        }

        /// <summary>
        /// Adds a range of (sub) lists to this class.
        /// </summary>
        /// <param name="lists">The lists to be added.</param>
        public void AddRange(IEnumerable<IList<T>> lists) {
            // Appends each sublist in enumeration order after the existing ones.
            mLists.AddRange(lists);
        }

        /// <summary>
        /// Gets the index of a item in this logical view.
        /// </summary>
        /// <param name="item">Item to get the index for.</param>
        /// <returns>The zero-based index, or -1 if the item could not be found.</returns>
        public int IndexOf(T item) {
            // offset holds the total Count of the sublists already skipped. For example, with
            // sublists of 3 and 5 items, index 2 in the second sublist maps to 3 + 2 = 5.
            int offset = 0;
            foreach (IList<T> list in mLists) {
                int index = list.IndexOf(item);
                // The first match in the earliest sublist wins, so duplicates in later sublists
                // are never reported.
                if (index != -1) {
                    return offset + index;
                } else {
                    // The offset grows only after a sublist has had no match.
                    offset += list.Count;
                }
            }
            return -1;
        }

        /// <summary>
        /// Not supported (inserts an item at a given position.)
        /// </summary>
        /// <param name="index">Position to insert the item at.</param>
        /// <param name="item">Item to be inserted.</param>
        /// <exception cref="NotSupportedException">Always thrown, since this method is not
        /// supported.</exception>
        public void Insert(int index, T item) {
            throw new NotSupportedException("cannot insert elements into a merged list");
        }


        /// <summary>
        /// Not supported (removes an item at a given position.)
        /// </summary>
        /// <param name="index">Position of the item to be removed</param>
        /// <exception cref="NotSupportedException">Always thrown, since this method is not
        /// supported.</exception>
        public void RemoveAt(int index) {
            throw new NotSupportedException("cannot remove elements from a merged list");
        }

        /// <summary>
        /// Gets the item at a given position.
        /// </summary>
        /// <param name="index">Position of the item to be set.</param>
        /// <param name="list">Returns the list the item is part of.</param>
        /// <param name="listIndex">Returns the index of the item in the list it is part
        /// of.</param>
        /// <returns>The item at a given position.</returns>
        /// <exception cref="ArgumentException">The given index is invalid.</exception>
        private T CheckIndex(int index, out IList<T> list, out int listIndex) {
            // listIndex starts as the global index and has each earlier sublist's Count subtracted
            // until it falls inside one. For example, index 6 with sublists of 3 and 5 items gives
            // 6 - 3 = 3 in the second sublist.
            listIndex = index;
            list = null;
            foreach (IList<T> l in mLists) {
                // Empty sublists are skipped naturally, because no index is less than 0. A
                // negative index is less than the first list's Count and reaches that list's
                // indexer.
                if (listIndex < l.Count) {
                    list = l;
                    return list[listIndex];
                }
                listIndex -= l.Count;
            }

            // An index at or past the total Count ends here. Because of this, the null check on
            // list in the setter is never reached.
            throw new ArgumentException("invalid index");
        }

        /// <summary>
        /// Gets the item at a given position.
        /// </summary>
        /// <param name="index">Position of the item to be set.</param>
        /// <returns>The item at a given position.</returns>
        /// <exception cref="ArgumentException">The given index is invalid.</exception>
        private T CheckIndex(int index) {
            // Lookup-only version without the out values, used by the getter.
            int i = index;
            foreach (IList<T> l in mLists) {
                if (i < l.Count) {
                    return l[i];
                }
                i -= l.Count;
            }

            throw new ArgumentException("invalid index");
        }

        /// <summary>
        /// Gets the item at a given index.
        /// </summary>
        /// <param name="index">Position of the item to be set.</param>
        /// <returns>The item at a given position.</returns>
        /// <exception cref="ArgumentException">The given index is invalid.</exception>
        public T this[int index] {
            get {
                // Each access walks the sublists, so the cost grows with the number of sublists.
                return CheckIndex(index);
            }

            set {
                // The value is written into the sublist that owns the index. The total count and
                // layout stay the same.
                CheckIndex(index, out IList<T> l, out int li);
                if (l is null) {
                    throw new IndexOutOfRangeException("index " + index.ToString() +
                                                       " is out of range for the merged list");
                }

                // Whether the write succeeds depends on the sublist. A read-only sublist throws
                // here.
                l[li] = value;
            }
        }

        /// <summary>
        /// Not supported (adds an item.)
        /// </summary>
        /// <param name="item">Item to be added.</param>
        /// <exception cref="NotSupportedException">Always thrown, since this method is not
        /// supported.</exception>
        public void Add(T item) {
            throw new NotSupportedException("cannot add elements to a merged list");
        }

        /// <summary>
        /// Not supported (clears this list.)
        /// </summary>
        /// <exception cref="NotSupportedException">Always thrown, since this method is not
        /// supported.</exception>
        public void Clear() {
            throw new NotSupportedException("cannot clear a merged list");
        }

        /// <summary>
        /// Determines whether an item is in this list.
        /// </summary>
        /// <param name="item">Item to be checked.</param>
        /// <returns>true if the item is in the list, otherwise false.</returns>
        public bool Contains(T item) {
            // Uses the same sequential search as IndexOf.
            return IndexOf(item) != -1;
        }

        /// <summary>
        /// Copies values to an array.
        /// </summary>
        /// <param name="array">Array to copy to.</param>
        /// <param name="arrayIndex">Index where to start copying into.</param>
        /// <exception cref="ArgumentNullException">The target array is null.</exception>
        /// <exception cref="ArgumentOutOfRangeException">An invalid index has been passed.
        /// </exception>
        public void CopyTo(T[] array, int arrayIndex) {
            if (array is null) {
                throw new ArgumentNullException(nameof(array));
            }

            // A negative arrayIndex is clamped to 0 instead of rejected.
            int index = Math.Max(arrayIndex, 0);
            foreach (IList<T> list in mLists) {
                foreach (T item in list) {
                    // Items are written one at a time until the array runs out. The exception is
                    // raised only after earlier items have already been copied into the array.
                    if (index < array.Length) {
                        array[index] = item;
                        index++;
                    } else {
                        throw new ArgumentOutOfRangeException(nameof(arrayIndex));
                    }
                }
            }
        }

        /// <summary>
        /// Not supported (removes an item.)
        /// </summary>
        /// <param name="item">The item to be removed.</param>
        /// <returns>Always throws a <see cref="NotSupportedException"/>.</returns>
        public bool Remove(T item) {
            throw new NotSupportedException("cannot remove elements from a merged list");
        }

        /// <summary>
        /// Returns the number of items in this logical list.
        /// </summary>
        public int Count {
            get {
                // The sum is recomputed on every call, so it reflects the current size of every
                // sublist.
                int result = 0;
                foreach (IList<T> list in mLists) {
                    result += list.Count;
                }
                return result;
            }
        }

        /// <summary>
        /// Determines whether the <see cref="MergedLists{T}"/> is read-only.
        /// </summary>
        public bool IsReadOnly => false;

        /// <summary>
        /// Returns an enumerator the iterates over this merged list
        /// </summary>
        /// <returns>An enumerator the iterates over this merged list.</returns>
        public IEnumerator<T> GetEnumerator() {
            // The sublists are enumerated in order. If a sublist is modified during enumeration,
            // that sublist's own enumerator decides what happens.
            foreach (IList<T> list in mLists) {
                foreach (T item in list) {
                    yield return item;
                }
            }
        }

        /// <summary>
        /// Returns an enumerator the iterates over this merged list
        /// </summary>
        /// <returns>An enumerator the iterates over this merged lists.</returns>
        IEnumerator IEnumerable.GetEnumerator() {
            return GetEnumerator();
        }

        #region IList implementation
        /// <summary>
        /// Gets the item at a given index.
        /// </summary>
        /// <param name="index">Position of the item to be set.</param>
        /// <returns>The item at a given position.</returns>
        /// <exception cref="ArgumentException">The given index is invalid.</exception>
        object IList.this[int index] {
            [return: MaybeNull]
            get {
                return this[index];
            }
            set {
                // The cast throws InvalidCastException when value is not a T.
                this[index] = (T)value;
            }
        }

        /// <summary>
        /// Adds an item.
        /// </summary>
        /// <param name="value">Item to be added.</param>
        /// <exception cref="NotSupportedException">Always thrown, since this method is not
        /// supported.</exception>
        int IList.Add(object? value) {
            // Add(T) always throws NotSupportedException, so the return statement is never
            // reached.
            Add((T)value!);
            return Count - 1;
        }

        /// <summary>
        /// Determines whether an item is in this list.
        /// </summary>
        /// <param name="value">Item to be checked.</param>
        /// <returns>true if the item is in the list, otherwise false.</returns>
        bool IList.Contains(object? value) {
            // A value that is not a T makes the cast throw instead of returning false.
            return IndexOf((T)value!) != -1;
        }

        /// <summary>
        /// Gets the index of an item in this list.
        /// </summary>
        /// <param name="value">Item to get the index for.</param>
        /// <returns>The zero-based index, or -1 if the item could not be found.</returns>
        int IList.IndexOf(object? value) {
            return IndexOf((T)value!);
        }

        /// <summary>
        /// Not supported (inserts an item at a given position.)
        /// </summary>
        /// <param name="index">Position to insert the item at.</param>
        /// <param name="value">Item to be inserted.</param>
        /// <exception cref="NotSupportedException">Always thrown, since this method is not
        /// supported.</exception>
        void IList.Insert(int index, object? value) {
            Insert(index, (T)value!);
        }

        /// <summary>
        /// Not supported (removes an item.)
        /// </summary>
        /// <param name="value">The item to be removed.</param>
        /// <exception cref="NotSupportedException">Always thrown, since this method is not
        /// supported.</exception>
        void IList.Remove(object? value) {
            Remove((T)value!);
        }

        /// <summary>
        /// Determines whether the <see cref="IList"/> has a fixed size.
        /// </summary>
        public bool IsFixedSize => false;

        /// <summary>
        /// Copies values to an array.
        /// </summary>
        /// <param name="array">Array to copy to.</param>
        /// <param name="index">Index where to start copying into.</param>
        /// <exception cref="ArgumentNullException">The target array is null.</exception>
        /// <exception cref="ArgumentOutOfRangeException">An invalid index has been passed.
        /// </exception>
        void ICollection.CopyTo(Array array, int index) {
            // Unlike the generic overload, there is no null check on array and no clamping of
            // index. SetValue also rejects an element type that does not match.
            foreach (IList<T> list in mLists) {
                foreach (T item in list) {
                    if (index < array.Length) {
                        array.SetValue(item, index);
                        index++;
                    } else {
                        throw new ArgumentOutOfRangeException(nameof(index));
                    }
                }
            }
        }

        /// <summary>
        /// Returns a lock object that can be used to sync access to this class.
        /// </summary>
        object ICollection.SyncRoot => SyncRoot;

        /// <summary>
        /// Determines whether access to the <see cref="MergedLists{T}"/> class is thread-safe.
        /// It returns always false in this case, to synchronize access to inheriting classes
        /// use the <see cref="SyncRoot"/> property.
        /// </summary>
        protected bool IsSynchronized => false;

        /// <summary>
        /// Determines whether access to the <see cref="MergedLists{T}"/> class is thread-safe.
        /// It returns always false in this case, to synchronize access to inheriting classes
        /// use the <see cref="SyncRoot"/> property.
        /// </summary>
        bool ICollection.IsSynchronized => IsSynchronized;
        #endregion
    }
}
