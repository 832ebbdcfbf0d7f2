/*
 * Holds the program's user-scoped settings in one shared instance. Each property reads and writes
 * the ApplicationSettingsBase indexer under its own name, and the string in DefaultSettingValue is
 * converted to the property's type when nothing is stored yet. The tests change these values on
 * Settings.Default and then reset or reload them.
 */
using System.Configuration;

namespace GalvaVia.Properties
{
    /// <summary>
    /// User-scoped settings of the program, saved between runs
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so that every caller shares one object whose indexer
        /// access is thread-safe.
        /// </summary>
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        [UserScopedSetting, DefaultSettingValue("")]
        public string SecsCom { get => (string)this["SecsCom"]; set => this["SecsCom"] = value; }

        [UserScopedSetting, DefaultSettingValue("")]
        public string GenCom { get => (string)this["GenCom"]; set => this["GenCom"] = value; }

        /// <summary>
        /// The baud is kept as text, so "9600" is the string default rather than a number.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("9600")]
        public string SecsBaud { get => (string)this["SecsBaud"]; set => this["SecsBaud"] = value; }

        [UserScopedSetting, DefaultSettingValue("9600")]
        public string GenBaud { get => (string)this["GenBaud"]; set => this["GenBaud"] = value; }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool SecsAutoConnect { get => (bool)this["SecsAutoConnect"]; set => this["SecsAutoConnect"] = value; }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool GenAutoConnect { get => (bool)this["GenAutoConnect"]; set => this["GenAutoConnect"] = value; }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool AutoStartLog { get => (bool)this["AutoStartLog"]; set => this["AutoStartLog"] = value; }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool TOOL { get => (bool)this["TOOL"]; set => this["TOOL"] = value; }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool GEN { get => (bool)this["GEN"]; set => this["GEN"] = value; }

        /// <summary>
        /// An empty string is the default, and the log tests point this at their own temporary
        /// folder.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string LastSaveFolder { get => (string)this["LastSaveFolder"]; set => this["LastSaveFolder"] = value; }
    }
}
