/*
 * Processes each poll result from the server and keeps the master tuner list, the grid and the
 * external audio processes in step with it. HandleServerResponse shows the connection status and
 * may put a static listener entry first. It then either adopts the first list that has assigned
 * ports, restoring saved enabled and priority settings, or merges later lists through
 * UpdateTuneList, which carries runtime state across by chassis, slot and index match.
 * StartAudioTransThread checks license headroom, runs audiotrans.exe on a background task and
 * parses its output for bitrates, stopping a stream whose rate stays low. The shared tunelist
 * field is read from these tasks while polls replace it, so the task looks tuner positions up
 * again with getTunerIndexValue instead of keeping them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.IO;
using System.Reflection;
using System.Diagnostics;
using System.Threading;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Management;
using System.Text.RegularExpressions;
using System.Resources;
using System.Threading.Tasks;
using COM1000AudioStreamer.Helpers;

namespace COM1000AudioStreamer
{
    public partial class Monitor : Form
    {
        /// <summary>
        /// Called with each fresh server list. A failed fetch arrives as a list whose Tuners array
        /// is null; otherwise the list is either adopted as the master list, merged into it, or
        /// held back for a later cycle, and the tuner count label and grid binding are refreshed
        /// from the master list at the end.
        /// </summary>
        private void HandleServerResponse(TunerList tempTunelist)
        {

            if (tempTunelist.Tuners == null)
            {
                //Unable to connect to server. Change icons and wait.
                timer_pollserver.Interval = 10000;
                System.Drawing.Bitmap im = new System.Drawing.Bitmap(Properties.Resources.stop32);
                pictureBox_com1000status.Image = (Image)im;
                label_com1000status.Text = "No Connection!";
                // serverretry counts consecutive failures. On the third one (3 > 2), and only once
                // a master list exists, a discover command is sent and the count restarts, so the
                // first and second failures in a row only change the status icon and text.
                serverretry++;
                if (serverretry > 2)
                {
                    if (tunelist!=null)
                    {
                        SendDiscoverPageCommand();
                        serverretry = 0;
                    }
                }
            }
            else
            {
                //connected to server
                timer_pollserver.Interval = 10000;
                // Any successful response clears the failure count, so a later outage needs three
                // failures in a row again before the discover command is sent.
                serverretry = 0;
                System.Drawing.Bitmap im = new System.Drawing.Bitmap(Properties.Resources.go32);
                pictureBox_com1000status.Image = (Image)im;
                label_com1000status.Text = "Connected";


                // With the static port option on, a placeholder tuner for this PC's listening port
                // is put at position 0, ahead of every server tuner; a response with 3 tuners
                // becomes 4 entries. Its fixed chassis, slot and index of 0, 0 and -1 give it the
                // same identity on every poll, so getTunerIndexValue matches it across merges.
                if (checkBox_staticport.Checked == true)
                {
                    Tuner t = new Tuner();
                    t.Chassis = "0";
                    t.Slot = "0";
                    t.Chan = "Static Listener";
                    t.ChannelNumber = "0";
                    t.InputBitrate = "Listening";
                    t.Index = "-1";
                    t.Ip = GetPCIPAddress();
                    t.Port = textBox_staticport.Text;
                    t.StaticPort = true;
                    t.Priority = TunerList.Priority.High;
                    t.CardIp = "0";
                    // The list must exist because the output parser in StartAudioTransThread
                    // appends bitrate samples to it.
                    t.PrevBitrates = new List<int>();
                    List<Tuner> tunerec = new List<Tuner>();
                    tunerec.Add(t);
                    for (var i = 0; i < tempTunelist.Tuners.Count(); i++)
                    {
                        tunerec.Add(tempTunelist.Tuners[i]);
                    }

                    tempTunelist.Tuners = tunerec.ToArray();

                }

                // First adoption: there is no master list yet, or it is empty.
                if ((tunelist == null) || (tunelist.Tuners.Count() == 0))
                {
                    // We found tuners!  Assign it to the master tunelist
                    //Get the number of active inputs
                    int cnt = 0;
                    foreach (Tuner t in tempTunelist.Tuners)
                    {
                        // A tuner counts as having a source port when Port is neither null, empty
                        // nor "0".
                        if ((t.Port != null) && (t.Port != "") && (t.Port != "0"))
                        {
                            cnt++;
                        }

                    }
                    // Example: ports "5000", "0" and "" give cnt 1 of 3, so the status reads
                    // looking for tuners and the count label shows "Found 1 of 3".
                    if (cnt != tempTunelist.Tuners.Count())
                    {
                        label_com1000status.Text = "Connected: Looking For Tuners";
                    }
                    label_tunercount.Text = "Found " + cnt + " of " + tempTunelist.Tuners.Count();

                    //if the count of references without source port assigned is all references, then do not use the initial list
                    if (cnt == 0)
                    {
                        // When no tuner has a port yet, the list is only displayed, each row
                        // read-only and grey, and is not adopted; tunelist stays null so the next
                        // poll comes back to this branch.
                        dataGridView1.AutoGenerateColumns = false;
                        this.dataGridView1.DataSource = tempTunelist.Tuners;
                        foreach (Tuner t in tempTunelist.Tuners)
                        {
                            // The grid is bound to this same array, so the position found by
                            // getTunerIndexValue is also the grid row.
                            this.dataGridView1.Rows[getTunerIndexValue(t, tempTunelist)].ReadOnly = true;
                            this.dataGridView1.Rows[getTunerIndexValue(t, tempTunelist)].DefaultCellStyle.BackColor = Color.LightGray;
                            DataGridViewCheckBoxCell chk = (DataGridViewCheckBoxCell)(dataGridView1.Rows[getTunerIndexValue(t, tempTunelist)].Cells["Enabled"]);
                            chk.FlatStyle = FlatStyle.Flat;
                            SetDatagridviewStatus(t, tempTunelist);
                            setDatagrdButtonsStatus(t, tempTunelist);
                        }
                        tempTunelist = null;
                        return;
                    }


                    // The list becomes the master list and every tuner starts enabled; saved
                    // settings below may turn some off again.
                    tunelist = tempTunelist;
                    foreach (Tuner t in tunelist.Tuners)
                    {
                        t.Enabled = true;
                    }

                    //read the tunelist settings that were saved before aplication shutdown (enable, priority)
                    if (Properties.Settings.Default.sessionTuneList != "")
                    {
                        // Enabled and Priority are restored from the session XML for tuners that
                        // match by chassis, slot and index; tuners missing from the saved list
                        // stay enabled, and a setting that fails to deserialize is ignored,
                        // leaving all of them enabled.
                        try
                        {
                            ClsTunerListSerializer serializer = new ClsTunerListSerializer();
                            TunerList previoustunelist = serializer.Deserialize(Properties.Settings.Default.sessionTuneList);
                            foreach (Tuner t in previoustunelist.Tuners)
                            {
                                int tidx = getTunerIndexValue(t, tunelist);
                                if (tidx > -1)
                                {
                                    tunelist.Tuners[tidx].Enabled = t.Enabled;
                                    tunelist.Tuners[tidx].Priority = t.Priority;
                                }

                            }
                        }
                        catch
                        {

                        }

                    }
                    //Start the monitor if it was on when I closed
                    if (Properties.Settings.Default.MonitorRunningOnClose == true)
                    {
                        // Polling and the running flag are restored only when the monitor was
                        // running at the last shutdown.
                        timer_pollserver.Start();
                        monitorInfo.Running = true;

                    }                }
                else
                {
                    // Merge path for later polls; an empty response leaves the master list as it
                    // is.
                    if (tempTunelist != null && tempTunelist.Tuners.Count() > 0)
                    {
                        // A smaller list is held back for up to six cycles in case the server is
                        // still catching up. Example: master has 8 tuners and the server reports
                        // 6; cycles with badcountretry 0 to 5 return here, and on the next one the
                        // condition fails and the 6 tuners are merged.
                        if (tempTunelist.Tuners.Count() < tunelist.Tuners.Count() && badcountretry < 6)
                        {
                            //dont update the tuners this cycle, try again on the next cycles to see if it catches up
                            badcountretry++;
                            tempTunelist = null;
                            // The discover command goes out only on the first held-back cycle, not
                            // on each of them.
                            if (badcountretry == 1)
                            {
                                SendDiscoverPageCommand();
                            }
                            return;
                        }
                        else
                        {
                            // Resetting here gives the next shrink a fresh six cycles of grace.
                            badcountretry = 0;
                            UpdateTuneList(tempTunelist);
                        }
                    }
                    
                }
                tempTunelist = null;

                // Update the tuner/input count
                // we use the masterlist since we want to know how many inputs are ACTUALLY active
                if ((tunelist != null) && (tunelist.Tuners.Count() > 0))
                {
                    // Counted from the master list after the merge, so the label reflects the list
                    // that processes are tracked against.
                    int cnt = 0;
                    foreach (Tuner t in tunelist.Tuners)
                    {
                        if ((t.Port != null) && (t.Port != "") && (t.Port != "0"))
                        {
                            cnt++;
                        }
                    }


                    label_tunercount.Text = "Found " + cnt + " of " + tunelist.Tuners.Count();

                    // The start button is only enabled while the monitor is stopped.
                    BindTunerInformation();
                    if (monitorInfo.Running == false)
                    {
                        button_startmonitor.Enabled = true;
                    }
                }
            }
        }


        /// <summary>
        /// Waits for the given span while keeping the form responsive: it pumps the message queue
        /// with Application.DoEvents and sleeps in steps of 200000 ticks (20 ms) until less than
        /// one step remains, then sleeps the rest. Other event handlers can run inside this call
        /// while it waits.
        /// </summary>
        private void InteractivePause(TimeSpan length)
        {
            // Get the current time
            DateTime dtEnd = DateTime.Now;
            // add the span to it.
            dtEnd = dtEnd.Add(length);
            //  set a timespan resolution.
            TimeSpan resolution = new TimeSpan(200000);
            TimeSpan remaining;
            do
            {
                Application.DoEvents();
                remaining = dtEnd.Subtract(DateTime.Now);
                if (remaining > resolution)
                {
                    Thread.Sleep(resolution);
                }
            }
            while (remaining > resolution);

            // Check for any extra time left.
            if (remaining.Ticks > 0)
            {
                // Example: for 0.5 s the loop pumps and sleeps about 25 times, and whatever under
                // 20 ms is left is slept here.
                Thread.Sleep(remaining);
            }
        }


        /// <summary>
        /// Merges a fresh server list into the master list and then makes it the master list.
        /// Tuners that vanish have their processes stopped, tuners that match by chassis, slot and
        /// index take over the old entry's runtime state, and new tuners start enabled unless saved
        /// session state was restored for them. The caller must have a non-null tunelist.
        /// </summary>
        private void UpdateTuneList(TunerList temptunelist)
        {
            int tidx;
            // Tuners whose Enabled state was restored from the saved session below.
            List<Tuner> restored = new List<Tuner>();

            // If the server  has fewer items than the existing list
            if (tunelist.Tuners.Count() > temptunelist.Tuners.Count())
            {
                // When the server reports fewer tuners, any old tuner with no match in the new
                // list that still has a process id gets its process stopped, because no new entry
                // would take over its state.
                foreach (Tuner t in tunelist.Tuners)
                {
                    tidx = getTunerIndexValue(t, temptunelist);
                    if(tidx < 0 && t != null)
                    {
                        if(t.VLCPID > 0)
                        {
                                StopVLCProcess(t, "Tuner no longer in list");
                        }

                    }

                }
            }

            //if the incoming api list has more instances than the local tunerlist
            if (tunelist.Tuners.Count() < temptunelist.Tuners.Count())
            {
                // When the list grows, the saved Enabled state is applied to the new list for
                // tuners that match; the restored list records them so the merge loop below does
                // not force them on.
                if (Properties.Settings.Default.sessionTuneList != "")
                {
                        ClsTunerListSerializer serializer = new ClsTunerListSerializer();
                        TunerList previoustunelist = serializer.Deserialize(Properties.Settings.Default.sessionTuneList);
                        foreach (Tuner t in previoustunelist.Tuners)
                        {
                            //if there is a match, carry over the saved enabled state
                            tidx = getTunerIndexValue(t, temptunelist);
                            if (tidx > -1)
                            {
                                temptunelist.Tuners[tidx].Enabled = t.Enabled;
                                restored.Add(temptunelist.Tuners[tidx]);
                            }
                            else
                            {
                                try
                                {
                                    temptunelist.Tuners[tidx].Enabled = true;
                                }
                                catch
                                {
                                }
                            }
                        }
                }
            }

            //carry the state of the existing tuners over to the new list
            foreach (Tuner t in temptunelist.Tuners)
            {
                // Matching is by chassis, slot and index, so a tuner keeps its state even when its
                // position in the server list changes.
                tidx = getTunerIndexValue(t, tunelist);
                if(tidx >=0)
                {

                    // If the Ip or Port changed while a thread index is still set, the old stream
                    // is stopped from the old entry, which still holds the old process data.
                    bool tuneripchange = checkTunerIPChanges(t, tunelist.Tuners[tidx]);
                    if(tuneripchange && tunelist.Tuners[tidx].VLCThreadIdx >= 0)
                    {
                        StopVLCProcess(tunelist.Tuners[tidx], "IP or Port Changed");
                        t.Enabled = true;
                    }
                    // copy service status to tunerlist
                    t.IncomingPacket = tunelist.Tuners[tidx].IncomingPacket;
                    t.OutgoingPacket = tunelist.Tuners[tidx].OutgoingPacket;
                    // The server list only carries server fields, so each runtime field is copied
                    // from the old object; without this the new master entry would lose the
                    // process id, process object and bitrate history of a running stream.
                    t.VLCIPout = tunelist.Tuners[tidx].VLCIPout;
                    t.VLCPortout = tunelist.Tuners[tidx].VLCPortout;
                    t.VLCPID = tunelist.Tuners[tidx].VLCPID;
                    t.VLCThreadIdx = tunelist.Tuners[tidx].VLCThreadIdx;
                    t.UpdateTime = tunelist.Tuners[tidx].UpdateTime;
                    t.InputBitrate = tunelist.Tuners[tidx].InputBitrate;
                    t.PendingStop = tunelist.Tuners[tidx].PendingStop;
                    t.StoppedByUser = tunelist.Tuners[tidx].StoppedByUser;
                    t.StoppedByThrottling = tunelist.Tuners[tidx].StoppedByThrottling;
                    // Enabled and Priority come from the old entry and overwrite the true set
                    // above after an address change; the check after the unbind sets it true
                    // again.
                    t.Enabled = tunelist.Tuners[tidx].Enabled;
                    t.Priority = tunelist.Tuners[tidx].Priority;
                    t.VLCRTPPort = tunelist.Tuners[tidx].VLCRTPPort;
                    t.PrevBitrates = tunelist.Tuners[tidx].PrevBitrates;
                    // Channel number and name are also taken from the old entry, so the existing
                    // values are kept over the server's.
                    t.ChannelNumber = tunelist.Tuners[tidx].ChannelNumber;
                    t.Chan = tunelist.Tuners[tidx].Chan;
                    t.SatelliteSignalStrength = tunelist.Tuners[tidx].SatelliteSignalStrength;
                    t.OutgoingPacketNumDetected = tunelist.Tuners[tidx].OutgoingPacketNumDetected;
                    t.StoppedByLicensesExceeded = tunelist.Tuners[tidx].StoppedByLicensesExceeded;
                    t.StartTime = tunelist.Tuners[tidx].StartTime;
                    t.AudioTransProcess = tunelist.Tuners[tidx].AudioTransProcess;

                    //unbind the property changed event because this is an entirely new object and we need this to work with the datagrid display
                    tunelist.Tuners[tidx].PropertyChanged -= new   System.ComponentModel.PropertyChangedEventHandler(PropertyChangedInMyClass);

                    if (tuneripchange)
                    {
                        t.Enabled = true;
                    }
                }
                else if (!restored.Contains(t))
                {
                    //this is a new tuner so set it in motion, unless its saved state was restored above
                    t.Enabled = true;
                    
                }
                
                

            }


            //swap lists so we dont lose any info
            tunelist = temptunelist;
            temptunelist = null;

        }

        /// <summary>
        /// Returns true when either the Ip or the Port string differs. The comparison is on text,
        /// so "5000" and "05000" count as a change.
        /// </summary>
        private bool checkTunerIPChanges(Tuner newtuner, Tuner existingtuner)
        {
            if(newtuner.Ip != existingtuner.Ip || newtuner.Port != existingtuner.Port)
            {
                return true;
            }
            return false;
        }
        //
        //
        // BEGIN PROPERTY CHANGE EVENT
        //
        private void PropertyChangedInMyClass(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The sender is cast to Tuner; each case refreshes only the part of the grid that
            // depends on the changed property.
            Tuner p = (Tuner)sender;

            switch (e.PropertyName)
            {
                case "IncomingPacket":
                    SetDatagridviewStatus(p, tunelist);
                    break;


                case "OutgoingPacket":
                    // When outgoing stops, the bitrate text is replaced with "Stopped" before the
                    // row is redrawn.
                    if(p.OutgoingPacket == false)
                    {
                            p.InputBitrate = "Stopped";
                    }
                    SetDatagridviewStatus(p, tunelist);
                    break;


                case "Enabled":
                    setDatagrdButtonsStatus(p, tunelist);
                    break;

                // A priority change saves the whole master list to settings, which is what
                // HandleServerResponse and UpdateTuneList read back on adoption or growth; an
                // empty or missing list is not saved.
                case "Priority":
                    if (tunelist != null)
                    {
                        if (tunelist.Tuners.Count() > 0)
                        {
                            ClsTunerListSerializer serializer = new ClsTunerListSerializer();
                            Properties.Settings.Default.sessionTuneList = serializer.Serialize(tunelist);
                            Properties.Settings.Default.Save();
                        }
                    }

                    break;
            }
        }
        /// <summary>
        /// Shows a tuner's outgoing state in its grid row: the status image, the button captions
        /// (Stop with Restart or Start), and "Stopped" as bitrate text when not sending. The row is
        /// the tuner's position in tlist. The status image is set directly while the other cells
        /// are set through dataGridView1.Invoke, and any exception, such as a missing column, is
        /// ignored.
        /// </summary>
        private void SetDatagridviewStatus(Tuner t, TunerList tlist)
        {
            // If a tuner is disabled, it should not be outgoing.
            if (t.Enabled == false)
            {
                // A disabled tuner is forced to not outgoing before the row is drawn, so it always
                // shows as stopped.
                t.OutgoingPacket = false;
            }
            
            int rowindex = -1;
            rowindex = getTunerIndexValue(t, tlist);
            try
            {
                // A tuner not found in tlist gives -1 and nothing is changed.
                if(rowindex > -1)
                {
                    dataGridView1.Rows[rowindex].Cells["outgoingstatus"].Value = getStatusImage(t.OutgoingPacket);
                    if(t.OutgoingPacket == true)
                    {
                        dataGridView1.Invoke((System.Action)delegate ()
                        {
                            dataGridView1.Rows[rowindex].Cells["killvlc"].Value = "Stop";
                        });
                        dataGridView1.Invoke((System.Action)delegate ()
                        {
                            dataGridView1.Rows[rowindex].Cells["startvlc"].Value = "Restart";
                        });
                    }
                    else
                    {
                        dataGridView1.Invoke((System.Action)delegate ()
                        {
                            dataGridView1.Rows[rowindex].Cells["killvlc"].Value = "Stop";
                        });
                        dataGridView1.Invoke((System.Action)delegate ()
                        {
                            dataGridView1.Rows[rowindex].Cells["startvlc"].Value = "Start";
                        });
                        dataGridView1.Invoke((System.Action)delegate ()
                        {
                            dataGridView1.Rows[rowindex].Cells["InputBitrate"].Value = "Stopped";
                        });
                    }
                }
            }
            catch
            {
            }
        }

        //
        // Finds the tuner with the same chassis, slot and index and returns its location in the list
        //
        private int getTunerIndexValue(Tuner tun, TunerList tl)
        {
            //return the current index of the tuner
            if ((tl != null) && (tun != null))
            {
                int index = 0;
                foreach (Tuner t in tl.Tuners)
                {
                    if (t != null)
                    {
                        // Identity is string equality of Chassis, Index and Slot; Ip and Port play
                        // no part, which is why address changes are checked separately in
                        // UpdateTuneList.
                        if ((t.Chassis == tun.Chassis) && (t.Index == tun.Index) && (t.Slot == tun.Slot))
                        {
                            return index;
                        }
                        index++;
                    }
                }
            }

            tun = null;
            tl = null;
            return -1;
        }
        /// <summary>
        /// Same scan as getTunerIndexValue but keyed on the process id, returning -1 when nothing
        /// matches. Passing 0 returns the first tuner whose VLCPID is 0, the value a stopped tuner
        /// holds.
        /// </summary>
        private int getTunerIndexValueByProcessID(int procid, TunerList tl)
        {

            //return the current index of the tuner
            if (tl != null)
            {
                int index = 0;
                foreach (Tuner t in tl.Tuners)
                {
                    if (t != null)
                    {
                        if (t.VLCPID == procid)
                        {
                            return index;
                        }
                        index++;
                    }

                }
            }
            return -1;
        }

        /// <summary>
        /// Checks the tuner's VLCPID against the running processes named ExternalProcName. If none
        /// has that id, the tuner is marked as having no process and not sending; for example a
        /// VLCPID of 4120 with no such process becomes 0 with OutgoingPacket false.
        /// </summary>
        private void CheckProcessIsValid(Tuner t)
        {
            Process[] processes;
            processes = Process.GetProcessesByName(ExternalProcName);
            foreach (Process p in processes)
            {
                if (p.Id == t.VLCPID)
                {
                    return;
                }
            }
            //if we never found our process then reset it
            t.VLCPID = 0;
            t.OutgoingPacket = false;
        }

        /// <summary>
        /// Kills processes named ExternalProcName whose id no tuner in the master list holds, once
        /// they are more than 45 seconds old, or at once when ignorestarttime is true.
        /// rogueInstanceCheckInProcesses acts as a busy flag, so a call that overlaps a running
        /// check returns at once.
        /// </summary>
        private void CheckforRogueInstances(bool ignorestarttime)
        {

            if (rogueInstanceCheckInProcesses)
            {
                return;
            }
            rogueInstanceCheckInProcesses = true;
            try
            {
                //first we need to get all of the processes
                foreach (Process p in Process.GetProcessesByName(ExternalProcName))
                {
                    //whats our process name?
                    if (p.ProcessName.ToString() == ExternalProcName)
                    {
                        //if we have this PID in our tunelist then we are good
                        bool processFound = false;
                        if (tunelist != null)
                        {
                            foreach (Tuner t in tunelist.Tuners)
                            {
                                if (p.Id == t.VLCPID)
                                {
                                   processFound = true;
                                   break;
                                }
                            }
                        }

                        //if we havent found our process then see if it has been open for 45 seconds
                        //this gives the process a chance to register. if it has been around longer than that kill the process
                        try
                        {
                            if (processFound == false)
                            {
                                // Example with the 45 second grace: an unknown process started 30
                                // s ago is left alone, one started 50 s ago is killed. Reading
                                // StartTime of a process that has already exited throws, which the
                                // enclosing catch ignores.
                                if (p.StartTime.AddSeconds((ignorestarttime == true) ? 0 : 45) < DateTime.Now)
                                {
                                    try
                                    {
                                        p.Kill();
                                        WriteToTextboxLog("Stopped process: Rogue process: PID:" + p.Id);
                                    }
                                    catch (Exception u)
                                    {
                                        WriteToTextboxLog("Stopping process failed" +  u.Message);
                                    }
                                }
                            }
                        }
                        catch
                        {

                        }
                    }
                }
            }
            catch (Exception v)
            {
                {
                    WriteToTextboxLog("Stopping process failed" + v.Message);
                }
            }
            // The flag is cleared after the outer catch, so an exception in the loop does not
            // block later checks.
            rogueInstanceCheckInProcesses = false;
        }
        /// <summary>
        /// Puts the restart icon on row dgvidx only and a blank image on every other row; an index
        /// matching no row, such as -1, clears the icon from all rows. Errors are ignored.
        /// </summary>
        private void setImageVisibleforWorkingStatus(int dgvidx)
        {

            try
            {
                // With NullValue cleared, a working cell that has no value shows nothing instead
                // of a placeholder image.
                dataGridView1.Columns["working"].DefaultCellStyle.NullValue = null;
                int intRow = 0;
                foreach (DataGridViewRow dgvr in dataGridView1.Rows)
                {
                    // Only the given row shows the working icon. Every other row gets a 1x1
                    // bitmap, which keeps its cell from showing the default image. The bitmap it
                    // replaces is disposed.
                    (dataGridView1.Rows[intRow].Cells["working"].Value as IDisposable)?.Dispose();
                    if (intRow == dgvidx)
                    {
                        dataGridView1.Rows[intRow].Cells["working"].Value = new System.Drawing.Bitmap(Properties.Resources.restart32);
                    }
                    else
                    {
                        dataGridView1.Rows[intRow].Cells["working"].Value = new System.Drawing.Bitmap(1, 1);
                    }
                    intRow = intRow + 1;
                }
            }
            catch
            {
            }

        }        

        /// <summary>
        /// Example: 3 and 5 give the text "3 of 5".
        /// </summary>
        private void UpdateActiveStreamLabel(int streamcount, int tunercount)
        {
            label_activestreams.Text = Convert.ToString(streamcount) + " of " + tunercount;
        }

        /// <summary>
        /// Forces an immediate repaint of the grid: Refresh invalidates and redraws, Update handles
        /// pending paint messages, and layout is suspended around both.
        /// </summary>
        private void VLCTCP_UpdateDatagridview()
        {
            
            dataGridView1.SuspendLayout();

            dataGridView1.Refresh();
            dataGridView1.Update();
            dataGridView1.ResumeLayout();
        }

        /// <summary>
        /// Starts audiotrans.exe for the tuner, records its process id and starts asynchronous
        /// reading of its output into SortOutputHandler, which drops every line. Path.Combine
        /// returns the second path as it is when it is absolute, so the application folder plays no
        /// part here. Disposing the Process at the end of the using block releases only the handle;
        /// the started program keeps running.
        /// </summary>
        private void audioTransTEST2(Tuner t)
        {
            string amLocation = @"C:\Users\Brisanix\Documents\Visual Studio 2010\Projects\COM1000AudioStreamer\COM1000AudioStreamer - FentetiaEncoder\bin\Debug\audiotrans.exe";
            string folderPath = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), amLocation);
            // Example: Port 5000 and VLCPortout 6000 give "<Ip> 5000 <VLCIPout> 6000 1".
            string Arguments = t.Ip + " " + t.Port + " " + t.VLCIPout + " " + t.VLCPortout + " 1";

            using (Process process = new Process())
            {
                process.StartInfo.FileName = folderPath;
                process.StartInfo.RedirectStandardOutput = true;
                process.StartInfo.RedirectStandardError = true;
                process.StartInfo.CreateNoWindow = false;
                process.StartInfo.UseShellExecute = false;
                string i = Arguments;
                process.StartInfo.Arguments = i;
                process.StartInfo.UseShellExecute = false;
                process.StartInfo.RedirectStandardOutput = true;
                process.OutputDataReceived += new DataReceivedEventHandler(SortOutputHandler);
                process.StartInfo.RedirectStandardInput = false;
                process.Start();
                t.VLCPID = process.Id;
                process.BeginOutputReadLine();
            }
        }

        /// <summary>
        /// Same launch as audioTransTEST2 but the Process object is kept, not disposed, and each
        /// output line is written to the console.
        /// </summary>
        private void audioTransTEST(Tuner t)
        {
            string amLocation = @"C:\Users\Brisanix\Documents\Visual Studio 2010\Projects\COM1000AudioStreamer\COM1000AudioStreamer - FentetiaEncoder\bin\Debug\audiotrans.exe";
            string folderPath = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), amLocation);
            string Arguments = t.Ip + " " + t.Port + " " + t.VLCIPout + " " + t.VLCPortout + " 1";

            Process process = new Process();
            process.StartInfo.FileName = folderPath;
            process.StartInfo.Arguments = Arguments;
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.RedirectStandardOutput = true;

            // The handler runs on a thread-pool thread for each line and once more with null Data
            // when output ends.
            process.OutputDataReceived += new DataReceivedEventHandler(
                    (object sender, DataReceivedEventArgs args) => { Console.WriteLine("received output: {0}", args.Data); });
            
            process.Start();
            process.BeginOutputReadLine();
           
            t.VLCPID = process.Id;
        }

        /// <summary>
        /// Empty bodies: output sent here is read and discarded.
        /// </summary>
        private static void SortOutputHandler(object sendingProcess, DataReceivedEventArgs outLine)
        {
        }

        private void SortOutputHandler2(object sender, DataReceivedEventArgs e)
        {
        }


        /// <summary>
        /// Starts one audiotrans.exe for the tuner on a background task, after checking the license
        /// count. The task records the process on the master list entry, reads its output line by
        /// line, turns bitrate lines into tuner updates and stops the stream when the rate stays
        /// low, and resets the tuner when the process reports it is exiting. The caller is held for
        /// half a second afterwards.
        /// </summary>
        private void StartAudioTransThread(Tuner t)
        {
            //build our parameters
            int audiomode = 1;
            // audiomode is 1, or 2 with the stereo setting on; it is both the number of licenses
            // this stream takes and an argument to audiotrans.
            if (Properties.Settings.Default.audioMode_stereo)
            {
                audiomode = 2;
            }
            // LoadFentetiaLicense returns the free license count. Example: 4 total with 3 consumed
            // leaves 1, so a stereo start needing 2 is refused and logged and no process is
            // started.
            if (LoadFentetiaLicense() < audiomode)
            {
                WriteToTextboxLog("Starting: " + t.VLCPortout + " - Exceeded available fentetia licenses, unable to start");
                return;
            }
            // liccount was just reset from the library's consumed count in LoadFentetiaLicense. The
            // new process's share is added on top of it.
            liccount = liccount + audiomode;
            label_dolbylicenseused.Text = liccount.ToString();

            // audiotrans.exe is expected in the same folder as the application's executable.
            string folderPath = System.IO.Path.Combine(@System.IO.Path.GetDirectoryName(Application.ExecutablePath), "audiotrans.exe");

            // Example: Port 5000, VLCPortout 6000 in stereo give "<Ip> 5000 <VLCIPout> 6000 1 2
            // 1".
            string Arguments = t.Ip + " " + t.Port + " " + t.VLCIPout + " " + t.VLCPortout + " 1 " + audiomode + " 1";

            // Number of bitrate samples kept per tuner, and the number needed before a low-rate
            // stop is allowed.
            int concurrentBitrate = 30;
            var ts = new CancellationTokenSource();
            CancellationToken ct = ts.Token;
            var progReport = new ProgressReporter();
            WriteToTextboxLog("Starting: " + t.Port);
            // The task owns the Process for its whole life and returns 0 when output ends or the
            // stream is stopped; this method does not wait for it.
            Task startaudiotrans = Task.Factory.StartNew(() =>
            {
                ct.ThrowIfCancellationRequested();

                using (Process process = new Process())
                {
                    //configure a process in a task
                    process.StartInfo.FileName = folderPath;
                    process.StartInfo.UseShellExecute = false;
                    process.StartInfo.RedirectStandardOutput = true;
                    process.StartInfo.RedirectStandardInput = true;
                    
                    process.StartInfo.CreateNoWindow = true;
                    string i = Arguments;
                    process.StartInfo.Arguments = i;
                    process.StartInfo.WindowStyle = ProcessWindowStyle.Normal;

                    // A poll on the UI thread may replace or reorder tunelist while the task runs,
                    // so the index is looked up again before each later use.
                    int tunidx = getTunerIndexValue(t, tunelist);
                    try
                    {
                        // If the program cannot be started, the tuner is stopped with the reason
                        // "Tuner Conflict" and the task ends.
                        process.Start();
                    }
                    catch (Exception)
                    {
                        StopVLCProcess(tunelist.Tuners[tunidx], "Tuner Conflict");
                        return 0;
                    }
                    tunidx = getTunerIndexValue(t, tunelist);
                    // The process id, start and update times and the Process object are stored on
                    // the current master entry, so the exit branch below can close it and
                    // rogue-process checks can recognise it.
                    tunelist.Tuners[tunidx].VLCPID = process.Id;
                    tunelist.Tuners[tunidx].PendingStop = false;
                    tunelist.Tuners[tunidx].UpdateTime = DateTime.Now;
                    tunelist.Tuners[tunidx].StartTime = DateTime.Now;
                    tunelist.Tuners[tunidx].AudioTransProcess = process;
                    try
                    {
                    // ReadLine blocks until a line arrives and returns null when the process
                    // closes its output, which ends the loop; any exception in the loop is ignored
                    // and the task goes on to WaitForExit.
                    while ((i = process.StandardOutput.ReadLine()) != null)
                    {
                        tunidx = getTunerIndexValue(t, tunelist);
                        try
                        {
                                Action Progressupdate = null;

                                {
                                    string bitrate = "";
                                    Console.WriteLine(tunelist.Tuners[tunidx].Port + " " + i);
                                    if (process == null)
                                    {
                                        break;
                                    }


                                    //check to see if we are correctly exiting this process
                                    if (i.IndexOf("Exiting thread") >= 0)
                                    {
                                        // An "Exiting thread" line resets the tuner to stopped,
                                        // gives back this stream's license share, closes and drops
                                        // the stored Process, and leaves the read loop.
                                        WriteToTextboxLog("Safe exit: " + tunelist.Tuners[tunidx].Port);
                                        tunelist.Tuners[tunidx].VLCPID = 0;
                                        tunelist.Tuners[tunidx].VLCRTPPort = -1;
                                        tunelist.Tuners[tunidx].OutgoingPacket = false;
                                        tunelist.Tuners[tunidx].InputBitrate = "Stopped";
                                        tunelist.Tuners[tunidx].OutgoingPacketNumDetected = 0;
                                        // Example: liccount 4 and a stereo stream gives 2; the
                                        // label is updated with BeginInvoke because this runs on
                                        // the task's thread.
                                        if(liccount > 0)
                                        {
                                            liccount = liccount - audiomode;
                                            label_dolbylicenseused.BeginInvoke((MethodInvoker)delegate ()
                                            {
                                                label_dolbylicenseused.Text = liccount.ToString();
                                            });
                                        }
                                        tunelist.Tuners[tunidx].AudioTransProcess.Close();
                                        tunelist.Tuners[tunidx].AudioTransProcess.Dispose();
                                        tunelist.Tuners[tunidx].AudioTransProcess = null;
                                        break;
                                    }
                                    if (i.IndexOf("port:bitrate") >= 0)
                                    {
                                        // Group 1 takes the text after "port:bitrate" and any
                                        // spaces, from the first digit on; splitting it on ':'
                                        // gives the bitrate as the second part. Example:
                                        // "port:bitrate 5000:1.25" gives "5000:1.25" and then
                                        // "1.25".
                                        Regex regex = new Regex(@".?port:bitrate \s*([0-9]:*[0-9].*[0-9][0-9]?)?", RegexOptions.Singleline);
                                        Match match = regex.Match(i);
                                        if (match != null)
                                        {
                                            // Groups containing "x" or "f" are skipped, leaving
                                            // bitrate empty so no update is sent.
                                            if ((match.Groups[1].ToString().IndexOf("x") == -1) && (match.Groups[1].ToString().IndexOf("f") == -1))
                                            {
                                                string[] bitvals = match.Groups[1].ToString().Split(':');
                                                // A group without ':' makes this index throw; the
                                                // catch around the line body ignores it and the loop
                                                // moves on to the next line.
                                                bitrate = bitvals[1];
                                            }
                                        }
                                        if (bitrate != string.Empty)
                                        {
                                            // The update is passed to progReport as an action and
                                            // finds the tuner by identity again when it runs,
                                            // since the list may have changed since the line was
                                            // read.
                                            progReport.ReportProgress(Progressupdate = () =>
                                            {
                                                double bitratemetric = 0.0;
                                                // A value that does not parse is treated as 0.
                                                double.TryParse(bitrate, out bitratemetric);
                                                tunidx = getTunerIndexValue(t, tunelist);

                                                tunelist.Tuners[tunidx].InputBitrate = bitratemetric.ToString("0.00") + " Mb/s";

                                                    tunelist.Tuners[tunidx].OutgoingPacket = true;

                                                tunelist.Tuners[tunidx].UpdateTime = DateTime.Now;
                                                // Samples are kept in kb/s as integers: 1.25 Mb/s is
                                                // stored as 1250.
                                                tunelist.Tuners[tunidx].PrevBitrates.Add((int)Convert.ToInt16(bitratemetric * 1000));
                                                // Keeps only the latest 30 samples by dropping the
                                                // oldest.
                                                if (tunelist.Tuners[tunidx].PrevBitrates.Count > concurrentBitrate)
                                                {
                                                    tunelist.Tuners[tunidx].PrevBitrates.RemoveAt(0);
                                                }


                                                // Rates that round above 20 mark the tuner outgoing.
                                                // Lower rates also count as outgoing unless the
                                                // process has run over 45 seconds and all 30 kept
                                                // samples are below 100 (0.1 Mb/s), in which case
                                                // the stream is stopped with the samples in the
                                                // reason text. Example: 30 samples between 0 and 90
                                                // after a minute stop it; a single sample of 150
                                                // among them does not.
                                                if (Convert.ToInt32(bitratemetric) > 20)
                                                {
                                                    tunelist.Tuners[tunidx].OutgoingPacket = true;
                                                }
                                                else
                                                {                                                        
                                                    if (process != null)
                                                    {
                                                            if (process.StartTime.AddSeconds(45) < DateTime.Now)
                                                            {
                                                            //if all of the recent samples are below .1 (stored as 100)
                                                            if(tunelist.Tuners[tunidx].PrevBitrates.Max() < 100 && tunelist.Tuners[tunidx].PrevBitrates.Count >= concurrentBitrate)
                                                            {
                                                                    tunelist.Tuners[tunidx].OutgoingPacket = false;
                                                                    String pastbits = "";
                                                                    try
                                                                    {
                                                                        pastbits = string.Join(" ", tunelist.Tuners[tunidx].PrevBitrates.ToArray());
                                                                    }
                                                                    catch
                                                                    {
                                                                    }
                                                                    // The history is cleared so a restarted stream must
                                                                    // gather 30 new samples before it can be stopped for
                                                                    // a low rate.
                                                                    tunelist.Tuners[tunidx].PrevBitrates.Clear();
                                                                    StopVLCProcess(tunelist.Tuners[tunidx], "Tuner Bitrate too low: " + pastbits);
                                                                    // This return ends only the update action; the read
                                                                    // loop keeps going until the process output ends.
                                                                    return;
                                                                }
                                                                
                                                            }
                                                        }

                                                    tunelist.Tuners[tunidx].OutgoingPacket = true;
                                                }

                                                //update the visual indicator after the bitrate has been determined
                                                int ridx, cidx;
                                                try
                                                {
                                                    // The grid row is taken to be the tuner's position
                                                    // in tunelist; the cell is invalidated so it
                                                    // repaints, and a failure only writes "error" to the
                                                    // console.
                                                    dataGridView1.Rows[tunidx].Cells["InputBitrate"].Value = tunelist.Tuners[tunidx].InputBitrate;
                                                    ridx = tunidx;
                                                    cidx = dataGridView1.Columns["InputBitrate"].Index;
                                                    dataGridView1.InvalidateCell(cidx, ridx);

                                                }
                                                catch
                                                {
                                                    Console.WriteLine("error");
                                                }
                                            });
                                        }
                                    }
                                }
                        }
                        catch
                        {
                        }

                        if (process == null)
                        {
                                WriteToTextboxLog("Stopped: " + tunelist.Tuners[tunidx].Port);
                                tunelist.Tuners[tunidx].VLCPID = 0;
                                tunelist.Tuners[tunidx].VLCRTPPort = -1;
                                tunelist.Tuners[tunidx].OutgoingPacket = false;
                                tunelist.Tuners[tunidx].InputBitrate = "Stopped";
                                tunelist.Tuners[tunidx].OutgoingPacketNumDetected = 0;
                                if (liccount > 0)
                                {
                                    liccount = liccount - audiomode;
                                    label_dolbylicenseused.BeginInvoke((MethodInvoker)delegate ()
                                    {
                                        label_dolbylicenseused.Text = liccount.ToString();
                                    });
                                }
                                tunelist.Tuners[tunidx].AudioTransProcess.Close();
                                tunelist.Tuners[tunidx].AudioTransProcess.Dispose();
                                tunelist.Tuners[tunidx].AudioTransProcess = null;
                                break;
                        }

                    }
                    }
                    catch
                    {
                    }
                    try
                    {
                    // After output ends, the task waits for the process to exit and closes it;
                    // errors here are ignored.
                    process.WaitForExit();

                    process.Close();
                }
                catch
                {
                    }
                     

                }
                return 0;
            }, ct);
            // 5000000 ticks is 0.5 s; the caller gets control back only after this pause, during
            // which the form keeps handling events.
            TimeSpan length = new TimeSpan(5000000L);
            InteractivePause(length);

        }

        /// <summary>
        /// Reads the total and consumed license counts, shows both, resets liccount to the consumed
        /// count and returns the number still free. Example: 8 total and 5 consumed show 8 and 5
        /// and return 3. Any exception gives 0, which makes StartAudioTransThread refuse every
        /// start since audiomode is at least 1.
        /// </summary>
        private int LoadFentetiaLicense()
        {
            try
            {
                FentetiaLicense.FentetiaLicenseInfo licInfo = FentetiaLicense.InstanceCreation.GetFentetiaLicenseInfo();
                label_dolbylicensetotal.Text = licInfo.totalLicenses.ToString();
                label_dolbylicenseused.Text = licInfo.licensesConsumed.ToString();
                liccount = licInfo.licensesConsumed;
                return (licInfo.totalLicenses - licInfo.licensesConsumed);
            }
            catch
            {
            }
            return 0;
        }
    }

}
