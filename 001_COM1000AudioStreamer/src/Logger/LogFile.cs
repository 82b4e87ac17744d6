using System;
using System.IO;

namespace COM1000AudioStreamer.Logger
{
    /// <summary>
    /// The Monitor's error log. Each call to Log appends one timestamped line to the file.
    /// </summary>
    public class LogFile
    {
        /// <summary>
        /// The format of the log file. Only plain text is written.
        /// </summary>
        public enum LogType
        {
            TXT
        }

        /// <summary>
        /// Which messages are written. All writes every message.
        /// </summary>
        public enum LogLevel
        {
            All
        }

        private readonly string _path;
        private readonly object _lock = new object();   // Log is called from several threads.

        /// <param name="path">full path of the log file</param>
        /// <param name="append">true keeps the lines of earlier runs; false starts an empty file</param>
        public LogFile(string path, bool append, LogType type, LogLevel level)
        {
            _path = path;
            if (!append)
            {
                File.WriteAllText(_path, string.Empty);
            }
        }

        public void Log(string msg)
        {
            lock (_lock)
            {
                File.AppendAllText(_path, DateTime.Now + ": " + msg + Environment.NewLine);
            }
        }
    }
}
