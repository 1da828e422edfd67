/*
 * Holds four values of one type, one per rectangle side, as an immutable record. The single-value
 * constructor copies one value to all four sides. Equality is checked against any
 * IRectangleSidesAttribute, and text output shows missing sides as "<null>".
 */
using System;
using System.Collections.Generic;

namespace Utilities.Collections
{
  [Serializable]
  public record RectangleSidesAttribute<T>(T Left, T Top, T Right, T Bottom) : IRectangleSidesAttribute<T>
  {
    public RectangleSidesAttribute(T all)
      : this(all, all, all, all)
    {
    }

    /// <summary>
    /// Accepts any implementation of the interface, not only this record. Sides are compared one by
    /// one with the default comparer, and a null argument gives false.
    /// </summary>
    public bool Equals(IRectangleSidesAttribute<T> other)
    {
      var comparer = EqualityComparer<T>.Default;
      return other != null
             && comparer.Equals(Left, other.Left)
             && comparer.Equals(Top, other.Top)
             && comparer.Equals(Right, other.Right)
             && comparer.Equals(Bottom, other.Bottom);
    }

    public override string ToString()
    {
      return "{Left=" + (Left?.ToString() ?? "<null>")
                      + ",Top=" + (Top?.ToString() ?? "<null>")
                      + ",Right=" + (Right?.ToString() ?? "<null>")
                      + ",Bottom=" + (Bottom?.ToString() ?? "<null>")
                      + "}";
    }
  }
}
