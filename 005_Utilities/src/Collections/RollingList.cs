/*
 * A fixed-capacity ring buffer. Add appends until MaxCapacity items are held; after that each Add
 * overwrites the oldest slot at StartPos and moves StartPos forward. Public indexes are turned
 * into backing-list slots by the two index helpers. When Reversed is set, index 0 is the newest
 * item instead of the oldest. Every mutation bumps a version counter, and the nested enumerator
 * reads through the indexer and fails if that counter changes mid-enumeration.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Utilities.Collections
{
  [Serializable]
  public class RollingList<TItem> : IEnumerable<TItem>, ICollection<TItem>
  {
    private readonly List<TItem> mItems;

    /// <summary>
    ///   New item is added to this location.
    /// </summary>
    private int StartPos;

    /// <summary>
    /// Incremented by Add, Clear and the indexer setter. Each enumerator captures it and throws
    /// once it differs.
    /// </summary>
    private int mVersion;

    public bool Reversed { get; }
    public int MaxCapacity { get; }

    public RollingList(int capacity, bool reversed)
    {
      mItems = new List<TItem>(capacity);
      StartPos = 0;
      MaxCapacity = capacity;
      Reversed = reversed;
    }

    public int IndexOf(TItem item)
    {
      var pos = mItems.IndexOf(item);
      if (pos == -1)
        return -1;
      return InternalToExteralIndex(pos);
    }

    /// <summary>
    /// Example with capacity 3 after adding a, b, c, d: the backing list is [d, b, c] and StartPos
    /// is 1. Not reversed, index 0 maps to slot 1, which holds b, the oldest. Reversed, index 0
    /// first becomes 2, then (2+1)%3 gives slot 0, which holds d, the newest.
    /// </summary>
    private int ExternalToInteralIndex(int pos)
    {
      if (Reversed)
        pos = mItems.Count - pos - 1;
      pos = (pos + StartPos) % MaxCapacity;
      return pos;
    }

    private int InternalToExteralIndex(int pos)
    {
      // Adding MaxCapacity before the modulo keeps the result non-negative for slots that lie
      // before StartPos.
      pos = (pos - StartPos + MaxCapacity) % MaxCapacity;
      if (Reversed)
        pos = mItems.Count - pos - 1;
      return pos;
    }

    public TItem this[int index]
    {
      get => mItems[ExternalToInteralIndex(index)];
      set
      {
        var realIndex = ExternalToInteralIndex(index);
        mVersion++;
        mItems[realIndex] = value;
      }
    }

    public void Add(TItem item)
    {
      mVersion++;
      // Below capacity StartPos stays 0, so the backing list is already in oldest-to-newest order.
      if (mItems.Count < MaxCapacity)
        mItems.Add(item);
      else
      {
        mItems[StartPos] = item;
        // The overwritten slot held the oldest item, so after this step the oldest item is in the
        // next slot.
        StartPos = (StartPos + 1) % MaxCapacity;
      }
    }

    public void Clear()
    {
      mVersion++;
      mItems.Clear();
      // With the list emptied, mapping must start again at slot 0.
      StartPos = 0;
    }

    public bool Contains(TItem item)
    {
      return mItems.Contains(item);
    }

    protected void CopyTo(TItem[] array, int arrayIndex)
    {
      if (array == null)
        throw new ArgumentNullException(nameof(array));

      // Copies from oldest to newest: first from StartPos to the end, then the wrapped slots
      // before StartPos. Reversed has no effect on this order.
      for (var i = StartPos; i < mItems.Count; i++)
      {
        array[arrayIndex] = mItems[i];
        arrayIndex++;
      }

      for (var i = 0; i < StartPos; i++)
      {
        array[arrayIndex] = mItems[i];
        arrayIndex++;
      }
    }

    void ICollection<TItem>.CopyTo(TItem[] array, int arrayIndex)
    {
      CopyTo(array, arrayIndex);
    }

    public bool Remove(TItem item)
    {
      return false;
    }

    public int Count => mItems.Count;

    public bool IsReadOnly => false;

    public IEnumerator<TItem> GetEnumerator()
    {
      return new Enumerator(this);
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return GetEnumerator();
    }

    [Serializable]
    public struct Enumerator : IEnumerator<TItem>, System.Collections.IEnumerator
    {
      private readonly RollingList<TItem> list;

      private int index;

      private readonly int version;

      private TItem current;

      public TItem Current => current;

      object System.Collections.IEnumerator.Current
      {
        get
        {
          // Index 0 means MoveNext has not run yet, and Count+1 means enumeration has ended. In
          // both states there is no current item.
          if (index == 0 || index == list.Count + 1)
            throw new InvalidOperationException("EnumOpCantHappen");
          return Current;
        }
      }

      internal Enumerator(RollingList<TItem> list)
      {
        this.list = list;
        index = 0;
        version = list.mVersion;
        current = default;
      }

      public void Dispose()
      {
      }

      public bool MoveNext()
      {
        var localList = list;
        // Reads through the public indexer, so items come out in the external order, which honours
        // Reversed.
        if (version == localList.mVersion && index < localList.Count)
        {
          current = localList[index];
          index++;
          return true;
        }
        return MoveNextRare();
      }

      private bool MoveNextRare()
      {
        if (version != list.mVersion)
          throw new InvalidOperationException("EnumFailedVersion");

        // Moves to the finished state, so later calls keep returning false.
        index = list.Count + 1;
        current = default;
        return false;
      }

      void System.Collections.IEnumerator.Reset()
      {
        if (version != list.mVersion)
          throw new InvalidOperationException("EnumFailedVersion");

        index = 0;
        current = default;
      }
    }
  }
}
