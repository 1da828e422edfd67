/*
 * Common base for results that did not succeed, shared by cancellations and failures in both the
 * untyped and the typed result hierarchies. It turns every accepted exception input into one
 * ImmutableListWithValueSemantics, which then drives equality, hashing and ToString. Success
 * callbacks are skipped, while a non-success callback runs once and the same instance is returned,
 * so Pipe calls can be chained. In the typed form Reduce yields the fallback and ToOption yields
 * None.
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
   public abstract class NonSuccess : Result
   {
      /// <summary>
      /// Default comparer for Exception, which falls back to Exception.Equals, reference equality
      /// unless an exception type overrides it; every list built here uses it.
      /// </summary>
      private static readonly EqualityComparer<Exception> ExceptionEqualityComparer = EqualityComparer<Exception>.Default;

      public ImmutableListWithValueSemantics<Exception> Exceptions { get; }

      /// <summary>
      /// Wraps a single exception as a one-element list.
      /// </summary>
      protected NonSuccess(Exception exception)
      {
         Exceptions = new ImmutableListWithValueSemantics<Exception>(
            ImmutableArray<Exception>.Empty.Add(exception),
            ExceptionEqualityComparer
         );
      }

      /// <summary>
      /// ToImmutableArray takes a snapshot, so later changes to the source sequence do not reach
      /// this result.
      /// </summary>
      protected NonSuccess(IEnumerable<Exception> exceptions)
      {
         Exceptions = new ImmutableListWithValueSemantics<Exception>(
            exceptions.ToImmutableArray(),
            ExceptionEqualityComparer
         );
      }

      protected NonSuccess(IImmutableList<Exception> exceptions)
      {
         Exceptions = new ImmutableListWithValueSemantics<Exception>(
            exceptions,
            ExceptionEqualityComparer
         );
      }

      /// <summary>
      /// An already wrapped list is kept as it is, including whatever comparer it was built with.
      /// </summary>
      protected NonSuccess(ImmutableListWithValueSemantics<Exception> exceptions)
      {
         Exceptions = exceptions;
      }

      public override Result Pipe(Action whenSuccess) => this;

      /// <summary>
      /// The non-success callback runs before this instance is returned, letting callers react and
      /// keep chaining.
      /// </summary>
      public override Result Pipe(Action whenSuccess, Action<NonSuccess> whenNonSuccess)
      {
         whenNonSuccess(this);

         return this;
      }

      /// <summary>
      /// Accepts any NonSuccess with an equal exception list; Cancellation and Failure override
      /// this and also demand their own exact type.
      /// </summary>
      public override bool Equals(object obj)
         => (obj is null) ?
            false :
            (obj is NonSuccess other && Equals(other));

      protected bool Equals(NonSuccess other) => Exceptions.Equals(other.Exceptions);

      public override int GetHashCode() => Exceptions.GetHashCode();

      public override string ToString()
         => nameof(NonSuccess) +
            "(" +
            string.Join("; ", Exceptions.Select(i => i.GetType().Name + ": " + i.Message)) +
            ")";
   }

   public abstract class NonSuccess<T> : Result<T>
   {
      private static readonly EqualityComparer<Exception> ExceptionEqualityComparer = EqualityComparer<Exception>.Default;

      public ImmutableListWithValueSemantics<Exception> Exceptions { get; }

      protected NonSuccess(Exception exception)
      {
         Exceptions = new ImmutableListWithValueSemantics<Exception>(
            ImmutableArray<Exception>.Empty.Add(exception),
            ExceptionEqualityComparer
         );
      }

      protected NonSuccess(IEnumerable<Exception> exceptions)
      {
         Exceptions = new ImmutableListWithValueSemantics<Exception>(
            exceptions.ToImmutableArray(),
            ExceptionEqualityComparer
         );
      }

      protected NonSuccess(IImmutableList<Exception> exceptions)
      {
         Exceptions = new ImmutableListWithValueSemantics<Exception>(
            exceptions,
            ExceptionEqualityComparer
         );
      }

      protected NonSuccess(ImmutableListWithValueSemantics<Exception> exceptions)
      {
         Exceptions = exceptions;
      }

      /// <summary>
      /// The fallback is returned unchanged because there is no content to read.
      /// </summary>
      public override T Reduce(T whenNonSuccess) => whenNonSuccess;
      public override T Reduce(Func<NonSuccess<T>, T> whenNonSuccess) => whenNonSuccess(this);
      public override Result<T> Pipe(Action<T> whenSuccess) => this;

      public override Result<T> Pipe(Action<T> whenSuccess, Action<NonSuccess<T>> whenNonSuccess)
      {
         whenNonSuccess(this);

         return this;
      }

      /// <summary>
      /// A non-success has no value, so converting it to an option always gives None.
      /// </summary>
      public override Option<T> ToOption() => None.Value;

      public override bool Equals(object obj)
         => (obj is null) ?
            false :
            (obj is NonSuccess<T> other && Equals(other));

      protected bool Equals(NonSuccess<T> other) => Exceptions.Equals(other.Exceptions);

      public override int GetHashCode() => Exceptions.GetHashCode();

      public override string ToString()
         => nameof(NonSuccess) +
            "(" +
            string.Join("; ", Exceptions.Select(i => i.GetType().Name + ": " + i.Message)) +
            ")";
   }
}
