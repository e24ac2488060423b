// Stand-in for the Xceed DataGrid's SettingsRepository (paid, not served): the saved layout of a
// grid, kept in the user settings file.
using System;
using System.Collections.Generic;

namespace Xceed.Wpf.DataGrid.Settings
{
    [Serializable]
    public class SettingsRepository
    {
        /// <summary>The columns' field names in their visible order.</summary>
        public List<string> ColumnOrder { get; set; } = new List<string>();

        /// <summary>The sorted field names, a leading '-' for a descending sort.</summary>
        public List<string> SortOrder { get; set; } = new List<string>();
    }
}
