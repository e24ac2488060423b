namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleFBGrid.View.Data
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.MethodOfInstallation;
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
                foreach (ElectricalPropertyData cell in rows[0].ComponentProperties.Where(IsExported))
                {
                    ElectricalProperty property = cell.DataSource as ElectricalProperty;
                    CableMethodOfInstallation installation = cell.DataSource as CableMethodOfInstallation;
                    header.Add(property != null ? property.ShortLabel : installation != null ? installation.ShortLabel
                        : cell.DataSource is NetworkItem ? Resources.SE_WPF_ModuleFBGridViewResource.ResourceManager.GetString("Grid_ComponentName") : cell.DefaultShortlabel);
                }
                sheet.Add(header.ToArray());
                foreach (GridPropertiesData row in rows)
                {
                    List<object> values = new List<object>();
                    foreach (ElectricalPropertyData cell in row.ComponentProperties.Where(IsExported))
                    {
                        values.Add(CellValue(cell.DataSource));
                    }
                    sheet.Add(values.ToArray());
                }
                workBook[ElectricalPropertyTools.GetShortNameFromType(componentType.ComponentType)] = sheet.ToArray();
            }
            return workBook;
        }

        /// <summary>The cells that open a wizard (a manual, alternate or motor starter choice) hold no value.</summary>
        private static bool IsExported(ElectricalPropertyData cell)
        {
            return cell.PropertyCellType != ElectricalPropertyCellType.ManualChoiceHyperlink && cell.PropertyCellType != ElectricalPropertyCellType.ManualChoice
                && cell.PropertyCellType != ElectricalPropertyCellType.AlternativeChoice && cell.PropertyCellType != ElectricalPropertyCellType.MotorStarterWizardHyperlink;
        }

        private static object CellValue(object dataSource)
        {
            // A cable's installation as its grid cell shows it: its reference method and description.
            CableMethodOfInstallation installation = dataSource as CableMethodOfInstallation;
            if (installation != null)
            {
                return installation.ReferenceMethod.DisplayedValue + " / " + installation.Description.DisplayedValue;
            }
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
