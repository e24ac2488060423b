using System;
using System.Windows.Data;

namespace JaldeMex.CustomerSoftware.SRP.CSEnvironment.Module.ModuleHeader.View.Tools
{
    /// <summary>
    /// Shows the header presenter's landscape flag (SelectedPaperLayout) as a position in its
    /// PaperLayoutList, which holds the landscape text first and the portrait text second: true is
    /// 0 and false is 1. No selection (-1, while the list is refilled) leaves the flag unchanged.
    /// </summary>
    public class PaperLayoutIndexConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return (value is bool && (bool)value) ? 0 : 1;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (!(value is int) || (int)value < 0)
            {
                return Binding.DoNothing;
            }

            return (int)value == 0;
        }
    }
}
