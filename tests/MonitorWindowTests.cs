/*
 * Tests of the Monitor window's own jobs with no headend answering on loopback: the title and
 * tabs, stopping a leftover process at start, settings saved and restored, closing, CPU gauges and
 * throttling, licence labels, the local IP dialog, stopping the monitor and the QAM check. As in
 * the discovery tests, each fact runs a static body in a fresh process through Program.Run, and Ui
 * reaches the window's private fields and handlers by name. The log files the window writes are
 * read from the folder of the running exe. Settings written by one body are checked by a second
 * body run with keepSettings.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using COM1000AudioStreamer;
using COM1000AudioStreamer.Helpers;
using COM1000AudioStreamer.Properties;
using Xunit;
using Monitor = COM1000AudioStreamer.Monitor;

/// <summary>
/// The window's own jobs, with no headend answering: start, settings, close, PC load, licence
/// labels, the IP address dialog, the stop pass and the QAM check.
/// </summary>
public class MonitorWindowTests
{
    static string ExeFolder
    {
        // The log files the window writes are looked for in this folder.
        get { return Path.GetDirectoryName(Application.ExecutablePath); }
    }

    [Fact]
    public void StartShowsTheEvaluationTitleTabsAndLogsIt()
    {
        Program.Run(GetType(), nameof(StartInProgram));
    }

    internal static void StartInProgram()
    {
        Monitor m = Ui.Start();
        // The title is asserted verbatim, including its evaluation and 64-bit parts.
        Assert.Equal("COM1000 Audio Streamer 1.0 EVALUATION (64 bit)", m.Text);
        TabControl tabs = Ui.Get<TabControl>(m, "tabControl1");
        Assert.Equal(new[] { "Monitor", "Settings", "Log" }, tabs.TabPages.Cast<TabPage>().Select(p => p.Text));
        Assert.Contains("Starting: " + m.Text, File.ReadAllText(Path.Combine(ExeFolder, "COM1000AudioStreamerLOG.txt")));
        Ui.Stop(m);
    }

    [Fact]
    public void LeftoverAudiotransProcessIsStoppedAtStart()
    {
        // A unique temporary folder holds a copy of sleep named audiotrans, which leaves a running
        // process of that name for the window to find at start.
        string dir = Path.Combine(Path.GetTempPath(), "audiotrans-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        string exe = Path.Combine(dir, "audiotrans");
        File.Copy("/bin/sleep", exe);
        using (Process leftover = Process.Start(exe, "300"))
        {
            try
            {
                Program.Run(GetType(), nameof(StartAndStopInProgram));
                // The process exiting within 5 seconds shows that starting the window stopped it.
                Assert.True(leftover.WaitForExit(5000));
            }
            finally
            {
                // Kills the process only if the window did not, then removes the folder.
                if (!leftover.HasExited) leftover.Kill();
                Directory.Delete(dir, true);
            }
        }
    }

    internal static void StartAndStopInProgram()
    {
        Ui.Stop(Ui.Start());
    }

    [Fact]
    public void SettingsAndStaticDestinationsAreSavedForTheNextStart()
    {
        Program.Run(GetType(), nameof(EditAndSaveSettingsInProgram));
        Program.Run(GetType(), nameof(SettingsAreBackInProgram), keepSettings: true);
    }

    internal static void EditAndSaveSettingsInProgram()
    {
        Monitor m = Ui.Start();
        Ui.Get<TabControl>(m, "tabControl1").SelectedIndex = 1;
        Application.DoEvents();
        // textBox2 and checkBox1 are edited here and checked again in the second body.
        Ui.Get<TextBox>(m, "textBox2").Text = "250";
        Ui.Get<CheckBox>(m, "checkBox1").Checked = true;
        DataGridView grid = Ui.Get<DataGridView>(m, "dataGridView_StaticPortIpAddresses");
        // Mono's DataGridView fails when its new row meets rows added to the bound list (a Mono
        // defect, see the README), so rows go in as the grid hands them on, without the new row.
        grid.AllowUserToAddRows = false;
        BindingSource destinations = (BindingSource)grid.DataSource;
        destinations.Add(new StaticPort.StaticDestination("127.0.0.1", "6000"));
        // This destination has no port; after the save and restart only the first destination
        // comes back.
        destinations.Add(new StaticPort.StaticDestination("127.0.0.2", null));
        // Saving the settings shows one message box, which is answered OK.
        Assert.Equal(1, Ui.Answer(DialogResult.OK, () => Ui.Click(m, "button_savesettings_Click")));
        Ui.Stop(m);
    }

    internal static void SettingsAreBackInProgram()
    {
        Monitor m = Ui.Start();
        Assert.Equal("250", Ui.Text(m, "textBox2"));
        Assert.True(Ui.Get<CheckBox>(m, "checkBox1").Checked);
        // untouched settings keep their values too
        Assert.Equal("90", Ui.Text(m, "textBox_MaxCPUUsage"));
        DataGridView grid = Ui.Get<DataGridView>(m, "dataGridView_StaticPortIpAddresses");
        BindingSource destinations = (BindingSource)grid.DataSource;
        StaticPort.StaticDestination saved = Assert.Single(destinations.Cast<StaticPort.StaticDestination>());
        Assert.Equal("127.0.0.1", saved.IPAddress);
        Assert.Equal("6000", saved.Port);

        // the red X deletes its row (again without Mono's new row)
        grid.AllowUserToAddRows = false;
        // Clicking the delete column of row 0 removes the only saved destination.
        Ui.Call(m, "dataGridView_StaticPortIpAddresses_CellClick", grid, new DataGridViewCellEventArgs(grid.Columns["Ipaddress_delete"].Index, 0));
        Assert.Equal(0, grid.Rows.Count);
        Ui.Answer(DialogResult.OK, () => Ui.Click(m, "button_savesettings_Click"));
        // Reload rereads the saved settings, so the check below sees what the save wrote rather
        // than what is in memory.
        Settings.Default.Reload();
        Assert.Empty(new StaticPort().LoadStaticDestination());
        Ui.Stop(m);
    }

    [Fact]
    public void CloseAsksAndOnYesSavesTheMonitorState()
    {
        Program.Run(GetType(), nameof(CloseInProgram));
    }

    internal static void CloseInProgram()
    {
        Monitor m = Ui.Start();
        // Marks the monitor as running, so that closing has a running state to record.
        Ui.Set(Ui.Get<object>(m, "monitorInfo"), "_running", true);
        // Changed only in memory; the check after a Yes close shows that closing saved it.
        Settings.Default.Delay = "333";

        // Answering No to the close question leaves the window open.
        Assert.Equal(1, Ui.Answer(DialogResult.No, () => m.Close()));
        Assert.False(m.IsDisposed);

        // Answering Yes closes and disposes the window and saves the configuration.
        Assert.Equal(1, Ui.Answer(DialogResult.Yes, () => m.Close()));
        Assert.True(m.IsDisposed);
        Settings.Default.Reload();
        Assert.True(Settings.Default.MonitorRunningOnClose);
        Assert.Equal("333", Settings.Default.Delay);
        Assert.Contains("Closing: Save Configuration File", File.ReadAllText(Path.Combine(ExeFolder, "COM1000AudioStreamerLOG.txt")));
    }

    [Fact]
    public void HeadendDownShowsNoConnection()
    {
        Program.Run(GetType(), nameof(HeadendDownInProgram));
    }

    internal static void HeadendDownInProgram()
    {
        Monitor m = Ui.Start();
        Ui.Poll(m);
        // Nothing listens on the headend address here, so the poll ends with the status "No
        // Connection!".
        Assert.Equal("No Connection!", Ui.Text(m, "label_com1000status"));
        Ui.Stop(m);
    }

    [Fact]
    public void CpuTickSetsTheLoadGauges()
    {
        Program.Run(GetType(), nameof(CpuTickInProgram));
    }

    internal static void CpuTickInProgram()
    {
        Monitor m = Ui.Start();
        // Clears the label so that the wait below ends only when the tick's asynchronous reading
        // has filled it.
        Ui.Get<Control>(m, "label_overallpercent").Text = "";
        Ui.Click(m, "timer_cpu_Tick");
        Ui.Until(() => Ui.Text(m, "label_overallpercent").EndsWith("%"));
        Assert.True(Ui.Get<ProgressBar>(m, "progressBar_CAS").Value > 0);
        // The CAS label shows the same value as its progress bar, followed by a percent sign.
        Assert.Equal(Ui.Get<ProgressBar>(m, "progressBar_CAS").Value + "%", Ui.Text(m, "label_CASpercent"));
        Ui.Stop(m);
    }

    [Fact]
    public void CpuThrottlingStopsLowestPriorityFirstAndReleasesHighestFirst()
    {
        Program.Run(GetType(), nameof(ThrottlingInProgram));
    }

    static void Reading(Monitor m, float cpu, string since, int seconds = 3)
    {
        CPUUsage.CPU reading = new CPUUsage.CPU();
        reading.overall = cpu;
        reading.PhysicalAvailableMemoryInMiB = 1024;
        reading.TotalMemoryInMiB = 4096;
        Ui.Call(m, "backgroundWorkerCPU_RunWorkerCompleted", null, new RunWorkerCompletedEventArgs(reading, null, false));
        // the next reading comes once the limit time has passed
        Ui.Set(m, since, DateTime.Now.AddSeconds(-seconds));
        Ui.Call(m, "backgroundWorkerCPU_RunWorkerCompleted", null, new RunWorkerCompletedEventArgs(reading, null, false));
    }

    internal static void ThrottlingInProgram()
    {
        Monitor m = Ui.Start();
        // The CPU timer is stopped so that only the readings fed in by the test reach the handler.
        Ui.Get<System.Windows.Forms.Timer>(m, "timer_cpu").Stop();
        Settings.Default.MaxCPUUsage = "50";
        Settings.Default.CPULimitTime = "1";
        TunerList list = new TunerList();
        list.Tuners = new[] { Ui.NewTuner("1", "1", "127.0.0.1", "9001", TunerList.Priority.High),
            Ui.NewTuner("1", "2", "127.0.0.1", "9002", TunerList.Priority.Low),
            Ui.NewTuner("1", "3", "127.0.0.1", "9003", TunerList.Priority.Medium) };
        foreach (Tuner t in list.Tuners) t.VLCPID = int.MaxValue;   // a process that has ended
        Ui.Set(m, "tunelist", list);
        // Gives one letter per tuner in list order (High, Low, Medium): the first letter of its
        // priority if throttling stopped it, else '-'.
        Func<string> throttled = () => string.Concat(list.Tuners.Select(t => t.StoppedByThrottling ? t.Priority.ToString()[0] : '-'));

        Reading(m, 90, "CPUOverLimit");
        Assert.Equal("75%", Ui.Text(m, "label_CASpercent"));
        // The first over-limit pass stops the Low tuner first.
        Assert.Equal("-L-", throttled());
        Reading(m, 90, "CPUOverLimit");
        // The next pass stops Medium, and the one after it stops High, which leaves every VLCPID
        // at 0.
        Assert.Equal("-LM", throttled());
        Reading(m, 90, "CPUOverLimit");
        Assert.Equal("HLM", throttled());
        Assert.All(list.Tuners, t => Assert.Equal(0, t.VLCPID));

        Reading(m, 10, "CPUUnderLimit");
        // Under the limit, tuners come back highest priority first: High, then Medium, then Low.
        Assert.Equal("-LM", throttled());
        Reading(m, 10, "CPUUnderLimit");
        Assert.Equal("-L-", throttled());
        Reading(m, 10, "CPUUnderLimit");
        Assert.Equal("---", throttled());

        // the whole time since the first reading counts, not its seconds part
        foreach (Tuner t in list.Tuners) t.VLCPID = int.MaxValue;
        // 61 seconds is one minute and one second; a single pass still stops only the Low tuner.
        Reading(m, 90, "CPUOverLimit", 61);
        Assert.Equal("-L-", throttled());
        Ui.Stop(m);
    }

    [Fact]
    public void LicenceLabelsRefreshOnClickAndTimer()
    {
        Program.Run(GetType(), nameof(LicenceLabelsInProgram));
    }

    internal static void LicenceLabelsInProgram()
    {
        Monitor m = Ui.Start();
        // With no licences reported, both labels show 0 from the start.
        Assert.Equal("0", Ui.Text(m, "label_dolbylicensetotal"));
        Assert.Equal("0", Ui.Text(m, "label_dolbylicenseused"));
        Ui.Get<Control>(m, "label_dolbylicensetotal").Text = "9";
        // Clicking refreshes the total label, and the timer tick below refreshes the used label;
        // each overwrites the 9 written just before.
        Ui.Click(m, "label_usedlicenses_Click");
        Assert.Equal("0", Ui.Text(m, "label_dolbylicensetotal"));
        Ui.Get<Control>(m, "label_dolbylicenseused").Text = "9";
        Ui.Click(m, "timer_dolbylicense_Tick");
        Assert.Equal("0", Ui.Text(m, "label_dolbylicenseused"));
        Ui.Stop(m);
    }

    [Fact]
    public void GetIPAddressPutsTheChosenAddressInLocalIP()
    {
        Program.Run(GetType(), nameof(GetIPAddressInProgram));
    }

    internal static void GetIPAddressInProgram()
    {
        Monitor m = Ui.Start();
        // Cleared first so that the later assert shows the dialog wrote the chosen address into
        // the box.
        Ui.Get<TextBox>(m, "textBox3").Text = "";
        Ui.Click(m, "button_GetIPAddress_Click");
        LocalIPAddress dialog = Application.OpenForms.OfType<LocalIPAddress>().Single();
        ListView addresses = Ui.Get<ListView>(dialog, "listView_addresses");
        // The address is matched on the second column of the list.
        addresses.Items.Cast<ListViewItem>().Single(i => i.SubItems[1].Text == "127.0.0.1").Selected = true;
        Ui.Click(dialog, "button_select_Click");
        Assert.Equal("127.0.0.1", Settings.Default.LocalIPAddress);
        Assert.Equal("127.0.0.1", Ui.Text(m, "textBox3"));
        // Choosing an address saves it, fills textBox3 and closes the dialog.
        Assert.True(dialog.IsDisposed);
        Ui.Stop(m);
    }

    [Fact]
    public void StopAnsweredYesRunsTheStopPassAndEndsStopped()
    {
        Program.Run(GetType(), nameof(StopInProgram));
    }

    internal static void StopInProgram()
    {
        Monitor m = Ui.Start();
        TunerList list = new TunerList();
        list.Tuners = new[] { Ui.NewTuner("1", "1", "127.0.0.1", "9001"), Ui.NewTuner("1", "2", "127.0.0.1", "9002") };
        Ui.Set(m, "tunelist", list);
        Ui.Click(m, "button_startmonitor_Click");
        // Two tuners are listed, and starting puts the status at "Running".
        Assert.Equal("Running", Ui.Text(m, "label_monitorstatus"));

        // The stop question is answered Yes; afterwards no ProgressModal is left open and the
        // status is "Stopped".
        Assert.Equal(1, Ui.Answer(DialogResult.Yes, () => Ui.Click(m, "button_stopmonitor_Click")));
        Assert.Equal("Stopped", Ui.Text(m, "label_monitorstatus"));
        Assert.Empty(Application.OpenForms.OfType<ProgressModal>());

        // the row's Stop kills a transcoder that is still there after the quit checks
        Ui.Call(m, "BindTunerInformation");
        using (Process transcoder = Process.Start("sleep", "30"))
        {
            list.Tuners[0].VLCPID = transcoder.Id;
            // Waits until the process has run for 6 seconds before the Stop cell is clicked.
            Ui.Until(() => transcoder.StartTime.AddSeconds(6) < DateTime.Now);
            DataGridView grid = Ui.Grid(m);
            Ui.Call(m, "dataGridView1_CellClick", grid, new DataGridViewCellEventArgs(grid.Columns["killvlc"].Index, 0));
            // The process ending within 5 seconds shows that the row's Stop killed it.
            Assert.True(transcoder.WaitForExit(5000));
        }
        Ui.Stop(m);
    }

    [Fact]
    public void QamCheckStartsWithTheTunerBindAndStopsAtClose()
    {
        Program.Run(GetType(), nameof(QamCheckInProgram));
    }

    internal static void QamCheckInProgram()
    {
        string log = Path.Combine(ExeFolder, "QAMCheck.txt");
        // Deleted so that the wait below ends only on a file written in this run.
        File.Delete(log);
        Monitor m = Ui.Start();
        TunerList list = new TunerList();
        list.Tuners = new[] { Ui.NewTuner("1", "1", "127.0.0.1", "9001") };
        Ui.Set(m, "tunelist", list);
        Ui.Call(m, "BindTunerInformation");
        Ui.Until(() => File.Exists(log));
        // Binding one tuner writes a single line that ends with its address and "reachable".
        Assert.EndsWith("127.0.0.1 reachable", File.ReadAllLines(log).Single());

        Ui.Answer(DialogResult.Yes, () => m.Close());
        // After a Yes close, the static _thread field of QAMCheck is null.
        Assert.Null(typeof(QAMCheck).GetField("_thread", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null));
    }
}
