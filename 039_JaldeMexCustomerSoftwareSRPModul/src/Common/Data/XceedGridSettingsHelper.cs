using Xceed.Wpf.DataGrid;
using Xceed.Wpf.DataGrid.Settings;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.Common.Data
{
    /// <summary>
    /// This class manages Xceed data grid settings.
    /// </summary>
    public class XceedGridSettingsHelper
    {
        private readonly DataGridControl xceedDataGrid;
        /// <summary>
        /// Not readonly because SaveSettings creates a repository when none was given.
        /// </summary>
        private SettingsRepository currentSettings;

        /// <summary>
        /// Initializes the <see cref="XceedGridSettingsHelper"/> class.
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <param name="dataGrid">The data grid.</param>
        public XceedGridSettingsHelper(SettingsRepository settings, DataGridControl dataGrid)
        {
            currentSettings = settings;
            xceedDataGrid = dataGrid;
        }

        #region Private methods

        private static UserSettings GetUserSettings()
        {
            //SortDescriptions, ColumnsDefinition, GroupConfig.
            return UserSettings.ColumnPositions | UserSettings.Sorting | (UserSettings)4096;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Loads the setting.
        /// </summary>
        public bool LoadSettings()
        {
            // With no repository nothing is loaded and the grid keeps its current layout; false
            // tells the caller.
            if(currentSettings != null)
            {
                // Load settings for this data grid
                xceedDataGrid.LoadUserSettings(currentSettings, GetUserSettings());
                return true;
            }
            return false;
        }

        /// <summary>
        /// Saves user setting.
        /// </summary>
        /// <returns>Saved setting</returns>
        public SettingsRepository SaveSettings()
        {
            if(currentSettings == null)
            {
                // Created once and reused, so later saves overwrite the same repository, which is
                // returned to the caller.
                currentSettings = new SettingsRepository();
            }
            //// Save setting into structure
            xceedDataGrid.SaveUserSettings(currentSettings, GetUserSettings());
            return currentSettings;
        }
        #endregion
    }
}
