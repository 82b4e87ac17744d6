using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using COM1000AudioStreamer.Properties;
using Xunit;
using Monitor = COM1000AudioStreamer.Monitor;

/// <summary>
/// The window's own jobs: start, settings, licence labels and close.
/// </summary>
public class MonitorWindowTests
{
    [Fact]
    public void StartShowsTheEvaluationTitleTabsAndLogsIt()
    {
        Program.Run(GetType(), nameof(StartInProgram));
    }

    public static void StartInProgram()
    {
        Monitor m = Ui.Start();
        Assert.Equal("COM1000 Audio Streamer 1.0 EVALUATION (64 bit)", m.Text);
        TabControl tabs = Ui.Get<TabControl>(m, "tabControl1");
        Assert.Equal(new[] { "Monitor", "Settings", "Log" }, tabs.TabPages.Cast<TabPage>().Select(p => p.Text));
        string log = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "COM1000AudioStreamerLOG.txt");
        Assert.Contains("Starting: " + m.Text, File.ReadAllText(log));
        Ui.Stop(m);
    }
}
