/*
 * Holds flags shared with the monitoring thread; setting Running notifies StatusChanged
 * subscribers, while TunerReviewRunning is a plain flag.
 */
using System;

namespace COM1000AudioStreamer
{
    /// <summary>
    /// A class for passing information to the monitoring thread.
    /// </summary>
    internal class MonitorInfo
    {
        #region MonitorCheck Vars

        public event EventHandler StatusChanged;

        protected virtual void OnStatusChanged()
        {
            // Copying the delegate first means a handler removed on another thread between the
            // null check and the call cannot cause a null invocation.
            EventHandler statusChanged = StatusChanged;

            if (statusChanged != null)
            {
                statusChanged(this, EventArgs.Empty);
            }
        }
        
        bool _running;
        public bool Running
        {
            get { return _running; }
            // Raises StatusChanged on every assignment, even when the value does not change.
            set
            {
                _running = value;
                this.OnStatusChanged();
            }
        }

        bool _tunerreviewrunning;

        public bool TunerReviewRunning
        {
            get { return _tunerreviewrunning; }
            set { _tunerreviewrunning = value; }
        }

        #endregion
    }
}
