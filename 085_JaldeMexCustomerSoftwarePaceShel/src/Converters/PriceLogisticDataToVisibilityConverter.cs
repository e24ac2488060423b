using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Threading;
using JaldeMex.CustomerSoftware.IdqsFoundations.Pricing;
using SEProductSheetResource = JaldeMex.CustomerSoftware.Pace.ShellBusinessToolkit.ProductSheet.Resources.ProductSheetResource;

namespace JaldeMex.CustomerSoftware.Pace.ShellBusinessToolkit.ProductSheet.Converters
{
    /// <summary>
    /// Hides the element only when the price mode is None and the bool is false; any other input
    /// leaves it visible.
    /// </summary>
    [ValueConversion(typeof(bool), typeof(Visibility))]
    public class PriceLogisticDataToVisibilityConverter : IMultiValueConverter
    {
        #region Public methods
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "3#")]
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            Visibility result = Visibility.Visible;
            // Both the count and the types must match exactly; otherwise the element stays
            // visible.
            if (values.Count() == 2 && values[0] is PriceMode && values[1] is bool)
            {
                var priceMode = (PriceMode)values[0];
                var isEmpty = (bool)values[1];
                if (priceMode == PriceMode.None && !isEmpty)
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
