namespace Dravora.Properties
{
    /// <summary>
    /// The user's last choices in the Topo Shaper dialog (see Settings.settings).
    /// </summary>
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10")]
        public decimal NumOfDivPoints
        {
            get { return ((decimal)(this["NumOfDivPoints"])); }
            set { this["NumOfDivPoints"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ByNumberOfPoints
        {
            get { return ((bool)(this["ByNumberOfPoints"])); }
            set { this["ByNumberOfPoints"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ByDistance
        {
            get { return ((bool)(this["ByDistance"])); }
            set { this["ByDistance"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public string Distance
        {
            get { return ((string)(this["Distance"])); }
            set { this["Distance"] = value; }
        }
    }
}
