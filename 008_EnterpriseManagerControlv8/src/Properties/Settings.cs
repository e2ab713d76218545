namespace EnterpriseManagerControl.v8.Properties
{
    /// <summary>
    /// The control's user settings: options dialog behaviour and placement, search mode and history,
    /// search limit and zone, custom catalog folder, and the media resource library address.
    /// </summary>
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default => defaultInstance;

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("False")]
        public bool AutoOption { get => (bool)this["AutoOption"]; set => this["AutoOption"] = value; }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("False")]
        public bool StandardOptioning { get => (bool)this["StandardOptioning"]; set => this["StandardOptioning"] = value; }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("False")]
        public bool OptionPartOnDragOperation { get => (bool)this["OptionPartOnDragOperation"]; set => this["OptionPartOnDragOperation"] = value; }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("False")]
        public bool DisablePreviewer { get => (bool)this["DisablePreviewer"]; set => this["DisablePreviewer"] = value; }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("True")]
        public bool ShowOptionInformation { get => (bool)this["ShowOptionInformation"]; set => this["ShowOptionInformation"] = value; }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("False")]
        public bool IsMaximized { get => (bool)this["IsMaximized"]; set => this["IsMaximized"] = value; }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("Part")]
        public string SearchBy { get => (string)this["SearchBy"]; set => this["SearchBy"] = value; }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("")]
        public string CustomCatalogPath { get => (string)this["CustomCatalogPath"]; set => this["CustomCatalogPath"] = value; }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("http://localhost/MediaResourceLibrary")]
        public string MediaResourceLibraryURL { get => (string)this["MediaResourceLibraryURL"]; set => this["MediaResourceLibraryURL"] = value; }

        [global::System.Configuration.UserScopedSetting]
        public global::System.Collections.Specialized.StringCollection SearchHistoryList
        {
            get => (global::System.Collections.Specialized.StringCollection)this["SearchHistoryList"];
            set => this["SearchHistoryList"] = value;
        }

        [global::System.Configuration.UserScopedSetting]
        public global::System.Collections.Specialized.StringCollection SearchDescHistoryList
        {
            get => (global::System.Collections.Specialized.StringCollection)this["SearchDescHistoryList"];
            set => this["SearchDescHistoryList"] = value;
        }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("100")]
        public int SearchLimit { get => (int)this["SearchLimit"]; set => this["SearchLimit"] = value; }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("1")]
        public int Zone { get => (int)this["Zone"]; set => this["Zone"] = value; }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("0, 0, 0, 0")]
        public global::System.Drawing.Rectangle WindowPosition { get => (global::System.Drawing.Rectangle)this["WindowPosition"]; set => this["WindowPosition"] = value; }
    }
}
