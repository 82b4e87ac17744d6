namespace COM1000AudioStreamer.Helpers
{
    /// <summary>
    /// Used by Monitor.AppendText to call itself again on the UI thread through Invoke.
    /// </summary>
    public delegate void SetTextCallback(string text);
}
