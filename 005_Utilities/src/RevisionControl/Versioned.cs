/*
 * Holds a current value tagged with an integer version and keeps earlier values in a history list,
 * so a value can be read as it was at a given version. Each SetValue moves the current version and
 * value into the history before replacing them, and ToValue(version) searches that history
 * backwards. A null revision means the current version on reads and, with auto-increment, the next
 * version on writes.
 */
#region Using Directives

using System;
using System.Collections.Generic;

using Utilities.Collections;

using log4net;

#endregion

namespace Utilities.RevisionControl
{
  public class Versioned<TValue> : IAssignable
  {
    ///////////////////////////////////////////////////////////////////////////

    private List<ImmutablePair<int, TValue>> mPreviousValues;
    /// <summary>
    /// Created lazily; ToValue checks the field directly, so reads never allocate it.
    /// </summary>
    private List<ImmutablePair<int, TValue>> PreviousValues
    {
      get
      {
        if (mPreviousValues == null) {
          mPreviousValues = new List<ImmutablePair<int, TValue>>();
        }
        return mPreviousValues;
      }
    }

    private int currentVersion;
    public int Version
    {
      get { return currentVersion; }
    }

    private TValue CurrentValue;

    public bool AutoIncrementVersion { get; private set; }

    public Versioned(TValue initialValue, bool autoIncrementVersion)
    {
      CurrentValue = initialValue;
      AutoIncrementVersion = autoIncrementVersion;
    }

    public Versioned(TValue initialValue) : this(initialValue, true) {}
    public Versioned() : this(default, true) {}

    public virtual void SetValue(TValue value, int version)
    {
      // An entry already stored under the current version is overwritten instead of duplicated.
      // Example: with history [(0,a)] and current (1,b), SetValue(c,1) adds (1,b), and a further
      // SetValue(d,1) replaces (1,b) with (1,c).
      int i = PreviousValues.FindIndex(item => (item.First == currentVersion));
      ImmutablePair<int, TValue> newValue = new ImmutablePair<int, TValue>(currentVersion, CurrentValue);
      if (i == -1) {
        PreviousValues.Add(newValue);
      } else {
        PreviousValues[i] = newValue;
      }

      currentVersion = version;
      CurrentValue = value;
    }
    public void SetValue(TValue value, IRevision revision)
    {
      // A null revision writes at Version+1 when AutoIncrementVersion is set, otherwise at the
      // same version.
      SetValue(value, (revision != null) ? revision.Version : Version + ((AutoIncrementVersion != false) ? 1 : 0));
    }

    public TValue ToValue(IRevision revision)
    {
      return ToValue((revision != null) ? revision.Version : Version);
    }
    public virtual TValue ToValue(int version)
    {
      // Example: history [(0,a),(1,b)], current (3,c). Version 5 gives c, version 2 finds (1,b)
      // and gives b, and version 0 reaches index 0 and gives a.
      if ((currentVersion < 0) || (currentVersion <= version) || (mPreviousValues == null) || (PreviousValues.Count == 0)) {
        return CurrentValue;
      }
      for (int i = PreviousValues.Count - 1; i >= 0; i--) {
        if ((i == 0) || (PreviousValues[i].First <= version)) {
          return PreviousValues[i].Second;
        }
      }
      return PreviousValues[0].Second; //Fallback (should never happen)
    }
    public virtual TValue ToValue()
    {
      return CurrentValue;
    }
    public static implicit operator TValue(Versioned<TValue> value)
    {
      if (value == null) {
        return default;
      }
      return value.ToValue();
    }

    ///////////////////////////////////////////////////////////////////////////

    public void Assign(object src, bool invokePropertyChanged)
    {
      // Only the value is taken from another Versioned. The write goes through SetValue(value,
      // null), so the version advances as for any null-revision write. Any other source is cast to
      // TValue and throws InvalidCastException if it is not one.
      if (src is Versioned<TValue> versioned) {
        SetValue(versioned.ToValue(null), null); //Do not copy version from the other Versioned
      }
      else {
        TValue value = (TValue)src;
        SetValue(value, null);
      }
    }
  }
}
