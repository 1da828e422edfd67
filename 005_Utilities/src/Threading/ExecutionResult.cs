/*
 * Defines immutable result records that carry an outcome, description and exception. They come in
 * an untyped form, whose output is an object, and a typed form. The typed record also satisfies
 * the untyped interface, so code that knows only IExecutionResult can read its output as an
 * object.
 */
using System;

namespace Utilities.Threading
{
   public interface IExecutionResultBase
   {
      ExecutionOutcome Outcome { get; }

      string Description { get; }

      Exception Exception { get; }
   }

   public record ExecutionResultBase(ExecutionOutcome Outcome, string Description = "", Exception Exception = null) : IExecutionResultBase;

   public interface IExecutionResult : IExecutionResultBase
   {
      object Output { get; }
   }

   public record ExecutionResult : ExecutionResultBase, IExecutionResult
   {
      public object Output { get; init; }

      public ExecutionResult(ExecutionOutcome outcome, string description = "", Exception exception = null, object output = null)
         : base(outcome, description, exception)
      {
         Output = output;
      }
   }

   public interface IExecutionResult<out TOutput> : IExecutionResult
   {
      /// <summary>
      /// Hides the object Output with a typed one, and the out variance lets
      /// IExecutionResult&lt;Derived&gt; be used as IExecutionResult&lt;Base&gt;.
      /// </summary>
      new TOutput Output { get; }
   }

   public record ExecutionResult<TOutput> : ExecutionResultBase, IExecutionResult<TOutput>
   {
      public TOutput Output { get; init; }

      /// <summary>
      /// Explicit implementation that boxes the typed output for untyped consumers.
      /// </summary>
      object IExecutionResult.Output => Output;

      public ExecutionResult(ExecutionOutcome outcome, string description = "", Exception exception = null, TOutput output = default)
         : base(outcome, description, exception)
      {
         Output = output;
      }
   }

   public static class ExecutionResultFunctions
   {
      public static ExecutionResult<TOutput> SetOutput<TOutput>(this IExecutionResult<TOutput> result, TOutput output)
      {
         if (result is null)
            throw new ArgumentNullException(nameof(result));

         // Builds a new record and leaves the original unchanged. Outcome, description and
         // exception are copied, and only the output is replaced.
         return new ExecutionResult<TOutput>(result.Outcome, result.Description, result.Exception, output);
      }
   }
}
