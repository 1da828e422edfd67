using Utilities.IO.Logging;

namespace Utilities.Threading;

/// <summary>Data structure to hold user data for progress update messages</summary>
public record ProgressLogEntry(string Message = "", LogSeverity LogLevel = LogSeverity.Info, Exception? Exception = null, bool AppendToLog = true) :
	IProgressLogEntry;
