/*
 * Declares the per-user settings as typed properties over ApplicationSettingsBase, each stored
 * under a string key equal to its name, with a default given as text. All access goes through the
 * single synchronized Default instance, and values changed in memory persist only when Save() is
 * called on it.
 */
using System.Configuration;

namespace FlashEncrypter.Properties
{
    // The user's settings, read and bound by Form1 and kept per user by Save()
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so that access from several threads is serialized; the
        /// instance is built once, when the type is first used.
        /// </summary>
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// Each property name and its indexer key must stay identical; a mismatch throws
        /// SettingsPropertyNotFoundException at first access.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool FirstRun
        {
            // The cast unboxes the stored value, whose type comes from the property type, so the
            // default text "True" becomes a bool.
            get { return (bool)this["FirstRun"]; }
            set { this["FirstRun"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool DontShowIntro
        {
            get { return (bool)this["DontShowIntro"]; }
            set { this["DontShowIntro"] = value; }
        }

        /// <summary>
        /// Defaults to an empty string, not null, so an empty value can be tested to mean unset.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string ImagePath
        {
            get { return (string)this["ImagePath"]; }
            set { this["ImagePath"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool ExpertView
        {
            get { return (bool)this["ExpertView"]; }
            set { this["ExpertView"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool AutoSynchronize
        {
            get { return (bool)this["AutoSynchronize"]; }
            set { this["AutoSynchronize"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string ExludedLabels
        {
            get { return (string)this["ExludedLabels"]; }
            set { this["ExludedLabels"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool NoAutoWizard
        {
            get { return (bool)this["NoAutoWizard"]; }
            set { this["NoAutoWizard"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool DeleteSendTo
        {
            get { return (bool)this["DeleteSendTo"]; }
            set { this["DeleteSendTo"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool ManualSynchronize
        {
            get { return (bool)this["ManualSynchronize"]; }
            set { this["ManualSynchronize"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool KeepImage
        {
            get { return (bool)this["KeepImage"]; }
            set { this["KeepImage"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool InfoAboutClose
        {
            get { return (bool)this["InfoAboutClose"]; }
            set { this["InfoAboutClose"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ShowSendTo
        {
            get { return (bool)this["ShowSendTo"]; }
            set { this["ShowSendTo"] = value; }
        }

        /// <summary>
        /// Typed decimal, so the default text "10" is converted to 10m and read back by an unboxing
        /// cast to decimal.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("10")]
        public decimal WriteToFlashDelay
        {
            get { return (decimal)this["WriteToFlashDelay"]; }
            set { this["WriteToFlashDelay"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool WriteToFlashRequest
        {
            get { return (bool)this["WriteToFlashRequest"]; }
            set { this["WriteToFlashRequest"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool WriteToFlashTimed
        {
            get { return (bool)this["WriteToFlashTimed"]; }
            set { this["WriteToFlashTimed"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool WriteToFlashNow
        {
            // Defaults to False, so a new user starts with WriteToFlashRequest on and the timed
            // and immediate options off.
            get { return (bool)this["WriteToFlashNow"]; }
            set { this["WriteToFlashNow"] = value; }
        }
    }
}
