using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace JaldeMex.CustomerSoftware.Pace.ShellBusinessToolkit.ProductSheet.Converters
{
    [ValueConversion(typeof(bool), typeof(Visibility))]
    public class BoolStringToVisibilityConverter : IMultiValueConverter
    {
        #region Public methods
        /// <summary>
        /// Two-value form: visible only when values[0] is true and the text is non-empty.
        /// Three-value form: visible when values[0] is true and either text is non-empty.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            Visibility result = Visibility.Visible;
            if (values.Count() == 2 && values[0] is bool)
            {
                var isEmpty = (bool)values[0];
                var text = values[1] as string;
                if (!isEmpty || string.IsNullOrEmpty(text))
                {
                    result = Visibility.Collapsed;
                }
            }
            else if (values.Count() == 3 && values[0] is bool)
            {
                bool isEmpty = (bool)values[0];
                string firstText = values[1] as string;
                string secondText = values[2] as string;
                // && binds tighter than ||, so this reads as !isEmpty || (both texts empty).
                if (!isEmpty || string.IsNullOrEmpty(firstText) && string.IsNullOrEmpty(secondText))
                {
                    result = Visibility.Collapsed;
                }
            }
            return result;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
