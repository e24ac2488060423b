using System;
using System.Xml.Serialization;
using JaldeMex.CustomerSoftware.SRP.CSEnvironment.Modules;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.UserSettings;
using System.Configuration;

namespace JaldeMex.CustomerSoftware.SRP.CSEnvironment.Module.CSEnvironnementSettings
{
    [Serializable]
    public class VanillaSettings : IEcodialSettings
    {
        /// <summary>
        /// XmlSerializer needs this public parameterless constructor; it also supplies a non-null
        /// StartPageSettings for files that omit that element.
        /// </summary>
        public VanillaSettings()
        {
            StartPageSettings = new StartPageSettings();
            // bool.Parse throws if the "Hardware.Acceleration" key is missing or not
            // "true"/"false", so every construction, including deserialization, fails without a
            // valid app setting.
            string isHardwareAcceleratedString = System.Configuration.ConfigurationManager.AppSettings["Hardware.Acceleration"];
            bool isHardwareAccelerated = bool.Parse(isHardwareAcceleratedString);
            IsHardwareAccelerated = isHardwareAccelerated;
        }
        /// <summary>
        /// The element name is the full type path, so renaming it stops existing settings files
        /// from loading this section.
        /// </summary>
        [XmlElement("JaldeMex.CustomerSoftware.SRP.CSEnvironment.Module.CSEnvironnementSettings.StartPageSettings")]
        public StartPageSettings StartPageSettings { get; set; }

        /// <summary>
        /// Get or sets if Tracking informations is disabled by the user
        /// </summary>
        public bool IsTrackingDisabledByUser { get; set; }
        public bool IsHardwareAccelerated { get; set; }
    }

    public class CSEnvironnementSettings : UserSettingsResources<VanillaSettings>
    {
        public static CSEnvironnementSettings Instance
        {
            get
            {
                return instanceItem;
            }
        }

        /// <summary>
        /// Private, so all callers share the single Instance bound to one settings file.
        /// </summary>
        CSEnvironnementSettings(string configurationFileName)
          : base(configurationFileName)
        {
        }
        
        /// <summary>
        /// Read-only here, yet the returned object is the stored instance, so edits to its
        /// properties change the held settings.
        /// </summary>
        public StartPageSettings StartPageSettings
        {
            get { return Settings.StartPageSettings; }
        }

        public bool IsTrackingDisabledByUser
        {
            get
            {
                return Settings.IsTrackingDisabledByUser;
            }
            set
            {
                Settings.IsTrackingDisabledByUser = value;
            }
        }

        public bool IsHardwareAccelerated
        {
            get
            {
                return Settings.IsHardwareAccelerated;
            }
            set
            {
                Settings.IsHardwareAccelerated = value;
            }
        }
        /// <summary>
        /// Built during static initialization, so a bad hardware acceleration setting surfaces as a
        /// type initializer exception on first access to Instance.
        /// </summary>
        protected static CSEnvironnementSettings instanceItem = new CSEnvironnementSettings("CSEnvironnement.VanillaSettings.xml");
    }

    [Serializable]
    public class StartPageSettings
    {
        #region Properties

        /// <summary>
        /// get or sets the url for RSS Newsfeeds
        /// </summary>
        public string SyndicationUri { get; set; }

        /// <summary>
        /// Gets the RSS web address.
        /// </summary>
        /// <value>The RSS web address.</value>
        public string RssWebAdress { get; set; }

        /// <summary>
        /// Gets the customer relationship.
        /// </summary>
        /// <value>The customer relationship.</value>
        public string CustomerCare { get; set; }

        /// <summary>
        /// Gets the HTO link.
        /// </summary>
        /// <value>The HTO link.</value>
        public string HTOLink { get; set; }
        #endregion
    }
}
