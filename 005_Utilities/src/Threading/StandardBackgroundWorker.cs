/*
 * Exposes the framework BackgroundWorker through IBackgroundWorker and its progress and
 * cancellation interfaces. Each interface member is an explicit implementation that forwards to
 * the matching base member, so the class adds no behaviour of its own. Callers using the
 * interfaces work against the same events, flags and calls as the base component. The
 * BackgroundWorker rules still hold: RunWorkerAsync throws while IsBusy, and ReportProgress and
 * CancelAsync throw unless the matching flag is set.
 */
using System.ComponentModel;

namespace Utilities.Threading
{
   /// <summary>
   /// Hides the component from the designer toolbox.
   /// </summary>
   [ToolboxItem(false)]
   public class StandardBackgroundWorker : BackgroundWorker, IBackgroundWorker
   {
      /// <summary>
      /// Read-only view of the base flag, while the IBackgroundWorker version also allows setting
      /// it.
      /// </summary>
      public bool SupportsCancellation
      {
         get { return base.WorkerSupportsCancellation; }
      }

      public bool ReportsProgress
      {
         get { return base.WorkerReportsProgress; }
      }

      public StandardBackgroundWorker() : base()
      {
      }

      bool IBackgroundWorker.WorkerReportsProgress
      {
         get => WorkerReportsProgress;
         set => WorkerReportsProgress = value;
      }

      bool IBackgroundWorker.WorkerSupportsCancellation
      {
         get => WorkerSupportsCancellation;
         set => WorkerSupportsCancellation = value;
      }

      bool IBackgroundWorker.IsBusy => IsBusy;

      /// <summary>
      /// Handlers are attached straight to the base event, so DoWork runs on a worker thread as
      /// usual.
      /// </summary>
      event DoWorkEventHandler IBackgroundWorker.DoWork
      {
         add => DoWork += value;
         remove => DoWork -= value;
      }

      event RunWorkerCompletedEventHandler IBackgroundWorker.RunWorkerCompleted
      {
         add => RunWorkerCompleted += value;
         remove => RunWorkerCompleted -= value;
      }

      void IBackgroundWorker.RunWorkerAsync() => RunWorkerAsync();
      void IBackgroundWorker.RunWorkerAsync(object argument) => RunWorkerAsync(argument);

      /// <summary>
      /// BackgroundWorker throws InvalidOperationException here unless WorkerReportsProgress is
      /// true.
      /// </summary>
      void IProgressReportProducer.ReportProgress(int percentProgress, object userState) => ReportProgress(percentProgress, userState);

      event ProgressChangedEventHandler IProgressReportConsumer.ProgressChanged
      {
         add => ProgressChanged += value;
         remove => ProgressChanged -= value;
      }

      #region ICancelableConsumer Members

      bool ICancelableConsumer.CancellationPending => CancellationPending;

      #endregion

      #region ICancelableProducer Members

      /// <summary>
      /// Only sets CancellationPending. The DoWork handler must check it through
      /// ICancelableConsumer to stop.
      /// </summary>
      void ICancelableProducer.CancelAsync() => CancelAsync();

      #endregion
   }
}
