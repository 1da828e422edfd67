/*
 * Presents a window of Size elements, starting at Offset in an IList, as a list of its own,
 * reading and writing through to the underlying list. Add, Insert, Remove and Clear throw
 * NotSupportedException, while the indexer setter replaces elements in the underlying list. Count
 * is worked out again on each call from the list's current length, so the window shrinks when the
 * list is shorter than Offset plus Size. For a list of 10 items, Offset 8 and Size 5 give a Count
 * of 2.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

using log4net;

namespace Utilities.Collections
{
	public class ListSlice<T> : IListSlice<T>
	{
		/// <summary>
		/// Logger for the warnings written when a search or iteration stops early.
		/// </summary>
		private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// data
		/// </summary>
		readonly IList<T> mList;

		/// <summary>
		/// index of the first item of the slice
		/// </summary>
		public int Offset { get; }

		/// <summary>
		/// number of elements in the slice
		/// </summary>
		public int Size { get; }

		/// <summary>
		/// number of valid elements in the slice
		/// </summary>
		public int Count => Math.Min(mList.Count - Offset, Size);

		/// <summary>
		/// create an instance
		/// </summary>
		/// <param name="list">data</param>
		/// <param name="offset">index of the first element in the slice</param>
		/// <param name="size">number of elements in the slice</param>
		public ListSlice(IList<T> list, int offset, int size)
		{
			mList = list;
			Offset = offset;
			Size = size;
		}

		/// <summary>
		/// Turns a slice index into a list index. With 10 items, Offset 8 and Size 5, index 1 maps
		/// to 9, while index 3 maps to 11 and throws ArgumentException because it lies past the end
		/// of the list. Negative indexes and indexes of Size or more throw as well.
		/// </summary>
		private int CheckIndex(int index)
		{
			int realIndex = Offset + index;
			if (index < 0 || index >= Size || realIndex >= mList.Count)
			{
				throw new ArgumentException(string.Format("index {0} = {1}+{2} is not available from the underlying list", realIndex, index, Offset), nameof(index));
			}

			return realIndex;
		}

		public int IndexOf(T item)
		{
			// Runs only up to Count and compares with EqualityComparer<T>.Default. It returns the
			// position within the slice, not the position in the underlying list.
			for (int i = 0; i < Count; i++)
			{
				if (Offset + i >= mList.Count)
				{
					log.Warn("ListSlice.IndexOf() cancelled search because the underlying list does not contain enough elements");
					break;
				}

				if (EqualityComparer<T>.Default.Equals(item, mList[Offset + i]))
				{
					return i;
				}
			}

			return - 1;
		}

		public void Insert(int index, T item)
		{
			throw new NotSupportedException("cannot add elements to a slice of a List");
		}

		public void RemoveAt(int index)
		{
			throw new NotSupportedException("cannot remove elements in a slice of a List");
		}

		public T this[int index]
		{
			get
			{
				var realIndex = CheckIndex(index);
				return mList[realIndex];
			}

			set
			{
				var realIndex = CheckIndex(index);
				mList[realIndex] = value;
			}
		}

		public void Add(T item)
		{
			throw new NotSupportedException("cannot add elements to a slice of a List");
		}

		public void Clear()
		{
			throw new NotSupportedException("cannot clear a slice");
		}

		public bool Contains(T item) => IndexOf(item) != -1;

		public void CopyTo(T[] array, int arrayIndex)
		{
			if (array == null)
			{
				throw new ArgumentNullException(nameof(array));
			}

			// Copies at most Count elements and stops at the end of the array instead of throwing.
			for (int i = 0; i < Count && arrayIndex + i < array.Length; i++)
			{
				array[arrayIndex + i] = this[i];
			}
		}

		public bool Remove(T item)
		{
			throw new NotSupportedException("cannot remove elements in a slice of a List");
		}

		/// <summary>
		/// Not read-only, because the indexer setter writes through to the underlying list even
		/// though the size of the slice is fixed.
		/// </summary>
		public bool IsReadOnly => false;

		public IEnumerator<T> GetEnumerator()
		{
			for (int i = 0; i < Count; i++)
			{
				if (Offset + i >= mList.Count)
				{
					log.Warn("ListSlice.IEnumerator cancels iteration because the underlying list does not contain enough elements");
					break;
				}

				yield return mList[Offset + i];
			}
		}

		IEnumerator IEnumerable.GetEnumerator() => this.GetEnumerator();

		object? System.Collections.IList.this[int index]
		{
			get
			{
				return this[index];
			}

			set
			{
				this[index] = (T)value!;
			}
		}

		int System.Collections.IList.Add(object value)
		{
			this.Add((T)value);
			return Count - 1;
		}

		bool System.Collections.IList.Contains(object value)
		{
			return IndexOf((T)value) != -1;
		}

		int System.Collections.IList.IndexOf(object value)
		{
			return IndexOf((T)value);
		}

		void System.Collections.IList.Insert(int index, object value)
		{
			Insert(index, (T)value);
		}

		void System.Collections.IList.Remove(object value)
		{
			Remove((T)value);
		}

		#region IList Members

		/// <summary>
		/// Matches Add, Insert, Remove and Clear, which all throw.
		/// </summary>
		public bool IsFixedSize => true;

		void System.Collections.ICollection.CopyTo(Array array, int arrayIndex)
		{
			for (int i = 0; i < Count && arrayIndex + i < array.Length; i++)
			{
				array.SetValue(this[i], arrayIndex + i);
			}
		}

		/// <summary>
		/// Each slice has its own lock object, which it exposes through ICollection.SyncRoot.
		/// </summary>
		protected object SyncRoot { get; } = new object();

		protected bool IsSynchronized => false;

		object System.Collections.ICollection.SyncRoot => SyncRoot;

		bool System.Collections.ICollection.IsSynchronized => IsSynchronized;

		#endregion IList Members
	}
}
