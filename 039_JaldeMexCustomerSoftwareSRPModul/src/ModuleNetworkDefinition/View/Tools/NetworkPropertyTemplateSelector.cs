using System.Windows;
using System.Windows.Controls;
using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleNetworkDefinition.View.Data;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleNetworkDefinition.View.Tools
{
    /// <summary>
    /// Network Property Template Selector.
    /// </summary>
    public class NetworkPropertyTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Gets or Sets the Combobox Property Template.
        /// </summary>
        public DataTemplate ComboxBoxPropertyTemplate { get; set; }

        /// <summary>
        /// Gets or Sets the Checkbox Property Template.
        /// </summary>
        public DataTemplate CheckBoxPropertyTemplate { get; set; }

        /// <summary>
        /// Gets or Sets the Empty Property Template.
        /// </summary>
        public DataTemplate EmptyPropertyTemplate { get; set; }

        /// <summary>
        /// Gets or Sets the Text-block Property Template.
        /// </summary>
        public DataTemplate TextBlockPropertyTemplate { get; set; }

        /// <summary>
        /// Gets or Sets the Textbox Property Template.
        /// </summary>
        public DataTemplate TextBoxPropertyTemplate { get; set; }

        /// <summary>
        /// Applies this template to this given item.
        /// </summary>
        /// <param name="item">Sets this item.</param>
        /// <param name="container">Sets this container.</param>
        /// <returns>Returns the applied DataTemplate.</returns>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // The item is the bound data context of one row; anything that is not
            // NetworkPropertyData, including null, fails this cast.
            NetworkPropertyData ElectricalDistributionPropertyData = item as NetworkPropertyData;
            // A null or foreign item gets the empty template rather than an exception, so rows
            // without bound data still render.
            if (ElectricalDistributionPropertyData == null)
            {
                // No binding
                return EmptyPropertyTemplate;
            }
            // Only ComboBox, TextBox and Empty cell types map to editor templates; any other
            // value, including one added to the enum later, falls through to the empty template.
            switch (ElectricalDistributionPropertyData.PropertyCellType)
            {
                case ElectricalDistributionCellType.ComboBox:
                    return ComboxBoxPropertyTemplate;
                case ElectricalDistributionCellType.TextBox:
                    return TextBoxPropertyTemplate;
                // Empty cells are given the text box template, not EmptyPropertyTemplate.
                case ElectricalDistributionCellType.Empty:
                    return TextBoxPropertyTemplate;
                default:
                    return EmptyPropertyTemplate;
            }
        }
    }
}
