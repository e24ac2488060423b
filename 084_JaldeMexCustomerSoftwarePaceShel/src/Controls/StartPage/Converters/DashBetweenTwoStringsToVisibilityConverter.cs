namespace JaldeMex.CustomerSoftware.Pace.Shell.Controls.StartPage.Converters
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;

    /// <summary>
    /// Dash Between two strings to visibility converter
    /// </summary>
    public class DashBetweenTwoStringsToVisibilityConverter : IMultiValueConverter
    {
        /// <summary>
        /// Converts source values to a value for the binding target. The data binding engine calls this method when it propagates the values from source bindings to the binding target.
        /// </summary>
        /// <param name="values">The array of values that the source bindings in the <see cref="T:System.Windows.Data.MultiBinding"/> produces. The value <see cref="F:System.Windows.DependencyProperty.UnsetValue"/> indicates that the source binding has no value to provide for conversion.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // With a null array or fewer than two values the result is Collapsed. Values after the
            // second are ignored.
            if (values != null && values.Length > 1)
            {
                // Any non-null value counts by its ToString text, so a non-string source is tested
                // on how it prints.
                string firstValue = values[0] != null ? values[0].ToString() : null;
                string secondValue = values[1] != null ? values[1].ToString() : null;

                // Both texts must be non-empty for Visible. Whitespace counts as text, so " "
                // still shows the element.
                if (!string.IsNullOrEmpty(firstValue) && !string.IsNullOrEmpty(secondValue))
                {
                    return Visibility.Visible;
                }
            }

            return Visibility.Collapsed;
        }

        /// <summary>
        /// Converts a binding target value to the source binding values.
        /// </summary>
        /// <param name="value">The value that the binding target produces.</param>
        /// <param name="targetTypes">The array of types to convert to. The array length indicates the number and types of values that are suggested for the method to return.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// An array of values that have been converted from the target value back to the source values.
        /// </returns>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // Conversion back is not supported. This returns null instead of throwing as
            // NullToVisibilityConverter does.
            return null;
        }
    }
}
