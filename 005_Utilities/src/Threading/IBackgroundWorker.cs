/*
 * Splits the BackgroundWorker surface into roles: producers report progress and request
 * cancellation, while consumers subscribe to ProgressChanged and poll CancellationPending.
 * IBackgroundWorker joins all four roles with the run members, so code that needs only one role
 * can take the narrower interface.
 */
using System.ComponentModel;

namespace Utilities.Threading
{
   public interface IProgressReportProducer
   {
      bool ReportsProgress { get; }

      void ReportProgress(int percentProgress, object userState);
   }

   public interface IProgressReportConsumer
   {
      event ProgressChangedEventHandler ProgressChanged;
   }

   public interface ICancelableConsumer
   {
      /// <summary>
      /// Work code polls this to stop early once CancelAsync has been called.
      /// </summary>
      bool CancellationPending { get; }
   }

   public interface ICancelableProducer
   {
      void CancelAsync();
   }

   /// <summary>
   /// The members of <see cref="BackgroundWorker"/> that executeables and progress forms use.
   /// </summary>
   public interface IBackgroundWorker : IProgressReportProducer, IProgressReportConsumer, ICancelableConsumer, ICancelableProducer
   {
      bool WorkerReportsProgress { get; set; }

      bool WorkerSupportsCancellation { get; set; }

      bool IsBusy { get; }

      event DoWorkEventHandler DoWork;

      event RunWorkerCompletedEventHandler RunWorkerCompleted;

      void RunWorkerAsync();

      void RunWorkerAsync(object argument);
   }
}
