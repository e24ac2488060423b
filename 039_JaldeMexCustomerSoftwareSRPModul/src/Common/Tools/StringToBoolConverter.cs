using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.Common.Tools
{
    /// <summary>
    /// Converter which convert string to boolean.
    /// </summary>
    public class StringToBoolConverter : IValueConverter
    {
        /// <summary>
        /// Converts source values to a value for the binding target. 
        /// The data binding engine calls this method when it propagates 
        /// the values from source bindings to the binding target.
        /// </summary>
        /// <param name="value">The source data being passed along.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter (not used).</param>
        /// <param name="culture">current Culture</param>
        /// <returns>The parsed boolean value.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A new DependencyObject is never in the designer tree, so this test reads the default
            // value of the design-mode property.
            if (DesignerProperties.GetIsInDesignMode(new DependencyObject()))
            {
                return Binding.DoNothing;
            }
            // Null or non-string values leave the target unchanged.
            if (!(value is string /* Contenu du binding*/))
            {
                return Binding.DoNothing;
            }

            // bool.Parse ignores case and surrounding spaces but throws FormatException for any
            // other text, such as an empty string.
            return bool.Parse(value as string);
        }

        /// <summary>
        /// Converts a value from the binding target back to the source.
        /// </summary>
        /// <param name="value">The target data being passed along.</param>
        /// <param name="targetType">The type of the binding source property.</param>
        /// <param name="parameter">The converter parameter (not used).</param>
        /// <param name="culture">current Culture</param>
        /// <returns>The string form of the boolean value.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is bool /* Contenu du binding*/))
            {
                return Binding.DoNothing;
            }
            
            // Gives "True" or "False", which Convert reads back.
            return ((bool)value).ToString(CultureInfo.InvariantCulture);
        }
    }
}
