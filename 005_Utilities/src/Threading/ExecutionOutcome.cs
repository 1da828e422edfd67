namespace Utilities.Threading
{
   /// <summary>
   /// How an execution ended (or that it has not ended yet).
   /// </summary>
   public enum ExecutionOutcome
   {
      None,
      Success,
      Failure,
      FailureOnCleanup,
      Cancelled,
      Timeout,
      Skipped,
      Aborted,
      Undefined,
      NotYetStarted,
      PreExecuteConditionFailed,
      Succeeded,
      Completed,
      Failed,
      ExecutedWithException,
      UnHandledError,
      UserCanceled
   }
}
