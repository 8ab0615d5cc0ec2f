/*
 * Typed access to per-user settings: each property reads and writes the stored value under a key
 * equal to its own name, as ApplicationSettingsBase requires, and casts it to its type. Default
 * returns one shared instance.
 */
using System.Configuration;
using DataSpot.Forms;
using DataSpot.Util;

namespace DataSpot.Properties
{
    /// <summary>
    /// The program's settings, saved per user.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so access from several threads is locked.
        /// </summary>
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool UpgradeSettings
        {
            get { return (bool)this["UpgradeSettings"]; }
            set { this["UpgradeSettings"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool CheckNewVersion
        {
            get { return (bool)this["CheckNewVersion"]; }
            set { this["CheckNewVersion"] = value; }
        }

        [UserScopedSetting]
        public WinFormState FormState
        {
            get { return (WinFormState)this["FormState"]; }
            set { this["FormState"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string CurrentConnection
        {
            get { return (string)this["CurrentConnection"]; }
            set { this["CurrentConnection"] = value; }
        }

        /// <summary>
        /// Serialized as XML rather than as a string.
        /// </summary>
        [UserScopedSetting]
        [SettingsSerializeAs(SettingsSerializeAs.Xml)]
        public ConnectionDictionary ConnectionSettings
        {
            get { return (ConnectionDictionary)this["ConnectionSettings"]; }
            set { this["ConnectionSettings"] = value; }
        }
    }
}
