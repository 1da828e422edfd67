/*
 * Work that runs against an IBackgroundWorker, as a delegate or an interface. The plain forms end
 * with an ExecutionOutcome, the generic forms with an IExecutionResult<TOutput>.
 */
namespace Utilities.Threading
{
   public delegate ExecutionOutcome ExecuteableDelegate(IBackgroundWorker worker);

   public delegate IExecutionResult<TOutput> ExecuteableWithOutputDelegate<TOutput>(IBackgroundWorker worker);

   public interface IExecuteable
   {
      ExecutionOutcome Execute(IBackgroundWorker worker);
   }

   public interface IExecuteable<TOutput> : IExecuteable
   {
      new IExecutionResult<TOutput> Execute(IBackgroundWorker worker);
   }
}
