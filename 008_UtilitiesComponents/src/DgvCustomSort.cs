/*
 * Keeps an ordered list of per-column sort entries for a DataGridView. Position 0 is the primary
 * key, and later entries break ties. The list is an ImmutableList and is never edited in place:
 * each mutating method builds a new list and passes it to SetItems, which swaps it in and then
 * raises SortOrderChanged. Listeners therefore see only the finished list and get one event per
 * call, even when the new list equals the old one. Clone copies the list but not the event
 * subscribers.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel;
using System.Windows.Forms;
using Utilities.Collections;

namespace Utilities.Components
{
	public class DgvCustomSort : IEnumerable<DgvCustomSortInfo>, ICloneable
	{
		public ImmutableList<DgvCustomSortInfo> Items { get; private set; }
		/// <summary>
		/// The callback builds the new list before anything is assigned, so a callback that throws
		/// leaves Items unchanged and raises no event.
		/// </summary>
		private void SetItems(Func<ImmutableList<DgvCustomSortInfo>> value)
		{
			this.Items = value();
			OnSortOrderChanged(this, EventArgs.Empty);
		}


		public event EventHandler SortOrderChanged;
		protected void OnSortOrderChanged(object sender, EventArgs args)
		{
			SortOrderChanged?.Invoke(sender, args);
		}

		public bool IsSorted => Items.Count > 0;
		public bool IsSingleSort => Items.Count == 1;
		public bool IsMultiSort => Items.Count > 1;

		public int Count => Items.Count;

		public DgvCustomSortInfo this[int index] => Items[index];

		public DgvCustomSort()
		{
			Items = ImmutableList<DgvCustomSortInfo>.Empty;
		}
		/// <summary>
		/// Both instances share the same immutable list, and since every change replaces Items,
		/// later edits to one never show in the other.
		/// </summary>
		protected DgvCustomSort(DgvCustomSort src)
		{
			if (src == null)
			{
				throw new ArgumentNullException(nameof(src));
			}
			Items = src.Items;
		}

		public void Set(params DgvCustomSortInfo[] items)
		{
			Set((IEnumerable<DgvCustomSortInfo>)items);
		}
		public void Set(IEnumerable<DgvCustomSortInfo> items)
		{
			// Replaces the whole list with items in their given order; an empty sequence leaves
			// the sort empty.
			SetItems(() => Items.Clear().AddRange(items));
		}

		public DgvCustomSortInfo Add(DataGridViewColumn col, SortOrder order, bool useForRowColoring)
		{
			var newItem = new DgvCustomSortInfo(col, order, useForRowColoring);
			SetItems(() => Items.Add(newItem));
			return newItem;
		}
		public void Add(params DgvCustomSortInfo[] items)
		{
			Add((IEnumerable<DgvCustomSortInfo>)items);
		}
		public void Add(IEnumerable<DgvCustomSortInfo> items)
		{
			SetItems(() => Items.AddRange(items));
		}
		public DgvCustomSort Append(DataGridViewColumn col, SortOrder order, bool useForRowColoring)
		{
			var newItem = new DgvCustomSortInfo(col, order, useForRowColoring);
			SetItems(() => Items.Add(newItem));
			return this;
		}
		public DgvCustomSort Append(params DgvCustomSortInfo[] items)
		{
			return Append((IEnumerable<DgvCustomSortInfo>)items);
		}
		public DgvCustomSort Append(IEnumerable<DgvCustomSortInfo> items)
		{
			SetItems(() => Items.AddRange(items));
			return this;
		}

		/// <summary>
		/// Returns false, without raising the event, when pos is at or past the end.
		/// </summary>
		public bool RemoveAt(int pos)
		{
			if (pos < Items.Count)
			{
				SetItems(() => Items.RemoveAt(pos));
				return true;
			}
			return false;
		}
		public void Remove(Predicate<DgvCustomSortInfo> match)
		{
			SetItems(() => Items.RemoveAll(match));
		}

		/// <summary>
		/// Moves col to pos if it already has an entry, otherwise inserts it. pos counts in the
		/// list after the old entry is removed, so [A,B,C] with Insert(A, 2) gives [B,C,A]. The
		/// whole change goes through one SetItems call, so one event fires.
		/// </summary>
		public void Insert(DataGridViewColumn col, int pos, SortOrder order, bool useForRowColoring)
		{
			var tmpItems = this.Items;
			var index = this.IndexOf(col);
			if (index != -1)
			{
				tmpItems = tmpItems.RemoveAt(index);
			}
			tmpItems = tmpItems.Insert(pos, new DgvCustomSortInfo(col, order, useForRowColoring));
			SetItems(() => tmpItems);
		}

		public int IndexOf(DataGridViewColumn col)
		{
			return Items.FindIndex(item => item.Column == col);
		}
		public int IndexOf(int columnIndex)
		{
			return Items.FindIndex(item => item.Column.Index == columnIndex);
		}

		public SortOrder IsSortedBy(DataGridViewColumn col)
		{
			var item = this.Items.Find(i => i.Column == col);
			if (item == null)
			{
				return SortOrder.None;
			}
			return item.SortOrder;
		}

		/// <summary>
		/// Ascending moves the entry one place toward the end and Descending one place toward the
		/// front, so an entry at 2 of 4 goes to 3 or 1. Returns false without an event if col is
		/// absent or already at that end.
		/// </summary>
		public bool SwapPosition(DataGridViewColumn col, ListSortDirection direction)
		{
			var oldPos = this.IndexOf(col);
			if (oldPos == -1) return false;
			if (direction == ListSortDirection.Descending && oldPos == 0) return false;
			if (direction == ListSortDirection.Ascending && oldPos == Items.Count - 1) return false;

			var newPos = direction == ListSortDirection.Ascending ? oldPos + 1 : oldPos - 1;
			SetItems(() => this.Items.SwapItems(oldPos, newPos));
			return true;
		}
		/// <summary>
		/// Works like the column overload but takes the position directly and does not check it for
		/// -1.
		/// </summary>
		public bool SwapPosition(int pos, ListSortDirection direction)
		{
			var oldPos = pos;
			if (direction == ListSortDirection.Descending && oldPos == 0) return false;
			if (direction == ListSortDirection.Ascending && oldPos == Items.Count - 1) return false;

			var newPos = direction == ListSortDirection.Ascending ? oldPos + 1 : oldPos - 1;
			SetItems(() => this.Items.SwapItems(oldPos, newPos));
			return true;
		}

		/// <summary>
		/// An existing entry flips Ascending to Descending and anything else to Ascending, and it
		/// keeps its own row-colouring flag. A new entry starts Ascending with the given flag.
		/// Without append, the sort becomes this single column; with append, the entry is replaced
		/// in place or added at the end.
		/// </summary>
		public void ToggleOrder(DataGridViewColumn col, bool append, bool useForRowColoring)
		{
			var pos = this.IndexOf(col);
			var newValue = new DgvCustomSortInfo(
				col,
				pos != -1 && this.Items[pos].SortOrder == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending,
				pos != -1 ? this.Items[pos].UseForRowColoring : useForRowColoring);

			if (!append)
			{
				SetItems(() => Items.Clear().Add(newValue));
				return;
			}

			SetItems(
				pos == -1 ?
					() => Items.Add(newValue) :
					() => this.Items.SetItem(pos, newValue));
		}

		/// <summary>
		/// Does nothing and raises no event when col has no entry.
		/// </summary>
		public void ToggleUseForRowColoring(DataGridViewColumn col)
		{
			var pos = this.IndexOf(col);
			if (pos == -1)
			{
				return;
			}

			var newValue = new DgvCustomSortInfo(
				col,
				Items[pos].SortOrder,
				!this.Items[pos].UseForRowColoring);

			SetItems(() => this.Items.SetItem(pos, newValue));
		}

		public void Clear()
		{
			SetItems(Items.Clear);
		}

		#region IEnumerable
		public IEnumerator<DgvCustomSortInfo> GetEnumerator()
		{
			return ((IEnumerable<DgvCustomSortInfo>)Items).GetEnumerator();
		}
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return ((System.Collections.IEnumerable)Items).GetEnumerator();
		}
		#endregion

		#region ICloneable
		public DgvCustomSort Clone()
		{
			return new DgvCustomSort(this);
		}
		object ICloneable.Clone()
		{
			return this.Clone();
		}
		#endregion
	}
}
