namespace CategoryManager.v8.My
{
    internal sealed class MySettings : System.Configuration.ApplicationSettingsBase
    {
        private static MySettings defaultInstance = (MySettings)Synchronized(new MySettings());

        public static MySettings Default => defaultInstance;

        // The view chosen last in frmMain.
        [System.Configuration.UserScopedSetting()]
        [System.Configuration.DefaultSettingValue("0")]
        public int lastview
        {
            get { return (int)this["lastview"]; }
            set { this["lastview"] = value; }
        }
    }

    internal sealed class MySettingsProperty
    {
        internal static MySettings Settings => MySettings.Default;
    }
}
