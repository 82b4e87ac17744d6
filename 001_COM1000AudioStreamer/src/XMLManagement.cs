/*
 * Builds lists of COM1000 tuners in two ways. The first asks mDNS discovery for device addresses
 * and queries each one through the SOAP bridge-control client. The second fetches the device's CGI
 * web pages and scrapes their HTML tables with regular expressions into Discover rows, which are
 * then turned into Tuner objects. The two page-fetch helpers share the static serverretry counter,
 * which caps retries. RetreiveHTMLPage also takes the static requestbusy flag, and BuildTunerList
 * is guarded by a per-instance flag against overlapping runs. WebDownload applies a per-request
 * timeout to each fetch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using COM1000AudioStreamer.COM24ws;
using System.Text.RegularExpressions;

namespace COM1000AudioStreamer
{
    /// <summary>
    /// Internal class to handle retrieving XML pages from the
    /// COM1000
    /// </summary>
    internal class XMLManagement : IDisposable
    {
        #region Variables
        /// <summary>
        /// Because it is static, a failure count left by one fetch carries into the next fetch made
        /// by any instance through either helper.
        /// </summary>
        private static int serverretry = 0;		// Server try count when site doesn't respond
        /// <summary>
        /// Only RetreiveHTMLPage reads or sets this. While it is true, that method returns an empty
        /// string at once, not the "Unable to Reach Server" sentinel.
        /// </summary>
        public static bool requestbusy = false;// Flag to set when doing a request
        /// <summary>
        /// Guards against overlapping BuildTunerList calls on the same instance. It is cleared
        /// before each of that method's returns.
        /// </summary>
        private bool buildtunerlistinprogress = false;
        #endregion

        #region Dispose
        /// <summary>
        /// Holds nothing to release: every web client and bridge client is created and closed
        /// within a single call.
        /// </summary>
        public void Dispose()
        {
        }

        #endregion

        #region TunerList Page

        /// <summary>
        /// This directs the class to the COM1000 on the LAN and then the specified servlet page.
        /// </summary>
        public TunerList BuildTunerList(string COM1000IPAddress)
        {
            // A null result therefore means either that a build is already running or that
            // discovery returned no address array.
            if (buildtunerlistinprogress) { return null; }
            buildtunerlistinprogress = true;
            TunerList tuners = new TunerList();

            System.Array servers = COM24MDNSDiscover.InstanceCreation.GetCOM24IPAddresses();
            servers = COM24MDNSDiscover.InstanceCreation.GetCOM24IPAddresses();
            if (servers == null) { buildtunerlistinprogress = false; return null; }

            List<string> discoveredservers = new List<string>();
            // The foreach casts each element to string, so the discovery array must contain
            // strings or an InvalidCastException is thrown here.
            foreach (string item in servers)
            {
                discoveredservers.Add(item);
            }
            servers = null;

            List<Tuner> prevtunerlist = new List<Tuner>();

            /*BridgeControl Discovery*/
            foreach (string ipaddr in (from x in discoveredservers select x).Distinct())
            {
                // Declared outside the try so the catch can abort the client. Distinct above means
                // an address reported twice is queried only once.
                MinerexBridgeControlPortTypeClient bridge = null;

                try
                {
                    bridge = new MinerexBridgeControlPortTypeClient();

                    // The binding comes from the client's endpoint configuration, while the
                    // address is replaced with plain HTTP on port 8080 of each discovered device.
                    var endpoint = new System.ServiceModel.EndpointAddress("http://" + ipaddr + ":8080");
                    bridge.Endpoint.Address = endpoint;

                    bool bridgevalid = false;

                    //Certain firmware don't support this call and will cause an exception
                    SysInfoType sysinfo = null;
                    // Any exception from Get_MCB_Sys_Info is swallowed here. bridgevalid stays
                    // false, the device adds no tuners, and the flow still reaches Close.
                    try
                    {
                        MinerexBridgeControlPortTypeClient client = bridge;
                        CommandStatusType CommandStatus = client.Get_MCB_Sys_Info(out sysinfo);
                        if (CommandStatus.Status == StatusEnum.Success)
                        {
                            bridgevalid = true;
                        }
                    }
                    catch (Exception)
                    { }

                    //Certain COM722s return a successful get return on the Get_MCB_Sys_Info above
                    //so a second get command is needed
                    if (bridgevalid)
                    {
                        // Tuner numbers sent to the device are 0-based, while Index is stored
                        // 1-based. With Number_of_Tuners 2, the calls use 0 and 1 and the tuners
                        // get Index "1" and "2". A count above int.MaxValue makes Convert.ToInt32
                        // throw, and the outer catch handles it.
                        for (uint i = 0; i < Convert.ToInt32(sysinfo.Number_of_Tuners); i++)
                        {
                            ChannelConfigType channelconfig;
                            CommandStatusType commandreturn = bridge.Get_Channel_Status(out channelconfig, i);

                            // Only this exact Failure_Mode text excludes a tuner; any other status
                            // adds one using channelconfig. An exception inside the loop jumps to
                            // the outer catch, dropping this device's remaining tuners while
                            // keeping those already added.
                            if (commandreturn.Failure_Mode != "Invalid_Tuner_Number")
                            {
                                Tuner t = new Tuner();

                                // Chassis and slot come from the device-wide sysinfo, so every
                                // tuner of one device shares them.
                                t.Chassis = sysinfo.Chassis_ID.ToString();
                                t.Slot = sysinfo.Slot_ID.ToString();
                                t.Ip = channelconfig.IP_Address.ToString();
                                t.Port = channelconfig.Port_Number.ToString();
                                t.Index = (i + 1).ToString();
                                t.PrevBitrates = new List<int>();

                                // false marks tuners found through bridge control.
                                t.StaticPort = false;/*Bridge Control*/

                                prevtunerlist.Add(t);
                            }
                        }
                    }

                    bridge.Close();
                }
                catch (Exception)
                {
                    // The failed pass did not reach Close, so its channel is aborted.
                    if (bridge != null) bridge.Abort();
                }

                bridge = null;
            }

            // Copies the list into an array for sorting. The elements are the same Tuner objects
            // held in prevtunerlist.
            Tuner[] tuner = new Tuner[prevtunerlist.Count()];
            for (int i = 0; i < prevtunerlist.Count(); i++)
            {
                Tuner t = new Tuner();
                t = prevtunerlist[i];
                tuner[i] = t;
            }

            // When no tuner is found, Tuners is set to null rather than an empty array, yet a
            // non-null TunerList is still returned.
            if (tuner.Count() == 0)
            { tuners.Tuners = null; }
            else
            {
                /*Sort the tuner list*/
                Array.Sort(tuner);

                tuners.Tuners = tuner;
            }

            tuner = null;
            prevtunerlist = null;

            buildtunerlistinprogress = false;
            return tuners;
        }
        #endregion
        #region DiscoverTuner Page

        /// <summary>
        /// This directs the class to the COM1000 on the LAN and then the specified servlet page.
        /// </summary>
        public void SendTunerDiscoverCommand(string COM1000IPAddress)
        {
            string html = string.Empty;
            // The page only triggers discovery, and its content is discarded. Going through the
            // refresh helper means no requestbusy check and a 100 s timeout.
            RetreiveHTMLPage_Refresh(COM1000IPAddress, "/cgi-bin/webcmd?screen=discovery");
        }
        #endregion
        #region TunerRefresh Page

        /// <summary>
        /// This directs the class to the COM1000 on the LAN and then the specified servlet page.
        /// </summary>
        public TunerList BuildTunerRefreshPageList(string COM1000IPAddress, int tunercount)
        {
            TunerList tuners = new TunerList();
            
            string html = string.Empty;
            // Only the sentinel is turned into an exception here. A blank address yields an empty
            // string, which parses to zero rows and so falls through to the fallback below.
            html = RetreiveHTMLPage_Refresh(COM1000IPAddress, "/cgi-bin/webcmd?screen=refresh");
            if (html == "Unable to Reach Server") { throw new WebException(html); }
            List<Discover> discoverList = ParseTable_Discovery(html);

            // The parsed row count must equal tunercount exactly. For example, with tunercount 4
            // and 3 rows on the refresh page, the discover page is fetched once. If that page
            // gives 4 rows the method goes on, otherwise it throws with the page text, which may
            // be the sentinel, as the message.
            if (discoverList.Count == 0 || discoverList.Count != tunercount)
            {
                html = RetreiveHTMLPage_Refresh(COM1000IPAddress, "/cgi-bin/webcmd?screen=discover");
                discoverList = ParseTable_Discovery(html);

                //Retry again and throw exception
                if (discoverList.Count == 0 || discoverList.Count != tunercount)
                {
                    throw new WebException(html);
                }
            }

            Tuner[] tunerss = new Tuner[discoverList.Count];
            
            int i = 0;
            foreach (var item in discoverList)
            {
                Tuner t = new Tuner();
                t.Chassis = item.Chassis.ToString();
                t.Slot = item.Slot.ToString();
                t.Index = item.Tuner.ToString();
                // Channel is split on spaces: "702 ESPN" gives ChannelNumber "702" and Chan
                // "ESPN". In "702 ESPN HD" only "ESPN" is kept, and a value with no space makes
                // [1] throw IndexOutOfRangeException.
                t.ChannelNumber = item.Channel.Split(' ')[0];
                t.Chan = item.Channel.Split(' ')[1];
                t.SatelliteSignalStrength = item.SatelliteSignal;
                tunerss[i] = t;
                i++;
            }

            tuners.Tuners = tunerss;

            html = null;
            return tuners;
        }
        #endregion

        #region Helpers

        /// <summary>
        /// Returns whole matches (match.Value), not the captured group, so each result still
        /// includes its surrounding tags. Singleline lets "." match newlines, so a tag may span
        /// several lines of HTML.
        /// </summary>
        static List<String> GetContents(string input, string pattern)
        {
            var matches = Regex.Matches(input, pattern, RegexOptions.Singleline);
            var values = new List<String>();
            foreach (Match match in matches)
            {
                values.Add(match.Value);
            }
            matches = null;
            return values;
        }

        /// <summary>
        /// Each table is scanned twice. The first pass finds the widest row, which defines the
        /// full-row layout. The second pass reduces each cell to its first text and keeps rows
        /// whose first cell is numeric. Shorter rows inherit chassis, and slot, from earlier rows.
        /// Results from all tables are gathered into one list.
        /// </summary>
        private static List<Discover> ParseTable_Discovery(string html)
        {
            #region Version 3
            // Get all rows within tables:
            List<Discover> MyDiscover = new List<Discover>();
            // Lazy matching ends each table at the first closing table tag that follows it.
            var tableList = GetContents(html, @"<table.*?>(.*?)</table>");

            int id = 0;
            foreach (var table in tableList)
            {
                var rowsinthetable = GetContents(table, @"<tr>(.*?)</tr>");

                // Also knows how many columns we have:
                int cols = 0;

                // Starting the count at i > 0 leaves the first row, the header, out of the column
                // width.
                for (int i = 0; i < rowsinthetable.Count; i++)
                {
                    if (i > 0)
                    {
                        var col = GetContents(rowsinthetable[i], @"<td.*?>(.*?)</td>");
                        if (col.Count > cols)
                        {
                            cols = col.Count;
                        }
                    }
                }

                int chassis = 0;
                int row = 0;
                foreach (string r in rowsinthetable)
                {
                    var details = GetContents(r, @"<td.*?>(.*?)</td>");

                    for (int j = 0; j < details.Count; j++)
                    {
                        // Takes the first non-empty text found between tags. For "<td
                        // class=x><b>12</b></td>" the first match "><" is empty, the next is
                        // ">12<", so the cell becomes "12". A cell with no such text keeps its
                        // markup.
                        foreach (string s in GetContents(details[j], @">(.*?)<"))
                        {
                            string s2 = s.Replace(">", "");
                            s2 = s2.Replace("<", "");
                            if (s2 != "")
                            {
                                details[j] = s2;
                                break;
                            }
                        }
                        // Removes only bare td tags. A cell already reduced to its text is left
                        // unchanged by this.
                        details[j] = details[j].Replace("<td>", "").Replace("</td>", "");
                    }

                    double number = 0;
                    // Rows whose first cell is not numeric, such as headers, are skipped without
                    // adding an entry.
                    if (double.TryParse(details[0], out number))
                    {
                        Discover discover = new Discover();

                        //If this is the first column data
                        if (details.Count == cols)
                        {
                            // A full-width row starts a new chassis group, which later shorter
                            // rows of the same table inherit. For example, with cols 7, a 7-cell
                            // row reads chassis, slot, tuner, QAM, bitrate, channel and signal in
                            // that order.
                            chassis = Convert.ToInt32(details[0]);

                            discover.Chassis = chassis;
                            discover.Slot = Convert.ToInt32(details[1]);
                            discover.Tuner = Convert.ToInt32(details[2]);
                            discover.QAM = details[3];
                            discover.Bitrate = details[4];
                            discover.Channel = details[5];
                            discover.SatelliteSignal = Convert.ToInt32(details[6]);
                        }
                        else if (details.Count == cols - 1)
                        {
                            // A row one cell short (6 of 7) has no chassis cell, so it takes the
                            // chassis of the last full row. chassis resets to 0 at each new table.
                            discover.Chassis = chassis;
                            discover.Slot = Convert.ToInt32(details[0]);
                            discover.Tuner = Convert.ToInt32(details[1]);
                            discover.QAM = details[2];
                            discover.Bitrate = details[3];
                            discover.Channel = details[4];
                            discover.SatelliteSignal = Convert.ToInt32(details[5]);
                        }
                            //If this is the second column for mulitple slots
                        else
                        {
                            // Rows with two or more cells missing also take their slot from the
                            // last parsed entry, which may come from an earlier table. If no entry
                            // exists yet, MyDiscover[-1] throws.
                            discover.Chassis = chassis;
                            discover.Slot = Convert.ToInt32(MyDiscover[MyDiscover.Count-1].Slot);
                            discover.Tuner = Convert.ToInt32(details[0]);
                            discover.QAM = details[1];
                            discover.Bitrate = details[2];
                            discover.Channel = details[3];
                            discover.SatelliteSignal = Convert.ToInt32(details[4]);
                        }

                        // A bitrate containing "Mbps" after its first character is blanked. "38.8
                        // Mbps" becomes "", while a value that starts with "Mbps" is kept.
                        if (discover.Bitrate.IndexOf("Mbps") > 0)
                        {
                            discover.Bitrate = "";
                        }

                        MyDiscover.Add(discover);
                    }

                    row++;

                    details = null;
                }
                rowsinthetable = null;
                id++;
            }
            tableList = null;
            return MyDiscover;
            #endregion
        }
        #endregion

        #region Internet Functions

        /// <summary>
        /// Check Internet Connectivity.
        /// </summary>
        /// <returns></returns>
        private static bool IsNetworkAvailable(long minimumSpeed)
        {
            // Returns true at the first interface that is up and is neither loopback nor tunnel.
            // It must also have a Speed, in bits per second, of at least minimumSpeed, and a name
            // and description free of "virtual" that are not the Microsoft Loopback Adapter.
            if (!System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable())
                return false;

            foreach (System.Net.NetworkInformation.NetworkInterface item in System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces())
            {
                // discard because of standard reasons
                if ((item.OperationalStatus != System.Net.NetworkInformation.OperationalStatus.Up) ||
                    (item.NetworkInterfaceType == System.Net.NetworkInformation.NetworkInterfaceType.Loopback) ||
                    (item.NetworkInterfaceType == System.Net.NetworkInformation.NetworkInterfaceType.Tunnel))
                    continue;

                // this allow to filter modems, serial, etc.
                if (item.Speed < minimumSpeed)
                    continue;

                // discard virtual cards (virtual box, virtual pc, etc.)
                if ((item.Description.IndexOf("virtual", StringComparison.OrdinalIgnoreCase) >= 0) ||
                    (item.Name.IndexOf("virtual", StringComparison.OrdinalIgnoreCase) >= 0))
                    continue;

                // discard "Microsoft Loopback Adapter", it will not show as NetworkInterfaceType.Loopback but as Ethernet Card.
                if (item.Description.Equals("Microsoft Loopback Adapter", StringComparison.OrdinalIgnoreCase))
                    continue;

                return true;
            }
            return false;
        }

        private static string RetreiveHTMLPage(string COM1000IPAddress, string url)
        {
            // Trim on a null address throws NullReferenceException. A blank address or a busy flag
            // gives "" rather than the sentinel.
            if (COM1000IPAddress.Trim() == string.Empty || requestbusy) { return ""; }
            requestbusy = true;

            // A 10 s timeout here, against 100 s in RetreiveHTMLPage_Refresh.
            WebDownload webdownload = new WebDownload();
            webdownload.Timeout = 10000;
            string html = string.Empty;
            //Build the URL
            Uri uri = new Uri("http://" + COM1000IPAddress + url);
            
            //Retreive the html from the page
            try
            {
                html = webdownload.DownloadString(uri);
                // A success clears the failure count shared with RetreiveHTMLPage_Refresh.
                serverretry = 0;
            }

            catch (WebException)
            {
                
                //Check the retry timer to restart the com port if the server is not responding
                //Just throw the exception once if the com port failed to restart
                if (serverretry > 1)
                {
                    serverretry = 0;
                    webdownload.Dispose();
                    webdownload = null;
                    requestbusy = false;
                    return "Unable to Reach Server";
                }
				else
				{
                    // serverretry is static and shared with RetreiveHTMLPage_Refresh, and a
                    // success resets it. Starting from 0, there are two retries 200 ms apart; the
                    // third failure returns the sentinel and resets the count to 0.
                    serverretry++;
                    System.Threading.Thread.Sleep(200);
                    // The retry takes the busy flag itself, and its page is the result.
                    requestbusy = false;
                    html = RetreiveHTMLPage(COM1000IPAddress, url);
				}
            }

            // An empty response body is reported with the same sentinel as an unreachable host.
            if (html == string.Empty) { html = "Unable to Reach Server"; }
            webdownload.Dispose();
            webdownload = null;

            requestbusy = false;
            return html;
        }

        private static string RetreiveHTMLPage_Refresh(string COM1000IPAddress, string url)
        {
            // Unlike RetreiveHTMLPage, this does not check or set requestbusy, so it can run
            // alongside it.
            if (COM1000IPAddress.Trim() == string.Empty) { return ""; }

            string html = string.Empty;
            using (WebDownload webdownload = new WebDownload())
            {
                // 100000 ms is 100 s per request, so three failing attempts can take up to about
                // five minutes.
                webdownload.Timeout = 100000;
                //Build the URL
                Uri uri = new Uri("http://" + COM1000IPAddress + url);

                //Retreive the html from the page
                try
                {
                    html = webdownload.DownloadString(uri);
                    serverretry = 0;
                }
                catch (WebException)
                {
                    //Check the retry timer to restart the com port if the server is not responding
                    //Just throw the exception once if the com port failed to restart
                    if (serverretry > 1)
                    {
                        serverretry = 0;
                        webdownload.Dispose();
                        return "Unable to Reach Server";
                    }
                    else
                    {
                        // Uses the same static counter as RetreiveHTMLPage, which a success
                        // resets. Three failures in a row return the sentinel.
                        serverretry++;
                        System.Threading.Thread.Sleep(200);
                        // Each nested call opens its own client while the outer one is still held
                        // by its using block, and the innermost result becomes the result of every
                        // level.
                        html = RetreiveHTMLPage_Refresh(COM1000IPAddress, url);
                    }
                }

                if (html == string.Empty) { html = "Unable to Reach Server"; }
            }
            return html;
        }
        #endregion

    }

    #region Generic Classes
    /// <summary>
    /// Holds one parsed row from a discovery table. ParseTable_Discovery fills every property
    /// except Port.
    /// </summary>
    public class Discover
    {
        private int _chassis;
        private int _slot;
        private int _tuner;
        private string _qam;
        private string _port;
        private string _channel;
        private int _satsig;
        private string _bitrate;

        /// <summary>
        /// Chassis
        /// </summary>
        public int Chassis
        {
            get
            {
                return _chassis;
            }
            set
            {
                _chassis = value;
            }
        }

        /// <summary>
        /// Slot
        /// </summary>
        public int Slot
        {
            get
            {
                return _slot;
            }
            set
            {
                _slot = value;
            }
        }

        /// <summary>
        /// Tuner
        /// </summary>
        public int Tuner
        {
            get
            {
                return _tuner;
            }
            set
            {
                _tuner = value;
            }
        }

        /// <summary>
        /// QAM
        /// </summary>
        public string QAM
        {
            get
            {
                return _qam;
            }
            set
            {
                _qam = value;
            }
        }

        /// <summary>
        /// Port
        /// </summary>
        public string Port
        {
            get
            {
                return _port;
            }
            set
            {
                _port = value;
            }
        }

        /// <summary>
        /// Channel
        /// </summary>
        public string Channel
        {
            get
            {
                return _channel;
            }
            set
            {
                _channel = value;
            }
        }

        /// <summary>
        /// SatelliteSignal
        /// </summary>
        public int SatelliteSignal
        {
            get
            {
                return _satsig;
            }
            set
            {
                _satsig = value;
            }
        }

        /// <summary>
        /// Bitrate
        /// </summary>
        public string Bitrate
        {
            get
            {
                return _bitrate;
            }
            set
            {
                _bitrate = value;
            }
        }
    }

    /// <summary>
    /// A WebClient whose requests carry a timeout in milliseconds, 60000 by default. Because the
    /// timeout is read each time a request is created, setting Timeout after construction but
    /// before DownloadString, as both fetch helpers do, takes effect.
    /// </summary>
    public class WebDownload : WebClient
    {
        //Time in milliseconds
        private int _timeout;
        public int Timeout
        {
            get
            {
                return _timeout;
            }
            set
            {
                _timeout = value;
            }
        }
        public WebDownload() : this(60000) { }
        public WebDownload(int timeout)
        {
            this._timeout = timeout;
        }
        /// <summary>
        /// WebClient has no timeout setting of its own, so the timeout is applied to each request
        /// it creates here.
        /// </summary>
        protected override WebRequest GetWebRequest(Uri address)
        {
            var result = base.GetWebRequest(address);
            result.Timeout = this._timeout;
            return result;
        }

    }
    #endregion

}
