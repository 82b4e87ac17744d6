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
}

#pragma warning restore 1591
