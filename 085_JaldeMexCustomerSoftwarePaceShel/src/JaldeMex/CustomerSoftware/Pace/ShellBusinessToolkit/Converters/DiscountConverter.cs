using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows.Data;
using JaldeMex.CustomerSoftware.IdqsFoundations.Pricing;

namespace JaldeMex.CustomerSoftware.Pace.ShellBusinessToolkit.Converters
{
    /// <summary>
    /// Formats a discount ratio; 0.125 gives "12.50%" as Percent and "125.00/1000" otherwise.
    /// </summary>
    public class DiscountConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if ((values == null) || (values.Length < 2)) return string.Empty;

            double m;
            // Parsing uses the current culture, so a value whose string form fails to parse yields
            // an empty string.
            if (values[0] != null && double.TryParse(values[0].ToString(), out m))
            {
                var discountFormat = DiscountFormat.Percent;
                try
                {
                    // A null values[1] becomes an empty string, which Enum.Parse rejects with
                    // ArgumentException.
                    discountFormat = (DiscountFormat) Enum.Parse(typeof (DiscountFormat), System.Convert.ToString(values[1]));
                }
                catch (ArgumentException)
                {
                    // wrong input format, use Percent as default
                }

                if (discountFormat == DiscountFormat.Percent)
                {
                    double percent = m * 100d;
                    return string.Format(CultureInfo.CurrentCulture, "{0:0.00}", percent) + "%";
                }
                
                // PerThousand
                double perthousand = m * 1000d;
                return string.Format(CultureInfo.CurrentCulture, "{0:0.00}", perthousand) + "/1000";
            }
            return string.Empty;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // Returns the formatted text unchanged; it is not parsed back into a number.
            return new[] {value};
        }
    }
}
