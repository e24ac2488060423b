/*
 * A singleton over the user-settings store for ApplicationSettings, read from EcodialSettings.xml.
 * It is created once, when the static field is initialized. If the stored language is null or
 * empty, the constructor sets it to DefaultApplicationLanguage, which is en-US unless configured
 * otherwise.
 */
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.UserSettings;

namespace JaldeMex.CustomerSoftware.SRP.CompositeApplication.CompositeApplicationSettings
{
    public class CompositeApplicationUserSettings : UserSettingsResources<ApplicationSettings>
    {
        public static CompositeApplicationUserSettings Instance
        {
            get
            {
                return instanceItem;
            }
        }

        /// <summary>
        /// The settings file name is passed to the base store, which supplies the Settings object.
        /// </summary>
        protected static CompositeApplicationUserSettings instanceItem = new CompositeApplicationUserSettings("EcodialSettings.xml");

        private CompositeApplicationUserSettings(string configurationFileName)
            : base(configurationFileName)
        {
            if (string.IsNullOrEmpty(Settings.ApplicationLanguage))
            {
                Settings.ApplicationLanguage = Properties.Settings.Default.DefaultApplicationLanguage;
            }
        }

        public ApplicationSettings ApplicationSettings
        {
            get
            {
                return Settings;
            }
        }
    }
}
