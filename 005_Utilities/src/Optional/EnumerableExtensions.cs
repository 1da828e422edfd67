/*
 * Provides Option-based variants of LINQ queries, so callers get None instead of exceptions on
 * empty sequences. They also filter or unwrap sequences of Options. Each value is wrapped as
 * Some<T>, and None is detected by comparing against None.Value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Utilities.Optional
{
   public static class EnumerableExtensions
   {
      /// <summary>
      /// Every element is wrapped as Some, and DefaultIfEmpty adds a lone None only when the
      /// sequence is empty. So [] gives None and [3, 5] gives Some(3).
      /// </summary>
      public static Option<T> FirstOrNone<T>(this IEnumerable<T> sequence) =>
         sequence.Select(x => (Option<T>)new Some<T>(x)).DefaultIfEmpty(None.Value).First();

      /// <summary>
      /// The predicate is applied before wrapping, so a sequence with no match also gives None.
      /// </summary>
      public static Option<T> FirstOrNone<T>(this IEnumerable<T> sequence, Func<T, bool> predicate) =>
         sequence.Where(predicate).FirstOrNone();

      public static Option<T> LastOrNone<T>(this IEnumerable<T> sequence) =>
         sequence.Select(x => (Option<T>)new Some<T>(x)).DefaultIfEmpty(None.Value).Last();

      public static Option<T> LastOrNone<T>(this IEnumerable<T> sequence, Func<T, bool> predicate) =>
         sequence.Where(predicate).LastOrNone();

      //-----------------------------------------------------------------------------------------

      public static IEnumerable<TResult> SelectOptional<T, TResult>(this IEnumerable<T> sequence, Func<T, Option<TResult>> map) =>
         sequence.Select(map).OfType<Some<TResult>>().Select(some => some.Content);

      //-----------------------------------------------------------------------------------------

      public static IEnumerable<Option<T>> WhereIsSome<T>(this IEnumerable<Option<T>> sequence) =>
         sequence.Where(i => !None.Value.Equals(i));

      /// <summary>
      /// Keeps the original elements rather than the selector's Options, so the selector runs only
      /// as a test.
      /// </summary>
      public static IEnumerable<T> WhereIsSome<T, TOutput>(this IEnumerable<T> sequence, Func<T, Option<TOutput>> selector) =>
         sequence.Where(i => !None.Value.Equals(selector(i)));

      /// <summary>
      /// WhereIsSome runs first, which keeps UnsafeContent from being read on a None.
      /// </summary>
      public static IEnumerable<T> SelectContent<T>(this IEnumerable<Option<T>> sequence) =>
         sequence.WhereIsSome().Select(i => i.UnsafeContent);
   }
}
