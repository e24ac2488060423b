namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleFBGrid.View.Tools
{
    using System;
    using System.Resources;
    using System.Windows;
    using System.Windows.Data;
    using Xceed.Wpf.DataGrid;
    using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.CommonTools;
    using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.View;
    using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleFBGrid.View.Data;
    using System.Collections.ObjectModel;
    using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.Common.Data;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

    /// <summary>
    /// Builds header tooltips for Xceed column manager cells. Lookup order: fixed name and MOI
    /// columns, then property help text, then the raw field name.
    /// </summary>
    public class XceedColumnHeaderConverter : IValueConverter
    {
        #region IValueConverter Members
        /// <summary>
        /// Converts a column header cell to its tooltip text
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {

                // Only binding parameter "1" produces a tooltip. A non-string parameter makes the
                // cast throw, and the catch below returns the value unchanged.
                if (value is ColumnManagerCell && (String)parameter == "1")
                {
                    ColumnManagerCell columnMangerCell = value as ColumnManagerCell;

                    // Field names are compared with localized labels, so column field names must
                    // be the resource strings of the current culture.
                    string nameLabel = SeLocExtension.GetStringFromKey("Grid_ComponentName", SE_WPF_ModuleFBGridView.FBGridViewResourceManager);
                    if (columnMangerCell.FieldName == nameLabel)
                    {
                        return SeLocExtension.GetStringFromKey("Grid_ComponentNameTooltip", SE_WPF_ModuleFBGridView.FBGridViewResourceManager);
                    }

                    string moiLabel = SeLocExtension.GetStringFromKey("Grid_MOI", SE_WPF_ModuleFBGridView.FBGridViewResourceManager);
                    if (columnMangerCell.FieldName == moiLabel)
                    {
                        return SeLocExtension.GetStringFromKey("Grid_MOITooltip", SE_WPF_ModuleFBGridView.FBGridViewResourceManager);
                    }

                    // Without grid type data there is no property list to search, so the field
                    // name itself is the tooltip.
                    if (!(columnMangerCell.DataContext is GridComponentTypeData))
                    {
                        return columnMangerCell.FieldName;
                    }

                    GridComponentTypeData gridComponentTypeData = (GridComponentTypeData)columnMangerCell.DataContext;

                    // Entry properties are searched first and result properties second. The first
                    // non-empty help text wins.
                    string helpText = GetHelpTextfromName(gridComponentTypeData.GridListEntries, columnMangerCell.FieldName);
                    if (String.IsNullOrEmpty(helpText))
                    {
                        helpText = GetHelpTextfromName(gridComponentTypeData.GridListResults, columnMangerCell.FieldName);
                    }

                    if (String.IsNullOrEmpty(helpText))
                    {
                        // The field name is the fallback when neither list has help text for this
                        // column.
                        return columnMangerCell.FieldName;
                    }

                    return helpText;
                }
                else
                {
                    // Other cells or parameters keep their current tooltip.
                    return Binding.DoNothing;
                }
            }
            catch (Exception)
            {
                //it has been noted that convert is called too many time with wrong or null value but their is not any crash
                return value;
            }
        }

        /// <summary>
        /// Get help text from field name
        /// </summary>
        /// <param name="list">list in which search help text</param>
        /// <param name="fieldName">field name to search for</param>
        /// <returns>help text</returns>
        private static string GetHelpTextfromName(ObservableCollection<GridPropertiesData> list, string fieldName)
        {
            // Only the first row is examined, so every row of a component type must have the same
            // property set.
            if (list != null && list.Count > 0)
            {
                GridPropertiesData gridPropertiesData = list[0];
                if (gridPropertiesData.ComponentProperties.Count > 0)
                {
                    foreach (ElectricalPropertyData electricalPropertyData in gridPropertiesData.ComponentProperties)
                    {
                        if (electricalPropertyData.DataSource is ElectricalProperty)
                        {
                            ElectricalProperty electricalProperty = (ElectricalProperty)electricalPropertyData.DataSource;
                            // A matching label with empty help text does not stop the search; a
                            // later property with the same label can still supply text.
                            if (electricalProperty.ShortLabel == fieldName && !String.IsNullOrEmpty(electricalProperty.HelpText))
                            {
                                return electricalProperty.HelpText;
                            }
                        }
                    }
                }
            }

            // An empty string tells the caller that nothing was found and the next list should be
            // tried.
            return String.Empty;
        }

        /// <summary>
        /// Converts an object to another object
        /// </summary>
        /// <param name="value">Default value</param>
        /// <param name="targetType">Visual type targeted for converting, could be converted to other type.</param>
        /// <param name="parameter">Additional parameter</param>
        /// <param name="culture">What culture will be used to display differents item</param>
        /// <returns>Computed value for display</returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return Binding.DoNothing;
        }


        #endregion

    }
}
