// Stand-in for the Xceed DataGrid (paid, not served): which parts of a grid's layout are saved.
using System;

namespace Xceed.Wpf.DataGrid.Settings
{
    [Flags]
    public enum UserSettings
    {
        None = 0,
        ColumnPositions = 1,
        ColumnWidths = 2,
        ColumnVisibilities = 4,
        Sorting = 8,
        All = 0xFFFF
    }
}
