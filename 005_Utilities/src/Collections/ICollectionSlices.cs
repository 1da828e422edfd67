using System.Collections.Generic;

namespace Utilities.Collections
{
	/// <summary>A window of Size items from Offset on into another list.</summary>
	public interface IListSlice<T> : IList<T>, System.Collections.IList
	{
		int Offset { get; }

		int Size { get; }
	}

	/// <summary>A read-only window of Size items from Offset on into another list.</summary>
	public interface IReadOnlyListSlice<T> : IReadOnlyList<T>
	{
		int Offset { get; }

		int Size { get; }
	}

	/// <summary>A list whose items each carry a tag.</summary>
	public interface ITaggedList<TValue, TTag> : IList<TValue>
	{
		TTag DefaultTagValue { get; }

		void Add(TValue item, TTag tag);

		void Insert(int index, TValue item, TTag tag);

		TTag GetTag(int index);

		void SetTag(int index, TTag tag);

		TValue GetValue(int index, out TTag tag);

		void SetValue(int index, TValue item, TTag tag);
	}
}
