using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Data;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleFBtree.View.Tools
{
    [SuppressMessage("Microsoft.StyleCop.CSharp.ReadabilityRules", "SA1623:PropertySummaryDocumentationMustMatchAccessors", Justification = "Documentation missing.")]
    [SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1602:EnumerationItemsMustBeDocumented", Justification = "Field is not documented.")]
    [SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1649:FileHeaderFileNameDocumentationMustMatchTypeName", Justification = "File is not named after the type.")]
    public class NumberToVisibilityConverter : IValueConverter
    {
        /// <summary>
        /// Only a boxed int is handled: 0 maps to Collapsed, and any other value, negatives
        /// included, maps to Visible.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(new DependencyObject()))
                {
                    return Binding.DoNothing;
                }
                // Other numeric types such as long or double are not treated as int and leave the
                // target unchanged.
                if (!(value is int))
                {
                    return Binding.DoNothing;
                }
                if ((int)value == 0)
                {
                    return Visibility.Collapsed;
                }
                return Visibility.Visible;
            }
            catch (Exception)
            {
                return Binding.DoNothing;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
