/*
 * Enables a tab item whenever the bound value is non-null, for example an object that has been
 * loaded, and disables it for null.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Controls.StartPage.Converters
{
    /// <summary>
    /// A converter for the IsEnabled property of a TabItem
    /// </summary>
    class TabItemEnabledConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter,
            CultureInfo culture)
        {
            return (value != null);
        }

        public object ConvertBack(object value, Type targetType, object parameter,
            CultureInfo culture)
        {
            // Nothing is written back to the source.
            return null;
        }

        #endregion
    }
}
