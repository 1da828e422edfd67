/*
 * Converts between LogSeverity and log4net Level in both directions and writes a message to an
 * ILog at the level matching a severity.
 */
using System;
using log4net.Core;
using log4net.Repository;

namespace Utilities.IO.Logging
{
	public static class LogSeverityUtils
	{
		public static Level ToLogLevel(this LogSeverity severity) => severity switch
		{
			LogSeverity.Debug => Level.Debug,
			LogSeverity.Info => Level.Info,
			LogSeverity.Warning => Level.Warn,
			LogSeverity.Error => Level.Error,
			LogSeverity.None => Level.Off,
			_ => Level.Off
		};

		/// <summary>
		/// Only Off, Info and Warn are matched exactly. Levels at or below Debug, such as Trace,
		/// become Debug, and all others become Error. For example, Fatal becomes Error, and so does
		/// Notice, which sits between Info and Warn.
		/// </summary>
		public static LogSeverity ToLogSeverity(this Level level)
		{
			if (level == Level.Off)
				return LogSeverity.None;
			if (level == Level.Info)
				return LogSeverity.Info;
			if (level == Level.Warn)
				return LogSeverity.Warning;
			if (level <= Level.Debug)
				return LogSeverity.Debug;

			return LogSeverity.Error;
		}

		public static void WriteLog(this log4net.ILog log, string message, LogSeverity severity, Exception exception = null)
		{
			if (log == null) throw new ArgumentNullException(nameof(log));
			// None writes nothing, and so does any value outside the enum.
			switch (severity)
			{
				case LogSeverity.Debug:
					log.Debug(message, exception);
					break;

				case LogSeverity.Info:
					log.Info(message, exception);
					break;

				case LogSeverity.Warning:
					log.Warn(message, exception);
					break;

				case LogSeverity.Error:
					log.Error(message, exception);
					break;

				case LogSeverity.None:
					break;
			}
		}
	}
}
