/*
 * Wraps an IImmutableList together with an EqualityComparer in a record class, so that two
 * instances compare equal by their items rather than by list reference. Each member that changes
 * the list forwards to the wrapped list and returns a new wrapper through a with expression. That
 * expression copies both fields through the protected copy constructor and then replaces only
 * Items, so the comparer carries over unchanged. Equality and hashing call the
 * OrderedContentIsEqual and GetHashCode extensions with the stored comparer. Search members fall
 * back to that comparer when they are given none. ToString and PrintMembers follow the record
 * printing pattern.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;

namespace Utilities.Collections
{
	/// <summary>
	/// immutable list wrapper that adds some useful functionality:
	/// Supports IEquatable (based on an IEqualityComparer) in order to use values in aggregated values. (record without output)
	/// 
	/// Wrapper class for <see cref="ImmutableList{T}"/>
	/// 
	/// 
	/// should behave the same as ImmutableList, but it should be a class so that it can be created easily via auto-generated methods
	/// </summary>
	public record class ImmutableListWithValueSemantics<T> : IImmutableList<T>, IEquatable<ImmutableListWithValueSemantics<T>>
	{
		/// <summary>
		/// immutable values list
		/// </summary>
		private readonly IImmutableList<T> _Items;

		/// <summary>
		/// Used by equality, by hashing, and by the search, remove and replace overloads that take
		/// no comparer or fall back to it on null.
		/// </summary>
		private readonly EqualityComparer<T> _EqualityComparer;

		/// <summary>
		/// create a new list
		/// </summary>
		public ImmutableListWithValueSemantics(IImmutableList<T> Items, EqualityComparer<T> EqualityComparer)
		{
			this._Items = Items;
			this._EqualityComparer = EqualityComparer;
		}

		/// <summary>
		/// The with expressions below set this init accessor, so a copy gets new items while
		/// keeping the comparer of the instance it was made from.
		/// </summary>
		public IImmutableList<T> Items
		{ 
			get => _Items;
			init => _Items = value;
		}

		public EqualityComparer<T> EqualityComparer
		{
			get => _EqualityComparer;
			init => _EqualityComparer = value;
		}

		/// <summary>
		/// The Equals below compares items only, so this contract type plays no part in equality.
		/// </summary>
		protected virtual Type EqualityContract => typeof(ImmutableListWithValueSemantics<T>);

		// equals is based on element contents and not on the reference to the lists
		public virtual bool Equals(ImmutableListWithValueSemantics<T>? other)
			=>
			other != null && Items.OrderedContentIsEqual(other.Items, this.EqualityComparer);

		// customized hashcode to support equality based on item contents
		public override int GetHashCode() => Items.GetHashCode<T>(this.EqualityComparer);

		//used for string conversion
		public override string ToString()
		{
			// For three items this produces text of the form ImmutableListWithValueSemantics {
			// Items = ..., EqualityComparer = ..., Count = 3 }. PrintMembers always returns true,
			// so the space before the closing brace is always added.
			StringBuilder builder = new StringBuilder();
			builder.Append("ImmutableListWithValueSemantics");
			builder.Append(" { ");
			if (PrintMembers(builder))
			{
				builder.Append(' ');
			}
			builder.Append('}');
			return builder.ToString();
		}

		protected virtual bool PrintMembers(StringBuilder builder)
		{
			// Throws InsufficientExecutionStackException when the stack is nearly used up, which
			// guards against deep recursion through nested printing.
			RuntimeHelpers.EnsureSufficientExecutionStack();
			builder.Append(nameof(Items));
			builder.Append(" = ");
			// Appends the wrapped list's own ToString text, not an element-by-element listing.
			builder.Append((object?)Items);
			builder.Append(", ");
			builder.Append(nameof(EqualityComparer));
			builder.Append(" = ");
			builder.Append((object?)EqualityComparer);
			builder.Append(", ");
			builder.Append(nameof(Count));
			builder.Append(" = ");
			builder.Append((Count).ToString());
			return true;
		}

		/// <summary>
		/// Every with expression goes through this copy constructor. It copies both references, so
		/// the new record shares the same immutable list until Items is replaced.
		/// </summary>
		protected ImmutableListWithValueSemantics(ImmutableListWithValueSemantics<T> original)
		{
			this._Items = original._Items;
			this._EqualityComparer = original._EqualityComparer;
		}

		/// <summary>
		/// Lets callers write var (items, comparer) = list to take both parts at once.
		/// </summary>
		public void Deconstruct(out IImmutableList<T> Items, out EqualityComparer<T> EqualityComparer)
		{
			Items = this.Items;
			EqualityComparer = this.EqualityComparer;
		}

		#region IImmutableList<T>

		public T this[int index] => Items[index];

		public int Count => Items.Count;

		/// <summary>
		/// Returns a new wrapper. For items [1, 2], Add(3) yields a wrapper over [1, 2, 3] with the
		/// same comparer, while this instance still holds [1, 2].
		/// </summary>
		public ImmutableListWithValueSemantics<T> Add(T value) => this with { Items = this.Items.Add(value) };
		/// <summary>
		/// Explicit interface members forward to the public methods, so callers through
		/// IImmutableList also get a wrapper back.
		/// </summary>
		IImmutableList<T> IImmutableList<T>.Add(T value) => this.Add(value);

		public ImmutableListWithValueSemantics<T> AddRange(IEnumerable<T> items) => this with { Items = Items.AddRange(items) };
		IImmutableList<T> IImmutableList<T>.AddRange(IEnumerable<T> items) => AddRange(items);

		public ImmutableListWithValueSemantics<T> Clear() => this with { Items = Items.Clear() };
		IImmutableList<T> IImmutableList<T>.Clear() => Clear();

		public IEnumerator<T> GetEnumerator() => Items.GetEnumerator();

		/// <summary>
		/// A null comparer falls back to the stored one, and the overload below always uses the
		/// stored one.
		/// </summary>
		public int IndexOf(T item, int index, int count, IEqualityComparer<T>? equalityComparer) => Items.IndexOf(item, index, count, equalityComparer ?? this.EqualityComparer);
		public int IndexOf(T item, int index, int count) => Items.IndexOf(item, index, count, this.EqualityComparer);

		public ImmutableListWithValueSemantics<T> Insert(int index, T element) => this with { Items = Items.Insert(index, element) };
		IImmutableList<T> IImmutableList<T>.Insert(int index, T element) => Insert(index, element);

		public ImmutableListWithValueSemantics<T> InsertRange(int index, IEnumerable<T> items) => this with { Items = Items.InsertRange(index, items) };
		IImmutableList<T> IImmutableList<T>.InsertRange(int index, IEnumerable<T> items) => InsertRange(index, items);

		public int LastIndexOf(T item, int index, int count, IEqualityComparer<T>? equalityComparer) => Items.LastIndexOf(item, index, count, equalityComparer ?? this.EqualityComparer);
		public int LastIndexOf(T item, int index, int count) => Items.LastIndexOf(item, index, count, this.EqualityComparer);

		/// <summary>
		/// Unlike the other overloads that take a comparer, this one passes the given comparer on
		/// as is, with no fallback to the stored one.
		/// </summary>
		public ImmutableListWithValueSemantics<T> Remove(T value, IEqualityComparer<T>? equalityComparer) => this with { Items = Items.Remove(value, equalityComparer) };
		IImmutableList<T> IImmutableList<T>.Remove(T value, IEqualityComparer<T>? equalityComparer) => Remove(value, equalityComparer);

		/// <summary>
		/// Removes the first element that matches under the stored comparer.
		/// </summary>
		public ImmutableListWithValueSemantics<T> Remove(T value) => this with { Items = Items.Remove(value, this.EqualityComparer) };

		public ImmutableListWithValueSemantics<T> RemoveAll(Predicate<T> match) => this with { Items = Items.RemoveAll(match) };
		IImmutableList<T> IImmutableList<T>.RemoveAll(Predicate<T> match) => RemoveAll(match);

		public ImmutableListWithValueSemantics<T> RemoveAt(int index) => this with { Items = Items.RemoveAt(index) };
		IImmutableList<T> IImmutableList<T>.RemoveAt(int index) => RemoveAt(index);

		public ImmutableListWithValueSemantics<T> RemoveRange(IEnumerable<T> items, IEqualityComparer<T>? equalityComparer) => this with { Items = Items.RemoveRange(items, equalityComparer ?? this.EqualityComparer) };
		IImmutableList<T> IImmutableList<T>.RemoveRange(IEnumerable<T> items, IEqualityComparer<T>? equalityComparer) => RemoveRange(items, equalityComparer);

		public ImmutableListWithValueSemantics<T> RemoveRange(IEnumerable<T> items) => this with { Items = Items.RemoveRange(items, this.EqualityComparer) };

		/// <summary>
		/// Removes by position rather than by value, so no comparer is involved.
		/// </summary>
		public ImmutableListWithValueSemantics<T> RemoveRange(int index, int count) => this with { Items = Items.RemoveRange(index, count) };
		IImmutableList<T> IImmutableList<T>.RemoveRange(int index, int count) => RemoveRange(index, count);

		public ImmutableListWithValueSemantics<T> Replace(T oldValue, T newValue, IEqualityComparer<T>? equalityComparer) => this with { Items = Items.Replace(oldValue, newValue, equalityComparer ?? this.EqualityComparer) };

		public ImmutableListWithValueSemantics<T> Replace(T oldValue, T newValue) => this with { Items = Items.Replace(oldValue, newValue, this.EqualityComparer) };

		public ImmutableListWithValueSemantics<T> SetItem(int index, T value) => this with { Items = Items.SetItem(index, value) };
		IImmutableList<T> IImmutableList<T>.Replace(T oldValue, T newValue, IEqualityComparer<T>? equalityComparer) => Replace(oldValue, newValue, equalityComparer);

		IImmutableList<T> IImmutableList<T>.SetItem(int index, T value) => SetItem(index, value);

		/// <summary>
		/// Non-generic enumeration forwards to the generic enumerator of the wrapped list.
		/// </summary>
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();

		#endregion
	}
}
