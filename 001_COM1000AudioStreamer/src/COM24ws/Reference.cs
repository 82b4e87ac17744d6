#pragma warning disable 1591

namespace COM1000AudioStreamer.COM24ws {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18408")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:Minerex:Bridge:Control")]
    public enum DeviceHealthEnum {
        
        /// <remarks/>
        Unknown,
        
        /// <remarks/>
        OK,
        
        /// <remarks/>
        Fault,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18408")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:Minerex:Bridge:Control")]
    public enum EEPROMOperartionEnum {
        
        /// <remarks/>
        Read,
        
        /// <remarks/>
        Write,
        
        /// <remarks/>
        Set,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18408")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:Minerex:Bridge:Control")]
    public enum EPGOperartionEnum {
        
        /// <remarks/>
        Read,
        
        /// <remarks/>
        Enable,
        
        /// <remarks/>
        Disable,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18408")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:Minerex:Bridge:Control")]
    public enum EPGStatusEnum {
        
        /// <remarks/>
        Not_Enabled,
        
        /// <remarks/>
        Enabled,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18408")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:Minerex:Bridge:Control")]
    public enum FileDirectionEnum {
        
        /// <remarks/>
        Download_to_MCB,
        
        /// <remarks/>
        Upload_from_MCB,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18408")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:Minerex:Bridge:Control")]
    public enum FileModeEnum {
        
        /// <remarks/>
        TFTP,
        
        /// <remarks/>
        FTP,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18408")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:Minerex:Bridge:Control")]
    public enum FileUsageEnum {
        
        /// <remarks/>
        SW,
        
        /// <remarks/>
        FPGA,
        
        /// <remarks/>
        Software,
        
        /// <remarks/>
        Logfile,
        
        /// <remarks/>
        Image_A,
        
        /// <remarks/>
        Image_B,
        
        /// <remarks/>
        Flash_Image,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18408")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:Minerex:Bridge:Control")]
    public enum IPAddressConfigurationEnum {
        
        /// <remarks/>
        Default,
        
        /// <remarks/>
        DHCP_Persistent,
        
        /// <remarks/>
        Chassis_Slot_IDs,
        
        /// <remarks/>
        DHCP_Then_Chassis_Slot_IDs,
        
        /// <remarks/>
        Fixed,
        
        /// <remarks/>
        DHCP_Then_Fixed,
        
        /// <remarks/>
        AutoIP,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18408")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:Minerex:Bridge:Control")]
    public enum LEDStateEnum {
        
        /// <remarks/>
        Off,
        
        /// <remarks/>
        On,
        
        /// <remarks/>
        Flashing,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18408")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:Minerex:Bridge:Control")]
    public enum LockFailureModeEnum {
        
        /// <remarks/>
        Channel_Closed,
        
        /// <remarks/>
        No_Carrier,
        
        /// <remarks/>
        No_Communications,
        
        /// <remarks/>
        Other,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18408")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:Minerex:Bridge:Control")]
    public enum LockStatusEnum {
        
        /// <remarks/>
        Not_Locked,
        
        /// <remarks/>
        Locked,
        
        /// <remarks/>
        Failing,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18408")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:Minerex:Bridge:Control")]
    public enum LogLevelEnum {
        
        /// <remarks/>
        Debug,
        
        /// <remarks/>
        Verbose,
        
        /// <remarks/>
        Info,
        
        /// <remarks/>
        Warn,
        
        /// <remarks/>
        Error,
        
        /// <remarks/>
        Fatal,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18408")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:Minerex:Bridge:Control")]
    public enum ProtocolTypeEnum {
        
        /// <remarks/>
        UDP,
        
        /// <remarks/>
        RTP,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18408")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:Minerex:Bridge:Control")]
    public enum SearchTypeEnum {
        
        /// <remarks/>
        Number,
        
        /// <remarks/>
        Name,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18408")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:Minerex:Bridge:Control")]
    public enum SecurityModeEnum {
        
        /// <remarks/>
        None,
        
        /// <remarks/>
        Pro_Idiom,
        
        /// <remarks/>
        IP_To_Pro_Idiom,
        
        /// <remarks/>
        DTCP_IP,
        
        /// <remarks/>
        AES,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18408")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:Minerex:Bridge:Control")]
    public enum StatusEnum {
        
        /// <remarks/>
        Success,
        
        /// <remarks/>
        Failure,
        
        /// <remarks/>
        Busy,
        
        /// <remarks/>
        Acknowledge,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18408")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:Minerex:Bridge:Control")]
    public partial class CommandStatusType {
        
        private StatusEnum statusField;
        
        private string failure_ModeField;
        
        /// <remarks/>
        public StatusEnum Status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
        
        /// <remarks/>
        public string Failure_Mode {
            get {
                return this.failure_ModeField;
            }
            set {
                this.failure_ModeField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18408")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:Minerex:Bridge:Control")]
    public partial class SysInfoType {
        
        private uint chassis_IDField;
        
        private uint slot_IDField;
        
        private uint number_of_TunersField;
        
        /// <remarks/>
        public uint Chassis_ID {
            get {
                return this.chassis_IDField;
            }
            set {
                this.chassis_IDField = value;
            }
        }
        
        /// <remarks/>
        public uint Slot_ID {
            get {
                return this.slot_IDField;
            }
            set {
                this.slot_IDField = value;
            }
        }
        
        /// <remarks/>
        public uint Number_of_Tuners {
            get {
                return this.number_of_TunersField;
            }
            set {
                this.number_of_TunersField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18408")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:Minerex:Bridge:Control")]
    public partial class ChannelConfigType {
        
        private uint channel_Object_IDField;
        
        private string iP_AddressField;
        
        private uint port_NumberField;
        
        private uint tuner_NumberField;
        
        /// <remarks/>
        public uint Channel_Object_ID {
            get {
                return this.channel_Object_IDField;
            }
            set {
                this.channel_Object_IDField = value;
            }
        }
        
        /// <remarks/>
        public string IP_Address {
            get {
                return this.iP_AddressField;
            }
            set {
                this.iP_AddressField = value;
            }
        }
        
        /// <remarks/>
        public uint Port_Number {
            get {
                return this.port_NumberField;
            }
            set {
                this.port_NumberField = value;
            }
        }
        
        /// <remarks/>
        public uint Tuner_Number {
            get {
                return this.tuner_NumberField;
            }
            set {
                this.tuner_NumberField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18408")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:Minerex:Bridge:Control")]
    public partial class ChannelSearchType {
        
        private uint major_NumberField;
        
        private uint minor_NumberField;
        
        private SearchTypeEnum search_TypeField;
        
        /// <remarks/>
        public uint Major_Number {
            get {
                return this.major_NumberField;
            }
            set {
                this.major_NumberField = value;
            }
        }
        
        /// <remarks/>
        public uint Minor_Number {
            get {
                return this.minor_NumberField;
            }
            set {
                this.minor_NumberField = value;
            }
        }
        
        /// <remarks/>
        public SearchTypeEnum Search_Type {
            get {
                return this.search_TypeField;
            }
            set {
                this.search_TypeField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="urn:Minerex:Bridge:Control", ConfigurationName="COM24ws.MinerexBridgeControlPortType")]
    public interface MinerexBridgeControlPortType {
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(Style=System.ServiceModel.OperationFormatStyle.Rpc, SupportFaults=true, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="Command_Status")]
        COM1000AudioStreamer.COM24ws.CommandStatusType Get_MCB_Sys_Info(out COM1000AudioStreamer.COM24ws.SysInfoType Sys_Info);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(Style=System.ServiceModel.OperationFormatStyle.Rpc, SupportFaults=true, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="Command_Status")]
        COM1000AudioStreamer.COM24ws.CommandStatusType Get_Channel_Status(out COM1000AudioStreamer.COM24ws.ChannelConfigType Channel_Config, uint Tuner_Number);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(Style=System.ServiceModel.OperationFormatStyle.Rpc, SupportFaults=true, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="Command_Status")]
        COM1000AudioStreamer.COM24ws.CommandStatusType Channel_Search(out uint Channel_Object_ID, COM1000AudioStreamer.COM24ws.ChannelSearchType Channel_Search);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(Style=System.ServiceModel.OperationFormatStyle.Rpc, SupportFaults=true, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="Command_Status")]
        COM1000AudioStreamer.COM24ws.CommandStatusType Channel_Tune(COM1000AudioStreamer.COM24ws.ChannelConfigType Channel_Config);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface MinerexBridgeControlPortTypeChannel : COM1000AudioStreamer.COM24ws.MinerexBridgeControlPortType, System.ServiceModel.IClientChannel {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class MinerexBridgeControlPortTypeClient : System.ServiceModel.ClientBase<COM1000AudioStreamer.COM24ws.MinerexBridgeControlPortType>, COM1000AudioStreamer.COM24ws.MinerexBridgeControlPortType {
        
        public MinerexBridgeControlPortTypeClient() {
        }
        
        public MinerexBridgeControlPortTypeClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public MinerexBridgeControlPortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public COM1000AudioStreamer.COM24ws.CommandStatusType Get_MCB_Sys_Info(out COM1000AudioStreamer.COM24ws.SysInfoType Sys_Info) {
            return base.Channel.Get_MCB_Sys_Info(out Sys_Info);
        }
        
        public COM1000AudioStreamer.COM24ws.CommandStatusType Get_Channel_Status(out COM1000AudioStreamer.COM24ws.ChannelConfigType Channel_Config, uint Tuner_Number) {
            return base.Channel.Get_Channel_Status(out Channel_Config, Tuner_Number);
        }
        
        public COM1000AudioStreamer.COM24ws.CommandStatusType Channel_Search(out uint Channel_Object_ID, COM1000AudioStreamer.COM24ws.ChannelSearchType Channel_Search) {
            return base.Channel.Channel_Search(out Channel_Object_ID, Channel_Search);
        }
        
        public COM1000AudioStreamer.COM24ws.CommandStatusType Channel_Tune(COM1000AudioStreamer.COM24ws.ChannelConfigType Channel_Config) {
            return base.Channel.Channel_Tune(Channel_Config);
        }
    }
}

#pragma warning restore 1591
