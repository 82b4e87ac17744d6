/*
 * Defines the XML model of a tuner list: a root tunerList element holding repeated tuner elements,
 * each mapped to a Tuner through XmlSerializer attributes. Tuner mixes persisted settings
 * (location, addresses, ports, priority, stop reasons) with runtime-only state marked XmlIgnore,
 * such as the process handle, bitrate history and timestamps, which never reaches the XML. Tuners
 * sort numerically by chassis, then slot, then index. A few properties raise PropertyChanged when
 * packet flags, enabled state or priority actually change.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace COM1000AudioStreamer
{
    //Changed to Node Class since it will contain a single child node named tunerList
    [XmlRootAttribute("tunerList")]
    public class TunerList
    {

        /// <summary>
        /// This is null until it is assigned or filled by deserialization. The XmlElement attribute
        /// on Tuners writes each entry as a sibling tuner element directly under tunerList, with no
        /// wrapping array element.
        /// </summary>
        private Tuner[] element_tuner;

        [XmlElementAttribute("tuner")]
        public Tuner[] Tuners
        {
            get { return element_tuner; }
            set { element_tuner = value; }
        }

        /// <summary>
        /// Values are High 0, Medium 1 and Low 2, so a numeric order puts High first; XmlSerializer
        /// writes the member name, not the number.
        /// </summary>
        public enum Priority
        {
            High = 0,
            Medium,
            Low
        };
    }

    //This is a class to hold tuner information

    public class Tuner : IComparable<Tuner>, System.ComponentModel.INotifyPropertyChanged
    {
        public int CompareTo(Tuner other)
        {
            // The fields are stored as strings but compared as integers, so chassis 1 slot 2 sorts
            // before chassis 1 slot 10, where a string comparison would put "10" first. int.Parse
            // throws if any of the three values is null or not a whole number, so a sort over such
            // a tuner fails.
            int num = ((IComparable)int.Parse(this.Chassis)).CompareTo(int.Parse(other.Chassis));
            // Slot breaks ties only when the chassis values are equal, and index only when both
            // chassis and slot are equal; 0 means the same location.
            if (num == 0)
                num = ((IComparable)int.Parse(this.Slot)).CompareTo(int.Parse(other.Slot));
            if (num == 0)
                num = int.Parse(this.Index).CompareTo(int.Parse(other.Index));
            
            return num;
        }

        #region Member_Fields

        /// <summary>
        /// The Process exposed through AudioTransProcess; it is not serialized.
        /// </summary>
        private System.Diagnostics.Process process = null;

        private string element_chassis;
        private string element_slot;
        private string element_index;

        private string element_cardip;
        private string element_ip;
        private string element_port;
        private string element_streamid;
        private string element_chan;
        private bool element_incomingpacket;
        private bool element_outgoingpacket;
        private string element_vlcipout;
        private string element_vlcportout;
        private int element_vlcpid;
        /// <summary>
        /// -1 is the starting value before any thread index is assigned, and it is written to XML
        /// as VLCThreadIdx until changed.
        /// </summary>
        private int element_vlcthreadidx = -1;

        private DateTime element_updatetime;

        private string element_inputbitrate;
        private bool element_pendingstop = false;
        private bool element_enabled = false;

        private int element_satsig;
        private string element_channelnumber;

        private bool element_stoppedbyuser = false;
        private bool element_stoppedbythrottling = false;

        private int element_vlcrtpport = 0;

        private int element_outgoingpacketnumdetected = 0;

        private bool element_stoppedbylicensesexceeded = false;

        /// <summary>
        /// DateTime.MinValue marks a start time that was never set; the value is runtime-only and
        /// not serialized.
        /// </summary>
        private DateTime element_starttime = DateTime.MinValue;

        /// <summary>
        /// Not created here, so it stays null until a caller assigns a list.
        /// </summary>
        private List<int> element_prevbitrates;

        /// <summary>
        /// Defaults to High because High is 0.
        /// </summary>
        private TunerList.Priority element_priority;

        private bool element_staticport = false;

        #endregion

        #region Constructor

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to create each Tuner while
        /// reading; the field initializers above supply the defaults.
        /// </summary>
        public Tuner()
        {
        }

        #endregion

        #region "Properties"

        [XmlIgnoreAttribute()]
        public System.Diagnostics.Process AudioTransProcess
        {
            get { return process; }
            set { process = value; }
        }

        /// <summary>
        /// KillVLC and KillVLCmsg are runtime-only and never written to XML.
        /// </summary>
        [XmlIgnoreAttribute()]
        public bool KillVLC { get; set; }

        [XmlIgnoreAttribute()]
        public string KillVLCmsg { get; set; }

        /// <summary>
        /// Chassis, Slot and Index are kept as text but must hold integers for CompareTo to work.
        /// </summary>
        [XmlElementAttribute("chassis")]
        public string Chassis
        {
            get { return element_chassis; }
            set { element_chassis = value; }
        }

        [XmlElementAttribute("slot")]
        public string Slot
        {
            get { return element_slot; }
            set { element_slot = value; }
        }

        [XmlElementAttribute("index")]
        public string Index
        {
            get { return element_index; }
            set { element_index = value; }
        }

        [XmlElementAttribute("cardIp")]
        public string CardIp
        {
            get { return element_cardip; }
            set { element_cardip = value; }
        }

        [XmlElementAttribute("ip")]
        public string Ip
        {
            get { return element_ip; }
            set { element_ip = value; }
        }

        [XmlElementAttribute("port")]
        public string Port
        {
            get { return element_port; }
            set { element_port = value; }
        }

        [XmlElementAttribute("streamId")]
        public string StreamId
        {
            get { return element_streamid; }
            set { element_streamid = value; }
        }

        [XmlElementAttribute("chan")]
        public string Chan
        {
            get { return element_chan; }
            set { element_chan = value; }
        }

        [XmlElementAttribute("VLCIPout")]
        public string VLCIPout
        {
            get { return element_vlcipout; }
            set { element_vlcipout = value; }
        }

        [XmlElementAttribute("VLCPortout")]
        public string VLCPortout
        {
            get { return element_vlcportout; }
            set { element_vlcportout = value; }
        }

        /// <summary>
        /// VLCPID and VLCThreadIdx are serialized, so a saved list carries whatever process id and
        /// thread index were current when it was written.
        /// </summary>
        [XmlElementAttribute("VLCPID")]
        public int VLCPID
        {
            get { return element_vlcpid; }
            set { element_vlcpid = value; }
        }

        [XmlElementAttribute("VLCThreadIdx")]
        public int VLCThreadIdx
        {
            get { return element_vlcthreadidx; }
            set { element_vlcthreadidx = value; }
        }

        [XmlElementAttribute("incomingpacket")]
        public bool IncomingPacket
        {
            get { return element_incomingpacket; }
            set
            {
                // The equality check stops repeated writes of the same value from raising
                // PropertyChanged; the event carries the property name so listeners can tell which
                // flag changed.
                if (value != element_incomingpacket)
                {
                    element_incomingpacket = value;
                    this.NotifyPropertyChanged("IncomingPacket");
                }
            }
        }

        [XmlElementAttribute("outgoingpacket")]
        public bool OutgoingPacket
        {
            get { return element_outgoingpacket; }
            set
            {
                if (value != element_outgoingpacket)
                {
                    element_outgoingpacket = value;
                    this.NotifyPropertyChanged("OutgoingPacket");
                }
            }
        }
        
        [XmlElementAttribute("outgoingpacketnumdetected")]
        public int OutgoingPacketNumDetected
        {
            get { return element_outgoingpacketnumdetected; }
            set
            {
                // Unlike the neighbouring flags, a change here raises no PropertyChanged.
                if (value != element_outgoingpacketnumdetected)
                {
                    element_outgoingpacketnumdetected = value;
                }
            }
        }

        [XmlIgnoreAttribute()]
        public List<int> PrevBitrates
        {
            get { return element_prevbitrates; }
            set { element_prevbitrates = value; }
        }

        [XmlIgnoreAttribute()]
        public DateTime UpdateTime
        {
            get { return element_updatetime; }
            set { element_updatetime = value; }
        }

        [XmlIgnoreAttribute()]
        public DateTime StartTime
        {
            get { return element_starttime; }
            set { element_starttime = value; }
        }

        /// <summary>
        /// The bitrate is kept as text and, like the other XmlIgnore members here, is lost when the
        /// list is saved and reloaded.
        /// </summary>
        [XmlIgnoreAttribute()]
        public string InputBitrate
        {
            get { return element_inputbitrate; }
            set { element_inputbitrate = value; }
        }

        [XmlIgnoreAttribute()]
        public bool PendingStop
        {
            get { return element_pendingstop; }
            set { element_pendingstop = value; }
        }

        /// <summary>
        /// The three StoppedBy flags are persisted, so a reloaded list still records why each tuner
        /// was stopped.
        /// </summary>
        [XmlElementAttribute("StoppedByUser")]
        public bool StoppedByUser
        {
            get { return element_stoppedbyuser; }
            set { element_stoppedbyuser = value; }
        }

        [XmlElementAttribute("StoppedByThrottling")]
        public bool StoppedByThrottling
        {
            get { return element_stoppedbythrottling; }
            set { element_stoppedbythrottling = value; }
        }

        [XmlElementAttribute("StoppedByLicensesExceeded")]
        public bool StoppedByLicensesExceeded
        {
            get { return element_stoppedbylicensesexceeded; }
            set { element_stoppedbylicensesexceeded = value; }
        }

        [XmlElementAttribute("Enabled")]
        public bool Enabled
        {
            get { return element_enabled; }
            set 
            {
                // Same change guard as IncomingPacket: only a real switch between true and false
                // notifies.
                if (value != element_enabled)
                {
                    element_enabled = value;
                    this.NotifyPropertyChanged("Enabled");
                }
            }
        }

        [XmlElementAttribute("Priority")]
        public TunerList.Priority Priority
        {
            get { return element_priority; }
            set
            {
                // Notifies only when the new priority differs from the current one.
                if (value != element_priority)
                {
                    element_priority = value;
                    this.NotifyPropertyChanged("Priority");
                }
            }
        }

        [XmlIgnoreAttribute()]
        public int SatelliteSignalStrength
        {
            get { return element_satsig; }
            set { element_satsig = value; }
        }

        [XmlElementAttribute("channelnumber")]
        public string ChannelNumber
        {
            get { return element_channelnumber; }
            set { element_channelnumber = value; }
        }

        /// <summary>
        /// Defaults to 0 and is persisted with the tuner.
        /// </summary>
        [XmlElementAttribute("VLCRTPPort")]
        public int VLCRTPPort
        {
            get { return element_vlcrtpport; }
            set { element_vlcrtpport = value; }
        }

        [XmlElementAttribute("StaticPort")]
        public bool StaticPort
        {
            get { return element_staticport; }
            set { element_staticport = value; }
        }

        #region INotifyPropertyChanged Members

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(string propertyName)
        {
            // Reading the event into a local first keeps a handler removed on another thread
            // between the null check and the call from causing a null invocation.
            System.ComponentModel.PropertyChangedEventHandler localHandler = PropertyChanged;
            if (localHandler != null)
            {
                localHandler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        #endregion
    }
}
