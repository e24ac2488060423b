using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Controls.StartPage.Converters
{
    /// <summary>
    /// Converter used to determine the color of registration information label
    /// </summary>
    public class RegistrationExpiredColorConverter : IValueConverter
    {
        /// <summary>
        /// Convert function that uses the registration expired value to return the appropriate color (orange if registration has expired, green otherwise)
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only a bool is mapped. Null or any other value returns Binding.DoNothing, so the
            // target keeps its current brush instead of being cleared.
            if (value is bool)
            {
                // true means the registration has expired. A new brush is built on every
                // conversion, so no instance is shared between targets.
                if ((bool)value)
                {
                    //orange color to write registration is expired (#E47F00)
                    return new SolidColorBrush(Color.FromArgb(255, 228, 127, 0));
                }
                //green color to write registration is ok (#4FA600)
                return new SolidColorBrush(Color.FromArgb(255, 79, 166, 0));
            }
            return Binding.DoNothing;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
