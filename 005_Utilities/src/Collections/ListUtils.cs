using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;

using Utilities.Optional;

namespace Utilities.Collections
{
	public static class ListUtils
	{
		// for ICollection<> with values as array
		public static void AddRange<T>(this ICollection<T> list, params T[] values)
		{
			// A null array, e.g. an explicit null argument, adds nothing instead of throwing.
			if (values == null)
			{
				return;
			}

			foreach (var value in values)
			{
				list.Add(value);
			}
		}

		// for ICollection<> with values as IEnumerable
		public static void AddRange<T>(this ICollection<T> list, IEnumerable<T>? values)
		{
			if (values == null)
			{
				return;
			}

			foreach (var value in values)
			{
				list.Add(value);
			}
		}

			// for List<> with values as array
		public static void AddRange<T>(this List<T> list, params T[] values)
		{
			if (values == null)
			{
				return;
			}

			// The cast picks List's own AddRange instead of recursing into this extension.
			list.AddRange((IEnumerable<T>)values);
		}

		// for List<> with tagged value types
		public static void AddIfSome<T>(this ICollection<T> list, Option<T> option)
			=> option.Pipe(value => list.Add(value));


		/// <summary>
		/// Returns the collection so calls can be chained, keeping its concrete type.
		/// </summary>
		public static TCollection Append<TCollection, TItem>(this TCollection list, TItem item)
			where TCollection : ICollection<TItem>
		{
			list.Add(item);
			return list;
		}

		public static TCollection AppendRange<TCollection, TItem>(this TCollection list, IEnumerable<TItem> items)
			where TCollection : ICollection<TItem>
		{
			list.AddRange(items);
			return list;
		}

		public static List<TItem> AppendRange<TItem>(this List<TItem> list, IEnumerable<TItem> items)
		{
			list.AddRange(items);
			return list;
		}

		public static TCollection AppendIfSome<TCollection, TItem>(this TCollection list, Option<TItem> option)
			where TCollection : ICollection<TItem>
		{
			option.Pipe(value => list.Add(value));
			return list;
		}

		/// <summary>
		/// Indexes inside the list are overwritten; an index equal to Count is appended, so the
		/// range may run past the end by growing the list.
		/// </summary>
		public static void SetValues<T>(this IList<T> list, int startIndex, int count, Func<int, T> defaultValue)
		{
			if (defaultValue == null)
			{
				throw new ArgumentNullException(nameof(defaultValue));
			}

			for (int i = startIndex; i < startIndex + count; i++)
			{
				if (i < list.Count)
				{
					list[i] = defaultValue(i);
				}
				else if (i == list.Count)
				{
					list.Add(defaultValue(i));
				}
				else
				{
					// A gap between the list's end and the range would leave holes, so it throws;
					// earlier indexes in the range may already have been changed.
					throw new ArgumentOutOfRangeException(nameof(startIndex), string.Format(CultureInfo.CurrentCulture, "startIndex (= {0}) muss <= {1} sein", startIndex, list.Count));
				}
			}
		}

		/// <summary>
		/// set all values of a list to a specified value
		/// </summary>
		/// <typeparam name="T">element type</typeparam>
		/// <param name="list">list</param>
		/// <param name="startIndex">first index to be set</param>
		/// <param name="count">number of elements to be set</param>
		/// <param name="defaultValue">the value</param>
		public static void SetValues<T>(this IList<T> list, int startIndex, int count, T defaultValue)
			=> SetValues(list, startIndex, count, (int index) => defaultValue);

		/// <summary>
		/// split a list into a enumeration of list with max size <paramref name="chunkLength"/> elements
		/// </summary>
		/// <typeparam name="T">element type</typeparam>
		/// <param name="list">list</param>
		/// <param name="chunkLength">max length of parts</param>
		/// <returns>enumeration of list parts</returns>
		public static IEnumerable<List<T>> Chunk<T>(this List<T> list, int chunkLength)
		{
			if (list == null)
			{
				throw new ArgumentNullException(nameof(list));
			}

			// A chunk length of zero or less never advances past 0, so the loop does not end for a
			// non-empty list.
			for (int i = 0; i < list.Count; i += chunkLength)
			{
				// The last chunk takes whatever remains, e.g. 10 items in chunks of 4 give sizes
				// 4, 4 and 2; each chunk is a copy.
				yield return list.GetRange(i, Math.Min(chunkLength, list.Count - i));
			}
		}

		/// <summary>
		/// swap two elements in a <see cref="List{T}"/>
		/// </summary>
		/// <typeparam name="T">element type</typeparam>
		/// <param name="list">list</param>
		/// <param name="pos1">first element</param>
		/// <param name="pos2">second element</param>
		public static void Swap<T>(this List<T> list, int pos1, int pos2)
		{
			if (list == null)
			{
				throw new ArgumentNullException(nameof(list));
			}

			// Negative positions are not checked here and fail in the list indexer instead.
			if (pos1 >= list.Count)
			{
				throw new IndexOutOfRangeException(string.Format("trying to access position {0} of a list with {1} elements", pos1, list.Count));
			}

			if (pos2 >= list.Count)
			{
				throw new IndexOutOfRangeException(string.Format("trying to access position {0} of a list with {1} elements", pos2, list.Count));
			}

			var temp = list[pos1];
			list[pos1] = list[pos2];
			list[pos2] = temp;
		}

		/// <summary>
		/// swap two elements in a <see cref="BindingList{T}"/>
		/// </summary>
		/// <typeparam name="T">element type</typeparam>
		/// <param name="list">list</param>
		/// <param name="pos1">first element</param>
		/// <param name="pos2">second element</param>
		public static void Swap<T>(this BindingList<T> list, int pos1, int pos2)
		{
			if (list == null)
			{
				throw new ArgumentNullException(nameof(list));
			}

			if (pos1 >= list.Count)
			{
				throw new IndexOutOfRangeException(string.Format("trying to access position {0} of a list with {1} elements", pos1, list.Count));
			}

			if (pos2 >= list.Count)
			{
				throw new IndexOutOfRangeException(string.Format("trying to access position {0} of a list with {1} elements", pos2, list.Count));
			}

			// Each assignment raises its own change notification on the binding list.
			var temp = list[pos1];
			list[pos1] = list[pos2];
			list[pos2] = temp;
		}
	}
}
