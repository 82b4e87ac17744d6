// STAND-IN: this program stands for the COM1000 headend, a device on the LAN, and is not the
// device. It plays the three parts of the headend that COM1000AudioStreamer talks to:
//   - the COM24 chassis cards: answer the mDNS query for PTR "_com24._tcp.local" (joined on
//     127.0.0.1) with one A record per chassis, and the rpc SOAP calls of the bridge control
//     service (urn:Minerex:Bridge:Control) at http://ADDRESS:8080 of each chassis;
//   - the COM1000 web pages: /cgi-bin/webcmd?screen=refresh and screen=discover (the tuner
//     status table) and screen=discovery (starts a discovery), on the address:port given on the
//     command line.
// Chassis and tuners come from a plain data file (headend.txt beside the exe by default).
// Only loopback addresses (127.x.x.x) are accepted. It prints each request it serves, prints
// "COM1000Headend ready" once all listeners are up, and runs until it is killed.
//
// Usage: mono COM1000Headend.exe [PAGEADDRESS:PORT [DATAFILE]]   (default 127.0.0.1:8081)

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;

namespace COM1000Headend
{
    /// <summary>
    /// One tuner of a chassis, as listed in the data file.
    /// </summary>
    internal class Tuner
    {
        public string Ip;
        public uint Port;
        public uint ChannelNumber;
        public string ChannelName;
        public string QAM;
        public string Bitrate;
        public int Signal;
    }

    /// <summary>
    /// One COM24 chassis card: its loopback address, chassis and slot ids and tuners.
    /// </summary>
    internal class Chassis
    {
        public IPAddress Address;
        public uint ChassisId;
        public uint SlotId;
        public List<Tuner> Tuners = new List<Tuner>();
    }

    internal static class Program
    {
        private const string ServiceNamespace = "urn:Minerex:Bridge:Control";
        private const string SoapNamespace = "http://schemas.xmlsoap.org/soap/envelope/";
        private const string ServiceName = "_com24._tcp.local";
        private static readonly IPAddress MDNSGroup = IPAddress.Parse("224.0.0.251");
        private const int MDNSPort = 5353;
        private const int SoapPort = 8080;

        private static readonly object syncRoot = new object();
        private static List<Chassis> chassisList;
        private static string pageAuthority;

        private static int Main(string[] args)
        {
            pageAuthority = args.Length > 0 ? args[0] : "127.0.0.1:8081";
            string datafile = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "headend.txt");

            try
            {
                if (!IsLoopback(IPAddress.Parse(pageAuthority.Split(':')[0])))
                { throw new ArgumentException("page address must be 127.x.x.x: " + pageAuthority); }
                chassisList = ReadDataFile(datafile);

                HttpListener http = new HttpListener();
                http.Prefixes.Add("http://" + pageAuthority + "/");
                foreach (Chassis c in chassisList)
                { http.Prefixes.Add("http://" + c.Address + ":" + SoapPort + "/"); }
                http.Start();
                new Thread(() => ServeHttp(http)) { IsBackground = true }.Start();

                Socket mdns = OpenMDNSSocket();
                new Thread(() => ServeMDNS(mdns)) { IsBackground = true }.Start();
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("COM1000Headend: " + ex.Message);
                return 1;
            }

            Log("COM1000Headend ready: pages at http://" + pageAuthority + "/cgi-bin/webcmd, "
                + chassisList.Count + " chassis (" + string.Join(", ", chassisList.Select(c => c.Address + ":" + SoapPort)) + ")");
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        private static void Log(string text)
        {
            Console.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff") + " " + text);
        }

        private static bool IsLoopback(IPAddress address)
        {
            return address.AddressFamily == AddressFamily.InterNetwork && address.GetAddressBytes()[0] == 127;
        }

        #region Data file

        private static List<Chassis> ReadDataFile(string path)
        {
            List<Chassis> list = new List<Chassis>();
            int lineno = 0;
            foreach (string raw in File.ReadAllLines(path))
            {
                lineno++;
                string line = raw.Trim();
                if (line == "" || line.StartsWith("#")) { continue; }
                string[] f = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);

                if (f[0] == "chassis" && f.Length == 4)
                {
                    Chassis c = new Chassis { Address = IPAddress.Parse(f[1]), ChassisId = uint.Parse(f[2]), SlotId = uint.Parse(f[3]) };
                    if (!IsLoopback(c.Address)) { throw new FormatException(path + ":" + lineno + ": chassis address must be 127.x.x.x"); }
                    list.Add(c);
                }
                else if (f[0] == "tuner" && f.Length == 8 && list.Count > 0)
                {
                    list[list.Count - 1].Tuners.Add(new Tuner
                    {
                        Ip = f[1], Port = uint.Parse(f[2]), ChannelNumber = uint.Parse(f[3]), ChannelName = f[4],
                        QAM = f[5], Bitrate = f[6], Signal = int.Parse(f[7])
                    });
                }
                else
                { throw new FormatException(path + ":" + lineno + ": cannot read \"" + line + "\""); }
            }
            return list;
        }

        #endregion

        #region HTTP (COM1000 pages and chassis SOAP)

        private static void ServeHttp(HttpListener http)
        {
            while (true)
            {
                HttpListenerContext context = http.GetContext();
                ThreadPool.QueueUserWorkItem(_ => Answer(context));
            }
        }

        private static void Answer(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            int status = 200;
            string contentType = "text/html";
            string body;
            try
            {
                Chassis chassis = chassisList.FirstOrDefault(c => request.Url.Port == SoapPort && request.Url.Host == c.Address.ToString());
                if (chassis != null && request.HttpMethod == "POST")
                {
                    string soap;
                    using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
                    { soap = reader.ReadToEnd(); }
                    string operation;
                    body = AnswerSoap(chassis, soap, out operation);
                    contentType = "text/xml; charset=utf-8";
                    Log("SOAP " + chassis.Address + ":" + SoapPort + " " + operation);
                }
                else if (chassis == null && request.Url.AbsolutePath == "/cgi-bin/webcmd")
                {
                    string screen = request.QueryString["screen"];
                    if (screen == "refresh" || screen == "discover")
                    { body = StatusPage(screen); }
                    else if (screen == "discovery")
                    { body = "<html><body><p>Tuner discovery started</p></body></html>"; }
                    else
                    { status = 404; body = "<html><body>Unknown screen</body></html>"; }
                    Log("GET " + request.Url.PathAndQuery + " -> " + status);
                }
                else
                {
                    status = 404;
                    body = "Not found";
                    Log(request.HttpMethod + " " + request.Url + " -> 404");
                }
            }
            catch (Exception ex)
            {
                status = 500;
                body = ex.Message;
                Log(request.HttpMethod + " " + request.Url + " -> 500 " + ex.Message);
            }

            byte[] bytes = Encoding.UTF8.GetBytes(body);
            context.Response.StatusCode = status;
            context.Response.ContentType = contentType;
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        /// <summary>
        /// The tuner status table, one table ordered by chassis, slot and tuner. A chassis cell
        /// spans the rows of its chassis, so the following rows of a chassis start at the slot
        /// cell.
        /// </summary>
        private static string StatusPage(string screen)
        {
            StringBuilder html = new StringBuilder();
            html.Append("<html><head><title>COM1000 ").Append(screen).Append("</title></head><body>\n");
            html.Append("<table border=\"1\">\n");
            html.Append("<tr><td><b>Chassis</b></td><td><b>Slot</b></td><td><b>Tuner</b></td><td><b>QAM</b></td>"
                + "<td><b>Bit Rate</b></td><td><b>Channel</b></td><td><b>Signal</b></td></tr>\n");
            lock (syncRoot)
            {
                foreach (var group in chassisList.GroupBy(c => c.ChassisId).OrderBy(g => g.Key))
                {
                    int chassisRows = group.Sum(c => c.Tuners.Count);
                    bool firstOfChassis = true;
                    foreach (Chassis card in group.OrderBy(c => c.SlotId))
                    {
                        for (int i = 0; i < card.Tuners.Count; i++)
                        {
                            Tuner t = card.Tuners[i];
                            html.Append("<tr>");
                            if (firstOfChassis)
                            { html.Append("<td rowspan=\"").Append(chassisRows).Append("\">").Append(card.ChassisId).Append("</td>"); }
                            html.Append("<td>").Append(card.SlotId).Append("</td>")
                                .Append("<td>").Append(i + 1).Append("</td>")
                                .Append("<td>").Append(t.QAM).Append("</td>")
                                .Append("<td>").Append(t.Bitrate).Append("</td>")
                                .Append("<td>").Append(t.ChannelNumber).Append(' ').Append(t.ChannelName).Append("</td>")
                                .Append("<td>").Append(t.Signal).Append("</td>")
                                .Append("</tr>\n");
                            firstOfChassis = false;
                        }
                    }
                }
            }
            html.Append("</table>\n</body></html>\n");
            return html.ToString();
        }

        /// <summary>
        /// Answers one rpc call. The response element and its parts carry no prefix and are in
        /// the service namespace.
        /// </summary>
        private static string AnswerSoap(Chassis chassis, string soap, out string operation)
        {
            XmlDocument request = new XmlDocument();
            request.LoadXml(soap);
            XmlElement call = null;
            foreach (XmlNode node in request.GetElementsByTagName("Body", SoapNamespace)[0].ChildNodes)
            {
                if (node is XmlElement) { call = (XmlElement)node; break; }
            }
            operation = call.LocalName;

            StringBuilder parts = new StringBuilder();
            string failure = null;
            lock (syncRoot)
            {
                switch (operation)
                {
                    case "Get_MCB_Sys_Info":
                        parts.Append("<Sys_Info><Chassis_ID>").Append(chassis.ChassisId).Append("</Chassis_ID><Slot_ID>")
                            .Append(chassis.SlotId).Append("</Slot_ID><Number_of_Tuners>").Append(chassis.Tuners.Count)
                            .Append("</Number_of_Tuners></Sys_Info>");
                        break;

                    case "Get_Channel_Status":
                        {
                            uint number = uint.Parse(Part(call, "Tuner_Number").InnerText);
                            operation += " " + number;
                            if (number >= chassis.Tuners.Count) { failure = "Invalid_Tuner_Number"; break; }
                            Tuner t = chassis.Tuners[(int)number];
                            parts.Append(ChannelConfig(t.ChannelNumber, t.Ip, t.Port, number));
                            break;
                        }

                    case "Channel_Search":
                        {
                            // The channel object id of a channel is its number.
                            uint major = uint.Parse(Part(Part(call, "Channel_Search"), "Major_Number").InnerText);
                            operation += " " + major;
                            if (!chassisList.Any(c => c.Tuners.Any(t => t.ChannelNumber == major))) { failure = "Channel_Not_Found"; break; }
                            parts.Append("<Channel_Object_ID>").Append(major).Append("</Channel_Object_ID>");
                            break;
                        }

                    case "Channel_Tune":
                        {
                            XmlElement config = Part(call, "Channel_Config");
                            uint number = uint.Parse(Part(config, "Tuner_Number").InnerText);
                            uint channel = uint.Parse(Part(config, "Channel_Object_ID").InnerText);
                            string ip = Part(config, "IP_Address").InnerText;
                            uint port = uint.Parse(Part(config, "Port_Number").InnerText);
                            operation += " tuner " + number + " channel " + channel + " to " + ip + ":" + port;
                            Tuner source = chassisList.SelectMany(c => c.Tuners).FirstOrDefault(t => t.ChannelNumber == channel);
                            if (number >= chassis.Tuners.Count) { failure = "Invalid_Tuner_Number"; break; }
                            if (source == null) { failure = "Channel_Not_Found"; break; }
                            Tuner tuned = chassis.Tuners[(int)number];
                            tuned.ChannelNumber = source.ChannelNumber;
                            tuned.ChannelName = source.ChannelName;
                            tuned.Ip = ip;
                            tuned.Port = port;
                            break;
                        }

                    default:
                        failure = "Unsupported_Command";
                        break;
                }
            }
            if (failure != null) { operation += " -> " + failure; }

            return "<?xml version=\"1.0\" encoding=\"utf-8\"?>"
                + "<s:Envelope xmlns:s=\"" + SoapNamespace + "\"><s:Body>"
                + "<" + call.LocalName + "Response xmlns=\"" + ServiceNamespace + "\">"
                + "<Command_Status><Status>" + (failure == null ? "Success" : "Failure") + "</Status>"
                + (failure == null ? "" : "<Failure_Mode>" + failure + "</Failure_Mode>") + "</Command_Status>"
                + (failure == null ? parts.ToString() : "")
                + "</" + call.LocalName + "Response></s:Body></s:Envelope>";
        }

        private static string ChannelConfig(uint channel, string ip, uint port, uint tuner)
        {
            return "<Channel_Config><Channel_Object_ID>" + channel + "</Channel_Object_ID><IP_Address>" + ip
                + "</IP_Address><Port_Number>" + port + "</Port_Number><Tuner_Number>" + tuner + "</Tuner_Number></Channel_Config>";
        }

        /// <summary>
        /// The child element of that local name, whatever its namespace.
        /// </summary>
        private static XmlElement Part(XmlElement parent, string name)
        {
            foreach (XmlNode node in parent.ChildNodes)
            {
                if (node is XmlElement && node.LocalName == name) { return (XmlElement)node; }
            }
            throw new FormatException("missing " + name + " in " + parent.LocalName);
        }

        #endregion

        #region mDNS

        private static Socket OpenMDNSSocket()
        {
            Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            socket.Bind(new IPEndPoint(IPAddress.Any, MDNSPort));
            socket.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.AddMembership, new MulticastOption(MDNSGroup, IPAddress.Loopback));
            socket.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.MulticastInterface, IPAddress.Loopback.GetAddressBytes());
            return socket;
        }

        /// <summary>
        /// Each chassis answers a PTR query for the service with its own response: the PTR record
        /// of its instance and the A record of its address. A query from port 5353 is answered to
        /// the group, any other (a one-shot query) straight to the asking socket.
        /// </summary>
        private static void ServeMDNS(Socket socket)
        {
            byte[] buffer = new byte[9000];
            while (true)
            {
                EndPoint from = new IPEndPoint(IPAddress.Any, 0);
                int length = socket.ReceiveFrom(buffer, ref from);
                IPEndPoint sender = (IPEndPoint)from;
                if (!IsLoopback(sender.Address)) { continue; }

                ushort id;
                if (!IsServiceQuery(buffer, length, out id)) { continue; }

                IPEndPoint target = sender.Port == MDNSPort ? new IPEndPoint(MDNSGroup, MDNSPort) : sender;
                foreach (Chassis c in chassisList)
                {
                    byte[] answer = BuildAnswer(target.Port == MDNSPort ? (ushort)0 : id, c);
                    socket.SendTo(answer, target);
                }
                Log("mDNS PTR " + ServiceName + " from " + sender + " -> " + chassisList.Count + " answers");
            }
        }

        /// <summary>
        /// True for a query (QR clear) that asks PTR (or ANY) of the service name.
        /// </summary>
        private static bool IsServiceQuery(byte[] packet, int length, out ushort id)
        {
            id = 0;
            try
            {
                if (length < 12 || (packet[2] & 0x80) != 0) { return false; }
                id = (ushort)((packet[0] << 8) | packet[1]);
                int questions = (packet[4] << 8) | packet[5];
                int offset = 12;
                for (int q = 0; q < questions; q++)
                {
                    string name = ReadName(packet, length, ref offset);
                    int type = (packet[offset] << 8) | packet[offset + 1];
                    offset += 4;
                    if ((type == 12 || type == 255) && string.Equals(name, ServiceName, StringComparison.OrdinalIgnoreCase))
                    { return true; }
                }
            }
            catch (IndexOutOfRangeException)
            { }
            return false;
        }

        /// <summary>
        /// Reads a name at offset, following compression pointers, and moves offset past it.
        /// </summary>
        private static string ReadName(byte[] packet, int length, ref int offset)
        {
            List<string> labels = new List<string>();
            int position = offset;
            bool jumped = false;
            for (int hops = 0; hops < 64; hops++)
            {
                if (position >= length) { throw new IndexOutOfRangeException(); }
                int size = packet[position];
                if ((size & 0xC0) == 0xC0)
                {
                    if (!jumped) { offset = position + 2; }
                    jumped = true;
                    position = ((size & 0x3F) << 8) | packet[position + 1];
                }
                else if (size == 0)
                {
                    if (!jumped) { offset = position + 1; }
                    return string.Join(".", labels);
                }
                else
                {
                    if (position + 1 + size > length) { throw new IndexOutOfRangeException(); }
                    labels.Add(Encoding.ASCII.GetString(packet, position + 1, size));
                    position += 1 + size;
                }
            }
            throw new IndexOutOfRangeException();
        }

        /// <summary>
        /// A response that echoes the question and answers it with the PTR record of the chassis'
        /// instance, plus the A record of its host in the additional section. Names after the
        /// question point back into it.
        /// </summary>
        private static byte[] BuildAnswer(ushort id, Chassis chassis)
        {
            List<byte> p = new List<byte>();
            p.AddRange(new byte[] { (byte)(id >> 8), (byte)id, 0x84, 0x00, 0, 1, 0, 1, 0, 0, 0, 1 });

            // Question at offset 12: "_com24" "_tcp" "local"; "local" starts at 12 + 7 + 5.
            const int serviceOffset = 12;
            const int localOffset = 24;
            WriteLabels(p, ServiceName.Split('.'));
            p.Add(0);
            p.AddRange(new byte[] { 0, 12, 0, 1 });

            // Answer: service PTR instance.
            string instance = "COM24-" + chassis.ChassisId + "-" + chassis.SlotId;
            WritePointer(p, serviceOffset);
            p.AddRange(new byte[] { 0, 12, 0, 1, 0, 0, 0, 10 });
            p.Add(0);
            p.Add((byte)(1 + instance.Length + 2));
            WriteLabels(p, new[] { instance });
            WritePointer(p, serviceOffset);

            // Additional: host A address.
            WriteLabels(p, new[] { instance.ToLowerInvariant() });
            WritePointer(p, localOffset);
            p.AddRange(new byte[] { 0, 1, 0x80, 1, 0, 0, 0, 10, 0, 4 });
            p.AddRange(chassis.Address.GetAddressBytes());
            return p.ToArray();
        }

        private static void WriteLabels(List<byte> packet, IEnumerable<string> labels)
        {
            foreach (string label in labels)
            {
                packet.Add((byte)label.Length);
                packet.AddRange(Encoding.ASCII.GetBytes(label));
            }
        }

        private static void WritePointer(List<byte> packet, int offset)
        {
            packet.Add((byte)(0xC0 | (offset >> 8)));
            packet.Add((byte)offset);
        }

        #endregion
    }
}
