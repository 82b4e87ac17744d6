namespace COM1000AudioStreamer.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("172.16.201.98")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public string COM1000IPAddress {
            get {
                return ((string)(this["COM1000IPAddress"]));
            }
            set {
                this["COM1000IPAddress"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public string NetworkAdapter {
            get {
                return ((string)(this["NetworkAdapter"]));
            }
            set {
                this["NetworkAdapter"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("C:\\Program Files (x86)\\VideoLAN\\VLC")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public string VLCPath {
            get {
                return ((string)(this["VLCPath"]));
            }
            set {
                this["VLCPath"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("172.16.201.97")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public string COM1000AlternateIP {
            get {
                return ((string)(this["COM1000AlternateIP"]));
            }
            set {
                this["COM1000AlternateIP"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("100")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public string Delay {
            get {
                return ((string)(this["Delay"]));
            }
            set {
                this["Delay"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public string sessionTuneList {
            get {
                return ((string)(this["sessionTuneList"]));
            }
            set {
                this["sessionTuneList"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public bool MonitorRunningOnClose {
            get {
                return ((bool)(this["MonitorRunningOnClose"]));
            }
            set {
                this["MonitorRunningOnClose"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("90")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public string MaxCPUUsage {
            get {
                return ((string)(this["MaxCPUUsage"]));
            }
            set {
                this["MaxCPUUsage"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("10")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public string CPULimitTime {
            get {
                return ((string)(this["CPULimitTime"]));
            }
            set {
                this["CPULimitTime"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public bool EnableLogging {
            get {
                return ((bool)(this["EnableLogging"]));
            }
            set {
                this["EnableLogging"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("PASSWORD_PLACEHOLDER")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public string pw {
            get {
                return ((string)(this["pw"]));
            }
            set {
                this["pw"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("SALT_PLACEHOLDER")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public string st {
            get {
                return ((string)(this["st"]));
            }
            set {
                this["st"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("IV_PLACEHOLDER00")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public string iv {
            get {
                return ((string)(this["iv"]));
            }
            set {
                this["iv"] = value;
            }
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("25600")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public string StaticPort {
            get {
                return ((string)(this["StaticPort"]));
            }
            set {
                this["StaticPort"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public bool EnableStaticPort {
            get {
                return ((bool)(this["EnableStaticPort"]));
            }
            set {
                this["EnableStaticPort"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("1234")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public int MulitcastInputPort {
            get {
                return ((int)(this["MulitcastInputPort"]));
            }
            set {
                this["MulitcastInputPort"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public bool EnabledMulticastInput {
            get {
                return ((bool)(this["EnabledMulticastInput"]));
            }
            set {
                this["EnabledMulticastInput"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public bool SingleMultiCastAddressing {
            get {
                return ((bool)(this["SingleMultiCastAddressing"]));
            }
            set {
                this["SingleMultiCastAddressing"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public bool DiscreetMulticastAddressing {
            get {
                return ((bool)(this["DiscreetMulticastAddressing"]));
            }
            set {
                this["DiscreetMulticastAddressing"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("225.1.1.1")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public string SingleMulticastAddress {
            get {
                return ((string)(this["SingleMulticastAddress"]));
            }
            set {
                this["SingleMulticastAddress"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public string LocalIPAddress {
            get {
                return ((string)(this["LocalIPAddress"]));
            }
            set {
                this["LocalIPAddress"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public string StaticPortDestIPPort {
            get {
                return ((string)(this["StaticPortDestIPPort"]));
            }
            set {
                this["StaticPortDestIPPort"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public bool StaticPortTranscodeStreamEnalbed {
            get {
                return ((bool)(this["StaticPortTranscodeStreamEnalbed"]));
            }
            set {
                this["StaticPortTranscodeStreamEnalbed"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public bool audioMode_mono {
            get {
                return ((bool)(this["audioMode_mono"]));
            }
            set {
                this["audioMode_mono"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public bool audioMode_stereo {
            get {
                return ((bool)(this["audioMode_stereo"]));
            }
            set {
                this["audioMode_stereo"] = value;
            }
        }
    }
}
