/*
 * Converts a boxed DateTimeOffset into the date part formatted by ToShortDateString, which uses
 * the current thread culture rather than the culture argument; a value of another type gives an
 * empty string.
 */
using System;
using System.Windows.Data;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Controls.StartPage.Converters
{
    /// <summary>
    /// Convert publish date into a short string
    /// </summary>
    public class PublishDateConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                DateTimeOffset datetime;
                // A boxed DateTime or string fails this unboxing with InvalidCastException, which
                // the catch turns into an empty string.
                datetime = (DateTimeOffset) value;
                return  datetime.Date.ToShortDateString();
            }
            catch (InvalidCastException)
            {
                return string.Empty;
            }
        }
        
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Conversion is one-way; any edit flowing back to the source yields null.
            return null;    
        }
    }
}
