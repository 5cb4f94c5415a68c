using System.Configuration;

namespace PingAssist
{
    /// <summary>
    /// The monitor's per-user settings, kept by the .NET settings store.
    /// </summary>
    internal sealed class AppSettings : ApplicationSettingsBase
    {
        private static readonly AppSettings defaultInstance = (AppSettings)Synchronized(new AppSettings());

        public static AppSettings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>Ask before exiting while the ping process runs.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool ShowExitMessage
        {
            get { return (bool)this["ShowExitMessage"]; }
            set { this["ShowExitMessage"] = value; }
        }
    }
}
