/*
 * Versioned string that, unless AllowNull is set, turns null into an empty string at construction
 * and on every SetValue, including the revision overload, which calls the overridden one.
 */
#region Using Directives

using System;

#endregion

namespace Utilities.RevisionControl
{
  public class VersionedString : Versioned<string>
  {
    public bool AllowNull { get; protected set; }

    public VersionedString(string initialValue, bool allowNull) : base(initialValue ?? (allowNull ? null : String.Empty))
    {
      AllowNull = allowNull;
    }
    public VersionedString(bool allowNull) : this(String.Empty, allowNull) {}
    public VersionedString() : this(String.Empty, false) {}

    public override void SetValue(string value, int version)
    {
      if (!AllowNull && (value == null)) {
        value = String.Empty;
      }
      base.SetValue(value, version);
    }
  }
}
