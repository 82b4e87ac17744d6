using System;
using System.Windows.Forms;

namespace COM1000AudioStreamer.Helpers
{
    /// <summary>
    /// Small modal dialog with a progress bar and a label, shown while all tuners are stopped.
    /// It has no close box; the owner closes it when the work is done.
    /// </summary>
    public partial class ProgressModal : Form
    {
        public ProgressModal()
        {
            InitializeComponent();
            // The owner's worker updates and closes the dialog only once IsHandleCreated is true,
            // and it may finish before ShowDialog runs, so the handle exists from the start.
            this.CreateHandle();
        }

        public int ProgressMin
        {
            get { return progressBar1.Minimum; }
            set { progressBar1.Minimum = value; }
        }

        public int ProgressMax
        {
            get { return progressBar1.Maximum; }
            set { progressBar1.Maximum = value; }
        }

        public ProgressBarStyle ProgressStyle
        {
            get { return progressBar1.Style; }
            set { progressBar1.Style = value; }
        }

        /// <summary>
        /// Set on the UI thread.
        /// </summary>
        public string LabelText
        {
            get { return label1.Text; }
            set { label1.Text = value; }
        }

        /// <summary>
        /// May be set from a worker thread; once the dialog is shown the value is passed to the
        /// UI thread without waiting. A value past ProgressMax raises the bar's maximum.
        /// </summary>
        public int ProgressValue
        {
            get { return progressBar1.Value; }
            set
            {
                if (this.IsHandleCreated && this.InvokeRequired)
                {
                    this.BeginInvoke((Action)(() => SetProgressValue(value)));
                }
                else
                {
                    SetProgressValue(value);
                }
            }
        }

        private void SetProgressValue(int value)
        {
            if (value > progressBar1.Maximum) progressBar1.Maximum = value;
            progressBar1.Value = value;
        }
    }
}
