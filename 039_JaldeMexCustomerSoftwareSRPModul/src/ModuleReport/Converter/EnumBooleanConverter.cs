using System;
using System.Windows.Data;


namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleReport.Converter
{
    /// <summary>
    /// Binds a group of option buttons to one enum property. Each button passes the name of its
    /// member as the ConverterParameter.
    /// </summary>
    public class EnumBooleanConverter : IValueConverter
    {
        #region IValueConverter Membres

        /// <summary>
        /// Returns true only when the bound value equals the enum member named by the parameter.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string parameterString = parameter as string;
            // Without a string parameter there is no member to compare against, so the binding
            // gets UnsetValue.
            if (parameterString == null)
                return System.Windows.DependencyProperty.UnsetValue;

            // A value outside the enum's defined members, such as an undefined numeric value or an
            // unnamed flag combination, yields UnsetValue.
            if (Enum.IsDefined(value.GetType(), value) == false)
                return System.Windows.DependencyProperty.UnsetValue;

            // The parameter is parsed against the value's own enum type, so the comparison in the
            // next line compares like with like.
            object parameterValue = Enum.Parse(value.GetType(), parameterString);

            return parameterValue.Equals(value);
        }

        /// <summary>
        /// A checked button writes back its own member. A cleared button writes back nothing, and a
        /// missing parameter writes back the enum's zero value.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string parameterString = parameter as string;
            bool boolvalue = (bool)value;
            object result;
            if (boolvalue == false)
                return Binding.DoNothing;
            if (parameterString == null)
            {
                try
                {
                    // Enum.Parse accepts the digit string "0" even when no member has that value.
                    // It throws if targetType is not an enum, and that case becomes UnsetValue.
                    result = Enum.Parse(targetType, "0"); 
                } 
                catch (Exception) 
                {                   
                    result =  System.Windows.DependencyProperty.UnsetValue;
                }
            }
            else
            {    
                return Enum.Parse(targetType, parameterString); 
            }
            return result;
        }

        #endregion
    }
}
