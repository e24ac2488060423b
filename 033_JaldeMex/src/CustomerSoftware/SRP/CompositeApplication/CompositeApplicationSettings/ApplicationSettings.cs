/*
 * Serializable settings record holding the application language as a culture name; the user
 * settings wrapper fills in a default when it is empty.
 */
using System;
using System.Windows;
using System.Xml.Serialization;

using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.UserSettings;

namespace JaldeMex.CustomerSoftware.SRP.CompositeApplication.CompositeApplicationSettings
{
    [Serializable]
    public class ApplicationSettings : IEcodialSettings
    {
        public ApplicationSettings()
        {

        }
        public string  ApplicationLanguage
        {
            get;
            set;
        }
    }
        
    
}
