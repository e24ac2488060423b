/*
 * One-way converter that yields true for any non-null bound value and false for null; ConvertBack
 * returns null for any input.
 */
using System;
using System.Windows.Data;

namespace JaldeMex.CustomerSoftware.SRP.CSEnvironment.Module.ModuleHeader.View.Tools
{
    public class UndoButtonEnableConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            
            return value != null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }

        #endregion
    }
}
