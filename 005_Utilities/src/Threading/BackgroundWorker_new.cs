/*
 * Extends BackgroundWorker so a running job can be cancelled synchronously. CancelSync asks for
 * cooperative cancellation, waits on an event that OnDoWork sets once the work handlers return,
 * and, if allowed, falls back to aborting the thread captured in OnDoWork. The mStarted and
 * mResetting flags, always changed under mLock, let only one CancelSync at a time act on a started
 * run. The explicit interface members forward to the inherited BackgroundWorker members. A small
 * adapter also exposes a CancellationToken as an ICancelableConsumer.
 */
using System;
using System.ComponentModel;
using System.Threading;

namespace Utilities.Threading {
	/// <summary>
	/// Lets code that polls ICancelableConsumer follow a CancellationToken; CancellationPending
	/// reads the token's state on every access.
	/// </summary>
	public class CancelableConsumerFromCancellationToken : ICancelableConsumer {
		private CancellationToken mToken;
		public bool CancellationPending => mToken.IsCancellationRequested;

		public CancelableConsumerFromCancellationToken(CancellationToken token) {
			mToken = token;
		}
	}

	[ToolboxItem(false)]
	public class AbortableBackgroundWorker : BackgroundWorker, IBackgroundWorker, IProgressReportProducer, IProgressReportConsumer, ICancelableConsumer, ICancelableProducer {
		/// <summary>
		/// Reset at the start of each run and set in OnDoWork's finally, so CancelSync's wait ends
		/// only when the current run's handlers have returned.
		/// </summary>
		private readonly AutoResetEvent mResetEvent = new AutoResetEvent(false);
		private readonly object mLock = new object();

		/// <summary>
		/// mResetting is true while a CancelSync is in progress; mStarted is true from the start of
		/// a run until a CancelSync succeeds.
		/// </summary>
		private bool mResetting = false;
		private bool mStarted = false;

		public bool SupportsCancellation { get => WorkerSupportsCancellation; }
		public bool ReportsProgress { get => WorkerReportsProgress; }

		/// <summary>
		/// Holds the thread running DoWork only while OnDoWork runs; Abort uses it to pick the
		/// thread to kill.
		/// </summary>
		protected Thread WorkerThread { get; private set; }

		public AbortableBackgroundWorker() : base() {
		}

		/// <summary>
		/// Either handler may be null and is then simply not subscribed.
		/// </summary>
		public AbortableBackgroundWorker(DoWorkEventHandler whenWorking, RunWorkerCompletedEventHandler whenDone) : base() {
			if (whenWorking != null)
				DoWork += whenWorking;
			if (whenDone != null)
				RunWorkerCompleted += whenDone;
		}

		protected override void OnDoWork(DoWorkEventArgs e) {
			WorkerThread = Thread.CurrentThread;

			lock (mLock) {
				mResetting = false;
				mStarted = true;
				// Without this reset, a signal left by the previous run would let CancelSync
				// return before this run stopped.
				mResetEvent.Reset();
			}
			try {
				base.OnDoWork(e);
			}
			catch (ThreadAbortException) {
				// An abort from Abort becomes a cancelled result, and ResetAbort stops the abort
				// being raised again after the catch, so the base class still reports completion
				// with Cancelled set.
				e.Cancel = true;
				Thread.ResetAbort();
			}
			catch {
				// Any other exception leaves unchanged, for BackgroundWorker to report as the
				// run's error.
				throw;
			}
			finally {
				WorkerThread = null;
				// Set on every exit path, including exceptions and aborts, so a waiting CancelSync
				// always wakes.
				mResetEvent.Set();
			}

		}

		/// <summary>
		/// Aborts the thread - you cannot recover from this!
		/// </summary>
		/// <returns>true if the thread was killed, false if nothing ran</returns>
		public bool Abort() {
			// WorkerThread is read once into a local so a concurrent clear in OnDoWork's finally
			// cannot null it between the check and the Abort call; with no run in progress this
			// returns false.
			bool rv = false;
			Thread thread = WorkerThread;
			if (thread != null) {
				thread.Abort();
				WorkerThread = null;
				rv = true;
			}
			return rv;
		}

		public event EventHandler Cancelling;
		protected virtual void OnCancelling(object sender, EventArgs args) {
			Cancelling?.Invoke(sender, args);
		}

		public virtual bool CancelSync(int timeout, bool useAbort) {
			// Raised before the state check, so listeners hear of the request even when the call
			// returns false.
			OnCancelling(this, EventArgs.Empty);

			bool isCancelling = false;
			lock (mLock) {
				// A call before any run has started, or while another CancelSync is already
				// waiting, returns false at once without waiting.
				if (mStarted && !mResetting) {
					mResetting = true;
					isCancelling = true;
				}
			}

			if (isCancelling) {
				CancelAsync();

				// Abort is tried only after the wait times out and only if useAbort is set. For
				// example, with timeout 500 and a handler that never checks CancellationPending,
				// the wait fails after 500 ms, Abort kills the thread and the method returns true.
				if (mResetEvent.WaitOne(timeout) || (useAbort && this.Abort())) {
					lock (mLock) {
						// Clearing mStarted makes later CancelSync calls return false until the
						// next run starts.
						mStarted = false;
						mResetting = false;
					}
					return true;
				}
				else {
					lock (mLock) {
						// The run stays marked as started, so CancelSync can be tried again.
						mResetting = false;
					}
					return false;
				}
			}
			else {
				return false;
			}
		}
		#region IBackgroundWorker Members


		bool IBackgroundWorker.WorkerReportsProgress {
			get {
				return WorkerReportsProgress;
			}
			set {
				WorkerReportsProgress = value;
			}
		}

		bool IBackgroundWorker.WorkerSupportsCancellation {
			get {
				return WorkerSupportsCancellation;
			}
			set {
				WorkerSupportsCancellation = value;
			}
		}

		bool IBackgroundWorker.IsBusy {
			get {
				return IsBusy;
			}
		}

		event DoWorkEventHandler IBackgroundWorker.DoWork {
			add {
				this.DoWork += value;
			}
			remove {
				this.DoWork -= value;
			}
		}

		event RunWorkerCompletedEventHandler IBackgroundWorker.RunWorkerCompleted {
			add {
				this.RunWorkerCompleted += value;
			}
			remove {
				this.RunWorkerCompleted -= value;
			}
		}

		void IBackgroundWorker.RunWorkerAsync() {
			RunWorkerAsync();
		}

		void IBackgroundWorker.RunWorkerAsync(object argument) {
			RunWorkerAsync(argument);
		}

		void IProgressReportProducer.ReportProgress(int percentProgress, object userState) {
			ReportProgress(percentProgress, userState);
		}

		event ProgressChangedEventHandler IProgressReportConsumer.ProgressChanged {
			add {
				ProgressChanged += value;
			}
			remove {
				ProgressChanged -= value;
			}
		}

		bool ICancelableConsumer.CancellationPending {
			get {
				return CancellationPending;
			}
		}

		void ICancelableProducer.CancelAsync() {
			CancelAsync();
		}
		#endregion
	}
}
