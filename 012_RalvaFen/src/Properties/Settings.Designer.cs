namespace RalvaFen.Properties {
    
    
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
        [global::System.Configuration.DefaultSettingValueAttribute("25")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public double lvCheckBoxColumn {
            get {
                return ((double)(this["lvCheckBoxColumn"]));
            }
            set {
                this["lvCheckBoxColumn"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("50")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public double lvImageColumn {
            get {
                return ((double)(this["lvImageColumn"]));
            }
            set {
                this["lvImageColumn"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("150")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public double lvFileNameColumn {
            get {
                return ((double)(this["lvFileNameColumn"]));
            }
            set {
                this["lvFileNameColumn"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("75")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public double lvFileSizeColumn {
            get {
                return ((double)(this["lvFileSizeColumn"]));
            }
            set {
                this["lvFileSizeColumn"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("125")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public double lvFileDateColumn {
            get {
                return ((double)(this["lvFileDateColumn"]));
            }
            set {
                this["lvFileDateColumn"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("50")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public double lvScheduleNumberColumn {
            get {
                return ((double)(this["lvScheduleNumberColumn"]));
            }
            set {
                this["lvScheduleNumberColumn"] = value;
            }
        }
    }
}
