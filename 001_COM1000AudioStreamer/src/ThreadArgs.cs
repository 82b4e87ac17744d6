/*
 * Two small holders bundle what a worker thread needs: ThreadArgs carries a server IP and a file
 * name, and VLCThreadArgs carries a single Tuner, so each can be handed to a thread as one object.
 */
namespace COM1000AudioStreamer
{
    /// <summary>
    /// A class for passing arguments to a thread.
    /// </summary>
    internal class ThreadArgs
    {
        private string _serverip;
        private string _filename;

        public string ServerIP { set { this._serverip = value; } get { return _serverip; } }
        public string Filename { set { this._filename = value; } get { return _filename; } }

        public ThreadArgs(string ServerIP, string Filename)
        {
            this.ServerIP = ServerIP;
            this.Filename = Filename;
        }
    }

    internal class VLCThreadArgs
    {
        private Tuner _tuner;
        public Tuner tuner { set { _tuner = value; } get { return _tuner; } }

        public VLCThreadArgs(Tuner t)
        { tuner = t; }
    }
}
