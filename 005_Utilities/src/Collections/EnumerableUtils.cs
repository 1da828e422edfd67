using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

namespace Utilities.Collections
{
   public static class EnumerableUtils
   {
      public static IEnumerable<T> AsEmpty<T>() => Enumerable.Empty<T>();

      public static IEnumerable<T> EmptyIfNull<T>(this IEnumerable<T> source) => source ?? Enumerable.Empty<T>();

      public static IEnumerable<T> WhereNotNull<T>(this IEnumerable<T> source) where T : class => source.Where(item => item != null);

      /// <summary>
      /// Leaves out null and empty strings; with <paramref name="trim"/> also those that hold only
      /// white space. The strings that stay are not changed.
      /// </summary>
      public static IEnumerable<string> WhereNotNullOrEmpty(this IEnumerable<string> source, bool trim) =>
         source.Where(s => trim ? !string.IsNullOrWhiteSpace(s) : !string.IsNullOrEmpty(s));

      public static IEnumerable<T> AsSingleton<T>(this T item)
      {
         yield return item;
      }

      /// <summary>True for a sequence of no or one item.</summary>
      public static bool IsEmptyOrSingleton<T>(this IEnumerable<T> source) => !source.Skip(1).Any();

      /// <summary>Same items in the same order; two nulls are equal, null and a sequence are not.</summary>
      public static bool OrderedContentIsEqual<T>(this IEnumerable<T> source, IEnumerable<T> other, IEqualityComparer<T> comparer = null)
      {
         if (ReferenceEquals(source, other))
            return true;
         if (source is null || other is null)
            return false;
         return source.SequenceEqual(other, comparer ?? EqualityComparer<T>.Default);
      }

      /// <summary>A hash code from the items in order, consistent with <see cref="OrderedContentIsEqual"/>.</summary>
      public static int GetHashCode<T>(this IEnumerable<T> source, IEqualityComparer<T> comparer)
      {
         comparer ??= EqualityComparer<T>.Default;
         unchecked
         {
            int hash = 17;
            foreach (T item in source.EmptyIfNull())
               hash = (hash * 31) + (item is null ? 0 : comparer.GetHashCode(item));
            return hash;
         }
      }

      /// <summary>The first item that matches, or the item <paramref name="createDefault"/> makes when none does.</summary>
      public static T FirstOrDefault<T>(this IEnumerable<T> source, Func<T, bool> predicate, Func<T> createDefault)
      {
         foreach (T item in source)
         {
            if (predicate(item))
               return item;
         }
         return createDefault();
      }

      public static IImmutableList<T> ToIImmutableList<T>(this IEnumerable<T> source) => source as IImmutableList<T> ?? source.ToImmutableList();
   }
}
