namespace Mitavan.Lib.Properties
{
    /// <summary>
    /// The library's user settings: the analytics collector addresses and the tutorials already shown.
    /// The collector addresses point at this machine.
    /// </summary>
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default => defaultInstance;

        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.DefaultSettingValue("http://localhost:9090/com.snowplowanalytics.snowplow/tp2")]
        public string AnalyticsEndpoint => (string)this["AnalyticsEndpoint"];

        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.DefaultSettingValue("http://localhost:9090/com.snowplowanalytics.snowplow/tp2")]
        public string AnalyticsRemoteTestEndPoint => (string)this["AnalyticsRemoteTestEndPoint"];

        /// <summary>The legacy PM Access database (SQL Server); it points at this machine.</summary>
        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.DefaultSettingValue("Server=localhost,60294;Database=LanleVel;Connect Timeout=5")]
        public string LegacyDatabase => (string)this["LegacyDatabase"];

        [global::System.Configuration.UserScopedSetting]
        public global::System.Collections.Specialized.StringCollection showTutorial
        {
            get => (global::System.Collections.Specialized.StringCollection)this["showTutorial"];
            set => this["showTutorial"] = value;
        }
    }
}
