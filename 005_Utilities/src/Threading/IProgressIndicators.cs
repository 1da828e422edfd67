/*
 * Read-only progress views: the counters, percent, stage and description of a run; a log message
 * with its severity, exception and AppendToLog flag; and a percent together with nesting depth and
 * level.
 */
using Utilities.IO.Logging;

namespace Utilities.Threading
{
   public interface IProgressIndicators
   {
      int Count { get; }

      int Position { get; }

      int Successes { get; }

      int Failures { get; }

      int Skipped { get; }

      int Percent { get; }

      ProgressStage Stage { get; }

      string Description { get; }
   }

   public interface IProgressLogEntry
   {
      string Message { get; }

      LogSeverity LogLevel { get; }

      Exception Exception { get; }

      bool AppendToLog { get; }
   }

   public interface IProgressInfo
   {
      int Percent { get; }

      int MaxDepth { get; }

      int Depth { get; }

      int Level { get; }
   }
}
