using System;
using System.Windows.Forms;

namespace COM1000AudioStreamer
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application. No licence key for a full version is held
        /// here, so the monitor always starts as the evaluation.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Monitor(true));
        }
    }
}
