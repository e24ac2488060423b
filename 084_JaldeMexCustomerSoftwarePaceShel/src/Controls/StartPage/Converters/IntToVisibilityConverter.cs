using System;
using System.Windows;
using System.Windows.Data;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Controls.StartPage.Converters
{
    /// <summary>
    /// Int to Visibility converter
    /// </summary>
    public class IntToVisibilityConverter : IValueConverter
    {
        /// <summary>
        /// Converts int value to Visibility
        /// </summary>
        /// <param name="value">Corresponds to Count property</param>
        /// <param name="targetType">Corresponds to property of source control</param>
        /// <param name="parameter">Unused parameter</param>
        /// <param name="culture">Unused culture</param>
        /// <returns>Visibiltiy</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Visible for any non-zero int, including negatives. Zero hides the element, and so
            // does a boxed value of another type, such as long, because the unboxing cast fails.
            // Hidden keeps the layout space, unlike Collapsed.
            Visibility visible = Visibility.Visible;
            try
            {
                int count = (int)value;
                if (count == 0)
                {
                    visible = Visibility.Hidden;
                }
            }
            catch (InvalidCastException)
            {
                visible = Visibility.Hidden;
            }
            return visible;
        }

        /// <summary>
        /// Convert back not supported for this converter 
        /// </summary>
        /// <param name="value">Corresponds to IsVisible property</param>
        /// <param name="targetType">Corresponds to property of source control</param>
        /// <param name="parameter">Not supported</param>
        /// <param name="culture">Not supported</param>
        /// <returns>Not supported</returns>
        /// <exception cref="NotImplementedException">Always throws</exception>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
