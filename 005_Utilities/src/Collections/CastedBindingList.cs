/*
 * Exposes a converted view of a source list through the non-generic IBindingList interface, so
 * data-binding code can use it. When the source is itself an IBindingList, its ListChanged events
 * are relayed with the original sender and arguments. In that case AddNew, sorting, searching,
 * indexing and the capability flags are also delegated to the source. Without such a source, the
 * boolean flags report false and the delegating operations throw InvalidOperationException. The
 * object-typed IList members cast their argument to TItem and hand it to the base list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace Utilities.Collections {
   public class CastedBindingList<TItem, TSource> : CastedList<TItem, TSource>, IBindingList {
      /// <summary>
      /// Null when the source does not implement IBindingList; each delegating member checks it
      /// before use.
      /// </summary>
      private readonly IBindingList? SourceAsBindingList;
      private readonly object defaultSyncRoot = new();
      public CastedBindingList(IList<TSource> source, Func<TSource, TItem> toViewType, Func<TItem, TSource> toSourceType) : base(source, toViewType, toSourceType) {
         this.SourceAsBindingList = source as IBindingList;
         if (this.SourceAsBindingList != null) {
            // Subscribed once here, and no member of this class unsubscribes, so the source keeps
            // a reference to this view while it lives.
            this.SourceAsBindingList.ListChanged += this.OnListChanged;
         }
      }

      public event ListChangedEventHandler? ListChanged;

      protected virtual void OnListChanged(object? sender, ListChangedEventArgs e) {
         // The sender passed on is the source list, not this view.
         this.ListChanged?.Invoke(sender, e);
      }

      /// <summary>
      /// The object returned is whatever the source's AddNew produces; it is not converted to
      /// TItem.
      /// </summary>
      public object AddNew() {
         if (this.SourceAsBindingList != null)
            return this.SourceAsBindingList.AddNew();
         throw new InvalidOperationException();
      }

      public void AddIndex(PropertyDescriptor property) {
         if (this.SourceAsBindingList != null)
            this.SourceAsBindingList.AddIndex(property);
         else
            throw new InvalidOperationException();
      }

      public void ApplySort(PropertyDescriptor property, ListSortDirection direction) {
         if (this.SourceAsBindingList != null)
            this.SourceAsBindingList.ApplySort(property, direction);
         else
            throw new InvalidOperationException();
      }

      public int Find(PropertyDescriptor property, object key) {
         if (this.SourceAsBindingList != null)
            return this.SourceAsBindingList.Find(property, key);
         throw new InvalidOperationException();
      }

      public void RemoveIndex(PropertyDescriptor property) {
         if (this.SourceAsBindingList != null)
            this.SourceAsBindingList.RemoveIndex(property);
         else
            throw new InvalidOperationException();
      }

      public void RemoveSort() {
         if (this.SourceAsBindingList != null)
            this.SourceAsBindingList.RemoveSort();
         else
            throw new InvalidOperationException();
      }

      public bool AllowNew => this.SourceAsBindingList?.AllowNew ?? false;
      public bool AllowEdit => this.SourceAsBindingList?.AllowEdit ?? false;
      public bool AllowRemove => this.SourceAsBindingList?.AllowRemove ?? false;
      public bool SupportsChangeNotification => this.SourceAsBindingList?.SupportsChangeNotification ?? false;
      public bool SupportsSearching => this.SourceAsBindingList?.SupportsSearching ?? false;
      public bool SupportsSorting => this.SourceAsBindingList?.SupportsSorting ?? false;
      public bool IsSorted => this.SourceAsBindingList?.IsSorted ?? false;
      /// <summary>
      /// Unlike the other properties, this one throws instead of falling back to a default when
      /// there is no binding-list source.
      /// </summary>
      public PropertyDescriptor SortProperty => this.SourceAsBindingList != null ? this.SourceAsBindingList.SortProperty : throw new InvalidOperationException();
      /// <summary>
      /// Falls back to Ascending when there is no binding-list source, even though nothing is
      /// sorted then.
      /// </summary>
      public ListSortDirection SortDirection => this.SourceAsBindingList?.SortDirection ?? ListSortDirection.Ascending;

      /// <summary>
      /// Returns the new item's index, which is one less than the count after the add.
      /// </summary>
      public int Add(object value) {
         // The cast throws InvalidCastException for an object that is not a TItem, and throws
         // NullReferenceException for null when TItem is a value type.
         base.Add((TItem)value);
         return this.Count - 1;
      }

      public bool Contains(object value) {
         return base.Contains((TItem)value);
      }

      public int IndexOf(object value) {
         return base.IndexOf((TItem)value);
      }

      public void Insert(int index, object value) {
         base.Insert(index, (TItem)value);
      }

      public void Remove(object value) {
         base.Remove((TItem)value);
      }

      /// <summary>
      /// The non-generic indexer routes to the typed indexer, casting on set just as Add does.
      /// </summary>
      object? IList.this[int index] {
         get => this[index];
         set => this[index] = (TItem)value!;
      }


      public bool IsFixedSize => this.SourceAsBindingList?.IsFixedSize ?? false;

      public void CopyTo(Array array, int index) {
         if (array == null)
            throw new ArgumentNullException(nameof(array));
         if (index < 0)
            throw new ArgumentOutOfRangeException(nameof(index));
         // With an array of length 5, index 2 and Count 4, 5 is less than 6, so this throws before
         // anything is copied.
         if (array.Length < index + this.Count)
            throw new ArgumentException("effective index is too big for array", nameof(array));
         if (array.Rank > 1)
            throw new ArgumentException("array must have rank 1", nameof(array));

         // Items are converted into a typed buffer first and then copied into the destination,
         // boxing them when the destination holds objects.
         TItem[] copyArray = new TItem[this.Count];
         base.CopyTo(copyArray, 0);
         // Array.Copy throws if the destination's element type cannot hold TItem values.
         Array.Copy(copyArray, 0, array, index, copyArray.Length);
      }

      /// <summary>
      /// Without a binding-list source, a private object created per instance serves as the lock
      /// target.
      /// </summary>
      public object SyncRoot => this.SourceAsBindingList?.SyncRoot ?? this.defaultSyncRoot;

      public bool IsSynchronized => this.SourceAsBindingList?.IsSynchronized ?? false;
   }
}
