namespace JaldeMex.CustomerSoftware.SRP.XamlSplashScreen
{
    using System.Globalization;
    using System.Windows.Data;
    using System;

    public class ValueConverter_Percentage : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Expects a boxed double; any other type makes the cast throw. Convert.ToInt32 rounds
            // half to even, so 42.5 shows "42 %" and 43.5 shows "44 %".
            double item = (double) value;
            return (System.Convert.ToInt32(item, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture) + " %");
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
