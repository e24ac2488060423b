/*
 * Turns two bound booleans into a Visibility for a multi-binding. The element is visible when the
 * first value is true or the second is false, and collapsed in every other case, including when
 * fewer than two values arrive.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Controls.StartPage.Converters
{
    [ValueConversion(typeof(bool[]), typeof(Visibility))]
    public class MultiAlphaOrNotBetaToVisibilityConverter : IMultiValueConverter
    {
        #region IMultiValueConverter Members

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values != null && values.Length > 1)
            {
                // Both values must be boxed booleans. An unset or non-boolean value collapses the
                // element. For example, (false, true) gives Collapsed, while (false, false) and
                // (true, true) give Visible.
                if ((values[0] as bool?).HasValue && (values[1] as bool?).HasValue)
                {
                    bool isAlpha = ((bool?)values[0]).HasValue && ((bool?)values[0]).Value;
                    bool isBeta = ((bool?)values[1]).HasValue && ((bool?)values[1]).Value;

                    if (isAlpha || !isBeta)
                    {
                        return Visibility.Visible;
                    }
                    return Visibility.Collapsed;
                }
            }
            return Visibility.Collapsed;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // This converter only works one way.
            throw new NotSupportedException();
        }

        #endregion
    }
}
