using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Threading;
using JaldeMex.CustomerSoftware.IdqsFoundations.Configuration;
using JaldeMex.CustomerSoftware.IdqsFoundations.Pricing;
using SEProductSheetResource = JaldeMex.CustomerSoftware.Pace.ShellBusinessToolkit.ProductSheet.Resources.ProductSheetResource;

namespace JaldeMex.CustomerSoftware.Pace.ShellBusinessToolkit.ProductSheet.Converters
{
    /// <summary>
    /// Collapses only for PriceMode.None; any other value, null or a non-PriceMode input leaves the
    /// element visible.
    /// </summary>
    [ValueConversion(typeof(PriceMode), typeof(Visibility))]
    public class PriceModeNoneToVisibilityConverter : IValueConverter
    {
        #region Public methods
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Visibility result = Visibility.Visible;
            if (value is PriceMode)
            {
                var priceMode = (PriceMode)value;
                if (priceMode == PriceMode.None) result = Visibility.Collapsed;
            }
            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // One-way only; binding this converter TwoWay throws when the target changes.
            throw new NotImplementedException();
        }
        #endregion
    }
}
