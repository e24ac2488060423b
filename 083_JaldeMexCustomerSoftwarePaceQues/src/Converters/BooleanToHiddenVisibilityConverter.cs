using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;

namespace JaldeMex.CustomerSoftware.Pace.QuestionFormsGui.Converters
{
    /// <summary>
    /// This class allows you to convert a Boolean value to a 
    /// Visibility enumeration value: Visibility.Visible when the
    /// value is true, Visibility.Hidden otherwise.
    /// </summary>
   
    [NCoverExclusions.CoverageExclude]
    [ValueConversion(typeof(Boolean), typeof(Visibility))]
    public class BooleanToHiddenVisibilityConverter : IValueConverter
    {
        #region Methods

        /// <summary>
        /// Converts a Boolean value to a Visibility 
        /// enumeration value.
        /// </summary>
        /// <param name="value">The value to convert.</param>
        /// <param name="targetType">The target type.</param>
        /// <param name="parameter">Optional value to parameterize the conversion.</param>
        /// <param name="culture">The culture for the conversion.</param>
        /// <returns>The converted value.</returns>
        public object Convert(
            object value, Type targetType,
            object parameter, CultureInfo culture)
        {
            // Anything that is not a bool, including null, ends as Hidden. The parameter and
            // culture are ignored.
            bool isVisible = false;

            if (value is Boolean)
                isVisible = ((bool)value);
            else if (value is Nullable<bool>)
            {
                Nullable<bool> tmp = (Nullable<bool>)value;
                isVisible = tmp.HasValue ? tmp.Value : false;
            }
            // Hidden, unlike Collapsed, keeps the element's layout space, so the surrounding
            // controls do not shift when it toggles.
            return isVisible ? Visibility.Visible : Visibility.Hidden;
        }

        /// <summary>
        /// Not supported; always returns null.
        /// </summary>
        /// <param name="value">The value to convert.</param>
        /// <param name="targetType">The target type.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>Always null.</returns>
        public object ConvertBack(
                object value, Type targetType,
                object parameter, CultureInfo culture)
        {
            return null;
        }

        #endregion
    }
}
