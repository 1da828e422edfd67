/*
 * Adapts delegates to the IExecuteable interfaces so plain functions can run on an
 * IBackgroundWorker. The output variant keeps the last result in Result, whichever Execute path
 * ran it.
 */
using System;

namespace Utilities.Threading
{
   public class ExecuteableWrapper : IExecuteable
   {
      private readonly ExecuteableDelegate mFunction = null;

      public ExecuteableWrapper(ExecuteableDelegate function)
      {
         if (function == null)
         {
            throw new ArgumentNullException(nameof(function));
         }

         mFunction = function;
      }

      public ExecutionOutcome Execute(IBackgroundWorker worker)
      {
         return mFunction.Invoke(worker);
      }
   }

   //---------------------------------------------------------------------------------------------

   public class ExecuteableWithOutputWrapper<TOutput> : IExecuteable<TOutput>
   {
      private readonly ExecuteableWithOutputDelegate<TOutput> mFunction = null;

      public IExecutionResult<TOutput> Result { get; private set; }

      public ExecuteableWithOutputWrapper(ExecuteableWithOutputDelegate<TOutput> function)
      {
         if (function == null)
         {
            throw new ArgumentNullException(nameof(function));
         }

         mFunction = function;

         // Seeds Result with a None outcome, so it is non-null before the first run.
         Result = new ExecutionResult<TOutput>(ExecutionOutcome.None);
      }

      ExecutionOutcome IExecuteable.Execute(IBackgroundWorker worker)
      {
         // Stores the full result, including its output, even though only the outcome is returned
         // through this interface.
         Result = mFunction.Invoke(worker);

         return Result.Outcome;
      }

      public IExecutionResult<TOutput> Execute(IBackgroundWorker worker) => Result = mFunction.Invoke(worker);
   }

   //---------------------------------------------------------------------------------------------

   public class ExecuteableWithInputAndOutputWrapper
   {
   }
}
