/*
 * Turns the completion of a Task<T> into an Option, with cancellation and faults becoming None and
 * success becoming Some of the result.
 */
using System;
using System.Threading.Tasks;

namespace Utilities.Optional
{
   public static class OptionalTaskExtensions
   {
      public static Task<Option<T>> ToOptionAsync<T>(this Task<T> task)
      {
         if (task == null)
         {
            throw new ArgumentNullException(nameof(task));
         }

         // The continuation runs whatever the task's final state. Faults are reported as None, so
         // the exception is not rethrown to the caller.
         return
            task.ContinueWith<Option<T>>(
               finishedTask =>
               {
                  if (finishedTask.IsCanceled)
                  {
                     return None.Value;
                  }
                  else if (finishedTask.IsFaulted)
                  {
                     return None.Value;
                  }
                  else
                  {
                     return new Some<T>(finishedTask.Result);
                  }
               }
            );
      }

      public static Option<T> ToOption<T>(this Task<T> task)
      {
         if (task == null)
         {
            throw new ArgumentNullException(nameof(task));
         }

         // Blocks the calling thread until the continuation finishes.
         return ToOptionAsync(task).Result;
      }
   }
}
