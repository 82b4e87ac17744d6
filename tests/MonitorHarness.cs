using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Monitor = COM1000AudioStreamer.Monitor;
using System.Windows.Forms;
using COM1000AudioStreamer;
using COM1000AudioStreamer.Properties;
using Xunit;

// The window tests share the headend stand-in's ports and the display.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each window test runs the program in a process of its own. This exe's Main runs one test body
/// as Program.Main runs the monitor: this exe is the entry assembly, its config is the program's
/// App.config, and it keeps user settings of its own, which start empty for each test.
/// </summary>
static class Program
{
    [STAThread]
    static int Main(string[] args)
    {
        string[] body = args[0].Split('.');
        // Mono keeps the user settings of an exe in LocalApplicationData, under its company name.
        string company = ((AssemblyCompanyAttribute)Attribute.GetCustomAttribute(typeof(Program).Assembly, typeof(AssemblyCompanyAttribute))).Company;
        string settings = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), company);
        if (args.Length == 1 && Directory.Exists(settings))
        {
            Directory.Delete(settings, true);
        }
        try
        {
            typeof(Program).Assembly.GetType(body[0]).GetMethod(body[1], BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
            return 0;
        }
        catch (TargetInvocationException e)
        {
            Console.WriteLine(e.InnerException);
            return 1;
        }
    }

    /// <summary>
    /// This exe where the build put it, beside the program and the stand-in (xunit runs a copy).
    /// </summary>
    public static readonly string Exe = new Uri(typeof(Program).Assembly.CodeBase).LocalPath;

    /// <summary>
    /// Runs the named static method of the test class in a new process, with fresh settings or
    /// with those the last one saved, and fails with its output when it fails.
    /// </summary>
    public static void Run(Type tests, string body, bool keepSettings = false)
    {
        StringBuilder output = new StringBuilder();
        Process p = new Process();
        p.StartInfo.FileName = "mono";
        p.StartInfo.Arguments = "\"" + Exe + "\" " + tests.Name + "." + body + (keepSettings ? " keep" : "");
        p.StartInfo.UseShellExecute = false;
        p.StartInfo.RedirectStandardOutput = true;
        p.StartInfo.RedirectStandardError = true;
        p.OutputDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
        p.ErrorDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
        p.Start();
        p.BeginOutputReadLine();
        p.BeginErrorReadLine();
        if (!p.WaitForExit(120000))
        {
            p.Kill();
        }
        p.WaitForExit();
        lock (output)
        {
            string text = output.ToString();
            Assert.True(p.ExitCode == 0, text.Substring(Math.Max(0, text.Length - 6000)));
        }
    }
}

/// <summary>
/// Drives the Monitor window inside a test process: its private members through reflection, the
/// message loop pumped while waiting, and the program's own message boxes answered.
/// </summary>
static class Ui
{
    const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;

    /// <summary>
    /// Points every address at this machine before the window starts polling.
    /// </summary>
    public static Monitor Start()
    {
        // Application.Run would install this; the test drives the window without it.
        SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
        Settings.Default.COM1000IPAddress = Headend.Pages;
        Settings.Default.COM1000AlternateIP = "127.0.0.1";
        Settings.Default.LocalIPAddress = "127.0.0.1";
        return new Monitor(true);
    }

    /// <summary>
    /// Closes the window without the Yes/No question.
    /// </summary>
    public static void Stop(Monitor m)
    {
        Set(m, "loggingOut", false);
        m.Close();
    }
    public static T Get<T>(object o, string name)
    {
        return (T)o.GetType().GetField(name, Any).GetValue(o);
    }

    public static void Set(object o, string name, object value)
    {
        o.GetType().GetField(name, Any).SetValue(o, value);
    }

    public static object Call(object o, string name, params object[] args)
    {
        try
        {
            return o.GetType().GetMethod(name, Any).Invoke(o, args);
        }
        catch (TargetInvocationException e)
        {
            throw e.InnerException;
        }
    }

    public static void Click(Form m, string handler)
    {
        Call(m, handler, m, EventArgs.Empty);
    }

    /// <summary>
    /// Pumps the message loop until the condition holds, and fails the test when it never does.
    /// </summary>
    public static void Until(Func<bool> condition, int seconds = 20)
    {
        DateTime end = DateTime.Now.AddSeconds(seconds);
        while (!condition() && DateTime.Now < end)
        {
            Application.DoEvents();
            Thread.Sleep(20);
        }
        Assert.True(condition());
    }

    /// <summary>
    /// Answers every message box of the program with the given button while the action runs; the
    /// program's own dialogs (ProgressModal) are left alone. Returns how many were answered.
    /// </summary>
    public static int Answer(DialogResult result, Action action)
    {
        int answered = 0;
        using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer())
        {
            timer.Interval = 200;
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (f.Modal && f.GetType().Namespace == "System.Windows.Forms")
                    {
                        f.DialogResult = result;
                        answered++;
                    }
                }
            };
            timer.Start();
            action();
        }
        return answered;
    }

    /// <summary>
    /// Polls the headend once through the program's timer and waits for the answer.
    /// </summary>
    public static void Poll(Monitor m)
    {
        Set(m, "retrieveTunersbusy", false);
        Click(m, "timer_pollserver_Tick");
        Until(() => !Get<bool>(m, "retrieveTunersbusy"));
    }

    /// <summary>
    /// A tuner as the headend lists it, enabled.
    /// </summary>
    public static Tuner NewTuner(string chassis, string index, string ip, string port, TunerList.Priority priority = TunerList.Priority.High)
    {
        Tuner t = new Tuner();
        t.Chassis = chassis;
        t.Slot = "1";
        t.Index = index;
        t.Ip = ip;
        t.Port = port;
        t.Priority = priority;
        t.Enabled = true;
        t.PrevBitrates = new System.Collections.Generic.List<int>();
        return t;
    }

    public static DataGridView Grid(Monitor m)
    {
        return Get<DataGridView>(m, "dataGridView1");
    }

    public static TunerList Tuners(Monitor m)
    {
        return Get<TunerList>(m, "tunelist");
    }

    public static string Text(Monitor m, string control)
    {
        return Get<Control>(m, control).Text;
    }
}

/// <summary>
/// Runs the headend stand-in (stubs/COM1000Headend) on loopback while a test class needs it.
/// </summary>
public sealed class Headend : IDisposable
{
    public const string Pages = "127.0.0.1:8081";
    Process process;
    readonly List<string> lines = new List<string>();

    public Headend()
    {
        string dir = Path.GetDirectoryName(Program.Exe);
        process = new Process();
        process.StartInfo.FileName = "mono";
        process.StartInfo.Arguments = "\"" + Path.Combine(dir, "COM1000Headend.exe") + "\" " + Pages + " \"" + Path.Combine(dir, "headend.txt") + "\"";
        process.StartInfo.UseShellExecute = false;
        process.StartInfo.RedirectStandardOutput = true;
        process.OutputDataReceived += (s, e) => { if (e.Data != null) lock (lines) lines.Add(e.Data); };
        process.Start();
        process.BeginOutputReadLine();
        DateTime end = DateTime.Now.AddSeconds(20);
        while (!Served("COM1000Headend ready") && DateTime.Now < end) Thread.Sleep(50);
        Assert.True(Served("COM1000Headend ready"), "the headend stand-in did not start");
    }

    /// <summary>
    /// How many lines the stand-in printed that hold the text.
    /// </summary>
    public int Count(string text)
    {
        lock (lines) return lines.Count(l => l.Contains(text));
    }

    public bool Served(string text)
    {
        return Count(text) > 0;
    }

    public void Dispose()
    {
        if (process == null) return;
        try { process.Kill(); } catch { }
        process.WaitForExit();
        process = null;
    }
}
