using System;
using System.Collections.Specialized;
using System.Xml.Serialization;
using System.Configuration;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.UserSettings;
using JaldeMex.CustomerSoftware.IdqsFoundations;

namespace JaldeMex.CustomerSoftware.SRP.GUI.Controller.UserSettings
{
    /// <summary>
    /// Serializable so the recent-file list can be stored in the user settings file.
    /// </summary>
    [Serializable ]
    public class RDASettings : IEcodialSettings
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public RDASettings()
        {
            // Initialize the collection
            MruSettings = new StringCollection();
        }

        /// <summary>
        /// Get or set the MRU file list.
        /// </summary>
        public StringCollection MruSettings { get; set; }
    }
    /// <summary>
    /// Ecodesing Setting
    /// </summary>
    public class GuiControllerUserSettings : UserSettingsResources<RDASettings>
    {
        /// <summary>
        /// Created once, in the static initializer, and shared by every caller through Instance.
        /// </summary>
        private static GuiControllerUserSettings instanceItem = new GuiControllerUserSettings("GuiController.GuiControllerUserSettings.xml");

        /// <summary>
        /// instance
        /// </summary>
        public static GuiControllerUserSettings Instance
        {
            get
            {
                return instanceItem;
            }
        }          

        /// <summary>
        /// Private Constructor
        /// </summary>
        /// <param name="configurationFileName"></param>
        private GuiControllerUserSettings(string configurationFileName)
            : base(configurationFileName)
        {
        }

        /// <summary>
        /// Return all Setting
        /// </summary>
        public RDASettings RdaSettings
        {
            get
            {
                // Returns the settings object held by the base class, not a copy.
                return Settings;
            }
        }

    }
}
