/*
 * Starts and supervises one external audiotrans.exe transcoder process per tuner, and drives the
 * monitor form's grid, buttons and settings around those processes. StartAudioTransThread2
 * launches the process on a pool task and parses its redirected output, writing bitrate, state and
 * the process handle back into the shared tunelist entry for that tuner. The poll timer calls
 * CheckUpdateTime, which uses those timestamps and bitrate samples to count stalls. StopVLCProcess
 * ends a tuner's process by writing 'q' to its standard input and killing it if it is still alive
 * about a second later. StopAllProcesses walks every tuner on a background task behind a modal
 * progress dialog, and the grid and settings handlers call the same start and stop methods.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.IO;
using System.Collections;
using System.Threading.Tasks;
using System.Text.RegularExpressions;
using COM1000AudioStreamer.Helpers;

namespace COM1000AudioStreamer
{
    public partial class Monitor : Form
    {

        /// <summary>
        /// Launches audiotrans.exe for tuner t on a pool task, then returns after a short pause.
        /// The task starts the process, wires up its output parser and then stores the PID, start
        /// time and Process object on the tunelist entry. The argument string is the tuner's Ip and
        /// Port, then VLCIPout and VLCPortout, then 1, the channel count and 1, so stereo mode ends
        /// the arguments with "1 2 1" and mono with "1 1 1".
        /// </summary>
        private void StartAudioTransThread2(Tuner t)
        {
            // Channel count passed to the transcoder: 1 by default, 2 when the stereo setting is
            // on.
            int stereo = 1;
            if (Properties.Settings.Default.audioMode_stereo == true)
            {
                stereo = 2;
            }

            // The executable is looked up in the running application's own folder, not on the
            // PATH.
            string path = System.IO.Path.GetDirectoryName(Application.ExecutablePath);
            string filename = System.IO.Path.Combine(path, "audiotrans.exe");
            string Arguments = t.Ip + " " + t.Port + " " + t.VLCIPout + " " + t.VLCPortout + " 1 " + stereo + " 1";

            // The token is checked only once, when the task body begins.
            var cancellationTokenSource = new System.Threading.CancellationTokenSource();


            CancellationToken cancellationToken = cancellationTokenSource.Token;
            WriteToTextboxLog("Starting: " + t.Port);

            // The process is started on a pool task, so the UI thread only waits for the fixed
            // pause at the end of this method.
            var t2 = Task.Factory.StartNew(() =>
            {
                cancellationToken.ThrowIfCancellationRequested();

                Process process = new Process();

                process.StartInfo.FileName = filename;
                // Redirecting standard output requires UseShellExecute to be false. Standard input
                // is redirected so that StopVLCProcess can later write 'q' to it.
                process.StartInfo.UseShellExecute = false;
                process.StartInfo.RedirectStandardOutput = true;
                process.StartInfo.RedirectStandardInput = true;
                process.StartInfo.CreateNoWindow = true;
                process.EnableRaisingEvents = true;
                process.StartInfo.Arguments = Arguments;
                process.StartInfo.WindowStyle = ProcessWindowStyle.Normal;

                // The tuner is resolved to a list index here, and again for each output line,
                // because a poll may replace or reorder tunelist while the process runs.
                int tunidx = getTunerIndexValue(t,tunelist);
     
                try
                {
                    // Output lines are raised on a pool thread only after BeginOutputReadLine
                    // below, so attaching the handler after Start loses no lines.
                    process.Start();
                    process.OutputDataReceived += (sender, outLine) =>
                    {
                        // Once the monitor is stopped, further asynchronous reads are cancelled,
                        // but the line already received is still processed below.
                        if (!monitorInfo.Running)
                        {
                            process.CancelOutputRead();
                        }
                        if (!String.IsNullOrEmpty(outLine.Data))
                        {
                            tunidx = getTunerIndexValue(t, tunelist);
                            Console.WriteLine(outLine.Data);
                            try
                            {

                                // Size of the rolling window of bitrate samples kept in
                                // PrevBitrates.
                                int numDataPoints = 30;

                                string cInData = outLine.Data;
                                string cBitrate = "";

                                Console.WriteLine(tunelist.Tuners[tunidx].Port + " " + cInData);

                                // When the transcoder reports its own exit with this text, the
                                // entry is reset to the stopped state, so the grid and
                                // CheckUpdateTime see it as idle.
                                if (cInData.IndexOf("Exiting thread") >= 0)
                                {
                                    WriteToTextboxLog("Safe exit: " + tunelist.Tuners[tunidx].Port);
                                    tunelist.Tuners[tunidx].VLCPID = 0;
                                    tunelist.Tuners[tunidx].AudioTransProcess = null;
                                    tunelist.Tuners[tunidx].VLCRTPPort = -1;
                                    tunelist.Tuners[tunidx].OutgoingPacket = false;
                                    tunelist.Tuners[tunidx].InputBitrate = "Stopped";
                                    tunelist.Tuners[tunidx].OutgoingPacketNumDetected = 0;
                                }

                                if (cInData.IndexOf("port:bitrate") >= 0)
                                {
                                    // Captures the text after "port:bitrate". A capture such as
                                    // "2:0.13" splits on ':' and the second part, 0.13, is taken
                                    // as Mb/s. Captures containing 'x' or 'f' are ignored. A
                                    // capture with no ':' makes bitrate[1] throw, which the outer
                                    // catch swallows, so the line is dropped.
                                    Match regMatch2 = Regex.Match(cInData, ".?port:bitrate \\s*([0-9]:*[0-9].*[0-9][0-9]?)?", RegexOptions.Singleline);
                                    if (regMatch2 != null)
                                    {
                                        if ((regMatch2.Groups[1].ToString().IndexOf("x") == -1) && (regMatch2.Groups[1].ToString().IndexOf("f") == -1))
                                        {
                                            string[] bitrate = regMatch2.Groups[1].ToString().Split(':');
                                            cBitrate = bitrate[1];
                                        }
                                    }


                                    if (cBitrate != string.Empty)
                                    {
                                        double iBitrate = 0;
                                        // A value that fails to parse leaves iBitrate at 0, which
                                        // is displayed as "0.00 Mb/s".
                                        double.TryParse(cBitrate, out iBitrate);
                                        tunelist.Tuners[tunidx].InputBitrate = iBitrate.ToString("0.00") + " Mb/s";

                                        tunelist.Tuners[tunidx].OutgoingPacket = true;

                                        // UpdateTime marks the latest bitrate report.
                                        // CheckUpdateTime counts a stall when it is more than 20 s
                                        // old.
                                        tunelist.Tuners[tunidx].UpdateTime = DateTime.Now;
                                        // Samples are stored as whole kb/s, so 1.25 Mb/s becomes
                                        // 1250. ToInt16 throws above 32767, about 32.77 Mb/s, and
                                        // the outer catch then skips the rest of this line's
                                        // handling.
                                        tunelist.Tuners[tunidx].PrevBitrates.Add((int)System.Convert.ToInt16(iBitrate * 1000));
                                        // Removing the oldest sample keeps at most 30 entries, so
                                        // the window always holds the latest 30 reports.
                                        if ((tunelist.Tuners[tunidx].PrevBitrates).Count > numDataPoints)
                                        {
                                            tunelist.Tuners[tunidx].PrevBitrates.RemoveAt(0);
                                        }
                                        // ToInt32 rounds to a whole number, so only rates that
                                        // round to 21 Mb/s or more take this branch. Anything
                                        // lower goes through the low-rate check.
                                        if (System.Convert.ToInt32(iBitrate) > 20)
                                        {
                                            tunelist.Tuners[tunidx].OutgoingPacket = true;
                                        }
                                        else
                                        {
                                            // The low-rate check is skipped during the process's
                                            // first 45 s, so a slow start cannot stop the stream.
                                            if (process.StartTime.AddSeconds(45)
                                                < DateTime.Now)
                                            {
                                                // The tuner stops only when all 30 stored samples
                                                // are below 0.1 Mb/s. The values are whole kb/s, so
                                                // that is below 100. A single sample at or above it
                                                // in the window keeps the stream running.
                                                if (tunelist.Tuners[tunidx].PrevBitrates.Max() < 100 && tunelist.Tuners[tunidx].PrevBitrates.Count >= numDataPoints)
                                                {
                                                    tunelist.Tuners[tunidx].OutgoingPacket = false;
                                                    string prevbitrates = "";
                                                    try
                                                    {
                                                        prevbitrates = String.Join(" ", tunelist.Tuners[tunidx].PrevBitrates.ToArray());
                                                    }
                                                    catch { }
                                                    // Clearing the window means a restarted stream needs
                                                    // 30 new samples before it can be stopped this way
                                                    // again.
                                                    tunelist.Tuners[tunidx].PrevBitrates.Clear();
                                                    StopVLCProcess(tunelist.Tuners[tunidx], "Tuner Bitrate too low: " + prevbitrates);
                                                    // Returning ends this line's handling, so the grid
                                                    // cell is not refreshed for this sample.
                                                    return;
                                                }
                                            }
                                            tunelist.Tuners[tunidx].OutgoingPacket = true;
                                        }
                                        try
                                        {
                                            // Grid updates must run on the UI thread. The layout
                                            // suspend and resume are queued with BeginInvoke,
                                            // while the cell write and repaint use Invoke, which
                                            // blocks this output thread until the UI thread has
                                            // run them.
                                            dataGridView1.BeginInvoke((Action)(() =>
                                            {
                                                dataGridView1.SuspendLayout();
                                            }));
                                            // Grid rows are taken to be in tunelist order. This
                                            // check only guards against a grid that has fewer rows
                                            // than the index.
                                            if (dataGridView1.Rows.Count > tunidx)
                                            {
                                                try
                                                {
                                                    //even if tunelist.Tuners[tunidx].OutgoingPacket is false display the bitrate if set.

                                                    dataGridView1.Invoke((Action)(() =>
                                                    {
                                                        dataGridView1.Rows[tunidx].Cells["InputBitrate"].Value = tunelist.Tuners[tunidx].InputBitrate;
                                                    }));

                                                    // The column index is read on this thread and
                                                    // captured by the repaint call.
                                                    int inputbitrateidx = dataGridView1.Columns["InputBitrate"].Index;
                                                    dataGridView1.Invoke((Action)(() =>
                                                    {
                                                        dataGridView1.InvalidateCell(inputbitrateidx, tunidx);
                                                    }));
                                                }
                                                catch (Exception e)
                                                {
                                                    Console.WriteLine(e.StackTrace);
                                                }
                                            }
                                            // ResumeLayout is queued after the blocking Invoke
                                            // calls have returned, so it runs after the cell
                                            // update.
                                            dataGridView1.BeginInvoke((Action)(() =>
                                            {
                                                dataGridView1.ResumeLayout();
                                            }));
                                        }
                                        catch
                                        {

                                        }

                                    }

                                }
                            }
                            catch { }
                        }
                    };
                    // Starts the asynchronous reads that raise OutputDataReceived once per output
                    // line.
                    process.BeginOutputReadLine();
                }
                catch (Exception e)
                {

                    // If the process cannot be started, the entry resolved before the try is
                    // stopped with this reason.
                    StopVLCProcess(tunelist.Tuners[tunidx], "Tuner Conflict");
                }

                // StopVLCProcess uses these fields to find and stop the process, and StartTime is
                // the base of CheckUpdateTime's 45 s grace period.
                tunelist.Tuners[tunidx].VLCPID = process.Id;
                tunelist.Tuners[tunidx].PendingStop = false;
                tunelist.Tuners[tunidx].UpdateTime = DateTime.Now;
                tunelist.Tuners[tunidx].StartTime = DateTime.Now;
                tunelist.Tuners[tunidx].AudioTransProcess = process;


            });

            // forces a delay before starting the next thread
            TimeSpan waitTime = new TimeSpan(5000000);
            // The span is 5,000,000 ticks of 100 ns, which is 0.5 s.
            InteractivePause(waitTime);

        }
        private void HandleData(Process process, DataReceivedEventArgs outLine)
        {
        }
        /// <summary>
        /// Stops a tuner's transcoder. If the PID no longer names a process, the entry is simply
        /// reset. If the process has run for more than 5 s, 'q' is written to its standard input;
        /// after about 1 s of checks the entry is reset if the process is gone, or the process is
        /// killed if not. A process younger than 5 s is left running, and a tuner with no PID only
        /// has its strike counter cleared.
        /// </summary>
        private void StopVLCProcess(Tuner tuner, string stopreason)
        {
            Console.WriteLine(tuner.Port);
            if (tuner != null)
            {
                try
                {
                    // The handler is detached first, so property changes made while stopping do
                    // not reach PropertyChangedInMyClass.
                    tuner.PropertyChanged -= PropertyChangedInMyClass;
                }
                catch { }

                if (tuner.VLCPID > 0)
                {
                    Process processtokill = null;
                    try
                    {
                        // GetProcessById throws when no process has that ID. The catch leaves
                        // processtokill null, which means the process has already exited.
                        processtokill = Process.GetProcessById(tuner.VLCPID);
                    }
                    catch
                    {
                    }

                    if (processtokill == null)
                    {
                        tuner.VLCPID = 0;
                        tuner.VLCRTPPort = -1;

                        tuner.OutgoingPacket = false;
                        tuner.InputBitrate = "Stopped";
                        tuner.OutgoingPacketNumDetected = 0;
                        WriteToTextboxLog("Stopping Process: " + tuner.Port + " " + stopreason);
                        return;
                    }

                    // Within 5 s of its start, the process is neither asked to quit nor killed by
                    // this method.
                    if (processtokill.StartTime.AddSeconds(5) < DateTime.Now)
                    {
                        try
                        {
                            // The Process object with redirected input is found by searching
                            // tunelist for the entry whose process ID equals this tuner's PID.
                            foreach (Tuner t in tunelist.Tuners)
                            {
                                try
                                {
                                    if (t.AudioTransProcess != null && tuner.VLCPID == t.AudioTransProcess.Id)
                                    {
                                        // Writing 'q' is the quit request. The flush sends it at
                                        // once rather than leaving it buffered.
                                        t.AudioTransProcess.StandardInput.WriteLine('q');
                                        t.AudioTransProcess.StandardInput.Flush();
                                        break;
                                    }
                                }
                                catch { }
                            }

                            Console.WriteLine("Stopping Process: " + tuner.Port + " pid: " + tuner.VLCPID + "  Out Port:" + tuner.VLCPortout + " " + stopreason);
                            // The two 500 ms waits give the process about 1 s to exit after 'q'
                            // before it is killed.
                            Thread.Sleep(500);
                            try
                            {
                                try
                                {
                                    processtokill = null;
                                    processtokill = Process.GetProcessById(tuner.VLCPID);
                                    if (processtokill != null)
                                    {
                                        Thread.Sleep(500);
                                        processtokill = null;
                                        processtokill = Process.GetProcessById(tuner.VLCPID);
                                    }
                                 
                                }
                                catch { }
                                // Null here means a lookup threw because the PID is gone, so the
                                // process exited by itself and the entry is reset.
                                if (processtokill == null)
                                {
                                    tuner.VLCPID = 0;
                                    tuner.AudioTransProcess = null;
                                 
                                    tuner.VLCRTPPort = -1;

                                    tuner.OutgoingPacket = false;
                                    tuner.InputBitrate = "Stopped";
                                    tuner.OutgoingPacketNumDetected = 0;
                                    WriteToTextboxLog("Stopping Process: " + tuner.Port + " " + stopreason);
                                }
                                else
                                {
                                    // The process is still running after the waits, so it is
                                    // killed. This path leaves the tuner's fields as they are.
                                    processtokill.Kill();
                                    Thread.Sleep(1000);
                                    processtokill.Close();
                                }
                            }
                            catch (Exception e)
                            {
                                Console.WriteLine("KILL ERROR: " + tuner.Port + " pid: " + tuner.VLCPID);
                            }
                        }
                        catch
                        {
                            Console.WriteLine("KILL ERROR2: " + tuner.Port + " pid: " + tuner.VLCPID);
                        }
                    }
                }
                else
                {
                    // With no PID there is no process to stop, so only the stall counter used by
                    // CheckUpdateTime is cleared.
                    tuner.OutgoingPacketNumDetected = 0;
                }

            }
        }

        /// <summary>
        /// Returns every control below the given one, at any depth, whose runtime type is exactly
        /// type. Subclasses do not match, and the starting control itself is not included. Each
        /// level yields its children's descendants first and then the children.
        /// </summary>
        public IEnumerable<Control> GetAll(Control control, Type type)
        {
            var controls = control.Controls.Cast<Control>();

            return controls.SelectMany(ctrl => GetAll(ctrl, type))
                                      .Concat(controls)
                                      .Where(c => c.GetType() == type);
        }

        /// <summary>
        /// Returns a 20 by 20 pixel status icon made from the go resource when status is true and
        /// the stop resource otherwise.
        /// </summary>
        private Image getStatusImage(bool status)
        {
            if (status)
            {
                // Each call creates a new thumbnail, which the caller owns. The bitmap it is made
                // from is disposed here.
                using (Bitmap go = new Bitmap(Properties.Resources.go32))
                    return go.GetThumbnailImage(20, 20, null, System.IntPtr.Zero);
            }
            using (Bitmap stop = new Bitmap(Properties.Resources.stop32))
                return stop.GetThumbnailImage(20, 20, null, System.IntPtr.Zero);
        }
        /// <summary>
        /// Checkbox cells otherwise commit only when the cell loses focus. Committing while the
        /// cell is dirty applies a click at once.
        /// </summary>
        private void dataGridView1_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (dataGridView1.IsCurrentCellDirty)
            {
                // This fires the cell value changed handler below
                dataGridView1.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        /// <summary>
        /// Reacts only to data rows in the Enabled column. It repaints the whole grid and pumps
        /// messages so the change shows immediately.
        /// </summary>
        private void dataGridView1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0 && e.ColumnIndex == dataGridView1.Columns["Enabled"].Index)
            {
                dataGridView1.Invalidate();
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Handles the stop and start buttons. A click on either one first stops a running
        /// transcoder, and a start click then launches a new one if the tuner is enabled, so start
        /// on a running tuner restarts it.
        /// </summary>
        private void dataGridView1_CellClick(object sender, DataGridViewCellEventArgs e)
        {

            if (
                (e.RowIndex >= 0 && e.ColumnIndex == dataGridView1.Columns["killvlc"].Index)
                ||
                (e.RowIndex >= 0 && e.ColumnIndex == dataGridView1.Columns["startvlc"].Index)
                )
            {
                // Both buttons in the row must be enabled. If either is disabled, the click is
                // ignored, whichever button was clicked.
                DatagridviewCustomControls.DataGridViewDisableButtonCell stopbutton = (DatagridviewCustomControls.DataGridViewDisableButtonCell)this.dataGridView1.Rows[e.RowIndex].Cells["killvlc"];
                if (!stopbutton.Enabled)
                {
                    return;
                }
                DatagridviewCustomControls.DataGridViewDisableButtonCell startbutton = (DatagridviewCustomControls.DataGridViewDisableButtonCell)this.dataGridView1.Rows[e.RowIndex].Cells["startvlc"];
                if (!startbutton.Enabled)
                {
                    return;
                }
                // Grid rows map to tunelist entries by the same index.
                Tuner t = tunelist.Tuners[e.RowIndex];

                if (t.VLCPID > 0)
                {
                    // PendingStop is also one of the conditions under which CheckUpdateTime counts
                    // a strike for this tuner.
                    t.PendingStop = true;
                    t.OutgoingPacket = false;
                    StopVLCProcess(t, "Stopped by user");
                    t.StoppedByUser = true;
                }
                if (e.ColumnIndex == dataGridView1.Columns["startvlc"].Index)
                {
                    t.StoppedByUser = false;
                    t.StoppedByLicensesExceeded = false;
                    if (t.Enabled)
                    {

                        if (t != null)
                        {

                            // This 1 s pause blocks the UI thread, and it runs whether or not a
                            // stop was just issued.
                            System.Threading.Thread.Sleep(1000);
                            // Starting goes through StartAudioTransThread, not the
                            // StartAudioTransThread2 method above.
                            StartAudioTransThread(t);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A tick polls only when no tuner review is running and the poll worker exists and is
        /// idle. The poll and then CheckUpdateTime are called in that order from the tick.
        /// </summary>
        private void timer_pollserver_Tick(object sender, EventArgs e)
        {
            if (!monitorInfo.TunerReviewRunning && backgroundWorker_pollserver != null && !backgroundWorker_pollserver.IsBusy)
            {
                // RetrieveWebThreadBusy records when this poll began.
                RetrieveWebThreadBusy = System.DateTime.Now;
                RetrieveTunersFromCOM1000();
                CheckUpdateTime();
            }

        }

        private void timer_pollxmlfile_Tick(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Turns the monitor on by creating a new 10 s poll timer owned by the form's components
        /// container, and stops the XML file timer.
        /// </summary>
        private void button_startmonitor_Click(object sender, EventArgs e)
        {

            monitorInfo.Running = true;
            timer_pollserver = new System.Windows.Forms.Timer(this.components);
            timer_pollserver.Enabled = true;
            timer_pollserver.Interval = 10000;
            timer_pollserver.Tick += new EventHandler(timer_pollserver_Tick);
            timer_pollserver.Start();

            timer_pollxmlfile.Stop();
        }

        /// <summary>
        /// After confirmation, clears both monitor flags, sets PerformBatchStart and stops every
        /// transcoder behind the modal progress dialog.
        /// </summary>
        private void button_stopmonitor_Click(object sender, EventArgs e)
        {
            DialogResult dlgResult = MessageBox.Show("This will stop all transcoding processes. Are you sure you want to stop?", "Stop Transcoding", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
            if (dlgResult == DialogResult.Yes)
            {
                monitorInfo.Running = false;
                monitorInfo.TunerReviewRunning = false;
                PerformBatchStart = true;
                StopAllProcesses(false);
            }

        }
        /// <summary>
        /// Stops each tuner's transcoder on a pool task while a progress dialog shows which tuner
        /// is being handled. A tuner with no update for 20 s is stopped at once. Otherwise the task
        /// waits, checking each second, until 20 s after that tuner's last update; after a further
        /// 2 s it stops the tuner only if its PID still names a process. For example, a tuner last
        /// updated 5 s ago is waited on for about 15 s.
        /// </summary>
        private void StopAllProcesses(bool formclosing)
        {
            if (tunelist != null && tunelist.Tuners.Count() > 0)
            {
                stopallinprogress = true;
                ProgressModal dlg = new ProgressModal();
                // Configure the progress dialog box.
                dlg.ProgressMin = 0;
                dlg.ProgressMax = tunelist.Tuners.Count();

                dlg.ProgressStyle = System.Windows.Forms.ProgressBarStyle.Continuous;
                dlg.LabelText = "";
                var t = Task.Factory.StartNew(() =>
                {

                    int currentStep = 0;

                    foreach (Tuner t2 in tunelist.Tuners)
                    {
                        // dueTime is computed once per tuner, so updates that arrive during the
                        // wait do not extend it.
                        var dueTime = t2.UpdateTime.AddMilliseconds(20000);
                        if (dueTime < DateTime.Now)
                        {
                            StopVLCProcess(t2, "Stop All Processes");
                        }
                        else
                        {
                            while (dueTime > DateTime.Now)
                            {
                                // The label is set through Invoke because the dialog belongs to
                                // the UI thread.
                                this.Invoke((Action)(() =>
                                {
                                    if (t2.AudioTransProcess != null)
                                    {
                                        dlg.LabelText = "Stopping Transcoder: " + t2.Port + " -- Gracefully ending, please wait";
                                    }
                                    else
                                        dlg.LabelText = "Stopping Transcoder: " + t2.Port;
                                }));

                                dlg.ProgressValue = currentStep;
                                currentStep++;
                                Thread.Sleep(1000);
                            }

                            // If the entry still holds a Process after the wait, a further 2 s
                            // pause follows, and the stop is requested only if the PID still
                            // resolves to a running process.
                            if (t2.AudioTransProcess != null)
                            {
                                Thread.Sleep(2000);
                                if (t2.VLCPID > 0)
                                {
                                    Process processtokill = null;
                                    try
                                    {
                                        processtokill = Process.GetProcessById(t2.VLCPID);
                                    }
                                    catch
                                    {

                                    }
                                    if (processtokill != null)
                                        StopVLCProcess(t2, "batchstop-final");
                                }
                            }
                        }
                        dlg.ProgressValue = currentStep;
                        currentStep++;
                        if (dlg != null && dlg.IsHandleCreated)
                        {
                            this.Invoke((Action)(() =>
                            {
                                if (t2.AudioTransProcess != null)
                                {
                                    dlg.LabelText = "Stopping Transcoder: " + t2.Port + " -- Gracefully ending, please wait";
                                }
                                else
                                {
                                    dlg.LabelText = "Stopping Transcoder: " + t2.Port;
                                }
                            }));
                        }
                    }
                });
                // Once the task ends, whether it finished or faulted, the dialog is closed on the
                // UI thread, which also ends the ShowDialog call below.
                t.ContinueWith(
                  (x) =>
                  {
                      if (dlg != null && dlg.IsHandleCreated)
                      {
                          this.Invoke((Action)(() =>
                          {
                              dlg.Close();
                          }));
                      }
                  });

                if (formclosing == false)
                {
                    // ShowDialog blocks here in a modal message loop until the continuation closes
                    // the dialog.
                    dlg.ShowDialog();
                }
                // When called during form close, this keeps the UI thread here until every tuner
                // has been handled, pumping messages so that the task's Invoke calls can run.
                // Because of the wait loop above, that can take up to 20 s per active tuner.
                while (!t.Wait(100)) Application.DoEvents();

                // stopallinprogress stays set for the whole run and is cleared only after the task
                // has finished.
                stopallinprogress = false;
            }

        }

        /// <summary>
        /// Stops the tuner passed as the worker's argument on the worker's thread, with "unknown"
        /// as the logged reason.
        /// </summary>
        private void backgroundWorker_modal_DoWork(object sender, DoWorkEventArgs e)
        {
            StopVLCProcess((Tuner)e.Argument, "unknown");
        }


        /// <summary>
        /// Runs after each server poll. For every enabled tuner past its first 45 s, it counts a
        /// strike when the latest bitrate report is more than 20 s old or a stop is pending, and it
        /// stops the tuner on the fourth strike. It then counts tuners with OutgoingPacket set and
        /// a bitrate other than "0.00 Mb/s", and passes that count and the tuner total to
        /// UpdateActiveStreamLabel.
        /// </summary>
        private void CheckUpdateTime()
        {
            if (tunelist != null)
            {
                int numenabled = 0;
                for (int i = 0; i < tunelist.Tuners.Count(); i++)
                {
                    if (tunelist.Tuners[i] != null)
                    {
                        if (tunelist.Tuners[i].Enabled == true)
                        {
                            DateTime dt = tunelist.Tuners[i].StartTime;

                            // StartTime is set when the process is launched. For the first 45 s,
                            // OutgoingPacket only follows whether a PID exists.
                            if (dt.AddSeconds(45) < DateTime.Now)
                            {
                                // The strike counter is reset by StopVLCProcess, the Exiting-thread
                                // handler, or a poll that finds the stream updating again, so
                                // strikes count one stall only.
                                if (tunelist.Tuners[i].UpdateTime.AddSeconds(20) < DateTime.Now || tunelist.Tuners[i].PendingStop == true)
                                {
                                    tunelist.Tuners[i].OutgoingPacketNumDetected++;
                                    // With the 10 s poll timer, four consecutive stalled polls are
                                    // needed, so the stop comes about 50 s or more after the last
                                    // report. For a tuner with no PID, the fourth strike reaches
                                    // StopVLCProcess, which only resets the counter, so the count
                                    // starts over.
                                    if (tunelist.Tuners[i].OutgoingPacketNumDetected > 3)
                                    {
                                        TimeSpan t = DateTime.Now - tunelist.Tuners[i].UpdateTime;
                                        tunelist.Tuners[i].OutgoingPacket = false;

                                        StopVLCProcess(tunelist.Tuners[i], "Transcode not updated for " + (int)t.TotalSeconds + " seconds. ");
                                    }
                                }
                                else if (tunelist.Tuners[i].VLCPID <= 0)
                                {
                                    tunelist.Tuners[i].OutgoingPacket = false;
                                }
                                else if (tunelist.Tuners[i].VLCPID > 0)
                                {
                                    tunelist.Tuners[i].OutgoingPacket = true;
                                    tunelist.Tuners[i].OutgoingPacketNumDetected = 0;
                                }
                            }
                            else
                            {
                                if (tunelist.Tuners[i].VLCPID <= 0)
                                {
                                    tunelist.Tuners[i].OutgoingPacket = false;
                                }
                                else if (tunelist.Tuners[i].VLCPID > 0)
                                {
                                    tunelist.Tuners[i].OutgoingPacket = true;
                                }

                            }
                        }
                    }

                    // This count includes every non-null tuner, enabled or not, and reads
                    // OutgoingPacket after it has been updated above.
                    if (tunelist.Tuners[i] != null && tunelist.Tuners[i].OutgoingPacket == true && tunelist.Tuners[i].InputBitrate != "0.00 Mb/s")
                    {
                        numenabled++;
                    }

                }
                UpdateActiveStreamLabel(numenabled, tunelist.Tuners.Count());
            }
        }
        /// <summary>
        /// Saves the running state to the MonitorRunningOnClose setting on every change, then sets
        /// the start and stop buttons, status label and icon to match it.
        /// </summary>
        private void MonitorStatusChanged(object sender, EventArgs e)
        {
            Properties.Settings.Default.MonitorRunningOnClose = monitorInfo.Running;
            Properties.Settings.Default.Save();

            if (monitorInfo.Running)
            {
                timer_pollxmlfile.Stop();

                button_startmonitor.Enabled = false;
                button_stopmonitor.Enabled = true;
                label_monitorstatus.Text = "Running";
                pictureBox_monitorstatus.Image = new Bitmap(global::COM1000AudioStreamer.Properties.Resources.go32);
            }
            else
            {
                button_startmonitor.Enabled = true;
                button_stopmonitor.Enabled = false;
                label_monitorstatus.Text = "Stopped";
                pictureBox_monitorstatus.Image = new Bitmap(global::COM1000AudioStreamer.Properties.Resources.stop32);
            }

        }

        /// <summary>
        /// Deselecting a cell raises SelectionChanged again, so the handler repeats until no cell
        /// is selected.
        /// </summary>
        private void dataGridView1_SelectionChanged(object sender, EventArgs e)
        {
            if (dataGridView1.SelectedCells.Count > 0)
                dataGridView1.SelectedCells[0].Selected = false;
        }

        /// <summary>
        /// Saves the static destination grid and the application settings. Then, if a Delay
        /// property has changed since the last save, it stops and restarts each tuner's transcoder
        /// in turn and clears the flag.
        /// </summary>
        private void button_savesettings_Click(object sender, EventArgs e)
        {
            BindingList<StaticPort.StaticDestination> stbl = new BindingList<StaticPort.StaticDestination>();
            StaticPort sp = new StaticPort();


            foreach (DataGridViewRow row in dataGridView_StaticPortIpAddresses.Rows)
            {
                // Rows that lack an IP address or port, such as the grid's empty new row, are
                // skipped.
                if (row.Cells["IPAddress"].Value == null || row.Cells["IPAddress"].Value == string.Empty)
                    continue;
                if (row.Cells["Port"].Value == null || row.Cells["Port"].Value == string.Empty)
                    continue;

                StaticPort.StaticDestination Sd = new StaticPort.StaticDestination(row.Cells["IPAddress"].Value.ToString(), row.Cells["Port"].Value.ToString());
                stbl.Add(Sd);
            }

            sp.SaveStaticDestination(stbl);


            Properties.Settings.Default.Save();
            MessageBox.Show("The Settings Have Been Saved.", "Save Settings", MessageBoxButtons.OK, MessageBoxIcon.Information);
            if (audiodelaypropertychanged == true)
            {
                if (tunelist != null)
                {
                    foreach (Tuner t in tunelist.Tuners)
                    {
                        // Each tuner is stopped and restarted whatever its Enabled or running
                        // state.
                        StopVLCProcess(t, "Audio Delay changed, restarting");
                        StartAudioTransThread(t);
                    }
                }
            }
            audiodelaypropertychanged = false;
        }

        /// <summary>
        /// Marks the delay as changed so that the next settings save restarts the transcoders.
        /// Other property names are ignored.
        /// </summary>
        private void DelayPropertyChangedHandler(object sender, PropertyChangedEventArgs e)
        {

            if (e.PropertyName == "Delay")
            {
                audiodelaypropertychanged = true;
            }
        }
        /// <summary>
        /// Each tick creates and starts a new BackgroundWorker wired to the CPU work and completion
        /// handlers.
        /// </summary>
        private void timer_cpu_Tick(object sender, EventArgs e)
        {
            BackgroundWorker backgroundWorker1 = new BackgroundWorker();
            backgroundWorker1.DoWork +=
                 new DoWorkEventHandler(backgroundWorkerCPU_DoWork);
            backgroundWorker1.RunWorkerCompleted +=
                new RunWorkerCompletedEventHandler(backgroundWorkerCPU_RunWorkerCompleted);
            backgroundWorker1.WorkerReportsProgress = true;
            backgroundWorker1.WorkerSupportsCancellation = true;
            backgroundWorker1.RunWorkerAsync();
        }

    }
}
