/*
 * Multi-binding converter that shows the target element when either of its first two bound values
 * has non-empty text and collapses it otherwise.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Controls.StartPage.Converters
{
    public class TwoStringsToVisibilityConverter : IMultiValueConverter
    {
        #region IMultiValueConverter Members

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null array or fewer than two values collapses the element, and any values after
            // the second are ignored.
            if (values != null && values.Length > 1)
            {
                var comment = values[0] == null ? null : values[0].ToString();
                var type = values[1] == null ? null : values[1].ToString();

                // Non-null values are compared by their ToString text, so a comment "" with a type
                // "x" gives Visible, while null and "" give Collapsed.
                if (string.IsNullOrEmpty(comment) &&
                    string.IsNullOrEmpty(type))
                {
                    return Visibility.Collapsed;
                }
                return Visibility.Visible;
            }
            return Visibility.Collapsed;
        }

        /// <summary>
        /// Conversion is one-way, and a two-way binding receives null back.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }

        #endregion
    }
}
