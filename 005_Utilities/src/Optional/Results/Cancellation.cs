/*
 * Represents a cancelled operation in both the untyped and the typed result hierarchies. Each
 * instance carries a fresh OperationCanceledException in the exception list inherited from
 * NonSuccess. Every mapping returns a new cancellation of the target type without calling the
 * supplied delegate, so a cancellation passes through a chain of Map calls unchanged.
 */
using System;
using Utilities.Collections;
using Utilities.Strings;
using Utilities.Threading;

namespace Utilities.Optional.Results
{
   public sealed class Cancellation : NonSuccess, IEquatable<Cancellation>
   {
      public override ExecutionOutcome Outcome => ExecutionOutcome.Cancelled;

      public Cancellation() : base(new OperationCanceledException())
      {
      }

      /// <summary>
      /// The delegate is ignored, and a cancelled result stays cancelled whatever type it is mapped
      /// to.
      /// </summary>
      public override Result<TOutput> Map<TOutput>(Func<TOutput> map) => new Cancellation<TOutput>();
      public override Result Map(Action map) => new Cancellation();
      public override Result<TOutput> MapResult<TOutput>(Func<Result<TOutput>> map) => new Cancellation<TOutput>();
      /// <summary>
      /// Requires the exact Cancellation type before the base class compares exception lists, so a
      /// Failure holding the same exceptions is never equal.
      /// </summary>
      public override bool Equals(object obj) => (obj is null) ? false : (obj is Cancellation other && Equals(other));
      public bool Equals(Cancellation other) => base.Equals(other);
      public override int GetHashCode() => base.GetHashCode();
      public override string ToString() => nameof(Cancellation);
   }

   public sealed class Cancellation<T> : NonSuccess<T>, IEquatable<Cancellation<T>>
   {
      public override ExecutionOutcome Outcome => ExecutionOutcome.Cancelled;

      public Cancellation() : base(new OperationCanceledException())
      {
      }

      public override Result<TOutput> Map<TOutput>(Func<T, TOutput> map) => new Cancellation<TOutput>();
      public override Result<TOutput> MapResult<TOutput>(Func<T, Result<TOutput>> map) => new Cancellation<TOutput>();
      public override Result Map(Action map) => new Cancellation();
      public override bool Equals(object obj) => (obj is null) ? false : (obj is Cancellation<T> other && Equals(other));
      public bool Equals(Cancellation<T> other) => base.Equals(other);
      public override int GetHashCode() => base.GetHashCode();
      public override string ToString() => nameof(Cancellation);
   }
}
