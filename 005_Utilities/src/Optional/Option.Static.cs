/*
 * Static helpers for Option<T>: building options from possibly-null values or objects of unknown
 * type, picking the first Some among several candidates, comparing and equating options with
 * pluggable content comparers, and combining up to four options through one mapping. Absent values
 * come from casting the shared None.Value to Option<T>, and present values rely on the implicit
 * conversion from T. Compare and Equals read contents only after checking IsSome or IsNone, and
 * the array Coalesce overloads forward to their IEnumerable forms.
 */
using System;
using System.Collections.Generic;
using Utilities.Collections;

namespace Utilities.Optional
{
   public static class Option
   {
      /// <summary>
      /// Null becomes None; any other value, including a default such as 0 for int, becomes Some.
      /// </summary>
      public static Option<T> Create<T>(T value)
         => (value == null) ?
            (Option<T>) None.Value :
            value;

      /// <summary>
      /// Unwraps a Nullable: no value gives None, otherwise Some of the underlying value, so the
      /// result is Option&lt;T&gt; rather than Option&lt;T?&gt;.
      /// </summary>
      public static Option<T> Create<T>(T? value)
         where T : struct
         => (value == null) ?
            (Option<T>) None.Value :
            value.Value;

      public static Option<T> Coalesce<T>(params Func<Option<T>>[] getters)
         => (getters is null) ?
            (Option<T>) None.Value :
            Coalesce(getters as IEnumerable<Func<Option<T>>>);

      /// <summary>
      /// Getters run lazily in order and stop at the first Some, so later getters are never
      /// invoked; null or empty input gives None.
      /// </summary>
      public static Option<T> Coalesce<T>(IEnumerable<Func<Option<T>>> getters)
      {
         if (getters is null)
            return (Option<T>) None.Value;

         foreach (var getter in getters)
         {
            var option = getter();
            if (option.IsSome)
               return option;
         }

         return (Option<T>) None.Value;
      }

      public static Option<T> Coalesce<T>(params Option<T>[] items)
         => (items is null) ?
            (Option<T>) None.Value :
            Coalesce(items as IEnumerable<Option<T>>);

      /// <summary>
      /// Same first-Some rule over options that are already built, giving None when nothing matches
      /// or the sequence is empty.
      /// </summary>
      public static Option<T> Coalesce<T>(IEnumerable<Option<T>> items)
      {
         if (items is null)
            return (Option<T>) None.Value;

         return items.FirstOrDefault(
            item => item.IsSome,
            () => (Option<T>) None.Value);
      }

      /// <summary>
      /// Two Nones are equal, two Somes defer to comparer (Comparer&lt;T&gt;.Default when null),
      /// and a mixed pair puts None first by default. For example Compare(None, Some(5)) returns
      /// -1, or +1 with noneIsSmallerThanSome set to false.
      /// </summary>
      public static int Compare<T>(Option<T> left, Option<T> right, IComparer<T> comparer = null, bool noneIsSmallerThanSome = true)
      {
         if (ReferenceEquals(left, right))
            return 0;

         if (left.IsNone && right.IsNone)
            return 0;

         if (left.IsSome && right.IsSome)
         {
            if (comparer is null)
               comparer = Comparer<T>.Default;

            return comparer.Compare(left.UnsafeContent, right.UnsafeContent);
         }

         if (left.IsNone)
            return noneIsSmallerThanSome ? -1 : +1;

         return noneIsSmallerThanSome ? +1 : -1;
      }

      /// <summary>
      /// Null options throw, whereas None is a valid argument. Two Nones are equal; otherwise the
      /// nested MapAndReduce calls reach the comparer only when both sides are Some and fall back
      /// to false as soon as either is None, so Some(3) against None yields false.
      /// </summary>
      public static bool Equals<T>(Option<T> left, Option<T> right, IEqualityComparer<T> comparer = null)
      {
         if (left is null)
            throw new ArgumentNullException(nameof(left));

         if (right is null)
            throw new ArgumentNullException(nameof(right));

         if (ReferenceEquals(left, right))
            return true;

         if (left.IsNone && right.IsNone)
            return true;

         if (comparer is null)
            comparer = EqualityComparer<T>.Default;

         return left
            .MapAndReduce(
               leftContent => right.MapAndReduce(
                  rightContent => comparer.Equals(leftContent, rightContent),
                  false),
               false);
      }

      public static bool Equals<T>(Some<T> left, Some<T> right, IEqualityComparer<T> comparer = null)
      {
         if (ReferenceEquals(left, right))
            return true;

         if (comparer is null)
            comparer = EqualityComparer<T>.Default;

         return comparer.Equals(left.Content, right.Content);
      }

      /// <summary>
      /// Mixed Some and None overloads return false without consulting the comparer, because a
      /// present value never equals an absent one.
      /// </summary>
      public static bool Equals<T>(Some<T> left, None<T> right, IEqualityComparer<T> comparer = null)
         => false;

      public static bool Equals<T>(None<T> left, Some<T> right, IEqualityComparer<T> comparer = null)
         => false;

      public static bool Equals<T>(Some<T> left, None right, IEqualityComparer<T> comparer = null)
         => false;

      public static bool Equals<T>(None left, Some<T> right, IEqualityComparer<T> comparer = null)
         => false;

      /// <summary>
      /// None never equals a plain value; Some(x) compares x with right through the comparer.
      /// </summary>
      public static bool Equals<T>(Option<T> left, T right, IEqualityComparer<T> comparer = null)
      {
         if (comparer is null)
            comparer = EqualityComparer<T>.Default;

         return left
            .MapAndReduce(
               leftContent => comparer.Equals(leftContent, right),
               false);
      }

      public static bool Equals<T>(T left, Option<T> right, IEqualityComparer<T> comparer = null)
      {
         if (right.IsNone)
            return false;

         if (comparer is null)
            comparer = EqualityComparer<T>.Default;

         return comparer.Equals(left, right.UnsafeContent);
      }

      /// <summary>
      /// For value types the boxed arguments are distinct references, so the shortcut fires only
      /// for identical references or two nulls, and the comparer decides the rest.
      /// </summary>
      public static bool Equals<T>(T left, T right, IEqualityComparer<T> comparer = null)
      {
         if (ReferenceEquals(left, right))
            return true;

         if (comparer is null)
            comparer = EqualityComparer<T>.Default;

         return comparer.Equals(left, right);
      }

      /// <summary>
      /// Turns an Option of a struct back into a Nullable, with None becoming null.
      /// </summary>
      public static T? ReduceOrNull<T>(this Option<T> value)
         where T : struct
         => value.IsNone ?
            (T?) null :
            value.UnsafeContent;

      /// <summary>
      /// Only an instance of T becomes Some; null and objects of other types give None, because the
      /// is-pattern fails for them.
      /// </summary>
      public static Option<T> Cast<T>(object value)
         => (value is T typedValue)
            ? typedValue
            : (Option<T>) None.Value;

      /// <summary>
      /// Contents are unwrapped left to right and passed together to mapping; the outer levels use
      /// MapOptional so the result stays one Option&lt;TDest&gt; instead of nesting options.
      /// </summary>
      public static Option<TDest> Combine<T1, T2, TDest>(
         Option<T1> option1, Option<T2> option2,
         Func<T1, T2, TDest> mapping) =>
         option1.MapOptional(
            v1 => option2.Map(
               v2 => mapping(v1, v2)
            ));

      public static Option<TDest> Combine<T1, T2, T3, TDest>(
         Option<T1> option1, Option<T2> option2, Option<T3> option3,
         Func<T1, T2, T3, TDest> mapping) =>
         option1.MapOptional(
            v1 => option2.MapOptional(
               v2 => option3.Map(
                  v3 => mapping(v1, v2, v3)
            )));

      /// <summary>
      /// Same nesting, with one more level for each extra option.
      /// </summary>
      public static Option<TDest> Combine<T1, T2, T3, T4, TDest>(
         Option<T1> option1, Option<T2> option2, Option<T3> option3, Option<T4> option4,
         Func<T1, T2, T3, T4, TDest> mapping) =>
            option1.MapOptional(
               v1 => option2.MapOptional(
                  v2 => option3.MapOptional(
                     v3 => option4.Map(
                        v4 => mapping(v1, v2, v3, v4)
            ))));
   }
}
