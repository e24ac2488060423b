using System;
using System.Windows.Data;
using System.Diagnostics.CodeAnalysis;

using JaldeMex.CustomerSoftware.Pace.QuestionForms.Shared;
using JaldeMex.CustomerSoftware.Pace.QuestionFormsGui.Resources;

namespace JaldeMex.CustomerSoftware.Pace.QuestionFormsGui.Converters
{
    [ValueConversion(typeof(Uri), typeof(Uri))]
    [NCoverExclusions.CoverageExclude]
    public class LogoFieldConverter : IValueConverter
    {
        /// <summary>
        /// Returns the logo Uri, or the Uri of the default logo when none is given.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Uri logoFile = value as Uri;
            // Any value that is not a Uri, including null, gives the default logo. A new Logo is
            // built from the resource on each such call.
            if (logoFile == null)
            {
                 logoFile = new Logo { OriginalImage = QuestionFormsResource.DefaultLogo }.Image;
            }
            return logoFile;
        }

        /// <summary>
        /// Not supported; always returns null.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
