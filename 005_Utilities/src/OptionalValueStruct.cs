using System;
using Utilities.Optional;

namespace Utilities
{
   /// <summary>
   /// A value that may be absent, without allocation: the default instance holds no value.
   /// Used for optional parameters where null is a valid value.
   /// </summary>
   public readonly struct OptionalValueStruct<T>
   {
      private readonly T mValue;

      public bool HasValue { get; }

      /// <summary>Throws InvalidOperationException when there is no value.</summary>
      public T Value => HasValue ? mValue : throw new InvalidOperationException("OptionalValueStruct has no value");

      public OptionalValueStruct(T value)
      {
         mValue = value;
         HasValue = true;
      }

      /// <summary>The value, or <paramref name="whenNone"/>; a held value of null gives <paramref name="whenNone"/>.</summary>
      public T Reduce(T whenNone) => HasValue && mValue is not null ? mValue : whenNone;

      /// <summary>The value, or what <paramref name="whenNone"/> gives when there is none (called only then).</summary>
      public T Reduce(Func<T> whenNone) => HasValue && mValue is not null ? mValue : whenNone();

      /// <summary>The value even when it is null, or <paramref name="whenNone"/> when there is none.</summary>
      public T ReduceAllowingNull(T whenNone) => HasValue ? mValue : whenNone;

      public TResult MapAndReduce<TResult>(Func<T, TResult> map, TResult whenNone) => HasValue ? map(mValue) : whenNone;

      public Option<T> ToOption() => HasValue ? new Some<T>(mValue) : None.Value;

      public static implicit operator OptionalValueStruct<T>(T value) => new(value);

      public override string ToString() => HasValue ? mValue?.ToString() ?? "" : "";
   }
}
