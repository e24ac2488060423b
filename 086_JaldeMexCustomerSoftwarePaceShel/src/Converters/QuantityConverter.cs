using System;
using System.Windows.Data;
using System.Globalization;
using JaldeMex.CustomerSoftware.IdqsFoundations.Units;

namespace JaldeMex.CustomerSoftware.Pace.ShellToolkit.Converters
{
    /// <summary>
    /// Converter class for the quantity class
    /// </summary>
    [ValueConversion(typeof(IQuantity), typeof(String))]
    public class QuantityConverter : IValueConverter
    {

        /// <summary>
        /// Converts a <see cref="IQuantity"/> value into a string value
        /// </summary>
        /// <param name="value">The value produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// A converted value. 
        /// </returns>
        public object Convert(object value, Type targetType, object parameter,
                              CultureInfo culture)
        {
            // Anything that is not an IQuantity, including null, becomes null instead of raising
            // an error.
            IQuantity q = value as IQuantity;
            if (q != null)
            {
                // The text comes from the quantity's own ToString; the culture argument is not
                // used.
                return q.ToString();
            }
            return null;
        }

        /// <summary>
        /// Conversion back is not supported.
        /// </summary>
        /// <param name="value">The value produced by the binding source.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>Never returns.</returns>
        public object ConvertBack(object value, Type targetType, object parameter,
                                  CultureInfo culture)
        {
            // Display only: bind one-way, since any value written back from the target ends here.
            throw new NotSupportedException();
        }
    }
}
