/*
 * Extension predicates that test an ExecutionOutcome against a fixed set of values through Any.
 * The cleanup flags decide where FailureOnCleanup falls. By default IsSuccess and
 * IsSuccessOrSkipped count it as success, and IsFailure does not count it as failure.
 */
using System.Linq;

namespace Utilities.Threading {
	public static class ExecutionOutcomeFunctions {
		/// <summary>
		/// Returns false for an empty checkFor list.
		/// </summary>
		public static bool Any(this ExecutionOutcome outcome, params ExecutionOutcome[] checkFor) => checkFor.Any(i => i == outcome);

		public static bool IsFailure(this ExecutionOutcome outcome, bool includeFailureOnCleanup = false) =>
			!includeFailureOnCleanup ? outcome.Any(ExecutionOutcome.Failure) : outcome.Any(ExecutionOutcome.Failure, ExecutionOutcome.FailureOnCleanup);

		public static bool IsCancelled(this ExecutionOutcome outcome) => outcome.Any(ExecutionOutcome.Cancelled);

		public static bool IsFailureOrCancelled(this ExecutionOutcome outcome, bool includeFailureOnCleanup = false) =>
			outcome.IsFailure(includeFailureOnCleanup) || outcome.IsCancelled();

		public static bool IsTimeout(this ExecutionOutcome outcome) => outcome.Any(ExecutionOutcome.Timeout);

		public static bool IsSkipped(this ExecutionOutcome outcome) => outcome.Any(ExecutionOutcome.Skipped);

		public static bool IsSuccess(this ExecutionOutcome outcome, bool allowFailureOnCleanup = true) =>
			!allowFailureOnCleanup ? outcome.Any(ExecutionOutcome.Success) : outcome.Any(ExecutionOutcome.Success, ExecutionOutcome.FailureOnCleanup);

		public static bool IsSuccessOrSkipped(this ExecutionOutcome outcome, bool allowFailureOnCleanup = true) =>
			!allowFailureOnCleanup ? outcome.Any(ExecutionOutcome.Success, ExecutionOutcome.Skipped) : outcome.Any(ExecutionOutcome.Success, ExecutionOutcome.Skipped, ExecutionOutcome.FailureOnCleanup);
	}
}
