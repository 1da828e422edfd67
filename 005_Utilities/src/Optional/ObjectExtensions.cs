/*
 * Offers ways to create Options from plain values, and null-tolerant wrappers around Option
 * methods. Constructors turn conditions, nulls and blank strings into None. The Safe* methods
 * replace a null Option reference with None via the implicit None conversion before delegating, so
 * a null receiver behaves like None instead of throwing. MapAndReduce chains Map then Reduce, and
 * MapNullToNone treats null at either step as None.
 */
using System;

namespace Utilities.Optional
{
   public static class ObjectExtensions
   {
      public static Option<T> When<T>(this T obj, bool condition) =>
         condition
         ? new Some<T>(obj)
         : None.Value;

      /// <summary>
      /// Evaluates the predicate once, on the non-null value, and defers to the bool overload.
      /// </summary>
      public static Option<T> When<T>(this T obj, Func<T, bool> predicate)
      {
         if (obj is null)
            throw new ArgumentNullException(nameof(obj));

         if (predicate is null)
            throw new ArgumentNullException(nameof(predicate));

         return obj.When(predicate(obj));
      }

      public static Option<T> NoneIfNull<T>(this T obj) =>
         obj is null
         ? None.Value
         : new Some<T>(obj);

      public static Option<T> NoneIfNull<T>(this T? obj) where T : struct =>
         obj is null
         ? None.Value
         : new Some<T>(obj.Value);

      /// <summary>
      /// With trim on, whitespace counts as empty and the Some holds the trimmed text. "  " gives
      /// None, and " a " gives Some("a"). With trim off, "  " gives Some("  ").
      /// </summary>
      public static Option<string> NoneIfNullOrEmpty(this string value, bool trim = true)
      {
         if (String.IsNullOrEmpty(value))
            return None.Value; // it's null or empty so definitely None

         if (trim)
         {
            value = value.Trim();

            // after trimming check it's null or empty
            if (String.IsNullOrEmpty(value))
               return None.Value; // it's null or empty after trimming
         }

         return new Some<string>(value);
      }

      //-----------------------------------------------------------------------------------------

      public static TOutput MapAndReduce<TInput, TOutput>(this Option<TInput> option, Func<TInput, TOutput> map, TOutput whenNone)
      {
         if (option == null)
            throw new ArgumentNullException(nameof(option));

         if (map == null)
            throw new ArgumentNullException(nameof(map));

         // A None skips map and returns whenNone directly.
         return option.Map(map).Reduce(whenNone);
      }

      public static TOutput MapAndReduce<TInput, TOutput>(this Option<TInput> option, Func<TInput, TOutput> map, Func<TOutput> whenNone)
      {
         if (option == null)
            throw new ArgumentNullException(nameof(option));

         if (map == null)
            throw new ArgumentNullException(nameof(map));

         if (whenNone == null)
            throw new ArgumentNullException(nameof(whenNone));

         return option.Map(map).Reduce(whenNone);
      }

      //-----------------------------------------------------------------------------------------

      public static Option<TOutput> SafeMap<T, TOutput>(this Option<T> option, Func<T, TOutput> map) =>
         (option ?? None.Value).Map(map);

      public static Option<TOutput> MapNullToNone<T, TOutput>(this Option<T> option, Func<T, TOutput> map)
      {
         // On None this yields default(T), so a reference-type None reaches the null check below
         // and returns None.
         var value = option.ReduceAllowingNull(() => default(T));

         if (value is null)
            return None.Value;

         var output = map(value);

         // A non-null output becomes a Some through the implicit T conversion.
         return
            output is null
            ? None.Value
            : (Option<TOutput>)output;
      }

      public static Option<TOutput> SafeMapOptional<T, TOutput>(this Option<T> option, Func<T, Option<TOutput>> map) =>
         (option ?? None.Value).MapOptional(map);

      //-----------------------------------------------------------------------------------------

      public static T SafeReduce<T>(this Option<T> option, T whenNone) =>
         (option ?? None.Value).Reduce(whenNone);

      public static T SafeReduce<T>(this Option<T> option, Func<T> whenNone) =>
         (option ?? None.Value).Reduce(whenNone);

      public static T SafeReduceAllowingNull<T>(this Option<T> option, T whenNone) =>
         (option ?? None.Value).ReduceAllowingNull(whenNone);

      public static T SafeReduceAllowingNull<T>(this Option<T> option, Func<T> whenNone) =>
         (option ?? None.Value).ReduceAllowingNull(whenNone);

      //-----------------------------------------------------------------------------------------

      public static Option<T> SafePipe<T>(this Option<T> option, Action<T> whenSome) =>
         (option ?? None.Value).Pipe(whenSome);

      public static Option<T> SafePipe<T>(this Option<T> option, Action<T> whenSome, Action whenNone) =>
         (option ?? None.Value).Pipe(whenSome, whenNone);

      //-----------------------------------------------------------------------------------------

      public static Option<T> SafeFallback<T>(this Option<T> option, Func<T> whenNone) =>
         (option ?? None.Value).Fallback(whenNone);

      public static Option<T> SafeFallback<T>(this Option<T> option, Func<Option<T>> whenNone) =>
         (option ?? None.Value).Fallback(whenNone);

      public static Option<T> SafeFallback<T>(this Option<T> option, T whenNone) =>
         (option ?? None.Value).Fallback(whenNone);
   }
}
