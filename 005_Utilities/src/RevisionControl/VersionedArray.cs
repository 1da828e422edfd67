/*
 * Fixed-length versioned array whose cells are plain Versioned<T> with auto-increment on; the
 * shorter list constructor pads missing elements with default(T).
 */
#region Using Directives

using System.Collections.Generic;

#endregion

namespace Utilities.RevisionControl
{
  public class VersionedArray<T> : VersionedArrayBase< Versioned<T>, T>
  {
    /// <summary>
    /// Each call creates a separate cell, so array elements never share history.
    /// </summary>
    private static Versioned<T> MyConstructor(T initialValue)
    {
      return new Versioned<T>(initialValue);
    }

    public VersionedArray(object owner, int length, T initialValue, string name) : base(owner, length, initialValue, name, MyConstructor) {}

    public VersionedArray(object owner, int length, IEnumerable<T> initialValues, T defaultValue, string name) : base(owner, length, initialValues, defaultValue, name, MyConstructor) {}

    public VersionedArray(object owner, int length, IEnumerable<T> initialValues, string name) : this(owner, length, initialValues, default, name) {}
  }
}
