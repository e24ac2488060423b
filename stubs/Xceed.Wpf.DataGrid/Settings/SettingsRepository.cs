// Stand-in for the Xceed DataGrid's SettingsRepository (paid, not served): the saved layout of a
// grid, kept in the user settings file.
using System;

namespace Xceed.Wpf.DataGrid.Settings
{
    [Serializable]
    public class SettingsRepository
    {
    }
}
