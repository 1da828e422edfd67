/*
 * FormProgress is shown modally and runs a job off the UI thread. Job records its thread, reports
 * one progress step through the worker, and returns a preset outcome. The form's Outcome and
 * Success must then match that outcome.
 */
using System.Threading;
using Utilities.Components;
using Utilities.Threading;
using TestSupport;
using Xunit;

namespace Utilities.Components.Tests
{
    public class FormProgressTests
    {
        private sealed class Job : IExecuteable
        {
            public ExecutionOutcome Result;
            public int ThreadId;
            public ExecutionOutcome Execute(IBackgroundWorker worker)
            {
                ThreadId = Thread.CurrentThread.ManagedThreadId;
                // Reports one progress step through the worker, so the progress path runs during
                // the job.
                new ProgressInfo(1).Init(0, 2, "Verträge", "Start").StepBy(0, 1, "Vertrag 1").UpdateProgress(worker, 0, true);
                return Result;
            }
        }

        [UiTheory]
        [InlineData(ExecutionOutcome.Success, true)]
        [InlineData(ExecutionOutcome.Failure, false)]
        public void RunsTheJobInTheBackgroundToItsOutcome(ExecutionOutcome outcome, bool success)
        {
            var job = new Job { Result = outcome };
            using var form = new FormProgress("Test") { ExecutionObject = job };
            // A successful run closes the form itself; a failed one stays open and is closed here.
            form.CheckSuccess += (sender, args) => { if (!args.Success) form.BeginInvoke(new System.Action(form.Close)); };

            form.ShowDialog();

            Assert.Equal(outcome, form.Outcome);
            Assert.Equal(success, form.Success);
            // The job must have run on a thread other than the one showing the dialog.
            Assert.NotEqual(Thread.CurrentThread.ManagedThreadId, job.ThreadId);
        }
    }
}
