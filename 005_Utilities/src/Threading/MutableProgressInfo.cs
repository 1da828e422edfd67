using System.Collections.Immutable;
using Utilities.IO.Logging;

namespace Utilities.Threading;

/// <summary>Wrapper for <see cref="ImmutableProgressInfo"/> which allows progress indicators to be modified</summary>
public class MutableProgressInfo : ICloneable
{
	/// <summary>Current immutable state</summary>
	private ImmutableProgressInfo info;

	/// <summary>A percentage value calculated from <see cref="Indicators"/>[0]</summary>
	public int Percent => info.Percent;

	private static readonly OptionalValueStruct<Exception?> exceptionDefault = new();

	/// <summary>Maximum number of sub process levels in <see cref="LogEntries"/> and <see cref="Indicators"/></summary>
	public int MaxDepth => info.MaxDepth;

	/// <summary>The level at which the next progress indicator should go</summary>
	public int Depth
	{
		get => info.Depth;
		// Each setter swaps in a new snapshot, so readers holding the old one never see it change.
		set => info = new(info, depth: value);
	}

	/// <summary>The level at which updates should happen</summary>
	public int Level
	{
		get => info.Level;
		// A new Level is not capped to MaxDepth here, so a later read of LogEntries at that index
		// can throw.
		set => info = new(info, level: value);
	}

	/// <summary>Cumulative text describing the progress of the root function</summary>
	public ImmutableList<ProgressLogEntry> LogEntries => info.LogEntries;

	/// <summary>Indicator information with each item in the collection representing a parallel concurrent process with its own bounded scope</summary>
	public ImmutableList<ProgressIndicators> Indicators => info.Indicators;

	/// <summary>Constructor</summary>
	/// <param name="maxDepth">Maximum number of parallel indicators, logging text entries to be accommodated</param>
	public MutableProgressInfo(int maxDepth) => info = new(maxDepth: maxDepth, depth: maxDepth, level: 0);

	/// <summary>Copy constructor which allows for threads to modify the progress location for nested progress indicators</summary>
	public MutableProgressInfo(MutableProgressInfo src, ForceParameterNames fpn = ForceParameterNames.Value, OptionalValueStruct<int> Level = default, OptionalValueStruct<LogSeverity> LogLevel = default, OptionalValueStruct<Exception?> Exception = default, OptionalValueStruct<bool> AppendToLog = default)
	{
		// The null check comes first, because src.info is read right after.
		if (src is null)
			throw new ArgumentNullException(nameof(src));
		info = src.info;
		// The log entry is rebuilt only when a setting was given, so a plain copy keeps the same
		// snapshot.
		if (Level.HasValue || LogLevel.HasValue || Exception.HasValue || AppendToLog.HasValue)
		{
			// The Level argument, when given, becomes the copy's level and selects the entry rebuilt.
			info = new(info, level: Level, logLevel: LogLevel, exception: Exception, appendToLog: AppendToLog);
		}
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Major Code Smell", "S107:Methods should not have too many parameters", Justification = "Makes updating easier")]
	public virtual void UpdateProgress(IProgressReportProducer? worker, int level, LogSeverity logLevel, bool appendToLog, Exception? exception = null)
	{
		// The field is replaced before reporting, so the worker receives the state that is now
		// current.
		info = new(info, appendToLog: appendToLog, logLevel: logLevel, level: level, exception: exception is null ? exceptionDefault : exception);
		if (worker is not null && worker.ReportsProgress)
			worker.ReportProgress(info.Percent, info);
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Minor Code Smell", "S2274:Enable \"Count()\" when invoked on a collection instead of calling \"Any()\"", Justification = "Looks nicer for generate Progress classes")]
	public void UpdateProgress(IProgressReportProducer? worker, int level, bool append) => UpdateProgress(worker, level, LogSeverity.Info, append);

	/// <summary>Initialize the function indicators</summary>
	public virtual void Init(int level, int count, string label, string text) => info = info.Init(level, count, label, text);

	/// <summary>Step the indicator by <paramref name="amount"/></summary>
	public virtual int StepBy(int level, int amount = 1, string? text = null, bool incSuccesses = false)
	{
		info = info.StepBy(level, amount, text, incSuccesses);
		// Reads from the new snapshot, so the caller gets the position after the step.
		return info.Indicators[level].Position;
	}

	/// <summary>Finalize this progress indicator</summary>
	public virtual void Done(int level, string text) => info = info.Done(level, text);

	/// <summary>Finalize this progress indicator</summary>
	public virtual void Cancel(int level, string text) => info = info.Cancel(level, text);

	/// <summary>Finalize this progress indicator</summary>
	public virtual void Failure(int level, string text) => info = info.Failure(level, text);

	/// <summary>Sets just the message for the log entry at <paramref name="level"/></summary>
	public virtual void SetMessage(int level, string text) => info = info.SetMessage(level, text);

	/// <summary>Creates a deep copy of this instance</summary>
	public MutableProgressInfo Clone() => new(this);
	/// <summary>
	/// Returns the same copy as the typed Clone, for callers that only know ICloneable.
	/// </summary>
	object ICloneable.Clone() => new MutableProgressInfo(this);
}
