namespace depthMonitorPC.Properties
{
    /// <summary>
    /// User settings: GIST, whether a GIST-M logger is used (FormMenu saves it, FormPpal reads it at start).
    /// </summary>
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool GIST
        {
            get { return ((bool)(this["GIST"])); }
            set { this["GIST"] = value; }
        }
    }
}
