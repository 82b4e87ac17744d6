using System;
using System.Threading;
using System.Threading.Tasks;

namespace COM1000AudioStreamer.Helpers
{
    /// <summary>
    /// Runs progress updates from a worker task on the thread that created the reporter. It must
    /// be created on the UI thread, because that thread's scheduler is captured here.
    /// </summary>
    public class ProgressReporter
    {
        private readonly TaskScheduler scheduler;

        public ProgressReporter()
        {
            this.scheduler = TaskScheduler.FromCurrentSynchronizationContext();
        }

        /// <summary>
        /// Runs the action on the UI thread and waits for it to finish. An exception thrown by the
        /// action comes back to the caller (wrapped in an AggregateException).
        /// </summary>
        public void ReportProgress(Action action)
        {
            Task.Factory.StartNew(action, CancellationToken.None, TaskCreationOptions.None, this.scheduler).Wait();
        }
    }
}
