namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleFBGrid.View.Tools
{
    using System;
    using System.Resources;
    using System.Windows.Data;
    using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.CommonTools;
    using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.View;

    /// <summary>
    /// Converter component's type to its label on the GUI
    /// </summary>
    public class ComponentTypeToStringConverter : IValueConverter
    {
        #region IValueConverter Members
        /// <summary>
        /// Converts a component type to its label
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                // In the designer there is no presenter data to build labels from, so the binding
                // is left untouched.
                if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(new System.Windows.DependencyObject()))
                {
                    return Binding.DoNothing;
                }

                //label are display only when the component type is present
                if (!(value is System.Type))
                {
                    // DoNothing keeps the current target value instead of blanking the label when
                    // the value is not a Type.
                    return Binding.DoNothing;
                }

                // The Type instance itself is passed as the lookup key.
                return SE_WPF_ModuleFBGridPresenter.GetLabelFromType(value);
            }
            catch (Exception)
            {
                //it has been noted that convert is called too many time with wrong or null value but their is not any crash
                return Binding.DoNothing;
            }
        }
        #endregion

        #region IValueConverter Members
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
            // One-way converter: edits are never pushed back to the source.
            return Binding.DoNothing;
        }
        #endregion
    }
}
