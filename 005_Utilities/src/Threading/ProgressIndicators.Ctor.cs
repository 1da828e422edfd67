/*
 * Builds a progress snapshot from an optional source. Each value takes the given argument if there
 * is one, else the source's value, else a default: zero, Running or an empty description.
 */
namespace Utilities.Threading;

public readonly partial struct ProgressIndicators
{
	/// <summary>Copies <paramref name="src"/> (or starts empty) and replaces each value that is given</summary>
	public ProgressIndicators(ProgressIndicators? src, int? Count = null, int? Position = null, int? Successes = null, int? Failures = null, int? Skipped = null, ProgressStage? Stage = null, string? Description = null)
	{
		// Example: src with Count 10 and Position 3, called with Position 4, yields Count 10 and
		// Position 4. With src null and no arguments, every count is 0.
		this.Count			= Count			?? src?.Count		?? 0;
		this.Position		= Position		?? src?.Position	?? 0;
		this.Successes		= Successes		?? src?.Successes	?? 0;
		this.Failures		= Failures		?? src?.Failures	?? 0;
		this.Skipped		= Skipped		?? src?.Skipped		?? 0;
		this.Stage			= Stage			?? src?.Stage		?? ProgressStage.Running;
		this.Description	= Description	?? src?.Description	?? "";
	}
}
