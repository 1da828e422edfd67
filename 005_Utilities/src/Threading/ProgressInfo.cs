/*
 * Tracks progress at several nesting levels, keeping a ProgressIndicators value and a
 * ProgressLogEntry per level in two lists indexed by level. Mutators such as Init, StepBy and Done
 * replace the value at a level with one derived from the old one, grow the lists through Update
 * when needed, and return this for chaining. Overloads without a level use
 * ProgressContext.CurrentLevel. UpdateProgress publishes a copy whose log entry at one level is
 * adjusted, and sends it to the worker and to ProgressChanged subscribers, leaving this instance
 * unchanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Utilities.IO.Logging;

namespace Utilities.Threading {
	public class ProgressInfo : IProgressInfo, ICloneable {
		private int mDepth;
		private int mLevel;
		private readonly List<ProgressLogEntry> mLogEntries = new();
		private readonly List<ProgressIndicators> mIndicators = new();

		/// <summary>
		/// Appends createEntry values until index is valid, then replaces that slot. For example,
		/// with Count 2 and index 3, entries 2 and 3 are added and then list[3] is updated. The
		/// lists can therefore grow past MaxDepth.
		/// </summary>
		private static void Update<T>(List<T> list, int index, Func<T, T> updater, Func<T> createEntry) {
			while (list.Count <= index)
				list.Add(createEntry());
			list[index] = updater(list[index]);
		}

		public int Percent {
			get {
				// Reports only the top level's percent, and 0 when Depth is not positive.
				return Depth > 0 ? Indicators [0].Percent : 0;
			}
		}

		public int MaxDepth { get; }

		public int Depth {
			get {
				return mDepth;
			}
			set {
				// Depth is capped at MaxDepth but has no lower bound.
				mDepth = Math.Min(MaxDepth, value);
			}
		}

		public int Level {
			get {
				return mLevel;
			}
			set {
				// Level is capped at MaxDepth - 1; with MaxDepth 3, setting 5 gives 2.
				mLevel = Math.Min(MaxDepth - 1, value);
			}
		}

		public IReadOnlyList<ProgressLogEntry> LogEntries {
			get {
				return mLogEntries;
			}
		}

		public IReadOnlyList<ProgressIndicators> Indicators {
			get {
				return mIndicators;
			}
		}


		public ProgressInfo(int maxDepth) {
			// MaxDepth must be set before Depth and Level, because their setters clamp against it.
			MaxDepth = maxDepth;
			Depth = maxDepth;
			Level = 0;
			for (int i = 0; i < MaxDepth; i++) {
				mLogEntries.Add(new ProgressLogEntry("", LogSeverity.Info, null, true));
				mIndicators.Add(new ProgressIndicators());
			}
		}

		[SuppressMessage("Major Code Smell", "S3358:Ternary operators should not be nested", Justification = "Fastest way at readile")]
		public ProgressInfo(ProgressInfo src, ForceParameterNames fpn = ForceParameterNames.Value, OptionalValueStruct<int> Level = default, OptionalValueStruct<LogSeverity> LogLevel = default, OptionalValueStruct<Exception> Exception = default, OptionalValueStruct<bool> AppendToLog = default) {
			if (src == null)
				throw new ArgumentNullException(nameof(src));

			MaxDepth = src.MaxDepth;
			Depth = src.Depth;
			this.Level = Level.Reduce(src.Level);
			// The new lists hold the source's entries, so later Update calls on either object
			// leave the other's lists alone.
			mIndicators = new List<ProgressIndicators>(src.Indicators);
			mLogEntries = new List<ProgressLogEntry>();

			// Only the log entry at the resulting level is rebuilt with a with expression. Only
			// the first src.MaxDepth entries are copied.
			for (int i = 0; i < src.MaxDepth; i++) {
				if (i == this.Level) {
					ProgressLogEntry entry = src.LogEntries[i];
					mLogEntries.Add(entry with { LogLevel = LogLevel.Reduce(entry.LogLevel), Exception = Exception.ReduceAllowingNull(entry.Exception), AppendToLog = AppendToLog.Reduce(entry.AppendToLog) });
				}
				else {
					mLogEntries.Add(src.LogEntries [i]);
				}
			}
		}

		public event ProgressChangedEventHandler ProgressChanged;


		/// <summary>
		/// Never assigned; UpdateProgress passes this default rather than a null exception.
		/// </summary>
		private static readonly OptionalValueStruct<Exception> exceptionDefault;

		public virtual ProgressInfo UpdateProgress(IProgressReportProducer worker, int level, LogSeverity logLevel, bool appendToLog, Exception exception = null) {
			// A local copy of the delegate, so an unsubscribe between the null check and the call
			// cannot leave it null.
			ProgressChangedEventHandler changed = ProgressChanged;
			// With no worker and no subscribers there is no one to tell, so no copy is built.
			if ((worker == null) && (changed == null))
				return this;

			ProgressInfo info = new ProgressInfo(this, ForceParameterNames.Value, level, logLevel, exception != null ? exception : exceptionDefault, appendToLog);

			// Only a worker that says it reports progress gets the copy, as ReportProgress's
			// userState.
			if ((worker != null) && worker.ReportsProgress)
				worker.ReportProgress(info.Percent, info);

			if (changed != null)
				changed(this, new ProgressChangedEventArgs(info.Percent, info));
			// Returns this, not the published copy, so chained calls keep working on the live
			// state.
			return this;
		}

		public ProgressInfo UpdateProgress(IProgressReportProducer worker, int level, bool append) {
			return UpdateProgress(worker, level, LogSeverity.Info, append, default(Exception));
		}

		public virtual ProgressInfo UpdateProgress(LogSeverity logLevel, bool appendToLog, Exception exception = null) {
			// With no current context the worker is null, and only ProgressChanged subscribers are
			// notified.
			IProgressReportProducer worker	= ProgressContext.CurrentContext?.Worker;

			return UpdateProgress(worker, ProgressContext.CurrentLevel, logLevel, appendToLog, exception);
		}

		public ProgressInfo UpdateProgress(bool append) {
			IProgressReportProducer worker = ProgressContext.CurrentContext?.Worker;

			return UpdateProgress(worker, ProgressContext.CurrentLevel, LogSeverity.Info, append, default(Exception));
		}

		public ProgressInfo UpdateProgress(bool append, LogSeverity severity) {
			IProgressReportProducer worker = ProgressContext.CurrentContext?.Worker;

			return UpdateProgress(worker, ProgressContext.CurrentLevel, severity, append, default(Exception));
		}

		private static ProgressIndicators CreateIndicators() {
			return new ProgressIndicators();
		}

		private static ProgressLogEntry CreateLogEntry() {
			return new ProgressLogEntry("", LogSeverity.Info, null, true);
		}

		public virtual ProgressInfo Init(int level, int count, string label, string text) {
			// Replaces the level's indicators with a fresh count and label, dropping earlier
			// counters, and resets its message to text at Info severity.
			Update(mIndicators, level, i => new ProgressIndicators(null, count, null, null, null, null, null, label), CreateIndicators);
			Update(mLogEntries, level, e => new ProgressLogEntry(text, LogSeverity.Info, null, true), CreateLogEntry);
			return this;
		}

		public virtual ProgressInfo StepBy(int level, int amount = 1, string text = null, bool incSuccesses = false) {
			// The three flags after incSuccesses mark the step as a success, a failure or a skip.
			// SucceedBy, FailBy and SkipBy each set exactly one of them, so StepBy with
			// incSuccesses true matches SucceedBy.
			Update(mIndicators, level, i => i.Step(amount, ForceParameterNames.Value, incSuccesses, false, false), CreateIndicators);
			SetMessage(level, text);
			return this;
		}

		public virtual ProgressInfo SucceedBy(int level, int amount = 1, string text = null) {
			Update(mIndicators, level, i => i.Step(amount, ForceParameterNames.Value, true, false, false), CreateIndicators);
			SetMessage(level, text);
			return this;
		}

		public virtual ProgressInfo SkipBy(int level, int amount = 1, string text = null) {
			Update(mIndicators, level, i => i.Step(amount, ForceParameterNames.Value, false, false, true), CreateIndicators);
			SetMessage(level, text);
			return this;
		}

		public virtual ProgressInfo FailBy(int level, int amount = 1, string text = null) {
			Update(mIndicators, level, i => i.Step(amount, ForceParameterNames.Value, false, true, false), CreateIndicators);
			SetMessage(level, text);
			return this;
		}

		/// <summary>
		/// Changes only the counters whose flag is set. For example, amount 2 with incPosition and
		/// incFailures turns Position 5 and Failures 1 into Position 7 and Failures 3.
		/// </summary>
		public virtual ProgressInfo IncBy(int level, int amount, bool incPosition = false, bool incSuccesses = false, bool incFailures = false, bool incSkipped = false) {
			Update(
				mIndicators,
				level,
				i => new ProgressIndicators(i,
				null,
				incPosition ? i.Position + amount : i.Position, 
				incSuccesses ? i.Successes + amount : i.Successes,
				incFailures ? i.Failures + amount : i.Failures,
				incSkipped ? i.Skipped + amount : i.Skipped,
				null,
				null),
				CreateIndicators);

			return this;
		}

		public virtual ProgressInfo Done(int level, string text) {
			// A null text leaves the level's message as it was, because SetMessage ignores null.
			Update(mIndicators, level, i => i.Done(), CreateIndicators);
			SetMessage(level, text);
			return this;
		}

		public virtual ProgressInfo DoneFormat(int level, string text, params object [] values) {
			Update(mIndicators, level, i => i.Done(), CreateIndicators);
			SetFormattedMessage(level, text, values);
			return this;
		}

		public virtual ProgressInfo Cancel(int level, string text) {
			Update(mIndicators, level, i => i.Cancel(), CreateIndicators);
			SetMessage(level, text);
			return this;
		}

		public virtual ProgressInfo CancelFormat(int level, string text, params object [] values) {
			Update(mIndicators, level, i => i.Cancel(), CreateIndicators);
			SetFormattedMessage(level, text, values);
			return this;
		}

		public virtual ProgressInfo Failure(int level, string text) {
			Update(mIndicators, level, i => i.Failure(), CreateIndicators);
			SetMessage(level, text);
			return this;
		}

		public virtual ProgressInfo FailureFormat(int level, string text, params object [] values) {
			Update(mIndicators, level, i => i.Failure(), CreateIndicators);
			SetFormattedMessage(level, text, values);
			return this;
		}

		public virtual ProgressInfo SetMessage(int level, string text) {
			// Only null is ignored; an empty string does replace the message.
			if (text != null)
				Update(mLogEntries, level, e => e with { Message = text }, CreateLogEntry);
			return this;
		}

		public virtual ProgressInfo SetFormattedMessage(int level, string fmt, params object [] values) {
			if (fmt != null)
				Update(mLogEntries, level, e => e with { Message = string.Format(CultureInfo.CurrentCulture, fmt, values) }, CreateLogEntry);
			return this;
		}

		/// <summary>
		/// The level is read from ProgressContext when the call is made, not stored in this object.
		/// </summary>
		public virtual ProgressInfo Init(int count, string label, string text) {
			return Init(ProgressContext.CurrentLevel, count, label, text);
		}

		public virtual ProgressInfo StepBy(int amount = 1, string text = null, bool incSuccesses = false) {
			return StepBy(ProgressContext.CurrentLevel, amount, text, incSuccesses);
		}

		public virtual ProgressInfo SucceedBy(int amount = 1, string text = null) {
			return SucceedBy(ProgressContext.CurrentLevel, amount, text);
		}

		public virtual ProgressInfo SkipBy(int amount = 1, string text = null) {
			return SkipBy(ProgressContext.CurrentLevel, amount, text);
		}

		public virtual ProgressInfo FailBy(int amount = 1, string text = null) {
			return FailBy(ProgressContext.CurrentLevel, amount, text);
		}

		public virtual ProgressInfo Done(string text) {
			return Done(ProgressContext.CurrentLevel, text);
		}

		public virtual ProgressInfo DoneFormat(string text, params object [] values) {
			return DoneFormat(ProgressContext.CurrentLevel, text, values);
		}

		public virtual ProgressInfo Cancel(string text) {
			return Cancel(ProgressContext.CurrentLevel, text);
		}

		public virtual ProgressInfo CancelFormat(string text, params object [] values) {
			return CancelFormat(ProgressContext.CurrentLevel, text, values);
		}

		public virtual ProgressInfo InitIndicator(int level, int count, int position) {
			// Sets count and position on the existing indicators and leaves the log entry
			// untouched.
			Update(mIndicators, level, i => new ProgressIndicators(i, count, position, null, null, null, null, null), CreateIndicators);
			return this;
		}

		public virtual ProgressInfo InitIndicator(int count, int position) {
			return InitIndicator(ProgressContext.CurrentLevel, count, position);
		}

		public virtual ProgressInfo Failure(string text) {
			return Failure(ProgressContext.CurrentLevel, text);
		}

		public virtual ProgressInfo FailureFormat(string text, params object [] values) {
			return FailureFormat(ProgressContext.CurrentLevel, text, values);
		}

		public virtual ProgressInfo SetMessage(string text) {
			return SetMessage(ProgressContext.CurrentLevel, text);
		}

		public virtual ProgressInfo SetFormattedMessage(string fmt, params object [] values) {
			return SetFormattedMessage(ProgressContext.CurrentLevel, fmt, values);
		}

		public ProgressInfo Clone() {
			// Copies through the copy constructor with every option left at its default, giving
			// new lists over the same entries.
			return new ProgressInfo(this);
		}

		object ICloneable.Clone() {
			return new ProgressInfo(this);
		}
	}
}
