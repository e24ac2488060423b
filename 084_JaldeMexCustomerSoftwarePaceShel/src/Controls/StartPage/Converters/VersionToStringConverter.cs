/*
 * Formats a Version for display, giving an empty string for null or for any value that is not a
 * Version.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Controls.StartPage.Converters
{
    public class VersionToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // Casting null succeeds and yields null, while another type throws
                // InvalidCastException. Version.ToString prints only the defined parts, so new
                // Version(1, 2) gives "1.2".
                Version v = (Version)value;

                return v != null ? v.ToString() : String.Empty;
            }
            catch (InvalidCastException)
            {
                return String.Empty;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
