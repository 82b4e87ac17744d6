/*
 * Tests of the Monitor window against a headend process that the Headend fixture runs on loopback
 * and shares across the whole class. Each fact only calls Program.Run with the name of an internal
 * static body, and that body runs in a fresh process with empty user settings, or with the
 * previous run's settings when keepSettings is true. The bodies start the window through Ui and
 * reach its private fields and handlers by name. Discover runs one poll so that the headend's
 * tuners are bound before a body checks anything. Find selects one tuner by chassis, slot and
 * tuner index.
 */
using System;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using COM1000AudioStreamer;
using COM1000AudioStreamer.Properties;
using Xunit;
using Monitor = COM1000AudioStreamer.Monitor;

/// <summary>
/// The jobs that need the headend: discovery, channel refresh, the enable rules, starts refused
/// at the licence check, check/uncheck/save of the tuner list, and discover requests.
/// </summary>
public class MonitorDiscoveryTests : IClassFixture<Headend>
{
    /// <summary>
    /// Kept so that a fact can count, after its body's process has ended, which requests the
    /// headend printed.
    /// </summary>
    readonly Headend headend;

    public MonitorDiscoveryTests(Headend headend)
    {
        this.headend = headend;
    }

    /// <summary>
    /// Starts the window and waits until the first poll has bound the headend's seven tuners.
    /// </summary>
    static Monitor Discover()
    {
        Monitor m = Ui.Start();
        // Poll fires the poll timer's handler and pumps messages until the busy flag clears, so
        // the tuner list is filled when it returns.
        Ui.Poll(m);
        Assert.Equal("Connected", Ui.Text(m, "label_com1000status"));
        return m;
    }

    static Tuner Find(Monitor m, string chassis, string slot, string index)
    {
        // Single throws when no tuner or more than one tuner matches, which fails the body.
        return Ui.Tuners(m).Tuners.Single(t => t.Chassis == chassis && t.Slot == slot && t.Index == index);
    }

    [Fact]
    public void DiscoveryFillsTheGridSortedByChassisSlotAndTuner()
    {
        Program.Run(GetType(), nameof(DiscoveryInProgram));
    }

    internal static void DiscoveryInProgram()
    {
        Monitor m = Discover();
        DataGridView grid = Ui.Grid(m);
        // Rows are ordered by chassis, then slot, then tuner, whatever order the headend lists
        // them in.
        Assert.Equal(new[] { "1/4/1", "1/4/2", "1/4/3", "2/1/1", "2/1/2", "2/1/3", "2/1/4" },
            grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["Chassis"].Value + "/" + r.Cells["Slot"].Value + "/" + r.Cells["Tuner"].Value));
        // Row 3 is tuner 2/1/1, whose headend port 9101 maps to stream port 9101 − 9000 = 101.
        Assert.Equal("9101", grid.Rows[3].Cells["tuner_port"].Value);
        Assert.Equal("101", grid.Rows[3].Cells["vlc_port"].Value);
        Assert.Equal("Found 7 of 7", Ui.Text(m, "label_tunercount"));
        Assert.Equal("7 of 7", Ui.Text(m, "label_tunersenabled"));
        Ui.Stop(m);
    }

    [Fact]
    public void RefreshPageFillsChannelNumbersAndNames()
    {
        Program.Run(GetType(), nameof(RefreshInProgram));
    }

    internal static void RefreshInProgram()
    {
        Monitor m = Discover();
        // The refresh handler works asynchronously, so the body waits until tuner 2/1/2 has a
        // channel name.
        Ui.Click(m, "timer_pollRefreshPage_Tick");
        Ui.Until(() => Find(m, "2", "1", "2").Chan != null);
        Assert.Equal("202", Find(m, "2", "1", "2").ChannelNumber);
        Assert.Equal("SportsCentral", Find(m, "2", "1", "2").Chan);
        // Repaints the grid so that the cell shows the name just written into the bound tuner.
        Ui.Grid(m).Refresh();
        Assert.Equal("NewsOne", Ui.Grid(m).Rows[0].Cells["Channel"].FormattedValue);
        // The window is closed here because the retry check below calls XMLManagement directly,
        // without the window.
        Ui.Stop(m);

        // a page whose every other request fails is retried each time, however many came before
        HttpListener flaky = new HttpListener();
        // Uses port 8083 so that this listener does not collide with the headend's 8081.
        flaky.Prefixes.Add("http://127.0.0.1:8083/");
        flaky.Start();
        int requests = 0;
        // A background thread, so its blocking GetContext does not keep the process alive once the
        // body returns.
        new Thread(() =>
        {
            while (true)
            {
                HttpListenerContext c = flaky.GetContext();
                // Requests 0, 2, 4 get 500 and requests 1, 3, 5 get 200, so every call's first try
                // fails and its retry succeeds.
                c.Response.StatusCode = requests++ % 2 == 0 ? 500 : 200;
                c.Response.Close(Encoding.ASCII.GetBytes("page"), false);
            }
        }) { IsBackground = true }.Start();
        for (int i = 0; i < 3; i++)
        {
            Assert.Equal("page", Ui.Call(new XMLManagement(), "RetreiveHTMLPage_Refresh", "127.0.0.1:8083", "/"));
        }
    }

    [Fact]
    public void StartsAreRefusedAtTheLicenceCheck()
    {
        Program.Run(GetType(), nameof(StartRefusedInProgram));
    }

    static int Refusals(Monitor m)
    {
        // Counts the log lines that carry the licence refusal message.
        return Ui.Text(m, "textBox_log").Split('\n').Count(l => l.Contains("Exceeded available fentetia licenses, unable to start"));
    }

    internal static void StartRefusedInProgram()
    {
        Monitor m = Discover();
        Ui.Click(m, "button_startmonitor_Click");
        Ui.Poll(m);
        // One refusal per discovered tuner: seven tuners give 7.
        Assert.Equal(7, Refusals(m));

        DataGridView grid = Ui.Grid(m);
        // Clicking the start cell of row 0 tries one more start and is refused as well, which
        // makes 8.
        Ui.Call(m, "dataGridView1_CellClick", grid, new DataGridViewCellEventArgs(grid.Columns["startvlc"].Index, 0));
        Assert.Equal(8, Refusals(m));
        // A VLCPID of 0 on every tuner means no transcoder process was started.
        Assert.All(Ui.Tuners(m).Tuners, t => Assert.Equal(0, t.VLCPID));
        Ui.Stop(m);
    }

    [Fact]
    public void EnabledStatusAndPriorityAreChangedSavedAndRestored()
    {
        Program.Run(GetType(), nameof(CheckAndSaveInProgram));
        Program.Run(GetType(), nameof(RestoredInProgram), keepSettings: true);
    }

    internal static void CheckAndSaveInProgram()
    {
        // With the static port enabled, an extra "Static Listener" entry comes first, and its row
        // is read-only.
        Settings.Default.EnableStaticPort = true;
        Monitor m = Discover();
        Tuner[] tuners = Ui.Tuners(m).Tuners;
        Assert.Equal("Static Listener", tuners[0].Chan);
        Assert.True(Ui.Grid(m).Rows[0].ReadOnly);

        Ui.Click(m, "pictureBox_uncheckall_Click");
        Ui.Until(() => tuners.Skip(1).All(t => !t.Enabled));
        // Uncheck-all leaves the first entry, the static listener, enabled.
        Assert.True(tuners[0].Enabled);

        Ui.Click(m, "pictureBox_checkall_Click");
        Ui.Until(() => tuners.All(t => t.Enabled));

        Find(m, "1", "4", "2").Enabled = false;
        Find(m, "2", "1", "3").Priority = TunerList.Priority.Low;
        // Saving the tuner list shows exactly one message box, which is answered OK.
        Assert.Equal(1, Ui.Answer(DialogResult.OK, () => Ui.Click(m, "pictureBox_savetunerlist_Click")));
        Ui.Stop(m);
    }

    internal static void RestoredInProgram()
    {
        Monitor m = Discover();
        Assert.False(Find(m, "1", "4", "2").Enabled);
        Assert.Equal(TunerList.Priority.Low, Find(m, "2", "1", "3").Priority);
        // Entries whose Index is "-1" are left out of the count; of the seven headend tuners,
        // 1/4/2 is off, which leaves 6.
        Assert.Equal(6, Ui.Tuners(m).Tuners.Count(t => t.Index != "-1" && t.Enabled));

        // a tuner missing from the list keeps its saved state when a poll brings it back
        TunerList shorter = new TunerList();
        // Drops 1/4/2 from the list the window holds, so the next poll has to add it back from the
        // headend's answer.
        shorter.Tuners = Ui.Tuners(m).Tuners.Where(t => t != Find(m, "1", "4", "2")).ToArray();
        Ui.Set(m, "tunelist", shorter);
        Ui.Poll(m);
        // The poll restores the full list of 8 entries.
        Assert.Equal(8, Ui.Tuners(m).Tuners.Length);
        Assert.False(Find(m, "1", "4", "2").Enabled);
        Ui.Stop(m);
    }

    [Fact]
    public void EnableRulesOfEachMode()
    {
        Program.Run(GetType(), nameof(EnableRulesInProgram));
    }

    static Tuner Bind(Monitor m, string ip, string port)
    {
        // Bind replaces the whole list with one tuner and rebinds it, so each call judges only
        // that tuner under the current settings.
        Tuner t = Ui.NewTuner("1", "1", ip, port);
        TunerList list = new TunerList();
        list.Tuners = new[] { t };
        Ui.Set(m, "tunelist", list);
        Ui.Call(m, "BindTunerInformation");
        return t;
    }

    /// <summary>
    /// Binds a tuner that the mode's rules disable, and checks that its row is greyed.
    /// </summary>
    static void Refused(Monitor m, string ip, string port)
    {
        Assert.False(Bind(m, ip, port).Enabled);
        Assert.True(Ui.Grid(m).Rows[0].ReadOnly);
        Assert.Equal(System.Drawing.Color.LightGray, Ui.Grid(m).Rows[0].DefaultCellStyle.BackColor);
    }

    internal static void EnableRulesInProgram()
    {
        Monitor m = Ui.Start();
        // regular mode: a port in 9000-9999 on this PC's address streams to port - 9000
        Tuner t = Bind(m, "127.0.0.1", "9012");
        Assert.True(t.Enabled);
        Assert.Equal("12", t.VLCPortout);
        Assert.Equal("127.0.0.1", t.VLCIPout);
        Assert.False(Ui.Grid(m).Rows[0].ReadOnly);
        // 8999 is below the range.
        Refused(m, "127.0.0.1", "8999");
        // The port is in range, but the address differs from the local address 127.0.0.1.
        Refused(m, "127.0.0.2", "9012");

        // discreet multicast: the multicast input port, streaming to the address's last octet
        Settings.Default.EnabledMulticastInput = true;
        Settings.Default.DiscreetMulticastAddressing = true;
        Settings.Default.MulitcastInputPort = 1234;
        t = Bind(m, "239.1.1.7", "1234");
        Assert.True(t.Enabled);
        Assert.Equal("7", t.VLCPortout);
        // A last octet of 0 gives no usable port, so the tuner is disabled.
        Assert.False(Bind(m, "239.1.1.0", "1234").Enabled);
        // In this mode a port in 9000–9999 is refused when it is not the multicast input port
        // 1234.
        Refused(m, "239.1.1.7", "9007");

        // single multicast address: only that address, ports 9000-9999
        Settings.Default.DiscreetMulticastAddressing = false;
        Settings.Default.SingleMultiCastAddressing = true;
        Settings.Default.SingleMulticastAddress = "239.2.2.2";
        // 9005 gives stream port 9005 − 9000 = 5, and the address matches the single multicast
        // address.
        t = Bind(m, "239.2.2.2", "9005");
        Assert.True(t.Enabled);
        Assert.Equal("5", t.VLCPortout);
        Refused(m, "239.2.2.3", "9005");
        Ui.Stop(m);
    }

    [Fact]
    public void EveryThirdMissedPollRequestsTheDiscoverPage()
    {
        Program.Run(GetType(), nameof(MissedPollsInProgram));
        DateTime end = DateTime.Now.AddSeconds(10);
        while (!headend.Served("screen=discovery") && DateTime.Now < end) Thread.Sleep(50);
        // Exactly one discover request shows that three missed polls produce a single request.
        Assert.Equal(1, headend.Count("screen=discovery"));
    }

    internal static void MissedPollsInProgram()
    {
        Monitor m = Discover();
        for (int miss = 1; miss <= 3; miss++)
        {
            // An empty TunerList counts as a missed poll.
            Ui.Call(m, "HandleServerResponse", new TunerList());
            Assert.Equal("No Connection!", Ui.Text(m, "label_com1000status"));
            // serverretry goes 1, 2 and then back to 0 on the third miss, when the discover
            // request is sent.
            Assert.Equal(miss < 3 ? miss : 0, Ui.Get<int>(m, "serverretry"));
        }
        Ui.Until(() => Ui.Text(m, "textBox_log").Contains("Sending MDNS refresh"));
        // Gives the request a second to reach the headend before the window closes and the process
        // exits.
        Thread.Sleep(1000);
        Ui.Stop(m);
    }
}
