/*
 * Provides a fixed-length list of versioned cells that belongs to an owner object and reads and
 * writes through that owner's active revision. The owner can block writes, receive change
 * notifications named like Name[2], and supply the revision; an owner offering none of these gets
 * open writes, current-value reads and no notifications. Size-changing list operations throw
 * NotSupportedException, while IndexOf, CopyTo and enumeration see each cell's current value. A
 * factory delegate creates each cell, which lets subclasses choose the cell type.
 */
#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Security.Cryptography;

using Utilities.Collections;

using log4net;

#endregion

namespace Utilities.RevisionControl
{
  public class VersionedArrayBase<TVersioned, TValue> : IList<TValue>, IAssignable where TVersioned : Versioned<TValue>
  {
    ///////////////////////////////////////////////////////////////////////////

    private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

    ///////////////////////////////////////////////////////////////////////////

    protected class VersionedArrayEnumerator : IEnumerator<TValue>
    {
      ///////////////////////////////////////////////////////////////////////////

      private bool isDisposed;
      /// <summary>
      /// Walks the cells themselves; Current turns each one into its current value, since a null
      /// revision reads at the cell's own version.
      /// </summary>
      private readonly IEnumerator<Versioned<TValue>> mEnumerator;

      public bool MoveNext()
      {
        return mEnumerator.MoveNext();
      }

      public void Reset()
      {
        mEnumerator.Reset();
      }

      protected virtual void Dispose(bool disposing)
      {
        // Disposes the inner enumerator at most once, and only when called through Dispose().
        if (isDisposed || !disposing) {
          return;
        }

        mEnumerator?.Dispose() ;
        isDisposed = true;
      }

      public void Dispose()
      {
        Dispose(disposing: true);
        GC.SuppressFinalize(this);
      }

      public TValue Current => mEnumerator.Current.ToValue(null);

      object IEnumerator.Current => Current;

      public VersionedArrayEnumerator(IEnumerator<Versioned<TValue>> enumerator)
      {
        mEnumerator = enumerator;
      }

      ///////////////////////////////////////////////////////////////////////////
    }

    ///////////////////////////////////////////////////////////////////////////

    private readonly TVersioned[] mItems;
    private readonly object mOwner;
    private readonly string mName;

    public VersionedArrayBase(object owner, int length, TValue initialValue, string name, Func<TValue, TVersioned> constructor)
    {
      mOwner = owner;
      // A negative length makes this allocation throw OverflowException.
      mItems = new TVersioned[length];
      mName = name;

      // Each element gets its own cell from the factory, even though all start from the same
      // initialValue.
      for (int i = 0; i < length; i++) {
        mItems[i] = constructor(initialValue);
      }
    }

    public VersionedArrayBase(object owner, int length, IEnumerable<TValue> initialValues, TValue defaultValue, string name, Func<TValue, TVersioned> constructor)
    {
      if (initialValues == null) {
        throw new ArgumentNullException(nameof(initialValues));
      }
      mOwner = owner;
      mItems = new TVersioned[length];
      mName = name;

      int pos = 0;
      // Example with length 4: values {1,2} give 1,2,d,d, where d is defaultValue; values {1..6}
      // keep 1..4 and log a warning.
      foreach (TValue value in initialValues) {
        if (pos >= length) {
          log.Warn("there are more items in initialValues than the allowed length of the VersionedArray");
          break;
        }

        mItems[pos] = constructor(value);
        pos++;
      }
      for (int i = pos; i < length; i++) {
        mItems[i] = constructor(defaultValue);
      }
    }

    public VersionedArrayBase(object owner, int length, IEnumerable<TValue> initialValues, string name, Func<TValue, TVersioned> constructor) : this(owner, length, initialValues, default, name, constructor) {}

    protected virtual PropertyWriteMode WriteMode
    {
      get
      {
        // A null owner, or one without IHasPropertyWriteMode, allows writes.
        return (mOwner as IHasPropertyWriteMode)?.PropertiesWriteMode ?? PropertyWriteMode.Everyone;
      }
    }
    /// <summary>
    /// Null when the owner has no active revision, which makes reads return current values and
    /// writes bump each cell's own version.
    /// </summary>
    protected IRevision ActiveRevision => (mOwner as IHasActiveRevision)?.ActiveRevision;

    public virtual void SetValue(int pos, TValue value, IRevision revision)
    {
      // Only Nobody blocks writes here; every other mode passes.
      if (WriteMode == PropertyWriteMode.Nobody) {
        throw new InvalidOperationException("The properties of this instance of " + mOwner.GetType().Name + " are currently in read-only mode");
      }
      // Writing an equal value does nothing: no new version and no notification.
      if (!Equals(mItems[pos].ToValue(), value)) {
        // Without a revision the cell's version rises by one regardless of its
        // AutoIncrementVersion setting, because the int overload is called directly.
        mItems[pos].SetValue(value, (revision != null) ? revision.Version : mItems[pos].Version + 1);
        if (log.IsDebugEnabled) {
          log.Debug(String.Format(CultureInfo.CurrentCulture, "{0}[{1}] gesetzt in Revision {2}", mName, pos, (revision == null) ? "<null>" : revision.Version.ToString(CultureInfo.InvariantCulture)));
        }
        // For name Values and pos 2 the notified property is Values[2]; owners without
        // IOnPropertyChanged get nothing.
        if ((revision == null) || revision.InvokePropertyChanged) {
          if (mOwner is IOnPropertyChanged propertyChanged) {
            propertyChanged.OnPropertyChanged(String.Format(CultureInfo.CurrentCulture, "{0}[{1}]", mName, pos));
          }
        }
      }
    }
    public TValue this[int index]
    {
      // Reads go through the active revision, so they return a past value when that revision is
      // older than the cell's latest version.
      get { return GetValue(index, ActiveRevision); }
      set { SetValue(index, value, ActiveRevision); }
    }

    public virtual TValue GetValue(int pos, int version)
    {
      return mItems[pos].ToValue(version);
    }
    public virtual TValue GetValue(int pos, IRevision revision)
    {
      return mItems[pos].ToValue(revision);
    }

    ///////////////////////////////////////////////////////////////////////////
    //IList<TValue>-Properties und -Methoden
    ///////////////////////////////////////////////////////////////////////////

    public bool Contains(TValue item)
    {
      return IndexOf(item) != -1;
    }

    public int Count => mItems.Length;

    public int IndexOf(TValue item)
    {
      for (int i = 0; i < mItems.Length; i++) {
        // Compares current values with the default equality comparer and returns the first
        // matching index, or -1 if none matches.
        if (EqualityComparer<TValue>.Default.Equals(mItems[i].ToValue(null), item)) {
          return i;
        }
      }
      return -1;
    }

    protected void Insert(int index, TValue item)
    {
      // These protected members throw NotSupportedException, and the explicit interface
      // implementations route the list and collection calls to them.
      throw new NotSupportedException("VersionedArray has a fixed size. Inserting items is not possible");
    }

    void IList<TValue>.Insert(int index, TValue item)
    {
      Insert(index, item);
    }

    protected void RemoveAt(int index)
    {
      throw new NotSupportedException("VersionedArray has a fixed size. Removing items is not possible");
    }

    void IList<TValue>.RemoveAt(int index)
    {
      RemoveAt(index);
    }

    protected void Add(TValue item)
    {
      throw new NotSupportedException("VersionedArray has a fixed size. Adding items is not possible");
    }

    void ICollection<TValue>.Add(TValue item)
    {
      Add(item);
    }

    protected void Clear()
    {
      throw new NotSupportedException("VersionedArray has a fixed size. Clear() is not possible");
    }

    void ICollection<TValue>.Clear()
    {
      Clear();
    }

    protected void CopyTo(TValue[] array, int arrayIndex)
    {
      for (int i = 0; i < mItems.Length; i++) {
        // Writes current values; a target shorter than arrayIndex plus Count throws the array's
        // IndexOutOfRangeException.
        array[arrayIndex + i] = mItems[i].ToValue(null);
      }
    }

    void ICollection<TValue>.CopyTo(TValue[] array, int arrayIndex)
    {
      CopyTo(array, arrayIndex);
    }

    protected bool Remove(TValue item)
    {
      throw new NotSupportedException("VersionedArray has a fixed size. Removing items is not possible");
    }
    bool ICollection<TValue>.Remove(TValue item)
    {
      return Remove(item);
    }

    /// <summary>
    /// Arrays report false here, so the list reads as writable: elements can be set while the size
    /// stays fixed.
    /// </summary>
    public bool IsReadOnly => mItems.IsReadOnly;

    ///////////////////////////////////////////////////////////////////////////

    public IEnumerator<TValue> GetEnumerator()
    {
      // Array covariance lets the TVersioned array be enumerated as base-type cells.
      return new VersionedArrayEnumerator(((IEnumerable<Versioned<TValue>>)mItems).GetEnumerator());
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return GetEnumerator();
    }

    ///////////////////////////////////////////////////////////////////////////

    public void Assign(object src, bool invokePropertyChanged)
    {
      // Writes go through the indexer, so the active revision, the write mode and notifications
      // apply to each element. Extra source items are dropped with a warning, and a shorter source
      // leaves the remaining elements unchanged and also logs a warning.
      if (src is IEnumerable<TValue> enumerable) {
        int pos = 0;
        foreach (TValue i in enumerable) {
          if (pos >= Count) {
            log.Warn(String.Format(CultureInfo.CurrentCulture, "only {0} elements could be copied into the VersionedArray", Count));
            break;
          }
          this[pos] = i;
          pos++;
        }

        if (pos != Count) {
          log.Warn(String.Format(CultureInfo.CurrentCulture, "only the first {0} elements of the VersionedArray where assigned new values", pos));
        }
      }
      else {
        throw new ArgumentException("you can only assign IEnumerable<T>s to VersionedArray<T>");
      }
    }
  }
}
