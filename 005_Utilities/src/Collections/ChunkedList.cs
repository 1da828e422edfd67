using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using log4net;

namespace Utilities.Collections
{
	/// <summary>
	/// wrapper class for <see cref="IList&lt;T&gt;"/> wich provides access in chunks wich are given as arrays of <typeparamref name="T">type of the collection</typeparamref> elements
	/// </summary>
	/// <remarks>
	/// use <see cref="System.Windows.Forms.BindingSource"/> to provide access in a table-like grid control
	/// </remarks>
	/// <typeparam name="T">type of the collection elements</typeparam>
	public class ChunkedList<T>
	{
		/// <summary>
		/// all items
		/// </summary>
		readonly List<T> Items;

		/// <summary>
		/// list of chunks
		/// </summary>
		readonly List<ReadOnlyListSlice<T>> Chunks;

		/// <summary>
		/// number of items per chunk
		/// </summary>
		public int ChunkSize { get; }

		/// <summary>
		/// numer of chunks in the list
		/// </summary>
		public int Count => Chunks.Count;

		/// <summary>
		/// element access
		/// </summary>
		/// <param name="index">position in the sequence</param>
		/// <returns>chunk with the given position</returns>
		public ReadOnlyListSlice<T> this[int index] => Chunks[index];

		/// <summary>
		/// create a wrapper class
		/// </summary>
		/// <param name="chunkSize">number of elements of each chunk</param>
		/// <param name="items">initial set of elements</param>
		/// <param name="createFirstChunk">flag if a chunk for the items at position 0 should be created</param>
		public ChunkedList(int chunkSize, IEnumerable<T>? items = null, bool createFirstChunk = false)
		{
			ChunkSize = chunkSize;
			Items = new List<T>();
			Chunks = new List<ReadOnlyListSlice<T>>();

			if (createFirstChunk)
			{
				// Creates chunk 0 up front so a bound view has a row even before any item exists.
				Chunks.Add(new ReadOnlyListSlice<T>(Items, 0, chunkSize));
			}

			if (items != null)
			{
				foreach (var item in items)
				{
					Add(item);
				}
			}
		}

		/// <summary>
		/// event raised when a chunk is added to the lsit
		/// </summary>
		public event EventHandler? ChunkAdded;

		/// <summary>
		/// event raised when <see cref="AddRange(IEnumerable{T})"/> or <see cref="AddRange(Func{ValueTuple{bool, T}})"/> has finished its job
		/// </summary>
		public event EventHandler? AddRangeDone;

		/// <summary>
		/// add one element to the list
		/// </summary>
		/// <param name="item">element to be added</param>
		public void Add(T item)
		{
			Items.Add(item);
			// A new chunk starts only when the item count exceeds the room in existing chunks;
			// e.g. size 10 and 11 items makes the second chunk begin at index 10.
			if (Items.Count > Chunks.Count * this.ChunkSize)
			{
				Chunks.Add(new ReadOnlyListSlice<T>(Items, Items.Count - 1, this.ChunkSize));
				ChunkAdded?.Invoke(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// add a sequence of elements
		/// </summary>
		/// <param name="items">elements to be added</param>
		public void AddRange(IEnumerable<T> items)
		{
			foreach (var item in items)
			{
				Add(item);
			}

			// Raised once after the whole range, not per item; ChunkAdded still fires for each new
			// chunk.
			AddRangeDone?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// add a sequence of elements
		/// </summary>
		/// <param name="fetchNext">function which will fill both the bool if a valid result was found and a item to the list</param>
		/// <example>
		/// <code>
		/// var counter = 0;
		/// chunkedList.AddRange
		/// (() =>
		///		{
		///		  if(++counter < 6)
		///			return (true, counter);
		///		  else
		///			return (false, 0);
		///		}
		///  );
		/// </code>
		/// </example>
		public void AddRange(Func<ValueTuple<bool, T>> fetchNext)
		{
			// Stops at the first result whose flag is false; the item returned with it is
			// discarded.
			while (true)
			{
				ValueTuple<bool, T> result = fetchNext();
				if (!result.Item1)
				{
					break;
				}

				Add(result.Item2);
			}

			AddRangeDone?.Invoke(this, EventArgs.Empty);
		}
	}
}
