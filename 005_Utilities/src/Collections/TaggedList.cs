/*
 * Keeps a list of values where each value carries a tag, the two stored together as a mutable pair
 * in one inner list. The ordinary list members see only the values. Tags are set explicitly, or
 * filled with DefaultTagValue by the Add and Insert overloads that take none. Each mutation,
 * including setting a value or tag in place, bumps a version counter. The struct enumerator
 * compares that counter on every step and stops iteration over a list that changed.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Utilities.Collections {
   public class TaggedList<TValue, TTag> : ITaggedList<TValue, TTag> {
      /// <summary>
      /// The tag given to values added or inserted without one; it is fixed at construction.
      /// </summary>
      public TTag DefaultTagValue { get; }

      private readonly List<MutablePair<TValue, TTag>> mValues;
      /// <summary>
      /// Incremented by each mutating member and snapshotted by Enumerator to detect changes during
      /// iteration.
      /// </summary>
      private int _version;

      public TValue this[int index] {
         get => this.mValues[index].First;
         set {
            // Replacing a value keeps its tag but still bumps the version, so an enumeration in
            // progress throws on its next step.
            this.mValues[index].First = value;
            this._version++;
         }
      }

      public int Count => this.mValues.Count;
      public bool IsReadOnly => false;

      public TaggedList(TTag defaultTagValue) {
         this.mValues = new List<MutablePair<TValue, TTag>>();
         this.DefaultTagValue = defaultTagValue;
      }

      public TaggedList(int capacity, TTag defaultTagValue) {
         this.mValues = new List<MutablePair<TValue, TTag>>(capacity);
         this.DefaultTagValue = defaultTagValue;
      }

      /// <summary>
      /// Each value goes through Add, so every one gets DefaultTagValue.
      /// </summary>
      public TaggedList(IEnumerable<TValue> values, TTag defaultTagValue) {
         this.mValues = new List<MutablePair<TValue, TTag>>();
         this.DefaultTagValue = defaultTagValue;

         foreach (TValue value in values) {
            this.Add(value);
         }
      }

      public void Add(TValue item) {
         this.mValues.Add(new MutablePair<TValue, TTag>(item, this.DefaultTagValue));
         this._version++;
      }

      public void Add(TValue item, TTag tag) {
         this.mValues.Add(new MutablePair<TValue, TTag>(item, tag));
         this._version++;
      }

      public void AddRange(IEnumerable<TValue> values) {
         foreach (TValue value in values) {
            this.Add(value);
         }
      }

      public void AddRange(IEnumerable<TValue> values, TTag tag) {
         foreach (TValue value in values) {
            this.Add(value, tag);
         }
      }

      /// <summary>
      /// Reading a tag leaves the version unchanged.
      /// </summary>
      public TTag GetTag(int index) {
         return this.mValues[index].Second;
      }

      public void SetTag(int index, TTag tag) {
         this.mValues[index].Second = tag;
         this._version++;
      }

      /// <summary>
      /// Returns the value and its tag from the same pair in one call.
      /// </summary>
      public TValue GetValue(int index, out TTag tag) {
         tag = this.mValues[index].Second;
         return this.mValues[index].First;
      }

      public void SetValue(int index, TValue item, TTag tag) {
         this.mValues[index].First = item;
         this.mValues[index].Second = tag;
         this._version++;
      }

      public void Clear() {
         this.mValues.Clear();
         this._version++;
      }

      public bool Contains(TValue item) {
         return this.IndexOf(item) >= 0;
      }

      /// <summary>
      /// Copies only the values, not tags, into positions arrayIndex through arrayIndex + Count -
      /// 1.
      /// </summary>
      public void CopyTo(TValue[] array, int arrayIndex) {
         for (int i = 0; i < this.mValues.Count; i++) {
            array[arrayIndex + i] = this.mValues[i].First;
         }
      }

      public IEnumerator<TValue> GetEnumerator() {
         return new Enumerator(this);
      }

      IEnumerator IEnumerable.GetEnumerator() {
         return this.GetEnumerator();
      }

      /// <summary>
      /// Compares values only, with the default comparer, and returns the first match; tags play no
      /// part.
      /// </summary>
      public int IndexOf(TValue item) {
         var comparer = EqualityComparer<TValue>.Default;
         for (int i = 0; i < this.mValues.Count; i++) {
            if (comparer.Equals(item, this.mValues[i].First))
               return i;
         }
         return -1;
      }

      public void Insert(int index, TValue item) {
         this.mValues.Insert(index, new MutablePair<TValue, TTag>(item, this.DefaultTagValue));
         this._version++;
      }

      public void Insert(int index, TValue item, TTag tag) {
         this.mValues.Insert(index, new MutablePair<TValue, TTag>(item, tag));
         this._version++;
      }

      /// <summary>
      /// Removes only the first matching value, and its tag goes with it.
      /// </summary>
      public bool Remove(TValue item) {
         int index = this.IndexOf(item);
         if (index < 0) {
            return false;
         }
         this.RemoveAt(index);
         return true;
      }

      public void RemoveAt(int index) {
         this.mValues.RemoveAt(index);
         this._version++;
      }

      [Serializable()]
      public struct Enumerator : IEnumerator<TValue> {
         private readonly TaggedList<TValue, TTag> list;
         /// <summary>
         /// 0 before the first item, k after k successful MoveNext calls, and Count + 1 once the
         /// end is reached.
         /// </summary>
         private int index;
         private readonly int version;
         private TValue current;

         public TValue Current => this.current;

         object? IEnumerator.Current {
            get {
               // With Count 2, the position is 0 before the first MoveNext and 3 after the end,
               // and both throw here; the typed Current returns default instead.
               if (this.index == 0 || (this.index == this.list.Count + 1))
                  throw new InvalidOperationException("The enumerator is positioned before the first element of the collection or after the last element.");
               return this.Current;
            }
         }

         internal Enumerator(TaggedList<TValue, TTag> list) {
            this.list = list;
            this.index = 0;
            this.version = list._version;
            this.current = default!;
         }

         public void Dispose() {
         }

         public bool MoveNext() {
            TaggedList<TValue, TTag> localList = this.list;

            // The unsigned cast folds the range test into one comparison; with Count 2, positions
            // 0 and 1 succeed and position 2 falls through.
            if (this.version == localList._version && ((uint)this.index < (uint)localList.Count)) {
               this.current = localList[this.index];
               this.index++;
               return true;
            }
            return this.MoveNextRare();
         }

         private bool MoveNextRare() {
            // The version is checked before the end is marked, so a change is reported even when
            // iteration would have finished.
            if (this.version != this.list._version) {
               throw new InvalidOperationException("The collection was modified after the enumerator was created");
            }

            // Marks the end so that the non-generic Current throws from now on.
            this.index = this.list.Count + 1;
            this.current = default!;
            return false;
         }

         void IEnumerator.Reset() {
            // The snapshot is not renewed here, so after the list changes this enumerator cannot
            // be reset and reused.
            if (this.version != this.list._version) {
               throw new InvalidOperationException("The collection was modified after the enumerator was created");
            }

            this.index = 0;
            this.current = default!;
         }
      }
   }
}
