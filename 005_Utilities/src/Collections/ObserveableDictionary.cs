using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace Utilities.Collections
{
   /// <summary>
   /// A dictionary that raises <see cref="ItemChanged"/> when an entry is added, replaced or
   /// removed; between BeginInit and EndInit no events are raised, EndInit raises one Reset.
   /// </summary>
   public class ObserveableDictionary<TKey, TValue> : IDictionary<TKey, TValue>, ISupportInitialize
   {
      private readonly Dictionary<TKey, TValue> mItems = new();
      /// <summary>
      /// Counts nested BeginInit calls; events resume only when the count is back at zero.
      /// </summary>
      private int mInitCount;

      public event ListChangedEventHandler ItemChanged;

      protected virtual void OnItemChanged(ListChangedType type, TKey key)
      {
         // Only int keys give a position in NewIndex; any other key type gives -1.
         if (mInitCount == 0)
            ItemChanged?.Invoke(this, new ListChangedEventArgs(type, key is int index ? index : -1));
      }

      public void BeginInit() => mInitCount++;

      public void EndInit()
      {
         // An EndInit without BeginInit does nothing; only the outermost EndInit raises Reset.
         if (mInitCount > 0 && --mInitCount == 0)
            ItemChanged?.Invoke(this, new ListChangedEventArgs(ListChangedType.Reset, -1));
      }

      public TValue this[TKey key]
      {
         get => mItems[key];
         set
         {
            bool exists = mItems.TryGetValue(key, out TValue old);
            // Storing the value that is already there raises nothing.
            if (exists && EqualityComparer<TValue>.Default.Equals(old, value))
               return;
            mItems[key] = value;
            // A new key counts as added, an existing one as changed.
            OnItemChanged(exists ? ListChangedType.ItemChanged : ListChangedType.ItemAdded, key);
         }
      }

      /// <summary>
      /// These are the inner dictionary's own key and value collections.
      /// </summary>
      public ICollection<TKey> Keys => mItems.Keys;

      public ICollection<TValue> Values => mItems.Values;

      public int Count => mItems.Count;

      public bool IsReadOnly => false;

      public void Add(TKey key, TValue value)
      {
         // Throws for a key that is already present, before any event is raised.
         mItems.Add(key, value);
         OnItemChanged(ListChangedType.ItemAdded, key);
      }

      public void Add(KeyValuePair<TKey, TValue> item) => Add(item.Key, item.Value);

      public void Clear()
      {
         mItems.Clear();
         // Raises Reset even when the dictionary was already empty.
         if (mInitCount == 0)
            ItemChanged?.Invoke(this, new ListChangedEventArgs(ListChangedType.Reset, -1));
      }

      public bool Contains(KeyValuePair<TKey, TValue> item) => ((ICollection<KeyValuePair<TKey, TValue>>)mItems).Contains(item);

      public bool ContainsKey(TKey key) => mItems.ContainsKey(key);

      public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex) => ((ICollection<KeyValuePair<TKey, TValue>>)mItems).CopyTo(array, arrayIndex);

      public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator() => mItems.GetEnumerator();

      public bool Remove(TKey key)
      {
         if (!mItems.Remove(key))
            return false;
         OnItemChanged(ListChangedType.ItemDeleted, key);
         return true;
      }

      /// <summary>
      /// Removes only when both key and value match.
      /// </summary>
      public bool Remove(KeyValuePair<TKey, TValue> item) => Contains(item) && Remove(item.Key);

      public bool TryGetValue(TKey key, out TValue value) => mItems.TryGetValue(key, out value);

      IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
   }
}
