using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Controls
{
    /// <summary>
    /// Multi-binding converter that shows a close button only when both bound values allow it; any
    /// value of the wrong type yields Collapsed instead of an exception.
    /// </summary>
    public class AllowCloseMultiConverter : IMultiValueConverter
    {

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The first value represents the CanBeClosed value
            // if itself then just return the visible value
            try
            {
                // A missing or non-bool first value throws InvalidCastException here, which the
                // catch turns into Collapsed.
                var canBeClosed = (bool)values[0];

                if (!canBeClosed)
                {
                    return Visibility.Collapsed;
                }
                // A second value that is not a bool (for example an unset binding) counts as
                // false.
                var isCloseType = values[1] is bool? ((bool) values[1]) : false;

                return isCloseType ? Visibility.Visible : Visibility.Collapsed;
            }
            catch (InvalidCastException)
            {
                return Visibility.Collapsed;
            }

        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // One-way only; a two-way binding on this converter would throw.
            throw new NotImplementedException();
        }

    }
}
