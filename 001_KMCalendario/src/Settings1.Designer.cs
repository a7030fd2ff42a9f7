namespace KM_Calendario {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "12.0.0.0")]
    internal sealed partial class Settings1 : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings1 defaultInstance = ((Settings1)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings1())));
        
        public static Settings1 Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("KM_Calendario.Schedule.csv")]
        public string SCHEDULE_FILE {
            get {
                return ((string)(this["SCHEDULE_FILE"]));
            }
            set {
                this["SCHEDULE_FILE"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("300")]
        public double TOP {
            get {
                return ((double)(this["TOP"]));
            }
            set {
                this["TOP"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2200")]
        public double LEFT {
            get {
                return ((double)(this["LEFT"]));
            }
            set {
                this["LEFT"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("BureauBlue")]
        public string THEME {
            get {
                return ((string)(this["THEME"]));
            }
            set {
                this["THEME"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("800")]
        public int SCHEDULE_EDITOE_POS_X {
            get {
                return ((int)(this["SCHEDULE_EDITOE_POS_X"]));
            }
            set {
                this["SCHEDULE_EDITOE_POS_X"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("800")]
        public int SCHEDULE_EDITOE_POS_Y {
            get {
                return ((int)(this["SCHEDULE_EDITOE_POS_Y"]));
            }
            set {
                this["SCHEDULE_EDITOE_POS_Y"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Black")]
        public string STACKPANRL_BACKCOLOR {
            get {
                return ((string)(this["STACKPANRL_BACKCOLOR"]));
            }
            set {
                this["STACKPANRL_BACKCOLOR"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Yellow")]
        public string FOREGROUND_DATE {
            get {
                return ((string)(this["FOREGROUND_DATE"]));
            }
            set {
                this["FOREGROUND_DATE"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Red")]
        public string FOREGROUND_OTHER {
            get {
                return ((string)(this["FOREGROUND_OTHER"]));
            }
            set {
                this["FOREGROUND_OTHER"] = value;
            }
        }
    }
}
