using System;
using System.IO;
using System.Net.NetworkInformation;
using System.Threading;

namespace COM1000AudioStreamer.Helpers
{
    /// <summary>
    /// Watches whether the QAM output address answers a ping. Every 30 seconds the address is
    /// pinged, and each change of its reachability is appended with a timestamp to QAMCheck.txt.
    /// The first result counts as a change, so a line is written as soon as the check starts.
    /// </summary>
    public static class QAMCheck
    {
        private const int CheckInterval = 30000;    // ms between pings
        private const int PingTimeout = 2000;       // ms

        private static readonly object _lock = new object();
        private static Thread _thread;
        private static ManualResetEvent _stop;

        /// <summary>
        /// Starts the check on a background thread. While a check is running, further calls
        /// change nothing (the address and folder of the first call are kept).
        /// </summary>
        public static void StartQamCheck(string ipaddress, string folder)
        {
            lock (_lock)
            {
                if (_thread != null) return;

                string logpath = Path.Combine(folder, "QAMCheck.txt");
                ManualResetEvent stop = new ManualResetEvent(false);
                _stop = stop;
                _thread = new Thread(() => Run(ipaddress, logpath, stop));
                _thread.IsBackground = true;
                _thread.Name = "QAMCheck";
                _thread.Start();
            }
        }

        /// <summary>
        /// Ends the check, if one is running, and waits briefly for its thread to finish.
        /// </summary>
        public static void StopQamCheck()
        {
            lock (_lock)
            {
                if (_thread == null) return;

                _stop.Set();
                _thread.Join(PingTimeout + 1000);
                _thread = null;
                _stop = null;
            }
        }

        private static void Run(string ipaddress, string logpath, ManualResetEvent stop)
        {
            bool first = true;
            bool lastreachable = false;

            do
            {
                bool reachable = false;
                try
                {
                    using (Ping ping = new Ping())
                    {
                        reachable = ping.Send(ipaddress, PingTimeout).Status == IPStatus.Success;
                    }
                }
                catch (Exception)
                {
                    // a bad or empty address counts as not reachable.
                }

                if (stop.WaitOne(0)) break;

                if (first || reachable != lastreachable)
                {
                    try
                    {
                        File.AppendAllText(logpath, DateTime.Now + ": " + ipaddress +
                            (reachable ? " reachable" : " not reachable") + Environment.NewLine);
                    }
                    catch (Exception)
                    {
                    }
                    first = false;
                    lastreachable = reachable;
                }
            }
            while (!stop.WaitOne(CheckInterval));
        }
    }
}
