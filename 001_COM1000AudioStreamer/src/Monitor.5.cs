/*
 * Event handlers for the Monitor form. They uncheck editable tuners in the grid, save the tuner
 * list to user settings, delete rows from the static IP address grid, and poll on timers to
 * retrieve tuners and refresh channel and signal data. They also keep the stereo and mono radio
 * buttons exclusive, reload license information, and dispose the form. Most handlers share the
 * tunelist field, whose tuners map to rows of dataGridView1.
 */
#region

using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using COM1000AudioStreamer.Properties;

#endregion

namespace COM1000AudioStreamer
{
    public partial class Monitor : Form
    {
        private void pictureBox_uncheckall_Click(object sender, EventArgs e)
        {
            // The task runs on the UI thread, which owns the grid.
            Task.Factory.StartNew(() =>
            {
                foreach (var tuner in tunelist.Tuners)
                {
                    
                    // Each row is looked up through getTunerIndexValue, so grid order need not
                    // follow list order. An index out of range throws inside the task, which ends
                    // the loop for the remaining tuners.
                    DataGridViewRow selectedrow = dataGridView1.Rows[getTunerIndexValue(tuner, tunelist)];
                    // Editable rows are unchecked. Rows marked read-only keep their tuner's current
                    // Enabled value.
                    if (selectedrow.ReadOnly == false)
                        tuner.Enabled = false;
                }
            }, System.Threading.CancellationToken.None, TaskCreationOptions.None, TaskScheduler.FromCurrentSynchronizationContext()).ContinueWith((task) =>
            {
                // No continuation options are given, so this repaint runs whether the first task
                // succeeded or faulted.
                try
                {
                    dataGridView1.Invoke((Action)(() => { dataGridView1.SuspendLayout(); }));
                    dataGridView1.Invoke((Action)(() => { dataGridView1.Refresh(); }));
                    dataGridView1.Invoke((Action)(() => { dataGridView1.Update(); }));
                    dataGridView1.Invoke((Action)(() => { dataGridView1.ResumeLayout(); }));
                    // DoEvents pumps pending window messages so the repainted grid shows at once.
                    Application.DoEvents();
                }
                catch (Exception ex)
                {
                    // Repaint failures are only written to the console.
                    Console.WriteLine(ex.StackTrace);
                }
            });
        }

        private void pictureBox_savetunerlist_Click(object sender, EventArgs e)
        {
            // A null or empty list returns early, leaving the previously saved setting untouched.
            if (tunelist == null || tunelist.Tuners.Count() <= 0)
                return;
            try
            {
                string _check = Properties.Settings.Default.sessionTuneList;
                ClsTunerListSerializer _serializer = new ClsTunerListSerializer();
                // The whole tuner list becomes one string setting, and Save writes it to the
                // settings store. If Save throws, the in-memory setting has already been replaced.
                Properties.Settings.Default.sessionTuneList = _serializer.Serialize(tunelist);
                Properties.Settings.Default.Save();
                MessageBox.Show("The tuner enabled status has been saved.", "Save Tuner Enabled Status",
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch
            {
                MessageBox.Show("An error occured while trying to save the tuner enabled status.",
                                "Save Tuner Enabled Status", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }



        private void dataGridView_StaticPortIpAddresses_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Only clicks in the delete column of a data row act, because the header row reports
            // RowIndex -1.
            if (e.ColumnIndex != dataGridView_StaticPortIpAddresses.Columns["Ipaddress_delete"].Index || e.RowIndex < 0)
                return;
            
            try
            {
                // Removal errors are swallowed, such as the grid refusing to remove its
                // uncommitted new row.
                dataGridView_StaticPortIpAddresses.Rows.RemoveAt(e.RowIndex);
            }
            catch { }
        }

        private void dataGridView_StaticPortIpAddresses_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            // Every row gets the delete image again, not only the range that was just added, so
            // the work grows with the row count.
            foreach (DataGridViewRow row in dataGridView_StaticPortIpAddresses.Rows)
            {
                row.Cells["ipaddress_delete"].Value = Resources.deletered;
            }
        }

        private void timer_RetrieveTuners_Tick(object sender, EventArgs e)
        {
            RetrieveTunersFromCOM1000();

            // A full garbage collection is forced after each retrieval.
            GC.Collect();
        }

        private void timer_pollRefreshPage_Tick(object sender, EventArgs e)
        {
            //Do not do anything if the tunelist is null
            if (tunelist == null)
                return;

            if (tunelist.Tuners.Count() < 0)
                return;
            // From the first tick onward the poll runs every 10 seconds, so only the first wait
            // uses the designer interval.
            timer_pollRefreshPage.Interval = 10000;

            // This runs on the default scheduler, so tuner properties are written from a
            // thread-pool thread.
            Task.Factory.StartNew(() =>
            {
                using (XMLManagement mgr = new XMLManagement())
                {
                    try
                    {
                        // Refresh data is requested from the configured device address, sized to
                        // the current number of tuners.
                        TunerList _templist = mgr.BuildTunerRefreshPageList(Settings.Default.COM1000IPAddress,
                                                                            tunelist.Tuners.Count());


                        //Grab the channel numbers from the _templist
                        if (_templist.Tuners.Count() > 0)
                        {
                            foreach (Tuner tunerorg in tunelist.Tuners)
                            {
                                foreach (Tuner tunertemp in _templist.Tuners)
                                {
                                    // Tuners match on chassis, slot and index together. Only the
                                    // channel number, the channel and the signal strength are
                                    // copied, and unmatched tuners keep their old values.
                                    if (tunerorg.Chassis == tunertemp.Chassis && tunerorg.Slot == tunertemp.Slot &&
                                        tunertemp.Index == tunerorg.Index)
                                    {
                                        tunerorg.ChannelNumber = tunertemp.ChannelNumber;
                                        tunerorg.Chan = tunertemp.Chan;
                                        tunerorg.SatelliteSignalStrength = tunertemp.SatelliteSignalStrength;
                                        break;
                                    }
                                    else
                                    {
                                        continue;
                                    }
                                }
                            }
                        }

                        _templist = null;
                    }
                    catch
                    {
                    }
                }
            }).ContinueWith((task) =>
            {
                // The inner catch swallows errors from the refresh itself, so this logs only
                // exceptions raised outside it, such as from creating or disposing XMLManagement.
                if (task.IsFaulted)
                {
                    try
                    {
                        WriteToTextboxLog(task.Exception.ToString());
                    }
                    catch
                    {
                    }
                }
            });
        }

        private void radioButton_stereo_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecking stereo checks mono, and the mono handler does the reverse, so one of the
            // two stays selected.
            if (!radioButton_stereo.Checked)
            {
                radioButton_mono.Checked = true;
            }
        }

        private void radioButton_mono_CheckedChanged(object sender, EventArgs e)
        {
            if (!radioButton_mono.Checked)
            {
                radioButton_stereo.Checked = true;
            }
        }

        private void timer_dolbylicense_Tick(object sender, EventArgs e)
        {
            try
            {
                // Load errors are ignored, so the timer keeps ticking after a failure.
                LoadFentetiaLicense();
            }
            catch
            {
            }
        }

        private void label_usedlicenses_Click(object sender, EventArgs e)
        {
            try
            {
                // A click reloads the same license data as the timer, on demand.
                LoadFentetiaLicense();
            }
            catch
            {
            }
        }


        #region Form Disposal

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components holds designer-created components; base.Dispose then releases the form
            // and its controls.
            if (disposing && components != null)
            {
                components.Dispose();
            }



            base.Dispose(disposing);
        }

        #endregion
    }
}
