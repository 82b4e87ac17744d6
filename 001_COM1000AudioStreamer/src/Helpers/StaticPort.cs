using System.ComponentModel;
using System.Text;

namespace COM1000AudioStreamer.Helpers
{
    /// <summary>
    /// Loads and saves the static port destinations. They are kept in the user setting
    /// StaticPortDestIPPort as "ip:port" entries separated by ';', e.g. "10.0.0.5:1234;10.0.0.6:1235".
    /// Saving only sets the value; the caller saves the settings.
    /// </summary>
    public class StaticPort
    {
        /// <summary>
        /// One destination a static port tuner streams to.
        /// </summary>
        public class StaticDestination
        {
            public string IPAddress { get; set; }
            public string Port { get; set; }

            /// <summary>
            /// Used by the grid when the user adds a row.
            /// </summary>
            public StaticDestination()
            {
            }

            public StaticDestination(string ipaddress, string port)
            {
                this.IPAddress = ipaddress;
                this.Port = port;
            }
        }

        public BindingList<StaticDestination> LoadStaticDestination()
        {
            BindingList<StaticDestination> list = new BindingList<StaticDestination>();
            string saved = Properties.Settings.Default.StaticPortDestIPPort;
            if (string.IsNullOrEmpty(saved)) return list;

            foreach (string entry in saved.Split(';'))
            {
                // The port follows the last ':'.
                int idx = entry.LastIndexOf(':');
                if (idx < 0) continue;
                list.Add(new StaticDestination(entry.Substring(0, idx), entry.Substring(idx + 1)));
            }
            return list;
        }

        public void SaveStaticDestination(BindingList<StaticDestination> list)
        {
            StringBuilder sb = new StringBuilder();
            foreach (StaticDestination sd in list)
            {
                if (sb.Length > 0) sb.Append(';');
                sb.Append(sd.IPAddress + ":" + sd.Port);
            }
            Properties.Settings.Default.StaticPortDestIPPort = sb.ToString();
        }
    }
}
