using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.IO;
using System.Threading;

namespace Utilities.IO
{
	/// <summary>
	/// Provides an optional layer on top of FileSystemWatcher.
	/// </summary>
	/// <remarks>By default this class passes all calls to FileSystemWatcher through.  If however BufferedChangeTypes are specified, say 'BufferedChangeTypes.Changed', then 'Changed' events are buffered on a per file basis (path/filename) and only raised when a bufferDelay has occurred since the last event from the underlying FileSystemWatcher.</remarks>
	public class BufferedFileSystemWatcher : IDisposable
	{
		private FileSystemWatcher watcher;

		#region Properties

		/// <summary>
		/// The path that is watched.
		/// </summary>
		public string Path
		{
			get
			{
				return mPath;
			}
			set
			{
				// Wildcards aren't allowed in the path.
				if (value == null)
				{
					// A null path is stored as an empty string, which is not an existing
					// directory, so any watcher is released.
					value = string.Empty;
				}

				// Assigning the same path again does nothing, so an existing watcher is not
				// rebuilt.
				if (mPath != value)
				{
					mPath = value;
					// A watcher exists only while Path names an existing directory. Filter,
					// NotifyFilter and EnableRaisingEvents are kept in fields so they can be
					// applied whenever a watcher is created.
					if (Directory.Exists(value))
					{
						if (watcher != null)
						{
							// Reuses the existing watcher, keeping its handlers and settings.
							watcher.Path = value;
							return;
						}

						watcher = new FileSystemWatcher(value, Filter);
						watcher.NotifyFilter = mNotifyFilter;
						watcher.Changed += BufferedFileSystemWatcher_Changed;
						watcher.Created += BufferedFileSystemWatcher_Created;
						watcher.Deleted += BufferedFileSystemWatcher_Deleted;
						watcher.Renamed += BufferedFileSystemWatcher_Renamed;
						watcher.EnableRaisingEvents = mEnableRaisingEvents;
						return;
					}

					// The path is not an existing directory, so any current watcher is unhooked
					// and released. The new path is still stored, and no events are raised until
					// Path is set to an existing directory.
					if (watcher != null)
					{
						watcher.Changed -= BufferedFileSystemWatcher_Changed;
						watcher.Created -= BufferedFileSystemWatcher_Created;
						watcher.Deleted -= BufferedFileSystemWatcher_Deleted;
						watcher.Renamed -= BufferedFileSystemWatcher_Renamed;
						watcher.Dispose();
					}

					watcher = null;
				}
			}
		}
		private string mPath = string.Empty;

		/// <summary>
		/// The filter expression used to determine what files are monitored in a directory.
		/// </summary>
		public string Filter
		{
			get
			{
				return mFilter;
			}
			set
			{
				// Wildcards are supported.
				if (value == null)
				{
					// A null filter is stored as an empty string.
					value = string.Empty;
				}

				if (mFilter != value)
				{
					mFilter = value;
					if (watcher != null)
					{
						watcher.Filter = value;
					}
				}
			}
		}
		private string mFilter = "*";

		/// <summary>
		/// Indicates whether the component is enabled.
		/// </summary>
		public bool EnableRaisingEvents
		{
			get
			{
				return mEnableRaisingEvents;
			}
			set
			{
				if (mEnableRaisingEvents != value)
				{
					mEnableRaisingEvents = value;
					// Without a watcher, the value is kept and applied when Path next names an
					// existing directory.
					if (watcher != null)
					{
						watcher.EnableRaisingEvents = value;
					}
				}
			}
		}
		private bool mEnableRaisingEvents;

		/// <summary>
		/// Gets or sets the type of changes to watch for.
		/// </summary>
		public NotifyFilters NotifyFilter
		{
			get
			{
				return mNotifyFilter;
			}
			set
			{
				if (mNotifyFilter != value)
				{
					mNotifyFilter = value;
					if (watcher != null)
					{
						watcher.NotifyFilter = value;
					}
				}
			}
		}
		private NotifyFilters mNotifyFilter = NotifyFilters.LastWrite | NotifyFilters.FileName | NotifyFilters.DirectoryName;

		#endregion

		#region FileSystemWatcher Events

		/// <summary>Occurs when a file or directory in the specified Path is changed.</summary>
		public event FileSystemEventHandler Changed;
		/// <summary>Occurs when a file or directory in the specified Path is created.</summary>
		public event FileSystemEventHandler Created;
		/// <summary>Occurs when a file or directory in the specified Path is deleted.</summary>
		public event FileSystemEventHandler Deleted;
		/// <summary>Occurs when a file or directory in the specified Path is renamed.</summary>
		public event FileSystemEventHandler Renamed;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the FileSystemWatcher class, given the specified directory to monitor.
		/// </summary>
		public BufferedFileSystemWatcher(string path, string filter) : this(path, filter, StandardBufferDelay, BufferedChangeTypes.All)
		{
		}

		/// <summary>
		/// Initializes a new instance of the FileSystemWatcher class, given the specified directory to monitor.
		/// </summary>
		public BufferedFileSystemWatcher(string path, string filter, BufferedChangeTypes bufferedChangeTypes) : this(path, filter, StandardBufferDelay, bufferedChangeTypes)
		{
		}

		#endregion

		#region Buffering

		// Five hundred milliseconds.
		private const int StandardBufferDelay = 500;

		private ImmutableDictionary<string, Timer> ChangedList = ImmutableDictionary<string, Timer>.Empty;
		private ImmutableDictionary<string, Timer> CreatedList = ImmutableDictionary<string, Timer>.Empty;
		private ImmutableDictionary<string, Timer> DeletedList = ImmutableDictionary<string, Timer>.Empty;
		private ImmutableDictionary<string, Timer> RenamedList = ImmutableDictionary<string, Timer>.Empty;

		private readonly object changedLock = new object();
		private readonly object createdLock = new object();
		private readonly object deletedLock = new object();
		private readonly object renamedLock = new object();

		/// <summary>
		/// Initializes a new instance of the FileSystemWatcher class, given the specified directory to monitor.
		/// </summary>
		public BufferedFileSystemWatcher(string path, string filter, int bufferDelay, BufferedChangeTypes bufferedChangeTypes)
		{
			// Filter must be set before Path, because assigning Path may create the watcher, and
			// the watcher is built from the current Filter.
			Filter = filter;
			Path = path;
			// BufferDelay is read only when a timer is created. A new value applies to later
			// buffering windows, not to pending ones.
			BufferDelay = bufferDelay;
			BufferedChangeTypes = bufferedChangeTypes;
		}

		/// <summary>Specifies whether to buffer changes.</summary>
		public BufferedChangeTypes BufferedChangeTypes { get; set; }

		/// <summary>Specifies the amount of delay to add between last update and alerting the watcher.</summary>
		public int BufferDelay { get; set; }

		/// <summary>
		/// Called when [buffered changed].
		/// </summary>
		/// <param name="e">The <see cref="System.IO.FileSystemEventArgs" /> instance containing the event data.</param>
		protected virtual void OnBufferedChanged(FileSystemEventArgs e)
		{
			// The first notification for a path starts a one-shot timer. Any later notification
			// for the same path is dropped while that timer is pending, so the event raised
			// carries the first arguments received. The delay runs from that first notification
			// and is not restarted by later ones.
			lock (changedLock)
			{
				if (e == null) return;

				var fullPath = e.FullPath;

				if (ChangedList.ContainsKey(fullPath))
				{
					return;
				}

				// Period Timeout.Infinite makes the timer fire once, BufferDelay milliseconds
				// after creation. With the 500 ms default, notifications at 0, 100 and 400 ms give
				// one event at about 500 ms. Keeping the timer in the dictionary holds a reference
				// to it, so it is not collected before it fires.
				ChangedList = ChangedList.Add(fullPath, new Timer(state =>
				{
					// This runs on a thread-pool thread, outside the lock, so subscribers are
					// called without changedLock held. The path stays in the list until the
					// handler returns, so notifications arriving during the handler are also
					// dropped.
					Changed?.Invoke(this, e);

					lock (changedLock)
					{
						// The immutable dictionary is only replaced while the lock is held. Taking
						// a local copy makes the lookup and the removal work on the same snapshot.
						var currentList = ChangedList;
						if (currentList.TryGetValue(fullPath, out var timer))
						{
							timer.Dispose();
							// Removing the entry lets the next notification for this path start a
							// new buffering window.
							ChangedList = currentList.Remove(fullPath);
						}
					}
				}, this, BufferDelay, Timeout.Infinite));
			}
		}

		/// <summary>
		/// Called when [changed].
		/// </summary>
		/// <param name="e">The <see cref="System.IO.FileSystemEventArgs" /> instance containing the event data.</param>
		protected virtual void OnChanged(FileSystemEventArgs e)
		{
			Changed?.Invoke(this, e);
		}

		/// <summary>
		/// Called when [buffered created].
		/// </summary>
		/// <param name="e">The <see cref="System.IO.FileSystemEventArgs"/> instance containing the event data.</param>
		protected virtual void OnBufferedCreated(FileSystemEventArgs e)
		{
			lock (createdLock)
			{
				if (e == null) return;

				var fullPath = e.FullPath;

				if (CreatedList.ContainsKey(fullPath))
				{
					return;
				}

				CreatedList = CreatedList.Add(fullPath, new Timer(state =>
				{
					Created?.Invoke(this, e);

					lock (createdLock)
					{
						var currentList = CreatedList;
						if (currentList.TryGetValue(fullPath, out var timer))
						{
							timer.Dispose();
							CreatedList = currentList.Remove(fullPath);
						}
					}
				}, this, BufferDelay, Timeout.Infinite));
			}
		}

		/// <summary>
		/// Called when [created].
		/// </summary>
		/// <param name="e">The <see cref="System.IO.FileSystemEventArgs" /> instance containing the event data.</param>
		protected virtual void OnCreated(FileSystemEventArgs e)
		{
			Created?.Invoke(this, e);
		}

		/// <summary>
		/// Called when [buffered deleted].
		/// </summary>
		/// <param name="e">The <see cref="System.IO.FileSystemEventArgs"/> instance containing the event data.</param>
		protected virtual void OnBufferedDeleted(FileSystemEventArgs e)
		{
			lock (deletedLock)
			{
				if (e == null) return;

				var fullPath = e.FullPath;

				if (DeletedList.ContainsKey(fullPath))
				{
					return;
				}

				DeletedList = DeletedList.Add(fullPath, new Timer(state =>
				{
					Deleted?.Invoke(this, e);

					lock (deletedLock)
					{
						var currentList = DeletedList;
						if (currentList.TryGetValue(fullPath, out var timer))
						{
							timer.Dispose();
							DeletedList = currentList.Remove(fullPath);
						}
					}
				}, this, BufferDelay, Timeout.Infinite));
			}
		}

		/// <summary>
		/// Called when [deleted].
		/// </summary>
		/// <param name="e">The <see cref="System.IO.FileSystemEventArgs" /> instance containing the event data.</param>
		protected virtual void OnDeleted(FileSystemEventArgs e)
		{
			Deleted?.Invoke(this, e);
		}

		/// <summary>
		/// Called when [buffered renamed].
		/// </summary>
		/// <param name="e">The <see cref="System.IO.RenamedEventArgs" /> instance containing the event data.</param>
		protected virtual void OnBufferedRenamed(RenamedEventArgs e)
		{
			lock (renamedLock)
			{
				if (e == null) return;

				var fullPath = e.FullPath;

				if (RenamedList.ContainsKey(fullPath))
				{
					return;
				}

				// Entries are keyed by the new full path, so renames to different targets are
				// buffered separately.
				RenamedList = RenamedList.Add(fullPath, new Timer(state =>
				{
					Renamed?.Invoke(this, e);

					lock (renamedLock)
					{
						var currentList = RenamedList;
						if (currentList.TryGetValue(fullPath, out var timer))
						{
							timer.Dispose();
							RenamedList = currentList.Remove(fullPath);
						}
					}
				}, this, BufferDelay, Timeout.Infinite));
			}
		}

		/// <summary>
		/// Called when [renamed].
		/// </summary>
		/// <param name="e">The <see cref="System.IO.FileSystemEventArgs" /> instance containing the event data.</param>
		protected virtual void OnRenamed(RenamedEventArgs e)
		{
			Renamed?.Invoke(this, e);
		}
		#endregion

		private void BufferedFileSystemWatcher_Changed(object sender, FileSystemEventArgs e)
		{
			// The flag is read on every notification, so changing BufferedChangeTypes takes effect
			// immediately for later notifications. Timers already pending still fire.
			if (BufferedChangeTypes.HasFlag(BufferedChangeTypes.Changed))
			{
				OnBufferedChanged(e);
				return;
			}

			OnChanged(e);
		}

		private void BufferedFileSystemWatcher_Created(object sender, FileSystemEventArgs e)
		{
			if (BufferedChangeTypes.HasFlag(BufferedChangeTypes.Created))
			{
				OnBufferedCreated(e);
				return;
			}

			OnCreated(e);
		}

		private void BufferedFileSystemWatcher_Deleted(object sender, FileSystemEventArgs e)
		{
			if (BufferedChangeTypes.HasFlag(BufferedChangeTypes.Deleted))
			{
				OnBufferedDeleted(e);
				return;
			}

			OnDeleted(e);
		}

		private void BufferedFileSystemWatcher_Renamed(object sender, RenamedEventArgs e)
		{
			if (BufferedChangeTypes.HasFlag(BufferedChangeTypes.Renamed))
			{
				OnBufferedRenamed(e);
				return;
			}

			OnRenamed(e);
		}

		#region IDisposable Members

		/// <summary>
		/// Releases all resources used by this object.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		#endregion

		private bool isDisposed;

		/// <summary>
		/// Releases the unmanaged resources used by the component and optionally releases the managed resources.
		/// </summary>
		/// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
		protected virtual void Dispose(bool disposing)
		{
			// Work is done only for an explicit Dispose call. Repeated calls do nothing.
			if (isDisposed || !disposing)
				return;

			if (watcher != null)
			{
				watcher.Dispose();
			}
			watcher = null;

			isDisposed = true;
		}
	}
}
