/*
 * A log4net appender that keeps recent events in a bounded linked list and raises Updated for each
 * appended event. Append, GetEvents and Clear all take the same lock, so readers get consistent
 * snapshots while other threads log.
 */
using System.Collections.Generic;
using log4net.Core;
using log4net.Appender;
using log4net;
using System.Linq;

namespace Utilities.IO.Logging
{

	public class Log4NetEventArgs : System.EventArgs
	{
		public LoggingEvent LoggingEvent { get; }

		public Log4NetEventArgs(log4net.Core.LoggingEvent loggingEvent)
		{
			LoggingEvent = loggingEvent;
		}
	}

	public class MemoryAppenderWithEvents : AppenderSkeleton
	{
		private readonly LinkedList<LoggingEvent> mEvents = new();
		private readonly object locker = new();
		/// <summary>
		/// FixFlags.All freezes volatile event data at append time, so stored events stay readable
		/// later.
		/// </summary>
		public virtual FixFlags Fix { get; set; } = FixFlags.All;

		public int MaxEntriesInMemory { get; }
		public bool ReverseOrder { get; }

		public event Log4NetEventHandler Updated;

		protected virtual void OnUpdated(object sender, Log4NetEventArgs args)
		{
			Updated?.Invoke(sender, args);
		}

		public MemoryAppenderWithEvents(int maxEntriesInMemory, bool reverseOrder)
		{
			MaxEntriesInMemory = maxEntriesInMemory;
			ReverseOrder = reverseOrder;
		}

		/// <summary>
		/// Returns a copy, so callers can enumerate it while appends continue.
		/// </summary>
		public virtual IEnumerable<LoggingEvent> GetEvents()
		{
			lock (locker)
			{
				var list = new List<LoggingEvent>(mEvents.Count);
				list.AddRange(mEvents);
				return list;
			}
		}

		protected override void Append(LoggingEvent loggingEvent)
		{
			if (loggingEvent == null) return;

			lock (locker)
			{
				loggingEvent.Fix = Fix;

				// Zero stores nothing but still raises Updated, and a negative value keeps
				// everything. With a limit of 3 and ReverseOrder set, newest events go first and
				// the oldest are dropped from the end.
				if (MaxEntriesInMemory != 0)
				{
					if (ReverseOrder) mEvents.AddFirst(loggingEvent);
					else mEvents.AddLast(loggingEvent);
					if (MaxEntriesInMemory > 0)
						while (mEvents.Count > MaxEntriesInMemory)
							if (ReverseOrder) mEvents.RemoveLast();
							else mEvents.RemoveFirst();
				}

				// Raised inside the lock, so handlers on other threads that call GetEvents wait
				// until the handler returns.
				OnUpdated(this, new Log4NetEventArgs(loggingEvent));
			}
		}


		public virtual void Clear()
		{
			lock (locker)
				mEvents.Clear();
		}
	}
}
