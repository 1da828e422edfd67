/*
 * Presents read-only lists whose items are computed on each access rather than stored. The
 * two-parameter class holds a backing value plus two delegates, one for the item at an index and
 * one for the count. It calls them again on every indexer read, Count, search and enumeration
 * step. The single-parameter class does the same with delegates that carry their own state. The
 * static factory wraps a list with a per-item conversion or pairs two lists index by index through
 * a combining function. Since nothing is cached, changes to the backing lists show on the next
 * access.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Utilities.Collections {
   public static class ReadOnlyVirtualList {
      /// <summary>
      /// General form: the caller supplies both the backing value and the functions that read an
      /// item and the count from it.
      /// </summary>
      public static ReadOnlyVirtualList<TBackingField, T> Create<TBackingField, T>(TBackingField backingField, Func<TBackingField, int, T> getValue, Func<TBackingField, int> getCount) {
         return new ReadOnlyVirtualList<TBackingField, T>(backingField, getValue, getCount);
      }

      /// <summary>
      /// Item i is convertValue(list[i]), and convertValue runs again on every read, including each
      /// step of IndexOf and enumeration.
      /// </summary>
      public static ReadOnlyVirtualList<IReadOnlyList<TSource>, T> Create<TSource, T>(IReadOnlyList<TSource> backingField, Func<TSource, T> convertValue) {
         return new ReadOnlyVirtualList<IReadOnlyList<TSource>, T>(backingField,
            (list, i) => convertValue(list[i]),
            (list) => list.Count);
      }

      /// <summary>
      /// A separate overload is needed because IList&lt;T&gt; does not extend
      /// IReadOnlyList&lt;T&gt;.
      /// </summary>
      public static ReadOnlyVirtualList<IList<TSource>, T> Create<TSource, T>(IList<TSource> backingField, Func<TSource, T> convertValue) {
         return new ReadOnlyVirtualList<IList<TSource>, T>(backingField,
            (list, i) => convertValue(list[i]),
            (list) => list.Count);
      }

      /// <summary>
      /// The count is the shorter list's count: with 3 and 5 items the view has 3, item 2 is
      /// addValues(list1[2], list2[2]), and list2[3] and list2[4] are never read.
      /// </summary>
      public static ReadOnlyVirtualList<(IReadOnlyList<TSource1> List1, IReadOnlyList<TSource2> List2), T> CreateAdder<TSource1, TSource2, T>(IReadOnlyList<TSource1> list1, IReadOnlyList<TSource2> list2, Func<TSource1, TSource2, T> addValues) {
         return new ReadOnlyVirtualList<(IReadOnlyList<TSource1> List1, IReadOnlyList<TSource2> List2), T>(
            (list1, list2),
            (lists, i) => addValues(lists.List1[i], lists.List2[i]),
            (lists) => Math.Min(lists.List1.Count, lists.List2.Count));
      }

      public static ReadOnlyVirtualList<(IList<TSource1> List1, IList<TSource2> List2), T> CreateAdder<TSource1, TSource2, T>(IList<TSource1> list1, IList<TSource2> list2, Func<TSource1, TSource2, T> addValues) {
         return new ReadOnlyVirtualList<(IList<TSource1> List1, IList<TSource2> List2), T>(
            (list1, list2),
            (lists, i) => addValues(lists.List1[i], lists.List2[i]),
            (lists) => Math.Min(lists.List1.Count, lists.List2.Count));
      }

      /// <summary>
      /// Without a function, items are sums: [1, 2] and [10, 20, 30] give [11, 22].
      /// </summary>
      public static ReadOnlyVirtualList<(IReadOnlyList<decimal> List1, IReadOnlyList<decimal> List2), decimal> CreateAdder(IReadOnlyList<decimal> list1, IReadOnlyList<decimal> list2, Func<decimal, decimal, decimal>? addValues = null) {
         addValues ??= (v1, v2) => v1 + v2;
         return new ReadOnlyVirtualList<(IReadOnlyList<decimal> List1, IReadOnlyList<decimal> List2), decimal>(
            (list1, list2),
            (lists, i) => addValues(lists.List1[i], lists.List2[i]),
            (lists) => Math.Min(lists.List1.Count, lists.List2.Count));
      }

      public static ReadOnlyVirtualList<(IList<decimal> List1, IList<decimal> List2), decimal> CreateAdder(IList<decimal> list1, IList<decimal> list2, Func<decimal, decimal, decimal>? addValues = null) {
         addValues ??= (v1, v2) => v1 + v2;
         return new ReadOnlyVirtualList<(IList<decimal> List1, IList<decimal> List2), decimal>(
            (list1, list2),
            (lists, i) => addValues(lists.List1[i], lists.List2[i]),
            (lists) => Math.Min(lists.List1.Count, lists.List2.Count));
      }
   }

   public class ReadOnlyVirtualList<TBackingField, T> : IReadOnlyList<T> {
      /// <summary>
      /// Passed as the first argument to both delegates on every call; the class never replaces it
      /// after construction.
      /// </summary>
      private readonly TBackingField BackingField;
      private readonly Func<TBackingField, int, T> GetValue;
      private readonly Func<TBackingField, int> GetCount;

      public ReadOnlyVirtualList(TBackingField backingField, Func<TBackingField, int, T> getValue, Func<TBackingField, int> getCount) {
         this.BackingField = backingField;
         this.GetCount = getCount;
         this.GetValue = getValue;
      }

      /// <summary>
      /// A linear scan that computes every item up to the first match and returns that index, or -1
      /// if none matches.
      /// </summary>
      public int IndexOf(T item, EqualityComparer<T>? comparer = null) {
         comparer ??= EqualityComparer<T>.Default;
         // The count is read once, so the scan covers the items that existed when it started.
         int count = this.GetCount(this.BackingField);
         for (int i = 0; i < count; i++) {
            if (comparer.Equals(item, this.GetValue(this.BackingField, i))) {
               return i;
            }
         }
         return -1;
      }

      public T this[int index] {
         get {
            // The count is read fresh on each access, so a backing list that grows or shrinks
            // changes which indexes are accepted; the error message reports the count read here.
            int count = this.GetCount(this.BackingField);
            if (index < count)
               return this.GetValue(this.BackingField, index);
            throw new ArgumentOutOfRangeException(nameof(index), string.Format(CultureInfo.CurrentCulture, "index = {0} is not valid for a collection with {1} values", index, count));
         }
      }

      public bool Contains(T item, EqualityComparer<T>? comparer = null) {
         return this.IndexOf(item, comparer) != -1;
      }

      public int Count {
         get => this.GetCount(this.BackingField);
      }

      public IEnumerator<T> GetEnumerator() {
         // Since this is an iterator, the count is read on the first MoveNext, not when
         // GetEnumerator is called, and it stays fixed for that pass.
         int count = this.GetCount(this.BackingField);
         for (int i = 0; i < count; i++) {
            yield return this.GetValue(this.BackingField, i);
         }
      }

      System.Collections.IEnumerator IEnumerable.GetEnumerator() {
         return this.GetEnumerator();
      }
   }

   /// <summary>
   /// Works like the two-parameter class, but any state lives inside the delegates instead of in a
   /// separate backing value.
   /// </summary>
   public class ReadOnlyVirtualList<T> : IReadOnlyList<T> {
      private readonly Func<int, T> GetValue;
      private readonly Func<int> GetCount;

      public ReadOnlyVirtualList(Func<int, T> getValue, Func<int> getCount) {
         this.GetCount = getCount;
         this.GetValue = getValue;
      }

      public int IndexOf(T item, EqualityComparer<T>? comparer = null) {
         comparer ??= EqualityComparer<T>.Default;
         // The count is read once, as in the two-parameter IndexOf.
         int count = this.GetCount();
         for (int i = 0; i < count; i++) {
            if (comparer.Equals(item, this.GetValue(i))) {
               return i;
            }
         }
         return -1;
      }

      public T this[int index] {
         get {
            // The count is read fresh on each access, as in the two-parameter indexer.
            int count = this.GetCount();
            if (index < count)
               return this.GetValue(index);
            throw new ArgumentOutOfRangeException(nameof(index), string.Format(CultureInfo.CurrentCulture, "index = {0} is not valid for a collection with {1} values", index, count));
         }
      }

      public bool Contains(T item, EqualityComparer<T>? comparer = null) {
         return this.IndexOf(item, comparer) != -1;
      }

      public int Count {
         get => this.GetCount();
      }

      public IEnumerator<T> GetEnumerator() {
         int count = this.GetCount();
         for (int i = 0; i < count; i++) {
            yield return this.GetValue(i);
         }
      }

      System.Collections.IEnumerator IEnumerable.GetEnumerator() {
         return this.GetEnumerator();
      }
   }
}
