/*
 * Bridges Task-based code and the result types in both directions. Tasks are converted by a
 * continuation that checks cancellation first, then faults, then success, so a task's exceptions
 * become a Failure instead of propagating; the synchronous ToResult variants block on that
 * continuation. Results convert back into already completed tasks whose state mirrors the result's
 * outcome.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Utilities.Optional.Results
{
   public static class ResultTaskExtensions
   {
      public static Task<Result> ToResultAsync(this Task task)
      {
         if (task is null)
            throw new ArgumentNullException(nameof(task));

         // IsCanceled is tested before IsFaulted. A faulted task's AggregateException is unwrapped
         // to its InnerExceptions, so the Failure lists each original exception; two exceptions
         // from Task.WhenAll become a two-element failure.
         return task.ContinueWith<Result>(
            (finishedTask) =>
            {
               if (finishedTask.IsCanceled)
                  return new Cancellation();

               if (finishedTask.IsFaulted)
                  return Failure.Create(finishedTask.Exception.InnerExceptions);

               return Success.Instance;
            });
      }

      /// <summary>
      /// Blocks the calling thread until the task and its continuation finish; faults have already
      /// been turned into a Failure by the continuation, so reading Result here returns a result
      /// for them.
      /// </summary>
      public static Result ToResult(this Task task)
      {
         if (task is null)
            throw new ArgumentNullException(nameof(task));

         return task
            .ToResultAsync()
            .Result;
      }

      public static Task<Result<T>> ToResultAsync<T>(this Task<T> task)
      {
         if (task is null)
            throw new ArgumentNullException(nameof(task));

         return task.ContinueWith(
            (finishedTask) =>
            {
               if (finishedTask.IsCanceled)
                  return (Result<T>) new Cancellation<T>();

               if (finishedTask.IsFaulted)
                  return (Result<T>) new Failure<T>(finishedTask.Exception.InnerExceptions);

               // Reading Result here neither blocks nor throws, because the task has already
               // completed without cancellation or fault.
               return (Result<T>) Success.Create(finishedTask.Result);
            });
      }

      public static Result<T> ToResult<T>(this Task<T> task)
      {
         if (task is null)
            throw new ArgumentNullException(nameof(task));

         return task
            .ToResultAsync()
            .Result;
      }

      /// <summary>
      /// Success becomes a completed task holding the value, cancellation becomes a cancelled task
      /// with no token, and failure becomes a faulted task carrying only the first exception, so
      /// any further exceptions are not passed on. Any other outcome throws NotSupportedException.
      /// </summary>
      public static Task<T> ToTask<T>(this Result<T> result)
      {
         if (result is null)
            throw new ArgumentNullException(nameof(result));

         return result.MapAndReduce(
            value => Task.FromResult(value),
            error =>
            {
               switch (error.Outcome)
               {
                  case Threading.ExecutionOutcome.Cancelled:
                     return Task.FromCanceled<T>(CancellationToken.None);

                  case Threading.ExecutionOutcome.Failure:
                     return Task.FromException<T>(error.Exceptions.First());

                  default:
                     throw new NotSupportedException();
               }
            });
      }

      public static Task ToTask(this Result result)
      {
         if (result is null)
            throw new ArgumentNullException(nameof(result));

         // Mapping to Task.CompletedTask turns the result into a Result<Task>, so Reduce either
         // keeps that task or builds one from the non-success outcome, following the same rules as
         // the typed overload.
         return result.Map(() => Task.CompletedTask)
            .Reduce((error) =>
               {
                  switch (error.Outcome)
                  {
                     case Threading.ExecutionOutcome.Cancelled:
                        return Task.FromCanceled(CancellationToken.None);

                     case Threading.ExecutionOutcome.Failure:
                        return Task.FromException(error.Exceptions.First());

                     default:
                        throw new NotSupportedException();
                  }
               });
      }
   }
}
