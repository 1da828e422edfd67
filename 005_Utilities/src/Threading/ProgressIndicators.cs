/*
 * Holds one level's progress counts, stage and description as an immutable value. Step, Done,
 * Failure and Cancel each return a copy built from this instance with selected values replaced,
 * and equality compares every stored field.
 */
namespace Utilities.Threading;

/// <summary>Contains methods to manipulate indicators while preserving cancelations and failures</summary>
public readonly partial struct ProgressIndicators : IProgressIndicators, IEquatable<ProgressIndicators>
{
	/// <summary>
	/// The total that Position is measured against; Percent returns 0 when it is 0.
	/// </summary>
	public int Count { get; }

	public int Position { get; }

	public int Successes { get; }

	public int Failures { get; }

	public int Skipped { get; }

	/// <summary>A percentage value calculated from <see cref="Position"/> and <see cref="Count"/></summary>
	public int Percent => Count == 0 ? 0 : Position * 100 / Count;

	public ProgressStage Stage { get; }

	public string Description { get; }

	/// <summary>Creates copy of the data with <see cref="Position"/> modified</summary>
	public ProgressIndicators Step(int amount = 1, ForceParameterNames fpn = ForceParameterNames.Value, bool incSuccesses = false, bool incFailures = false, bool incSkipped = false)
		=>	new
			(	this, null
			,	Position	+ amount
			,	incSuccesses	? Successes	+ amount : Successes
			,	incFailures	? Failures	+ amount : Failures
			,	incSkipped	? Skipped	+ amount : Skipped
			,	null, null
			);

	/// <summary>Makes a copy with position = count</summary>
	public ProgressIndicators Done() => new(this, null, Count, null, null, null, ProgressStage.Finished, null);

	/// <summary>
	/// Passes the same ProgressStage.Finished as Done, but without Done's Count argument for the
	/// position.
	/// </summary>
	public ProgressIndicators Failure() => new(this, null, null, null, null, null, ProgressStage.Finished, null);

	/// <summary>
	/// Passes ProgressStage.Canceled with no Count argument for the position, unlike Done.
	/// </summary>
	public ProgressIndicators Cancel() => new(this, null, null, null, null, null, ProgressStage.Canceled, null);

	public override bool Equals(object? obj) => obj is ProgressIndicators p && Equals(p);

	/// <summary>
	/// Percent is derived from Count and Position, so it needs no separate check.
	/// </summary>
	public bool Equals(ProgressIndicators other)
		=>	Count == other.Count && Position == other.Position && Successes == other.Successes && Failures == other.Failures
		&&	Skipped == other.Skipped && Stage == other.Stage && Description == other.Description;

	/// <summary>
	/// Hashes the same seven values Equals compares, so equal instances hash alike.
	/// </summary>
	public override int GetHashCode() => (Count, Position, Successes, Failures, Skipped, Stage, Description).GetHashCode();

	public static bool operator ==(ProgressIndicators lhs, ProgressIndicators rhs) => lhs.Equals(rhs);

	public static bool operator !=(ProgressIndicators lhs, ProgressIndicators rhs) => !lhs.Equals(rhs);
}
