namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleFBGrid.View.Data
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.Common.Data;

    /// <summary>
    /// The grid's rows as the Excel export takes them: one sheet per component type, named after the
    /// type, with a header row of the column labels and a row of displayed values per component; the
    /// entry rows or the result rows, as the grid shows them.
    /// </summary>
    public class ExcelExportDataProvider
    {
        private readonly List<GridComponentTypeData> componentTypes;
        private readonly bool showEntries;

        public ExcelExportDataProvider(List<GridComponentTypeData> componentTypes, bool showEntries)
        {
            this.componentTypes = componentTypes;
            this.showEntries = showEntries;
        }

        public Dictionary<string, object[][]> GetWorkBookData()
        {
            Dictionary<string, object[][]> workBook = new Dictionary<string, object[][]>();
            foreach (GridComponentTypeData componentType in componentTypes)
            {
                ObservableCollection<GridPropertiesData> rows = showEntries ? componentType.GridListEntries : componentType.GridListResults;
                if (rows == null || rows.Count == 0)
                {
                    continue;
                }
                List<object[]> sheet = new List<object[]>();
                List<object> header = new List<object>();
                foreach (ElectricalPropertyData cell in rows[0].ComponentProperties)
                {
                    ElectricalProperty property = cell.DataSource as ElectricalProperty;
                    header.Add(property != null ? property.ShortLabel : cell.DefaultShortlabel);
                }
                sheet.Add(header.ToArray());
                foreach (GridPropertiesData row in rows)
                {
                    List<object> values = new List<object>();
                    foreach (ElectricalPropertyData cell in row.ComponentProperties)
                    {
                        values.Add(CellValue(cell.DataSource));
                    }
                    sheet.Add(values.ToArray());
                }
                workBook[ElectricalPropertyTools.GetShortNameFromType(componentType.ComponentType)] = sheet.ToArray();
            }
            return workBook;
        }

        private static object CellValue(object dataSource)
        {
            ElectricalProperty property = dataSource as ElectricalProperty;
            if (property != null)
            {
                return property.IsApplicable ? property.DisplayedValue : String.Empty;
            }
            NetworkItem item = dataSource as NetworkItem;
            if (item != null)
            {
                return item.Name.DisplayedValue;
            }
            return dataSource == null ? String.Empty : dataSource.ToString();
        }
    }
}
