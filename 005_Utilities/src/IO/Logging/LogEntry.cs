/*
 * Immutable log record that can be built from explicit values, from text alone or implicitly from
 * a string, and can be deconstructed into its four parts.
 */
using System;

namespace Utilities.IO.Logging
{

	public record LogEntry
	{
		public LogEntry(DateTime Timestamp, LogSeverity Severity, string Text, Exception Exception = null)
		{
			this.Timestamp = Timestamp;
			this.Severity = Severity;
			this.Text = Text;
			this.Exception = Exception;
		}

		/// <summary>
		/// Starts at Info, then raises the severity from the text prefix, ignoring case. Error is
		/// checked last, so "error: warning" ends as Error, and any exception forces Error. The
		/// text must not be null.
		/// </summary>
		public LogEntry(string text, Exception exception = null) : this(DateTime.Now, LogSeverity.Info, text, exception)
		{
			if (text.StartsWith("warning", StringComparison.OrdinalIgnoreCase) || text.StartsWith("warnung", StringComparison.OrdinalIgnoreCase))
				Severity = LogSeverity.Warning;
			if (text.StartsWith("error", StringComparison.OrdinalIgnoreCase) || text.StartsWith("fehler", StringComparison.OrdinalIgnoreCase) || exception != null)
				Severity = LogSeverity.Error;
		}

		/// <summary>
		/// Lets a plain string be used wherever a LogEntry is expected, with severity inferred as
		/// above.
		/// </summary>
		public static implicit operator LogEntry(string text) => new(text, null);

		public DateTime Timestamp { get; init; }
		public LogSeverity Severity { get; init; }
		public string Text { get; init; }
		public Exception Exception { get; init; }

		public void Deconstruct(out DateTime Timestamp, out LogSeverity Severity, out string Text, out Exception Exception)
		{
			Timestamp = this.Timestamp;
			Severity = this.Severity;
			Text = this.Text;
			Exception = this.Exception;
		}
	}
}
