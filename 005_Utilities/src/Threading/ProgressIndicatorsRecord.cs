namespace Utilities.Threading;

/// <summary>Contains methods to manipulate indicators while preserving cancelations and failures</summary>
public record ProgressIndicatorsRecord(int Count, int Position, int Successes, int Failures, int Skipped, ProgressStage Stage = ProgressStage.Running, string Description = "") : IProgressIndicators
{
	/// <summary>A percentage value calculated from <see cref="Position"/> and <see cref="Count"/></summary>
	public int Percent => Count == 0 ? 0 : Position * 100 / Count;

	/// <summary>Creates copy of the data with <see cref="Position"/> modified</summary>
	public ProgressIndicatorsRecord Step(int amount = 1, ForceParameterNames fpn = ForceParameterNames.Value, bool incSuccesses = false, bool incFailures = false, bool incSkipped = false)
		=>	this with
			{	Position	= Position	+ amount									// Using with lets us copy the record rather than modify it
			,	Successes	= incSuccesses	? Successes	+ amount : Successes
			,	Failures	= incFailures	? Failures	+ amount : Failures
			,	Skipped		= incSkipped	? Skipped	+ amount : Skipped
			};

	/// <summary>Makes a copy with position = count</summary>
	public ProgressIndicatorsRecord Done() => this with { Position = Count, Stage = ProgressStage.Finished };

	/// <summary>
	/// Unlike Done, Position stays where it was; only the stage is set to Finished.
	/// </summary>
	public ProgressIndicatorsRecord Failure() => this with { Stage = ProgressStage.Finished };

	/// <summary>
	/// The counts stay as they are; only the stage becomes Canceled.
	/// </summary>
	public ProgressIndicatorsRecord Cancel() => this with { Stage = ProgressStage.Canceled };
}
