/*
 * Present case of Option<T>: operations that would use a fallback ignore it and work on Content.
 * Map and MapOptional call the mapper at once, every Reduce and ReduceAllowingNull form returns
 * Content, each Fallback returns this instance, and both Pipe forms run only whenSome.
 */
using System;
using System.Collections.Generic;

namespace Utilities.Optional
{
   /// <summary>
   /// An option that holds a value; two Somes are equal when their contents are equal.
   /// </summary>
   public sealed class Some<T> : Option<T>, IEquatable<Some<T>>
   {
      public T Content { get; }

      /// <summary>
      /// A null value is stored as it is, and Reduce then returns null too, unlike
      /// OptionalValueStruct.Reduce, which swaps a held null for whenNone.
      /// </summary>
      public Some(T value)
      {
         Content = value;
      }

      [Newtonsoft.Json.JsonIgnore]
      public override T UnsafeContent => Content;

      public override Option<TResult> Map<TResult>(Func<T, TResult> map) => map(Content);
      public override Option<TResult> MapOptional<TResult>(Func<T, Option<TResult>> map) => map(Content);

      public override T Reduce(T whenNone) => Content;
      public override T Reduce(Func<T> whenNone) => Content;

      public override T ReduceAllowingNull(T whenNone) => Content;
      public override T ReduceAllowingNull(Func<T> whenNone) => Content;

      public override Option<T> Pipe(Action<T> whenSome)
      {
         whenSome(Content);
         return this;
      }

      /// <summary>
      /// whenNone is never called here.
      /// </summary>
      public override Option<T> Pipe(Action<T> whenSome, Action whenNone)
      {
         whenSome(Content);
         return this;
      }

      public override Option<T> Fallback(Func<T> whenNone) => this;
      public override Option<T> Fallback(Func<Option<T>> whenNone) => this;
      public override Option<T> Fallback(T whenNone) => this;

      public override bool IsNone => false;

      /// <summary>
      /// Only a Some of the same T can be equal, so a Some&lt;object&gt; holding 5 is not equal to
      /// a Some&lt;int&gt; holding 5.
      /// </summary>
      public override bool Equals(object obj) => obj is Some<T> some && Equals(some);

      public bool Equals(Some<T> other) => other is not null && EqualityComparer<T>.Default.Equals(Content, other.Content);

      /// <summary>
      /// Null content hashes to 0, which keeps GetHashCode consistent with Equals, because the
      /// default comparer treats two null contents as equal.
      /// </summary>
      public override int GetHashCode() => Content is null ? 0 : EqualityComparer<T>.Default.GetHashCode(Content);

      public static bool operator ==(Some<T> a, Some<T> b) => a is null ? b is null : a.Equals(b);

      public static bool operator !=(Some<T> a, Some<T> b) => !(a == b);

      public override string ToString() => Content?.ToString() ?? "";

      //-----------------------------------------------------

      public override Option<TNew> OfType<TNew>() => Content is TNew content ? new Some<TNew>(content) : None.Value;
   }
}
