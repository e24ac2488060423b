using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.Common.Tools
{
    /// <summary>
    /// Maps true to Visible and false to Collapsed, which frees the layout space. Non-boolean or
    /// null input leaves the target value unchanged.
    /// </summary>
    public class BooleanToVisibilityConverter : IValueConverter
    {
        #region IValueConverter Membres

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                // At design time the bound value is left as is, so the designer keeps its default
                // visibility.
                if (DesignerProperties.GetIsInDesignMode(new System.Windows.DependencyObject()))
                    return Binding.DoNothing;
                if (!(value is bool))
                    return Binding.DoNothing;
                if ((bool)value)
                    return Visibility.Visible;
                else 
                    return Visibility.Collapsed;
            }
            catch (Exception)
            {
                return Binding.DoNothing;
            }
        }

        /// <summary>
        /// One-way only. Writes back are ignored.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // No ConvertBack required.
            return Binding.DoNothing;
        }

        #endregion
    }
}
