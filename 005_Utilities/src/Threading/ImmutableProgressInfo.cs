using System.Collections.Immutable;
using Utilities.IO.Logging;

namespace Utilities.Threading;

/// <summary>Immutable progress information. All methods create a new copy with the participating data modified. <see cref="MutableProgressInfo"/> provides comparable function for mutable contexts.</summary>
public readonly struct ImmutableProgressInfo : IEquatable<ImmutableProgressInfo>
{
	/// <summary>A percentage value calculated from <see cref="Indicators"/>[0]</summary>
	public int Percent => Indicators.Count > 0 ? Indicators[0].Percent : 0;

	/// <summary>
	/// An empty optional, passed when no exception is given, so the stored exception is kept rather
	/// than cleared.
	/// </summary>
	private static readonly OptionalValueStruct<Exception?> exceptionDefault = new();

	/// <summary>Maximum number of sub process levels in <see cref="LogEntries"/> and <see cref="Indicators"/></summary>
	public int MaxDepth { get; }

	/// <summary>The level at which the next progress indicator should go</summary>
	public int Depth { get; }

	/// <summary>The level at which updates should happen</summary>
	public int Level { get; }

	/// <summary>Cumulative text describing the progress of the root function</summary>
	public ImmutableList<ProgressLogEntry> LogEntries { get; }

	/// <summary>Indicator information with each item in the collection representing a parallel concurrent process with its own bounded scope</summary>
	public ImmutableList<ProgressIndicators> Indicators { get; }

	/// <summary>Creates a new instance with preallocated space for <paramref name="maxDepth"/> levels and sets both <see cref="Depth"/> and <see cref="Level"/> to that value</summary>
	public ImmutableProgressInfo(int maxDepth, int depth, int level)
	{
		MaxDepth		= maxDepth;
		// Depth may equal MaxDepth, which points one past the last slot, e.g. maxDepth 3 allows
		// depth 3.
		Depth			= Math.Min(MaxDepth, depth);
		// Level must index a slot, so it is capped at MaxDepth - 1; maxDepth 3 and level 5 give
		// level 2.
		Level			= Math.Min(MaxDepth - 1, level);
		LogEntries		= ImmutableList<ProgressLogEntry>.Empty;
		Indicators		= ImmutableList<ProgressIndicators>.Empty;
		// One empty log entry and indicator per level, so every index below MaxDepth can be set
		// with SetItem later.
		for (int i = 0; i < MaxDepth; i++)
		{
			LogEntries	= LogEntries.Add(new ProgressLogEntry());
			Indicators	= Indicators.Add(new ProgressIndicators());
		}
	}

	/// <summary>Copy constructor which modifies an existing record for the specific level</summary>
	public ImmutableProgressInfo(ImmutableProgressInfo src, ForceParameterNames fpn = ForceParameterNames.Value, OptionalValueStruct<int> level = default, OptionalValueStruct<LogSeverity> logLevel = default, OptionalValueStruct<Exception?> exception = default, OptionalValueStruct<bool> appendToLog = default, OptionalValueStruct<int> depth = default)
	{
		MaxDepth		= src.MaxDepth;
		Depth			= depth.Reduce(src.Depth);
		Level			= level.Reduce(src.Level);
		Indicators		= src.Indicators;
		// Reads the entry at the new Level, so a level passed in here also picks which entry the
		// log settings change.
		ProgressLogEntry old = src.LogEntries[Level];
		LogEntries		= src.LogEntries.SetItem(Level, old with
							{	LogLevel		= logLevel.Reduce(old.LogLevel)
							,	Exception		= exception.ReduceAllowingNull(old.Exception)
							,	AppendToLog		= appendToLog.Reduce(old.AppendToLog)
							});
	}

	/// <summary>Copy constructor which modifies an existing record for the specific level</summary>
	public ImmutableProgressInfo(ImmutableProgressInfo src, int level, ForceParameterNames fpn = ForceParameterNames.Value, OptionalValueStruct<ProgressIndicators> indicators = default, OptionalValueStruct<ProgressLogEntry> logEntry = default)
	{
		MaxDepth		= src.MaxDepth;
		Depth			= src.Depth;
		Level			= src.Level;
		// Only the given level is replaced; the other levels keep their snapshots.
		Indicators		= indicators.HasValue	? Indicators = src.Indicators.SetItem(level, indicators.Value)	: src.Indicators;
		LogEntries		= logEntry.HasValue		? LogEntries = src.LogEntries.SetItem(level, logEntry.Value)	: src.LogEntries;
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Major Code Smell", "S107:Methods should not have too many parameters", Justification = "Makes updating easier")]
	public ImmutableProgressInfo UpdateProgress(IProgressReportProducer? worker, int level, LogSeverity logLevel, bool appendToLog, Exception? exception = null)
	{
		// A null exception turns into an empty optional, which keeps the stored exception; the
		// only way to clear it is the copy constructor with an explicit null.
		ImmutableProgressInfo updated = new(this, appendToLog: appendToLog, logLevel: logLevel, level:level, exception: exception is null ? exceptionDefault : exception);
		// The worker gets the new snapshot, not this one, so it sees the change it is told about.
		if (worker is not null && worker.ReportsProgress)
			worker.ReportProgress(updated.Percent, updated);
		return updated;
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Minor Code Smell", "S2274:Enable \"Count()\" when invoked on a collection instead of calling \"Any()\"", Justification = "Looks nicer for generate Progress classes")]
	public ImmutableProgressInfo UpdateProgress(IProgressReportProducer? worker, int level, bool append) => UpdateProgress(worker, level, LogSeverity.Info, append);

	/// <summary>Initialize the function indicators</summary>
	public ImmutableProgressInfo Init(int level, int count, string description, string logMessage) => new(this,
		level,
		indicators: new ProgressIndicators(null, Count: count, default, default, default, default, default, Description: description),
		logEntry: new ProgressLogEntry(Message: logMessage)
	);

	/// <summary>Step the indicator by <paramref name="amount"/></summary>
	public ImmutableProgressInfo StepBy(int level, int amount = 1, string? message = null, bool incSuccesses = false) => new
	(	this, level,
		indicators: Indicators[level].Step(amount, incSuccesses: incSuccesses),
		logEntry: message is null									// So we can Make OptionalValueStruct do its thing, we need the type to be explicit
			? new OptionalValueStruct<ProgressLogEntry>()
			: new OptionalValueStruct<ProgressLogEntry>(LogEntries[level] with { Message = message })
	);

	/// <summary>Finalize this progress indicator</summary>
	public ImmutableProgressInfo Done(int level, string text) => new
	(	this, level,
		indicators: Indicators[level].Done(),
		logEntry: LogEntries[level] with { Message = text }
	);

	public ImmutableProgressInfo Cancel(int level, string text) => new
	(	this, level,
		indicators: Indicators[level].Cancel(),
		logEntry: LogEntries[level] with { Message = text }
	);

	public ImmutableProgressInfo Failure(int level, string text) => new
	(	this, level,
		indicators: Indicators[level].Failure(),
		logEntry: LogEntries[level] with { Message = text }
	);

	/// <summary>Sets just the message for the current logentry</summary>
	public ImmutableProgressInfo SetMessage(int level, string text) => new
	(	this, level,
		logEntry: LogEntries[level] with { Message = text }
	);

	/// <summary>
	/// The struct is boxed when passed as object, so the type check unboxes it before comparing
	/// fields.
	/// </summary>
	public override bool Equals(object? obj) => obj is not null && obj is ImmutableProgressInfo p && Equals(p);

	public bool Equals(ImmutableProgressInfo other)
	{
		bool ret = MaxDepth == other.MaxDepth
				&& Depth == other.Depth && Level == other.Level
				&& LogEntries.Count == other.LogEntries.Count	// Not really needed, since it should be the same as MaxDepth, but better safe than sorry
				&& Indicators.Count == other.Indicators.Count;	// Not really needed, since it should be the same as MaxDepth, but better safe than sorry
		// Compares item by item, since list equality would compare references only.
		for (int i = 0; ret && i < LogEntries.Count; i++)
			if (!LogEntries[i].Equals(other.LogEntries[i]))
				ret = false;
		for (int i = 0; ret && i < Indicators.Count; i++)
			if (!Indicators[i].Equals(other.Indicators[i]))
				ret = false;
		return ret;
	}

	/// <summary>
	/// Uses only the list size, which is MaxDepth when built by the first constructor; equal values
	/// then always hash alike, at the cost of many collisions.
	/// </summary>
	public override int GetHashCode() => Indicators.Count;

	public static bool operator ==(ImmutableProgressInfo left, ImmutableProgressInfo right) => left.Equals(right);

	public static bool operator !=(ImmutableProgressInfo left, ImmutableProgressInfo right) => !(left == right);
}
