/*
 * Adapts Option.Compare to IComparer<Option<T>> for sorting or ordered collections, using the
 * content comparer given at construction and keeping None before Some.
 */
using System.Collections.Generic;

namespace Utilities.Optional
{
   public class OptionComparer<T> : IComparer<Option<T>>
   {
      public IComparer<T> ContentComparer { get; }

      public OptionComparer() : this(Comparer<T>.Default)
      {
      }

      public OptionComparer(IComparer<T> contentComparer)
      {
         ContentComparer = contentComparer;
      }

      public static OptionComparer<T> Default { get; } = new OptionComparer<T>();

      public int Compare(Option<T> x, Option<T> y) => Option.Compare(x, y, ContentComparer);
   }
}
