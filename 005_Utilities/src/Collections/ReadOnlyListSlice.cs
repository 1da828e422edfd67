using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

using log4net;

namespace Utilities.Collections
{
	public class ReadOnlyListSlice<T> : IReadOnlyListSlice<T>
	{
		private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// data
		/// </summary>
		readonly IReadOnlyList<T> mList;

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
		public ReadOnlyListSlice(IReadOnlyList<T> list, int offset, int size)
		{
			mList = list;
			Offset = offset;
			Size = size;
		}

		private int CheckIndex(int index)
		{
			int realIndex = Offset + index;
			if (index < 0 || index >= Size)
			{
				throw new ArgumentException(string.Format("index {0} is outside the slice of size {1}", index, Size), nameof(index));
			}
			if (realIndex >= mList.Count)
			{
				throw new ArgumentException(string.Format("index {0} = {1}+{2} is not available from the underlying list", realIndex, index, Offset), nameof(index));
			}

			return realIndex;
		}

		public int IndexOf(T item)
		{
			for (int i = 0; i < Count; i++)
			{
				if (Offset + i >= mList.Count)
				{
					log.Warn("ListSlice.IndexOf() cancelled search because the underlying list does not contain enough elements");
					break;
				}

				// Uses object.Equals, which boxes value types; the writable slice uses the default
				// equality comparer instead.
				if (Equals(item, mList[Offset + i]))
				{
					return i;
				}
			}

			return - 1;
		}

		public T this[int index]
		{
			get
			{
				var realIndex = CheckIndex(index);
				return mList[realIndex];
			}
		}

		public bool Contains(T item) => IndexOf(item) != -1;

		public void CopyTo(T[] array, int arrayIndex)
		{
			if (array == null)
			{
				throw new ArgumentNullException(nameof(array));
			}

			// Copying stops at the end of the target array instead of throwing, so a short array
			// gets a partial copy.
			for (int i = 0; i < Count && arrayIndex + i < array.Length; i++)
			{
				array[arrayIndex + i] = this[i];
			}
		}

		public IEnumerator<T> GetEnumerator()
		{
			for (int i = 0; i < Count; i++)
			{
				if(Offset + i >= mList.Count)
				{
					log.Warn("ListSlice.IEnumerator cancels iteration because the underlying list does not contain enough elements");
					break;
				}

				yield return mList[Offset + i];
			}
		}

		IEnumerator IEnumerable.GetEnumerator() => this.GetEnumerator();


	}
}
