/*
 * The add-in's settings: the name of the distance-input command, which also names its registry
 * folder (spaces removed).
 */
namespace nordeTix.Properties
{
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Distance Input")]
        public string sDistanceInputName
        {
            get { return ((string)(this["sDistanceInputName"])); }
        }
    }
}
