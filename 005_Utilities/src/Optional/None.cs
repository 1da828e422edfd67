/*
 * Implements the empty case of Option<T> together with a non-generic None marker. Callers write
 * None.Value, and the implicit conversion on Option<T> turns it into a new None<T>. Because
 * instances are created freely, equality ignores identity: every None<T> and None compares equal
 * to any other, and all hash to 0. Every operation short-circuits. Maps return None, reductions
 * return the caller's fallback, and only the whenNone callbacks ever run.
 */
using System;

namespace Utilities.Optional
{
   public sealed class None<T> : Option<T>, IEquatable<None<T>>, IEquatable<None>
   {
      /// <summary>
      /// JsonIgnore keeps Newtonsoft serialization from reading this throwing property.
      /// </summary>
      [Newtonsoft.Json.JsonIgnore]
      public override T UnsafeContent => throw new InvalidOperationException("cannot access UnsafeContent of a None");

      public override Option<TResult> Map<TResult>(Func<T, TResult> map) => None.Value;
      public override Option<TResult> MapOptional<TResult>(Func<T, Option<TResult>> map) => None.Value;

      public override T Reduce(T whenNone) => whenNone;
      public override T Reduce(Func<T> whenNone) => whenNone();

      public override T ReduceAllowingNull(T whenNone) => whenNone;
      public override T ReduceAllowingNull(Func<T> whenNone) => whenNone();

      public override Option<T> Pipe(Action<T> whenSome) => this;

      public override Option<T> Pipe(Action<T> whenSome, Action whenNone)
      {
         whenNone();
         return this;
      }

      /// <summary>
      /// The cast uses the implicit T conversion, so the fallback value becomes a Some.
      /// </summary>
      public override Option<T> Fallback(Func<T> whenNone) => (Option<T>)whenNone();
      public override Option<T> Fallback(Func<Option<T>> whenNone) => whenNone();
      public override Option<T> Fallback(T whenNone) => (Option<T>)whenNone;

      public override bool IsNone => true;

      public override bool Equals(object obj)
      {
         if (ReferenceEquals(null, obj))
            return false;

         // Matches None<T> of this same T or the non-generic marker; None<U> for another U is not
         // matched here.
         return obj is None<T> || obj is None;
      }

      public override int GetHashCode() => 0;

      public bool Equals(None<T> other) => true;
      public bool Equals(None other) => true;

      public static bool operator ==(None<T> a, None<T> b) => true;
      public static bool operator ==(None<T> a, Some<T> b) => false;
      public static bool operator !=(None<T> a, Some<T> b) => true;

      public static bool operator ==(Some<T> a, None<T> b) => false;
      public static bool operator !=(Some<T> a, None<T> b) => true;

      public static bool operator !=(None<T> a, None<T> b) => !(a == b);

      public override string ToString() => "None";

      //-----------------------------------------------------

      public override Option<TNew> OfType<TNew>() => None.Value;
   }

   //---------------------------------------------------------

   public sealed class None : IEquatable<None>
   {
      /// <summary>
      /// Shared marker instance; the private constructor keeps it the only one.
      /// </summary>
      public static None Value { get; } = new None();

      private None() { }

      public override string ToString() => "None";

      public override bool Equals(object obj)
      {
         if (ReferenceEquals(null, obj))
            return false;

         // Unlike None<T>.Equals, this accepts a None of any type argument.
         return obj is None || IsGenericNone(obj.GetType());
      }

      /// <summary>
      /// Open generic definitions and non-generic types yield no arguments, so IsGenericNone
      /// rejects them.
      /// </summary>
      private static Type[] GenericTypeArguments(Type t) => t.IsGenericType && !t.IsGenericTypeDefinition ? t.GetGenericArguments() : Type.EmptyTypes;

      private static bool IsGenericNone(Type type)
      {
         var typeArguments = GenericTypeArguments(type);

         // Rebuilds None<X> from the lone argument and compares. None<int> gives None<int>, which
         // matches, while List<int> gives None<int>, which does not.
         return
            typeArguments.Length == 1 && typeof(None<>).MakeGenericType(typeArguments[0]) == type;
      }

      public bool Equals(None other) => true;
      public override int GetHashCode() => 0;
   }
}
