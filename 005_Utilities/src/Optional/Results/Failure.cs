/*
 * Represents a failed operation carrying one or more exceptions, in untyped and typed forms.
 * Constructors and Create factories accept a single exception or several list shapes and hand them
 * to NonSuccess, which stores them as an ImmutableListWithValueSemantics. Mapping never invokes
 * the delegate: it builds a failure of the target type from the same Exceptions list, so the
 * original errors travel unchanged through Map and MapResult calls. Implicit conversions let an
 * Exception, or an untyped Failure, stand where a typed failure is expected.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Utilities.Collections;
using Utilities.Strings;
using Utilities.Threading;

namespace Utilities.Optional.Results
{
   public sealed class Failure : NonSuccess, IEquatable<Failure>
   {
      public override ExecutionOutcome Outcome => ExecutionOutcome.Failure;

      public Failure(Exception exception) : base(exception)
      {
      }

      public Failure(IEnumerable<Exception> exceptions) : base(exceptions)
      {
      }

      public Failure(IImmutableList<Exception> exceptions) : base(exceptions)
      {
      }

      public Failure(ImmutableListWithValueSemantics<Exception> exceptions) : base(exceptions)
      {
      }

      public static Failure Create(Exception exception) => new Failure(exception);
      public static Failure Create(IEnumerable<Exception> exceptions) => new Failure(exceptions);
      public static Failure Create(IImmutableList<Exception> exceptions) => new Failure(exceptions);
      public static Failure Create(ImmutableListWithValueSemantics<Exception> exceptions) => new Failure(exceptions);

      public override Result<TOutput> Map<TOutput>(Func<TOutput> map) => new Failure<TOutput>(Exceptions);

      public override Result<TOutput> MapResult<TOutput>(Func<Result<TOutput>> map) => new Failure<TOutput>(Exceptions);

      /// <summary>
      /// An untyped failure mapped by an action is returned as the same object, since nothing about
      /// it changes.
      /// </summary>
      public override Result Map(Action map) => this;

      public override bool Equals(object obj) => (obj is null) ? false : (obj is Failure other && Equals(other));
      public bool Equals(Failure other) => base.Equals(other);

      public override int GetHashCode() => base.GetHashCode();

      /// <summary>
      /// Lists each exception as type name and message, separated by semicolons; a single
      /// InvalidOperationException with message "bad" prints Failure(InvalidOperationException:
      /// bad).
      /// </summary>
      public override string ToString()
         => nameof(Failure) +
            "(" +
            string.Join("; ", Exceptions.Select(i => i.GetType().Name + ": " + i.Message)) +
            ")";

      public static implicit operator Failure(Exception exception) => new Failure(exception);
   }

   public sealed class Failure<T> : NonSuccess<T>, IEquatable<Failure<T>>
   {
      public override ExecutionOutcome Outcome => ExecutionOutcome.Failure;

      public Failure(Exception exception) : base(exception)
      {
      }

      public Failure(IEnumerable<Exception> exceptions) : base(exceptions)
      {
      }

      public Failure(IImmutableList<Exception> exceptions) : base(exceptions)
      {
      }

      public Failure(ImmutableListWithValueSemantics<Exception> exceptions) : base(exceptions)
      {
      }

      public override Result<TOutput> Map<TOutput>(Func<T, TOutput> map) => new Failure<TOutput>(Exceptions);

      public override Result<TOutput> MapResult<TOutput>(Func<T, Result<TOutput>> map) => new Failure<TOutput>(Exceptions);

      /// <summary>
      /// Drops the type parameter but keeps the same exception list.
      /// </summary>
      public override Result Map(Action map) => new Failure(Exceptions);

      public override bool Equals(object obj) => (obj is null) ? false : (obj is Failure<T> other && Equals(other));
      public bool Equals(Failure<T> other) => base.Equals(other);

      public override int GetHashCode() => base.GetHashCode();

      public override string ToString()
         => nameof(Failure) +
            "(" +
            string.Join("; ", Exceptions.Select(i => i.GetType().Name + ": " + i.Message)) +
            ")";

      /// <summary>
      /// Retypes an untyped failure by sharing its exception list, so a failure created before the
      /// result type is known can be returned as Failure&lt;T&gt;.
      /// </summary>
      public static implicit operator Failure<T>(Failure failure) => new Failure<T>(failure.Exceptions);
      public static implicit operator Failure<T>(Exception exception) => new Failure<T>(exception);
   }
}
