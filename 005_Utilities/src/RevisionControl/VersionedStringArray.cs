/*
 * Versioned string array whose cells either accept null or replace it, according to allowNull; two
 * cached factory delegates pick the kind of cell. Without allowNull, null initial values and null
 * padding values become empty strings.
 */
#region Using Directives

using System;
using System.Collections.Generic;

#endregion

namespace Utilities.RevisionControl
{
  public class VersionedStringArray : VersionedArrayBase<VersionedString, string>
  {
    ///////////////////////////////////////////////////////////////////////////
    //private method

    private static readonly Func<string, VersionedString> myConstructor = MyConstructor;
    private static readonly Func<string, VersionedString> myConstructorAllowNull = MyConstructorAllowNull;

    private static VersionedString MyConstructor(string initialValue)
    {
      return new VersionedString(initialValue, false);
    }

    private static VersionedString MyConstructorAllowNull(string initialValue)
    {
      return new VersionedString(initialValue, true);
    }

    /// <summary>
    /// A null initialValue is mapped to an empty string here when null is not allowed, and the
    /// cells would do the same on construction.
    /// </summary>
    public VersionedStringArray(object owner, int length, string initialValue, string name, bool allowNull) : base(owner, length, initialValue ?? (allowNull ? null : String.Empty), name, (allowNull) ? myConstructorAllowNull : myConstructor) {}

    public VersionedStringArray(object owner, int length, IEnumerable<string> initialValues, string defaultValue, string name, bool allowNull) : base(owner, length, initialValues, defaultValue, name, (allowNull) ? myConstructorAllowNull : myConstructor) {}

    /// <summary>
    /// Elements beyond initialValues are padded with null when it is allowed, otherwise with empty
    /// strings.
    /// </summary>
    public VersionedStringArray(object owner, int length, IEnumerable<string> initialValues, string name, bool allowNull) : this(owner, length, initialValues, (allowNull) ? null : String.Empty, name, allowNull) {}
  }
}
