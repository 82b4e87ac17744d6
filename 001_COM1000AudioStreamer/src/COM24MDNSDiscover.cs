using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace COM1000AudioStreamer
{
    //this class finds the COM24 chassis on the LAN through multicast DNS
    public sealed class COM24MDNSDiscover
    {
        private const string ServiceName = "_com24._tcp.local";
        private const ushort TypeA = 1;
        private const ushort TypePTR = 12;
        private const int AnswerWaitMilliseconds = 2000;
        private static readonly IPEndPoint MDNSEndPoint = new IPEndPoint(IPAddress.Parse("224.0.0.251"), 5353);

        /// <summary>
        /// A private constructor forces all access through InstanceCreation.
        /// </summary>
        private COM24MDNSDiscover()
        {
        }

        //creates a double safety and only 1 instance
        private static volatile COM24MDNSDiscover instance;
        private static object syncRoot = new Object();


        public static COM24MDNSDiscover InstanceCreation
        {
            get
            {

                // Double-checked locking: the volatile field plus the second check inside the lock
                // make sure only one instance is ever created.
                if (instance == null)
                {
                    lock (syncRoot)
                    {
                        if (instance == null)
                        {instance = new COM24MDNSDiscover();}
                    }
                }
                return instance;
            }

        }


        /// <summary>
        /// Sends one PTR query for the COM24 service out of the interface whose address is the
        /// LocalIPAddress setting, and gathers the A records of the answers for about two
        /// seconds. Returns the distinct IPv4 addresses, empty when nobody answered, or null
        /// without sending anything when LocalIPAddress is empty or the query cannot be sent.
        /// </summary>
        public string[] GetCOM24IPAddresses()
        {
            IPAddress localaddress;
            string local = Properties.Settings.Default.LocalIPAddress;
            if (local == null || !IPAddress.TryParse(local.Trim(), out localaddress)
                || localaddress.AddressFamily != AddressFamily.InterNetwork)
            { return null; }

            List<string> addresses = new List<string>();
            using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp))
            {
                // Bound to an ephemeral port, so the responders answer this socket directly.
                try
                {
                    socket.Bind(new IPEndPoint(localaddress, 0));
                    socket.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.MulticastInterface, localaddress.GetAddressBytes());
                    socket.SendTo(BuildQuery(), MDNSEndPoint);
                }
                catch (SocketException)
                {
                    return null;
                }

                byte[] buffer = new byte[9000];
                DateTime until = DateTime.UtcNow.AddMilliseconds(AnswerWaitMilliseconds);
                while (true)
                {
                    int wait = (int)(until - DateTime.UtcNow).TotalMilliseconds;
                    if (wait <= 0 || !socket.Poll(wait * 1000, SelectMode.SelectRead)) { break; }

                    int length;
                    try
                    {
                        length = socket.Receive(buffer);
                    }
                    catch (SocketException)
                    {
                        continue;
                    }

                    foreach (string address in ReadAddresses(buffer, length))
                    {
                        if (!addresses.Contains(address)) { addresses.Add(address); }
                    }
                }
            }
            return addresses.ToArray();
        }

        #region DNS Messages

        /// <summary>
        /// A query (id 0, no flags) with the one question PTR _com24._tcp.local, class IN.
        /// </summary>
        private static byte[] BuildQuery()
        {
            List<byte> packet = new List<byte>(new byte[] { 0, 0, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0 });
            foreach (string label in ServiceName.Split('.'))
            {
                packet.Add((byte)label.Length);
                packet.AddRange(Encoding.ASCII.GetBytes(label));
            }
            packet.Add(0);
            packet.AddRange(new byte[] { 0, (byte)TypePTR, 0, 1 });
            return packet.ToArray();
        }

        /// <summary>
        /// The addresses of the A records in all sections of a response. A packet that is not a
        /// response, or is cut short, gives the records read before the fault.
        /// </summary>
        private static List<string> ReadAddresses(byte[] packet, int length)
        {
            List<string> addresses = new List<string>();
            if (length < 12 || (packet[2] & 0x80) == 0) { return addresses; }

            int questions = ReadUInt16(packet, 4);
            int records = ReadUInt16(packet, 6) + ReadUInt16(packet, 8) + ReadUInt16(packet, 10);
            int offset = 12;
            try
            {
                for (int i = 0; i < questions; i++)
                {
                    SkipName(packet, length, ref offset);
                    offset += 4;
                }
                for (int i = 0; i < records; i++)
                {
                    SkipName(packet, length, ref offset);
                    // The top bit of the class is the mDNS cache-flush bit.
                    int type = ReadUInt16(packet, offset);
                    int rrclass = ReadUInt16(packet, offset + 2) & 0x7FFF;
                    int datalength = ReadUInt16(packet, offset + 8);
                    offset += 10;
                    if (offset + datalength > length) { break; }
                    if (type == TypeA && rrclass == 1 && datalength == 4)
                    {
                        byte[] address = new byte[4];
                        Array.Copy(packet, offset, address, 0, 4);
                        addresses.Add(new IPAddress(address).ToString());
                    }
                    offset += datalength;
                }
            }
            catch (IndexOutOfRangeException)
            {
            }
            return addresses;
        }

        /// <summary>
        /// Moves offset past a name: its labels up to the root label, or up to a compression
        /// pointer (two bytes), which always ends a name.
        /// </summary>
        private static void SkipName(byte[] packet, int length, ref int offset)
        {
            while (true)
            {
                if (offset >= length) { throw new IndexOutOfRangeException(); }
                int size = packet[offset];
                if ((size & 0xC0) == 0xC0) { offset += 2; return; }
                if (size == 0) { offset += 1; return; }
                offset += 1 + size;
            }
        }

        private static int ReadUInt16(byte[] packet, int offset)
        {
            return (packet[offset] << 8) | packet[offset + 1];
        }

        #endregion
    }
}
