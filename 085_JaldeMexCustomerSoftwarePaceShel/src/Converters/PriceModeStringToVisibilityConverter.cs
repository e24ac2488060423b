using System;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using SEStandardPriceMode = JaldeMex.CustomerSoftware.IdqsFoundations.Pricing.PriceMode;

namespace JaldeMex.CustomerSoftware.Pace.ShellBusinessToolkit.ProductSheet.Converters
{
    /// <summary>
    /// The attribute names bool as source type, but Convert reads a price mode plus one or two
    /// strings from a multi-binding.
    /// </summary>
    [ValueConversion(typeof(bool), typeof(Visibility))]
    public class PriceModeStringToVisibilityConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Visibility returnValue = Visibility.Visible;

            // Two values hide a single price field; three values hide a pair of fields. Any other
            // count, or a first value that is not a price mode, leaves the field visible.
            if (values.Count() == 2
                && values[0] is SEStandardPriceMode)
            {
                var priceMode = (SEStandardPriceMode)values[0];
                var value = values[1] as string;
                if (priceMode == SEStandardPriceMode.None || string.IsNullOrEmpty(value))
                {
                    returnValue = Visibility.Collapsed;
                }
            }
            else if (values.Count() == 3
                && values[0] is SEStandardPriceMode)
            {
                var priceMode = (SEStandardPriceMode)values[0];
                var valueRef = values[1] as string;
                var valueTotal = values[2] as string;
                // With two prices the field stays visible while either price has text; it
                // collapses only when both are null or empty.
                if (priceMode == SEStandardPriceMode.None || (string.IsNullOrEmpty(valueRef) && string.IsNullOrEmpty(valueTotal)))
                {
                    returnValue = Visibility.Collapsed;
                }
            }

            return returnValue;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
