/*
 * A serializable settings object that holds the chosen application language, used as the type
 * stored by CompositeApplicationUserSettings.
 */
using System;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.UserSettings;

namespace JaldeMex.CustomerSoftware.SRP.CompositeApplication.CompositeApplicationSettings
{
    [Serializable]
    public class ApplicationSettings : IEcodialSettings
    {
        public ApplicationSettings()
            : base()
        {
        }

        /// <summary>
        /// Filled with the default language when it is null or empty at startup.
        /// </summary>
        public string ApplicationLanguage { get; set; }
    }
}
