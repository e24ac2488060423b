/*
 * Exposes one shared instance of user settings stored under EcodialSettings.xml, built from
 * ApplicationSettings through the base class. When the loaded language is null or empty, it is set
 * to the DefaultApplicationLanguage setting (en-US by default), so readers such as the language
 * dialog get a culture name.
 */
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.UserSettings;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Properties;

namespace JaldeMex.CustomerSoftware.SRP.CompositeApplication.CompositeApplicationSettings
{    
    public class CompositeApplicationUserSettings : UserSettingsResources<ApplicationSettings>
    {
        #region variable
        /// <summary>
        /// Created once when the class is first used; the constructor is private, so Instance is
        /// the only way to reach it.
        /// </summary>
        protected static CompositeApplicationUserSettings instanceItem = new CompositeApplicationUserSettings("EcodialSettings.xml"); 
        #endregion

        #region property window
        public static CompositeApplicationUserSettings Instance
        {
            get
            {
                return instanceItem;
            }
        }
        #endregion

        #region constructor
        private CompositeApplicationUserSettings(string configurationFileName) : base(configurationFileName)
        {
            if (string.IsNullOrEmpty(Settings.ApplicationLanguage))
            {
                Settings.ApplicationLanguage = JaldeMex.CustomerSoftware.SRP.CompositeApplication.Properties.Settings.Default.DefaultApplicationLanguage;
            }
        }
        #endregion

        #region properties

        public ApplicationSettings ApplicationSettings
        {
            get
            {
                return Settings;
            }
        }
       
        
        #endregion
    }
}
