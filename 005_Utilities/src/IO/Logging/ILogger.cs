/*
 * Defines LogSeverity, ordered from Debug to None, and a timestamped event-args type that carries
 * a message, a severity and an optional exception.
 */
using System;

namespace Utilities.IO.Logging
{
	public enum LogSeverity
	{
		Debug,
		Info,
		Warning,
		Error,
		/// <summary>
		/// None maps to Level.Off, and WriteLog drops messages at this severity.
		/// </summary>
		None
	}


	namespace Deprecated
	{
		public class LogEventArgs : EventArgs
		{
			public DateTime Timestamp { get; }
			public string Message { get; }
			public LogSeverity Severity { get; }
			public Exception Exception { get; }

			public LogEventArgs(string msg, LogSeverity severity, Exception exception)
			{
				// Local time, taken at construction.
				Timestamp = DateTime.Now;
				Message = msg;
				Severity = severity;
				Exception = exception;
			}

			public LogEventArgs(string msg, LogSeverity severity) : this(msg, severity, null)
			{
			}
		}

	}
}
