using System.ComponentModel;

namespace COM1000AudioStreamer.Helpers
{
    /// <summary>
    /// The worker that polls the COM1000 for its tuner list. It is a plain BackgroundWorker; the
    /// Monitor only uses cancellation (CancelAsync) to skip a poll while one is still running.
    /// </summary>
    public class AbortableBackgroundWorker : BackgroundWorker
    {
    }
}
