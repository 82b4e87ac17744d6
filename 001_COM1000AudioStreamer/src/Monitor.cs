using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Cache;
using System.Net.NetworkInformation;

using COM1000AudioStreamer.Helpers;
using System.Threading;
using System.ServiceModel.Configuration;
using System.ServiceModel;
using System.Configuration;

using System.Diagnostics;
using Microsoft.Win32;
using System.ComponentModel;
using COM1000AudioStreamer.Logger;
using static COM1000AudioStreamer.DatagridviewCustomControls;

namespace COM1000AudioStreamer
{
    /// <summary>
    /// COM1000 Monitor - this is the driving force of the application.  this monitors the COM1000's response for tuner information.  
    /// when responding to the tuner information, it will start an audio transcoding process for each tuner that is ENABLED, 
    /// not stopped by the user and not in throttling status.
    /// </summary>
    public partial class Monitor : Form
    {
        TunerList tunelist;
        MonitorInfo monitorInfo;
        bool PerformBatchStart = false;     //used as first time to trip requirement to start each tuner.
        
        bool audiodelaypropertychanged = false;

        // Overall CPU usage handling variables:
        DateTime CPUOverLimit;
        bool CPUThreshholdReached = false;
        bool CPUThresholdUnder = true;
        DateTime CPUUnderLimit;

        private int serverretry = 0;
        private int badcountretry = 0;
        public static LogFile Log;  //error log for monitor program.
        
        DateTime RetrieveWebThreadBusy;
        bool retrieveTunersbusy = false; //flag to set when it is busy retrieving a list of tuner information from com1000
        private bool loggingOut = true;
        #region q/a instance variables
        
        private string ExternalProcName = "audiotrans";
        private List<string> fifo = new List<string>();

        bool stopallinprogress = false;

        int liccount = 0;
        #endregion
        #region trial instance variables
        bool _Trial;
        #endregion

        bool startinprocess;
        bool rogueInstanceCheckInProcesses;

        #region form controls
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.Button button_KillAllVLC;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button button_stopmonitor;
        private System.Windows.Forms.Button button_startmonitor;
        private System.Windows.Forms.Label label1;
        private AbortableBackgroundWorker backgroundWorker_pollserver;
        private System.Windows.Forms.Timer timer_pollserver;
        private System.Windows.Forms.PictureBox pictureBox_com1000status;
        private System.Windows.Forms.Label label_com1000status;
        private System.Windows.Forms.TextBox textBox_COM1000IPAddress;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label_monitorstatus;
        private System.Windows.Forms.PictureBox pictureBox_monitorstatus;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label_tunercount;
        private System.Windows.Forms.DataGridViewImageColumn dataGridViewImageColumn1;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Timer timer_pollxmlfile;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.Panel panel1;
        private System.ComponentModel.BackgroundWorker backgroundWorker_modal;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Button button_savesettings;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label label_CASpercent;
        private System.Windows.Forms.Label label_overallpercent;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ProgressBar progressBar_CAS;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ProgressBar progressBar_overall;
        private System.Windows.Forms.Timer timer_cpu;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.TextBox textBox_MaxCPUUsage;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox textBox_LimitTime;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.Label label_tunersenabled;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label_activestreams;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox textBox_staticport;
        private System.Windows.Forms.CheckBox checkBox_staticport;
        private System.Windows.Forms.TextBox textBox_multicastinputport;
        private System.Windows.Forms.TextBox textBox_log;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.RadioButton radioButton_DiscreetMulticastAddressing;
        private System.Windows.Forms.RadioButton radioButton_SingleMultiCastAddress;
        private System.Windows.Forms.CheckBox checkBox_multicastinput;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TextBox textBox_singlemulticastaddress;
        private System.Windows.Forms.TextBox textBox3;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Button button_GetIPAddress;
        private System.Windows.Forms.PictureBox pictureBox_uncheckall;
        private System.Windows.Forms.PictureBox pictureBox_checkall;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Enabled;
        private System.Windows.Forms.DataGridViewTextBoxColumn Chassis;
        private System.Windows.Forms.DataGridViewTextBoxColumn Slot;
        private System.Windows.Forms.DataGridViewTextBoxColumn Tuner;
        private System.Windows.Forms.DataGridViewComboBoxColumn cbxPriority;
        private System.Windows.Forms.DataGridViewTextBoxColumn tuner_ipaddress;
        private System.Windows.Forms.DataGridViewTextBoxColumn tuner_port;
        private System.Windows.Forms.DataGridViewImageColumn incomingstatus;
        private System.Windows.Forms.DataGridViewTextBoxColumn vlc_ipaddress;
        private System.Windows.Forms.DataGridViewTextBoxColumn vlc_port;
        private System.Windows.Forms.DataGridViewTextBoxColumn ChannelNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn Channel;
        private System.Windows.Forms.DataGridViewImageColumn outgoingstatus;
        private System.Windows.Forms.DataGridViewTextBoxColumn InputBitrate;
        private DatagridviewCustomControls.DataGridViewDisableButtonColumn startvlc;
        private DatagridviewCustomControls.DataGridViewDisableButtonColumn killvlc;
        private System.Windows.Forms.DataGridViewImageColumn working;
        private System.Windows.Forms.DataGridView dataGridView_StaticPortIpAddresses;
        private System.Windows.Forms.DataGridViewTextBoxColumn IPAddress;
        private System.Windows.Forms.DataGridViewTextBoxColumn Port;
        private System.Windows.Forms.DataGridViewImageColumn Ipaddress_delete;
        private System.Windows.Forms.CheckBox checkBox_staticlistnerTrancodeStreamEnalbed;
        private System.Windows.Forms.GroupBox groupBox8;
        private System.Windows.Forms.Timer timer_pollRefreshPage;
        private System.Windows.Forms.GroupBox groupBox9;
        private System.Windows.Forms.RadioButton radioButton_stereo;
        private System.Windows.Forms.RadioButton radioButton_mono;
        private System.Windows.Forms.Timer timer_RetrieveTuners;
        private System.Windows.Forms.PictureBox pictureBox_savetunerlist;
        private System.Windows.Forms.GroupBox groupBox10;
        private System.Windows.Forms.Label label_dolbylicenseused;
        private System.Windows.Forms.Label label_dolbylicensetotal;
        private System.Windows.Forms.Label label_usedlicenses;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Timer timer_dolbylicense;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.GroupBox groupBox11;
        private System.Windows.Forms.Label label20;
        private DatagridviewCustomControls.DataGridViewDisableButtonColumn dataGridViewDisableButtonColumn1;
        private DatagridviewCustomControls.DataGridViewDisableButtonColumn dataGridViewDisableButtonColumn2;
        #endregion

        public Monitor(bool IsTrial)
        {
            _Trial = IsTrial;
            this.InitializeComponent();

            this.Show();

            if (!this.DesignMode)
            {
                // Leftover transcoder processes from an earlier run are checked for before logging
                // starts. With ignorestarttime true they are stopped here. During polling the same
                // check is called with ignorestarttime false.
                this.CheckforRogueInstances(ignorestarttime: true);
                InitializeLogging();

                Version version = Assembly.GetEntryAssembly().GetName().Version;
                this.Text = "COM1000 Audio Streamer " + version.Major + "." + version.Minor;

                if (_Trial)
                {
                    this.Text = this.Text + " EVALUATION"; ;
                }

                // The pointer size is 8 only in a 64-bit process, so the title marks a 64-bit run.
                if (IntPtr.Size != 4 && IntPtr.Size == 8) // HOST 64 BIT/WOW 64BIT PROG
                {
                    this.Text = this.Text + " (64 bit)";
                }

                SetRegistryValues();

                Properties.Settings.Default.PropertyChanged += DelayPropertyChangedHandler; //delaying audio/video does not reset vlc process.

                //moved this binding code here because it needs to bind before mscom1000status changed method changes datasource.
                cbxPriority.DataSource = Enum.GetValues(typeof(TunerList.Priority));
                cbxPriority.DataPropertyName = "Priority";
                cbxPriority.Name = "Priority";

                StaticPort sp = new StaticPort();
                BindingSource bs = new BindingSource();
                bs.DataSource = sp.LoadStaticDestination();
                bs.AllowNew = true;
                dataGridView_StaticPortIpAddresses.DataSource = bs;

                monitorInfo = new MonitorInfo();  // MonitorInfo contains the logic to execute or block the start/stop of monitor functionality.
                monitorInfo.StatusChanged += MonitorStatusChanged;
                // This flag marks the first pass after startup, which should start every eligible
                // tuner. It is cleared after the first start pass in
                // SetPlayStatusBasedOnMonitorStatus.
                this.PerformBatchStart = true;
                this.timer_pollserver.Enabled = true;  //polling timer for COM1000
                this.timer_pollserver.Start(); //this avoid the multiple polling attempts - which in fact will cause unntended consequences like tuners not being identified as well.

                //toolTips
                ToolTip ttcheckbox = new ToolTip();
                ttcheckbox.SetToolTip(this.pictureBox_checkall, "Check all enabled tuners.");

                ToolTip ttuncheck = new ToolTip();
                ttuncheck.SetToolTip(this.pictureBox_uncheckall, "Uncheck all enabled tuners.");

                ToolTip ttsave = new ToolTip();
                ttsave.SetToolTip(this.pictureBox_savetunerlist, "Save enabled status.");

                LoadFentetiaLicense();

                Read("Date");
                QAMCheck.StopQamCheck();
                Log.Log("Starting: " + this.Text); //register start of service in log
            }
        }
        private void InitializeLogging()
        {
                string logpath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "COM1000 Audio Streamer");
                if (!Directory.Exists(logpath)) Directory.CreateDirectory(logpath);
                // The log file is written beside the executable, not in the LocalApplicationData
                // folder created above.
                Monitor.Log = new LogFile(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "COM1000AudioStreamerLOG.txt"),
                    true, LogFile.LogType.TXT, LogFile.LogLevel.All);
        }

        private void Monitor_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.loggingOut)
            {
                DialogResult result1 = MessageBox.Show("Are you sure you want to exit the application? This will stop all current streaming processes!",
                    "Close Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

                if (result1 == DialogResult.Yes)
                {
                    try
                    {
                        QAMCheck.StopQamCheck();

                        // The running state is read before the timers stop and the streams are
                        // torn down, so the saved MonitorRunningOnClose value reflects what the
                        // user had.
                        bool monitorstatus = this.monitorInfo.Running;
                        this.timer_pollserver.Stop();  //polling timer for COM1000
                        this.timer_pollxmlfile.Stop(); //polling timer for com1000 ***Not being used***

                        Monitor.Log.Log("Closing");
                        if (this.tunelist != null)
                        {
                            foreach (Tuner tuner in this.tunelist.Tuners)
                            {
                                // Only tuners with an attached process are stopped on close.
                                if (tuner.VLCPID > 0)
                                {
                                    this.StopVLCProcess(tuner, "Monitor Closing");
                                }
                            }
                        }
                        Properties.Settings.Default.MonitorRunningOnClose = monitorstatus;

                        // The session tuner list is saved only when it is non-empty, so an empty
                        // poll result cannot overwrite the last saved list.
                        if ((tunelist != null) && tunelist.Tuners.Count() > 0)
                        {
                            //save last in-memory tunelist in user settings. (how to have applicaiton wide non-serializable type save its varibles to user settings file)
                            ClsTunerListSerializer clsserializer = new ClsTunerListSerializer();
                            Properties.Settings.Default.sessionTuneList = clsserializer.Serialize(this.tunelist);
                        }

                        Monitor.Log.Log("Closing: Save Configuration File");
                        Properties.Settings.Default.Save();
                    }
                    catch (Exception ex)
                    {
                        // On an exception the settings save is skipped, but the close is not
                        // cancelled.
                        MessageBox.Show(ex.StackTrace.ToString());
                        return;
                    }

                }
                else
                {
                    // Answering No cancels the close, and streams keep running.
                    e.Cancel = true;
                    return;
                }
            }
        }

        private void setDatagrdButtonsStatus(Tuner tuner, TunerList tlist)
        {
            // The grid row is found from the tuner's position in the list. This assumes grid row
            // order matches tunelist.Tuners order, which holds because the grid is bound directly
            // to that list.
            DataGridViewDisableButtonCell startcell = (DataGridViewDisableButtonCell)this.dataGridView1.Rows[getTunerIndexValue(tuner, tlist)].Cells["startvlc"];
            DataGridViewDisableButtonCell killcell = (DataGridViewDisableButtonCell)this.dataGridView1.Rows[getTunerIndexValue(tuner, tlist)].Cells["killvlc"];
            startcell.Enabled = tuner.Enabled;
            killcell.Enabled = tuner.Enabled;
            startcell = null;
            killcell = null;
        }

        private void BindTunerInformation()
        {
            int count = 0; //count the number of enabled tuners.
            QAMCheck.StartQamCheck(Properties.Settings.Default.COM1000AlternateIP,
                System.IO.Path.GetDirectoryName(Application.ExecutablePath));

            foreach (Tuner tuner in tunelist.Tuners)
            {
                // verify port is a number - if not, assign it 0
                double temp;
                // A tuner whose port is not a number gets "0", which fails every 9000-9999 range
                // and multicast-port test below, so it drops to the final else branch and is
                // disabled. Later Convert.ToInt32 calls depend on this check and would throw on a
                // non-numeric port.
                if (!double.TryParse(tuner.Port, out temp)) tuner.Port = "0";
                
                //Set VLC Port out and VLCIpout Information Here:
                //Static Port Assignment:
                if (tuner.StaticPort)
                {
                    StaticPort sp = new StaticPort();
                    BindingList<StaticPort.StaticDestination> destinationlist = sp.LoadStaticDestination();
                    // Static destinations are reloaded for each static tuner. With zero entries
                    // the tuner has nothing to stream to. With one entry it streams straight to
                    // that entry. With more than one entry the cells show a "Multiple" marker
                    // instead of a port.
                    if (destinationlist.Count == 0)
                    {
                        tuner.VLCPortout = "N/A";
                        tuner.VLCIPout = "No IP Addr Assigned";
                    }
                    else if (destinationlist.Count == 1)
                    {
                        tuner.VLCPortout = destinationlist[0].Port;
                        tuner.VLCIPout = destinationlist[0].IPAddress;
                    }
                    else
                    {
                        tuner.VLCPortout = "Multiple"; //means tuner is going to multicast destination
                        tuner.VLCIPout = "Multiple IP Addrs";  //means tuner is going to multicast destination.
                    }
                }
                //Regular Port Assignment:
                else if (!Properties.Settings.Default.EnabledMulticastInput && (Convert.ToInt32(tuner.Port) >= 9000 && Convert.ToInt32(tuner.Port) <= 9999))
                {
                    // Regular mode maps device port 9000-9999 onto an output port by subtracting
                    // 9000. For example, tuner port 9012 becomes output port 12 on
                    // COM1000AlternateIP. Ports outside the range are disabled in the final else
                    // branch.
                    tuner.VLCPortout = (Convert.ToInt32(tuner.Port) - 9000).ToString();
                    tuner.VLCIPout = Properties.Settings.Default.COM1000AlternateIP;

                    //since stream is flagged regular (not multicast && not static), if the tuner IP is set to any IP than set to disbaled - since we cannot fufill customer expectation of being able to stream from remote PC.
                    if (tuner.Ip != Properties.Settings.Default.LocalIPAddress) tuner.Enabled = false;
                }
                //Multicast Channel Assignment - Multiple IPAddress: 
                else if (Properties.Settings.Default.EnabledMulticastInput && Properties.Settings.Default.DiscreetMulticastAddressing && Convert.ToInt32(tuner.Port) == Properties.Settings.Default.MulitcastInputPort)
                {
                    //split tuner IP Address Server - Take last octet as the port out. Disable the tuner if the last octet is zero.
                    string[] arrIpSections = tuner.Ip.Split('.');
                    if (arrIpSections.Length > 3 && Convert.ToInt32(arrIpSections[3]) > 0)
                    {
                        tuner.VLCPortout = arrIpSections[3];
                        tuner.VLCIPout = Properties.Settings.Default.COM1000AlternateIP;
                    }
                    else
                    {
                        tuner.Enabled = false;
                        tuner.VLCPortout = "";
                        tuner.VLCIPout = "";
                    }
                }
                //Multicast Channel Assignment - Single IPAddress: 20121108
                else if (Properties.Settings.Default.EnabledMulticastInput && Properties.Settings.Default.SingleMultiCastAddressing && (Convert.ToInt32(tuner.Port) >= 9000 && Convert.ToInt32(tuner.Port) <= 9999))
                {
                    // Single multicast mode uses the same 9000 offset as regular mode, so port
                    // 9005 becomes output port 5. The tuner is then disabled unless its IP equals
                    // the configured single multicast address.
                    tuner.VLCPortout = (Convert.ToInt32(tuner.Port) - 9000).ToString();
                    tuner.VLCIPout = Properties.Settings.Default.COM1000AlternateIP;

                    //verify the multicast address associated with the single address matches tuners IP address.  
                    if (tuner.Ip != Properties.Settings.Default.SingleMulticastAddress) tuner.Enabled = false;
                }
                else
                {
                    tuner.Enabled = false;
                    tuner.VLCPortout = "";
                    tuner.VLCIPout = "";
                }

                //set up the tuner block that identifies how many are enabled.
                if (tuner.Enabled) count++;
            }
            //assign to label how many tuners are enabled.
            this.label_tunersenabled.Text = count.ToString() + " of " + tunelist.Tuners.Count().ToString();

            //set background colors so user knows which cells are available for tuning.
            /*
             * If REGULAR MODE
             * then
             * regular IP addresses of getLocalIPAddress or tuner port assigned between 9000 - 9999 get white backgrounds and enabled 
             * remote IP addresses or regular tuner ports not between 9000 and 9999 get gray backgrounds and disabled
             * 
             * If Multicast MODE
             * Multicast IP Addresses tuner ports == -Settings.MulticastInputPort get white backgorunds and enables
             * 
             */
            this.dataGridView1.SuspendLayout();
            dataGridView1.AutoGenerateColumns = false;
            // Rebinding the DataSource resets the scroll position, so it is saved first and
            // restored afterwards. The value is clamped to 0 because the index is -1 when no rows
            // are shown, and to the last row because the new list may be shorter; any index
            // outside the rows would throw.
            int i = dataGridView1.FirstDisplayedScrollingRowIndex;
            dataGridView1.DataSource = tunelist.Tuners;
            if (dataGridView1.RowCount > 0) dataGridView1.FirstDisplayedScrollingRowIndex = Math.Min(Math.Max(0,i), dataGridView1.RowCount - 1);

            foreach (Tuner t in tunelist.Tuners)
            {
                if (!t.StaticPort)
                {
                    // These greying rules must match the enable rules in the loop above. If they
                    // drift apart, a row can look editable while its tuner has already been forced
                    // to disabled, or the reverse.
                    if (!Properties.Settings.Default.EnabledMulticastInput && (Convert.ToInt32(t.Port) < 9000 || Convert.ToInt32(t.Port) > 9999 ||
                        Properties.Settings.Default.LocalIPAddress != t.Ip))
                    {
                        dataGridView1.Rows[getTunerIndexValue(t, tunelist)].ReadOnly = true;
                        dataGridView1.Rows[getTunerIndexValue(t, tunelist)].DefaultCellStyle.BackColor = Color.LightGray;
                        DataGridViewCheckBoxCell chkCell = (DataGridViewCheckBoxCell)dataGridView1.Rows[getTunerIndexValue(t, tunelist)].Cells["Enabled"];
                        chkCell.FlatStyle = FlatStyle.Flat;
                    }
                    else if (Properties.Settings.Default.EnabledMulticastInput && Properties.Settings.Default.DiscreetMulticastAddressing && Convert.ToInt32(t.Port) != Properties.Settings.Default.MulitcastInputPort)
                    {
                        dataGridView1.Rows[getTunerIndexValue(t, tunelist)].ReadOnly = true;
                        dataGridView1.Rows[getTunerIndexValue(t, tunelist)].DefaultCellStyle.BackColor = Color.LightGray;
                        DataGridViewCheckBoxCell chkCell = (DataGridViewCheckBoxCell)dataGridView1.Rows[getTunerIndexValue(t, tunelist)].Cells["Enabled"];
                        chkCell.FlatStyle = FlatStyle.Flat;
                    }
                    //Multicast Channel Assignment - Single IPAddress: 20121108
                    else if (Properties.Settings.Default.EnabledMulticastInput && Properties.Settings.Default.SingleMultiCastAddressing && (t.Ip != Properties.Settings.Default.SingleMulticastAddress ||
                        Convert.ToInt32(t.Port) < 9000 || Convert.ToInt32(t.Port) > 9999))
                    {
                        dataGridView1.Rows[getTunerIndexValue(t, tunelist)].ReadOnly = true;
                        dataGridView1.Rows[getTunerIndexValue(t, tunelist)].DefaultCellStyle.BackColor = Color.LightGray;
                        DataGridViewCheckBoxCell chkCell = (DataGridViewCheckBoxCell)dataGridView1.Rows[getTunerIndexValue(t, tunelist)].Cells["Enabled"];
                        chkCell.FlatStyle = FlatStyle.Flat;
                    }
                }
                else if (t.StaticPort && t.VLCIPout == "No IP Addr Assigned")
                {
                    dataGridView1.Rows[getTunerIndexValue(t, tunelist)].ReadOnly = true;
                    dataGridView1.Rows[getTunerIndexValue(t, tunelist)].DefaultCellStyle.BackColor = Color.LightGray;
                    DataGridViewCheckBoxCell chkCell = (DataGridViewCheckBoxCell)dataGridView1.Rows[getTunerIndexValue(t, tunelist)].Cells["Enabled"];
                    chkCell.FlatStyle = FlatStyle.Flat;
                }
            }
            this.dataGridView1.ResumeLayout();
           
            //20130114 need to force the bind datasource so that the controls can be enabled from the datagridview cell.
            //set the form variable nonfocusable to set the cell to disabled so that the user cannot use them.
            foreach (Tuner t in this.tunelist.Tuners)
            {
                this.SetDatagridviewStatus(t, this.tunelist);
                this.setDatagrdButtonsStatus(t, this.tunelist);
                //20130128 added to enable formatinlistview when dt changes
                t.PropertyChanged += PropertyChangedInMyClass;
            }
            
            setImageVisibleforWorkingStatus(-1);  //set datagridview > working column - hide from view.
            SetPlayStatusBasedOnMonitorStatus(); //need to updat the watchvar when the playing as been changed to keep in sync the current state of com1000 and the monitor
        }

        private void SetPlayStatusBasedOnMonitorStatus()
        {
            if (tunelist == null) return;
            // startinprocess blocks re-entry while a start pass is running, so a tuner is not
            // given a second start before its VLCPID is set. The flag is cleared after the try
            // block, so a swallowed exception cannot leave starts blocked.
            if (monitorInfo.Running && !this.startinprocess)
            {
                //this is call VLC tuner process indicator - meaning thread is running vlc (running or not currently running)
                startinprocess = true;
                    CheckforRogueInstances(ignorestarttime: false);
                try
                {
                    int streamsactive = 0;
                    foreach (Tuner playtunertest in this.tunelist.Tuners)
                    {
                        bool lockTaken2 = false;
                        try
                        {
                            // Each tuner is locked while its start/stop decision is made, so
                            // another thread cannot change VLCPID or its flags between the check
                            // and the start.
                            System.Threading.Monitor.Enter(playtunertest, ref lockTaken2);
                            if (playtunertest.Enabled && !playtunertest.StoppedByUser && !playtunertest.StoppedByThrottling)
                            {
                                // A VLCPID of zero or less means no process is attached. Only then
                                // is a start issued, which stops a second process being started
                                // for a tuner that is already streaming.
                                if (monitorInfo.Running && playtunertest.VLCPID <= 0)
                                {
                                    Console.WriteLine("Start 1: " + playtunertest.Port + " " + playtunertest.InputBitrate);
                                    this.StartAudioTransThread(playtunertest);  //do not need to call startvlc thread as that thread will call this method, which will call the vlc thread again.
                                }
                            }
                            if (!playtunertest.Enabled && playtunertest.VLCPID > 0)
                            {
                                StopVLCProcess(playtunertest, "Tuner Disabled");
                            }

                            //this section counts actively running streams
                            if (playtunertest.OutgoingPacket && playtunertest.InputBitrate != "0.00 Mb/s") streamsactive++;
                        }
                        catch (Exception ex)
                        {
                            // A failed start or stop is logged, and the pass goes on with the next tuner.
                            WriteToTextboxLog("Start pass: " + ex.Message);
                        }
                        finally
                        {
                            if (lockTaken2) System.Threading.Monitor.Exit(playtunertest);
                        }
                    }
                    UpdateActiveStreamLabel(streamsactive, tunelist.Tuners.Count());
                }
                catch
                {
                }
                startinprocess = false;
                this.PerformBatchStart = false;
            }
            else if (!monitorInfo.Running && !stopallinprogress)
            {
                foreach (Tuner playtunertest in this.tunelist.Tuners)
                {
                    this.StopVLCProcess(playtunertest, "Monitor Disabled");  //cascade to all remaining tuners that should be stopped.
                }
            }
        }

        /// <summary>
        /// Asynchronous funcitonal call which kicks off the process which creates a collection of current tuner values.  This functional 
        /// process superceded previous Polling Method - which while on shorter interval did not crash the application - this new process
        /// has a longer interval than the previous updating process - the idiosyncracy block is the numeric up/down controls on the datagridview;
        /// the mouse wheel for scrolling was forcing the numericupdown control value to change - regardless if the control had focus or not.
        /// since there is a valid order to the form display - reordering the frame caused the numericupdown to crash after the polling event on COM1000
        /// fired the forced change event on numericupdown control.
        /// 
        /// Use this method as Read Only - not for posting the updated values back to the COM1000.
        /// </summary>
        private void RetrieveTunersFromCOM1000()
        {
            // This busy flag and the worker IsBusy check prevent overlapping requests to the
            // device. The flag is cleared only in RunWorkerCompleted, so a worker that never
            // completes blocks every later retrieve.
            if (this.retrieveTunersbusy)
            {
                Console.WriteLine("Retrieve Tuners: busy");
                return;  //still busy - so exit and wait till next time.
            }
            Console.WriteLine("Retrieve Tuners: start");
            this.retrieveTunersbusy = true;
            if (this.label_com1000status.Text != "Connected" && this.label_com1000status.Text != "Connected: Looking For Tuners")
            {
                this.label_com1000status.Text = "Trying to Connect";
            }

            if (this.backgroundWorker_pollserver == null || !this.backgroundWorker_pollserver.IsBusy)
            {

                // The start time of the web fetch is recorded so that the fetch can be timed.
                RetrieveWebThreadBusy = DateTime.Now;
                //add new tuner list building process
                this.backgroundWorker_pollserver = new AbortableBackgroundWorker();
                this.backgroundWorker_pollserver.WorkerSupportsCancellation = true;
                this.backgroundWorker_pollserver.DoWork +=
                    new DoWorkEventHandler(backgroundWorker_pollserver_DoWork);
                this.backgroundWorker_pollserver.RunWorkerCompleted +=
                    new RunWorkerCompletedEventHandler(this.backgroundWorker_pollserver_RunWorkerCompleted);
                this.backgroundWorker_pollserver.RunWorkerAsync();
            }
            else //still busy - so exit and wait till next time.
            {
                // The worker is still running from an earlier poll, so it is asked to cancel and
                // this poll is skipped.
                this.backgroundWorker_pollserver.CancelAsync();
                return;
            }
        }
        /// <summary>
        /// Asynchronous method for going out and retrieving information from the COM1000 webservice call.
        /// </summary>

        private void backgroundWorker_pollserver_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                XMLManagement xmlmgmt = new XMLManagement();
                TunerList webtunelist = xmlmgmt.BuildTunerList(Properties.Settings.Default.COM1000IPAddress);
                xmlmgmt = null;
                e.Result = webtunelist;
                webtunelist = null;
            }
            //in the instance the web request result is not obtainable because of user network connectivity try and catch to obtain string value from user and return a response error.
            catch (WebException)
            {
                // On a network failure the shared request flag is reset, so the next poll is not
                // blocked. An empty TunerList is returned instead of an exception, so the
                // completion handler always receives a list.
                XMLManagement.requestbusy = false;
                e.Result = new TunerList();
            }
        }
        /// <summary>
        /// Once the DoWork event has completed populating the XML document with the current condition of the tuners - this evaluates that returned xmldocument against
        /// the existing bound tuned information.  If the list are different - we effectively kick off monitorInfo.Running = false - so it'll force a reset.
        /// 
        /// While this UI control is forcing a change in the UI controls - we verify first this Enabled state is correct - and footer label (combined color gradient) is correct as well - else DO NOT DO ANYTHING - that will cause the focus issue.
        /// </summary>

        private void backgroundWorker_pollserver_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // The result is cast before HandleServerResponse runs. Any exception here or
                // inside the handler is swallowed, so the busy flag below is still cleared.
                TunerList newlist = (TunerList)e.Result;

                HandleServerResponse(newlist);
                newlist = null;
            }
            catch
            {
            }
            // This must run on every completion. If it were skipped, RetrieveTunersFromCOM1000
            // would return "busy" forever.
            retrieveTunersbusy = false;

        }

        private string GetPCIPAddress()
        {
            IPHostEntry host;
            // "?" is returned when the host has no IPv4 address. Only the first IPv4 address is
            // used, even if the host has several.
            string ipaddr = "?";

            host = Dns.GetHostEntry(Dns.GetHostName());
            foreach (IPAddress ip in host.AddressList)
            {
                if (ip.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                {
                    ipaddr = ip.ToString();
                    break;
                }
            }
            return ipaddr;
        }
    }
}
