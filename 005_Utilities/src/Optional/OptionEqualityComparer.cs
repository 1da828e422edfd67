/*
 * Adapts Option.Equals to IEqualityComparer<Option<T>> so options can key dictionaries and sets,
 * with content equality and hashing both taken from ContentComparer.
 */
using System;
using System.Collections.Generic;

namespace Utilities.Optional
{
   public class OptionEqualityComparer<T> : IEqualityComparer<Option<T>>
   {
      public OptionEqualityComparer() : this(EqualityComparer<T>.Default)
      {
      }

      public OptionEqualityComparer(IEqualityComparer<T> contentComparer)
      {
         ContentComparer = contentComparer;
      }

      public IEqualityComparer<T> ContentComparer { get; }

      /// <summary>
      /// Null Option arguments throw ArgumentNullException from Option.Equals, while a null
      /// ContentComparer falls back to the default comparer there.
      /// </summary>
      public bool Equals(Option<T> x, Option<T> y) => Option.Equals(x, y, ContentComparer);

      /// <summary>
      /// None and a Some holding null both hash to 0. Content hashes come from ContentComparer.
      /// </summary>
      public int GetHashCode(Option<T> obj) => obj.MapAndReduce(
         content => content == null ? 0 : (ContentComparer ?? EqualityComparer<T>.Default).GetHashCode(content),
         0);

      public static OptionEqualityComparer<T> Default { get; } = new OptionEqualityComparer<T>();
   }
}
