namespace MBus_Reader.Properties
{
    /// <summary>
    /// The program's user settings: the connection, poll and search options, the telegram boxes
    /// and the language, saved by SaveResource and restored by ReadResource.
    /// </summary>
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool SerialTCP
        {
            get
            {
                return ((bool)(this["SerialTCP"]));
            }
            set
            {
                this["SerialTCP"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("3")]
        public byte BaudRate
        {
            get
            {
                return ((byte)(this["BaudRate"]));
            }
            set
            {
                this["BaudRate"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("COM1")]
        public string Comport
        {
            get
            {
                return ((string)(this["Comport"]));
            }
            set
            {
                this["Comport"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        public byte Parity
        {
            get
            {
                return ((byte)(this["Parity"]));
            }
            set
            {
                this["Parity"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public byte ReadTimeout
        {
            get
            {
                return ((byte)(this["ReadTimeout"]));
            }
            set
            {
                this["ReadTimeout"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("127.0.0.1")]
        public string IPAddress
        {
            get
            {
                return ((string)(this["IPAddress"]));
            }
            set
            {
                this["IPAddress"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10001")]
        public string PortNo
        {
            get
            {
                return ((string)(this["PortNo"]));
            }
            set
            {
                this["PortNo"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("800")]
        public string PollDelay
        {
            get
            {
                return ((string)(this["PollDelay"]));
            }
            set
            {
                this["PollDelay"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1000")]
        public string WaitDelay
        {
            get
            {
                return ((string)(this["WaitDelay"]));
            }
            set
            {
                this["WaitDelay"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        public byte Retry
        {
            get
            {
                return ((byte)(this["Retry"]));
            }
            set
            {
                this["Retry"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int AppendRowCount
        {
            get
            {
                return ((int)(this["AppendRowCount"]));
            }
            set
            {
                this["AppendRowCount"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool AppendRow
        {
            get
            {
                return ((bool)(this["AppendRow"]));
            }
            set
            {
                this["AppendRow"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10")]
        public int PollTimeInterval
        {
            get
            {
                return ((int)(this["PollTimeInterval"]));
            }
            set
            {
                this["PollTimeInterval"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool MFID
        {
            get
            {
                return ((bool)(this["MFID"]));
            }
            set
            {
                this["MFID"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("FFFFFFFF")]
        public string MFIDText
        {
            get
            {
                return ((string)(this["MFIDText"]));
            }
            set
            {
                this["MFIDText"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool MonitorLog
        {
            get
            {
                return ((bool)(this["MonitorLog"]));
            }
            set
            {
                this["MonitorLog"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string UserName
        {
            get
            {
                return ((string)(this["UserName"]));
            }
            set
            {
                this["UserName"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Telegram1
        {
            get
            {
                return ((string)(this["Telegram1"]));
            }
            set
            {
                this["Telegram1"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Telegram2
        {
            get
            {
                return ((string)(this["Telegram2"]));
            }
            set
            {
                this["Telegram2"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Telegram3
        {
            get
            {
                return ((string)(this["Telegram3"]));
            }
            set
            {
                this["Telegram3"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Telegram4
        {
            get
            {
                return ((string)(this["Telegram4"]));
            }
            set
            {
                this["Telegram4"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Telegram5
        {
            get
            {
                return ((string)(this["Telegram5"]));
            }
            set
            {
                this["Telegram5"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Telegram6
        {
            get
            {
                return ((string)(this["Telegram6"]));
            }
            set
            {
                this["Telegram6"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Telegram7
        {
            get
            {
                return ((string)(this["Telegram7"]));
            }
            set
            {
                this["Telegram7"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Telegram8
        {
            get
            {
                return ((string)(this["Telegram8"]));
            }
            set
            {
                this["Telegram8"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        public byte Language
        {
            get
            {
                return ((byte)(this["Language"]));
            }
            set
            {
                this["Language"] = value;
            }
        }
    }
}
