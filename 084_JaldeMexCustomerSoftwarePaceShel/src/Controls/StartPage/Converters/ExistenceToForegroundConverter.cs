using System;
using System.Globalization;
using System.Windows.Data;
using System.IO;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Controls.StartPage.Converters
{
    /// <summary>
    /// Returns colour strings, which WPF converts to a brush for Foreground.
    /// </summary>
    [ValueConversion(typeof(FileSystemInfo), typeof(String))]
    public class ExistenceToForegroundConverter : IValueConverter
    {
        public Object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
            FileSystemInfo fileSystemInfo = value as FileSystemInfo;
            if (fileSystemInfo != null)
            {
                // FileSystemInfo caches its state, so without Refresh a file deleted after the
                // object was created would still report Exists and stay bright.
                fileSystemInfo.Refresh();
            }
            if (fileSystemInfo != null && fileSystemInfo.Exists)
            {
                return "#FFFFFFFF";
            }
            else
            {
                // Null, non-file values and missing paths all fall here and get the grey colour.
                return "#787878";
            }
        }

        public Object ConvertBack(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
