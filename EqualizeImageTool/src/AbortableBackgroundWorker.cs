using System.ComponentModel;
using System.Threading;

namespace EqualizeImageTool
{
    /// <summary>
    /// A BackgroundWorker whose Abort() aborts the thread running DoWork; the work then ends as
    /// cancelled.
    /// </summary>
    public class AbortableBackgroundWorker : BackgroundWorker
    {
        private Thread workerThread;

        /// <summary>
        /// Set by Abort(). Under Mono a catch in the aborted code can swallow the abort, so the work
        /// still ends as cancelled.
        /// </summary>
        public bool Aborted { get; private set; }

        protected override void OnDoWork(DoWorkEventArgs e)
        {
            workerThread = Thread.CurrentThread;
            try
            {
                base.OnDoWork(e);
            }
            catch (ThreadAbortException)
            {
                Thread.ResetAbort();
            }
            if (Aborted)
            {
                e.Cancel = true;
            }
            workerThread = null;
        }

        public void Abort()
        {
            Aborted = true;
            if (workerThread != null)
            {
                workerThread.Abort();
                workerThread = null;
            }
        }
    }
}
