/*
 * Defines the abstract Option type that Some<T> and None<T> implement. Callers transform with Map,
 * unwrap with Reduce, run side effects with Pipe and substitute values with Fallback, without null
 * checks. The implicit conversions let methods return a bare value or None.Value, where an Option
 * is expected.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Utilities.Optional
{
   public abstract class Option<T>
   {
      public bool IsSome => !IsNone;
      public abstract bool IsNone { get; }

      public abstract T UnsafeContent { get; }

      public abstract Option<TOutput> Map<TOutput>(Func<T, TOutput> map);

      public abstract Option<TOutput> MapOptional<TOutput>(Func<T, Option<TOutput>> map);

      public abstract T Reduce(T whenNone);

      public abstract T Reduce(Func<T> whenNone);

      public abstract T ReduceAllowingNull(T whenNone);

      public abstract T ReduceAllowingNull(Func<T> whenNone);

      public abstract Option<T> Pipe(Action<T> whenSome);

      public abstract Option<T> Pipe(Action<T> whenSome, Action whenNone);

      public abstract Option<T> Fallback(Func<T> whenNone);

      public abstract Option<T> Fallback(Func<Option<T>> whenNone);

      public abstract Option<T> Fallback(T whenNone);

      //-----------------------------

      public abstract Option<TNew> OfType<TNew>();

      // Implicit Operators ---------------------------------------------------------------------

      public static implicit operator Option<T>(T value) => new Some<T>(value);

      /// <summary>
      /// Each conversion allocates a fresh None&lt;T&gt;, which is why None equality cannot depend
      /// on identity.
      /// </summary>
      public static implicit operator Option<T>(None none) => new None<T>();

      /// <summary>
      /// Reads UnsafeContent, so casting a None&lt;T&gt; throws InvalidOperationException.
      /// </summary>
      public static explicit operator T(Option<T> option) => option.UnsafeContent;
   }
}
