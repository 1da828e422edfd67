using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Utilities.Collections
{
    /// <summary>
    /// A view of a list that converts items from one type to another
    /// </summary>
    /// <typeparam name="TItem">The view type</typeparam>
    /// <typeparam name="TSource">The source type</typeparam>
    public class CastedList<TItem, TSource> : IList, IEnumerable, IList<TItem>
    {
        /// <summary>
        /// The source list
        /// </summary>
        protected IList<TSource> Source { get; }
        /// <summary>
        /// A function to convert from the view to the source type
        /// </summary>
        protected Func<TItem, TSource> ToSourceType { get; }
        /// <summary>
        /// A function to convert from the source to the view type
        /// </summary>
        protected Func<TSource, TItem> ToViewType { get; }

        /// <summary>
        /// Creates a new <see cref="CastedList{TItem, TSource}"/>
        /// </summary>
        /// <param name="source">The source list</param>
        /// <param name="toViewType">The function to convert from the source to the view type</param>
        /// <param name="toSourceType">The function to convert from the view to the source type</param>
        public CastedList(IList<TSource> source, Func<TSource, TItem> toViewType, Func<TItem, TSource> toSourceType)
        {
            // No argument is checked here, so a null source or null toViewType only fails on first
            // use; a null toSourceType is allowed and makes the view read-only.
            Source = source;
            ToViewType = toViewType;
            ToSourceType = toSourceType;
        }
        /// <summary>
        /// Gets the index of an item
        /// </summary>
        /// <param name="item">The item to search for</param>
        /// <returns>The index or -1, if not found</returns>
        public int IndexOf(TItem item)
        {
            // Each item is converted with ToViewType and compared in the view type, so the search
            // costs one conversion per item up to the match.
            for (int i = 0; i < Count; i++)
            {
                if(EqualityComparer<TItem>.Default.Equals(item, this[i]))
                {
                    return i;
                }
            }
            return -1;
        }
        /// <summary>
        /// Inserts a new item in the source list
        /// </summary>
        /// <param name="index">The index to insert the item</param>
        /// <param name="item">The ite</param>
        /// <exception cref="InvalidOperationException"></exception>
        public void Insert(int index, TItem item)
        {
            if (ToSourceType == null)
            {
                throw new InvalidOperationException("CastedList is readonly");
            }
            Source.Insert(index, ToSourceType(item));
        }
        /// <summary>
        /// Removes an item in the source items at the specified <paramref name="index"/>
        /// </summary>
        /// <param name="index">The index to remove the item at</param>
        /// <exception cref="InvalidOperationException"></exception>
        public void RemoveAt(int index)
        {
            if (ToSourceType == null)
            {
                throw new InvalidOperationException("CastedList is readonly");
            }
            Source.RemoveAt(index);
        }
        /// <summary>
        /// Gets or sets the item to the view list at the <paramref name="index"/>
        /// </summary>
        public TItem this[int index]
        {
            get
            {
                // Only the upper bound is checked here; a negative index is passed on to the
                // source list, which decides what to throw.
                if (index < Source.Count)
                {
                    return ToViewType(Source[index]);
                }
                throw new ArgumentOutOfRangeException(nameof(index));
            }

            set
            {
                // The read-only check comes before the range check, so a read-only view throws
                // InvalidOperationException even for an index that is out of range.
                if (ToSourceType == null)
                {
                    throw new InvalidOperationException("CastedList is readonly");
                }
                if (index < Source.Count)
                {
                    Source[index] = ToSourceType(value);
                }
                else
                {
                    throw new ArgumentOutOfRangeException(nameof(index));
                }
            }
        }
        /// <summary>
        /// Adds an item to the source list
        /// </summary>
        /// <param name="item">The item to add</param>
        /// <exception cref="InvalidOperationException"></exception>
        public void Add(TItem item)
        {
            if (ToSourceType == null)
            {
                throw new InvalidOperationException("CastedList is readonly");
            }
            Source.Add(item: ToSourceType(item));
        }
        /// <summary>
        /// Clears the source list
        /// </summary>
        /// <exception cref="InvalidOperationException"></exception>
        public void Clear()
        {
            if (ToSourceType == null)
            {
                throw new InvalidOperationException("CastedList is readonly");
            }
            Source.Clear();
        }
        /// <summary>
        /// Gets whether the specified <paramref name="item"/> is in the source list
        /// </summary>
        /// <param name="item">The item to search in the source list</param>
        public bool Contains(TItem item) => IndexOf(item) != -1;
        /// <summary>
        /// Gets whether the source list is readonly
        /// </summary>
        public bool IsReadOnly => ToSourceType == null;
        /// <summary>
        /// Copies the source items to the specified <paramref name="array"/> filling from the <paramref name="arrayIndex"/>
        /// </summary>
        /// <param name="array">The target array to copy to</param>
        /// <param name="arrayIndex">The start index in the target array to copy to</param>
        /// <exception cref="ArgumentNullException"></exception>
        /// <exception cref="ArgumentOutOfRangeException"></exception>
        /// <exception cref="ArgumentException"></exception>
        public void CopyTo(TItem[] array, int arrayIndex)
        {
            if (array == null)
            {
                throw new ArgumentNullException(nameof(array));
            }
            if (arrayIndex < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(arrayIndex));
            }
            // The sum can overflow for a very large arrayIndex, which makes it negative and lets
            // this check pass; the writes below would then fail with an index exception.
            if (array.Length < arrayIndex + Count)
            {
                throw new ArgumentException("index too high", nameof(array));
            }
            // This can never be true for a TItem[] parameter, since that type is always a
            // single-dimension array.
            if (array.Rank > 1)
            {
                throw new ArgumentException("array rank may only be 1", nameof(array));
            }

            for (int i = 0; i < Count; i++)
            {
                array[arrayIndex + i] = this[i];
            }
        }
        /// <summary>
        /// Removes the specified <paramref name="item"/> from the source list
        /// </summary>
        /// <param name="item">The item to remove from the source list</param>
        /// <exception cref="InvalidOperationException"></exception>
        public bool Remove(TItem item)
        {
            if (ToSourceType == null)
            {
                throw new InvalidOperationException("CastedList is readonly");
            }
            // The item is converted back to the source type before removal, so a match depends on
            // equality in the source type, not in the view type.
            return Source.Remove(ToSourceType(item));
        }

        /// <summary>
        /// Gets the count of the source list
        /// </summary>
        public int Count => Source.Count;
        bool IList.IsReadOnly => IsReadOnly;
        /// <summary>
        /// The view always reports a variable size, even when it is read-only.
        /// </summary>
        bool IList.IsFixedSize => false;
        int ICollection.Count => Count;
        readonly object syncRoot = new object();
        /// <summary>
        /// Gets the current used instance of a <see cref="object"/> as sync root
        /// </summary>
        object ICollection.SyncRoot => syncRoot;
        /// <summary>
        /// Gets wether the instance is ready to accept inserts or removes, even from another thread
        /// </summary>
        bool ICollection.IsSynchronized => false;
        /// <summary>
        /// Gets or sets the item at the <paramref name="index"/>
        /// </summary>
        [MaybeNull] object IList.this[int index]
        {
            get => this[index];
            set
            {
                // A value of the wrong type throws InvalidCastException from this cast, unlike the
                // other non-generic members, which ignore such values.
                this[index] = (TItem)value;
            }
        }
        /// <summary>
        /// Gets a enumerator which iterates through the result list
        /// </summary>
        public IEnumerator<TItem> GetEnumerator()
        {
            foreach (var item in Source)
            {
                yield return ToViewType(item);
            }
        }
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        int IList.Add(object value)
        {
            TItem item;
            // A value that is not a TItem, including null for a reference TItem, is not added and
            // -1 is returned, as IList allows.
            if (value is TItem i)
            {
                item = i;
            }
            else return -1;
            Add(item);
            // This assumes that Add appends to the end of the source list; with two items before
            // the call the result is 2.
            return Count - 1;
        }
        bool IList.Contains(object value)
        {
            if (value is TItem i)
            {
                return Contains(i);
            }
            else return false;
        }
        void IList.Clear() => Clear();
        int IList.IndexOf(object value)
        {
            TItem item;
            if (value is TItem i)
            {
                item = i;
            }
            else return -1;
            return IndexOf(item);
        }

        /// <summary>
        /// A value of the wrong type is dropped without an exception, so callers get no sign that
        /// nothing was inserted.
        /// </summary>
        void IList.Insert(int index, object value)
        {
            TItem item;
            if (value is TItem i)
            {
                item = i;
            }
            else return;
            Insert(index, item);
        }

        void IList.Remove(object value)
        {
            TItem item;
            if (value is TItem i)
            {
                item = i;
            }
            else return;
            Remove(item);
        }

        void IList.RemoveAt(int index) => RemoveAt(index);

        void ICollection.CopyTo(Array array, int index)
        {
            if (array == null)
            {
                throw new ArgumentNullException(nameof(array));
            }

            // Copying stops at the end of the target array, so a short array gets only a prefix of
            // the items and no exception is thrown.
            for (int i = 0; i < Count && i + index < array.Length; i++)
            {
                array.SetValue(this[i], i + index);
            }
        }
    }
}
