using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.UserSettings;
using Xceed.Wpf.DataGrid.Settings;

namespace JaldeMex.CustomerSoftware.SRP.Modules.Tools.EcodialUserSettings
{
    /// <summary>
    /// Gives access to the user settings of the MyEcodial module.
    /// </summary>
    public class EcodialUserSettings: UserSettingsResources<MyEcodialSettings>
    {
        /// <summary>
        /// Gives the current instance of <see cref="EcodialUserSettings"/>.
        /// </summary>
        public static EcodialUserSettings Instance
        {
            get { return instanceItem; }
        }  
        /// <summary>
        /// Private constructor.
        /// </summary>
        /// <param name="configurationFileName">The name of the settings file.</param>
        private EcodialUserSettings(string configurationFileName) : base(configurationFileName) { }

        /// <summary>
        /// Built once in the type initializer with a fixed file name; every caller shares this
        /// instance and the file the base class manages for it.
        /// </summary>
        protected static EcodialUserSettings instanceItem = new EcodialUserSettings("MyEcodial.UserSettings.xml");

        /// <summary>
        /// Gives access to module alarm settings
        /// </summary>
        public AlarmSettings Alarms
        {
            get
            {
                // Reads through the base Settings object on every call, so callers always see the
                // current section rather than a copy.
                return this.Settings.Alarms;
            }
        }

        /// <summary>
        /// Gives access to module grid settings
        /// </summary>
        public GridSettings Grids
        {
            get
            {
                return this.Settings.Grids;
            }
        }

        /// <summary>
        /// Gives access to modules settings
        /// </summary>
        public ModuleSettings Modules
        {
            get
            {
                return this.Settings.Modules;
            }
        }



    }
}
