using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;
using System.ComponentModel;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.Common.Tools
{
    /// <summary>
    /// Converter for the installation reference method
    /// </summary>
    public class InstallationReferenceMethodConverter : IMultiValueConverter
    {
        #region IMultiValueConverter Members

        /// <summary>
        /// Convert the installation reference for the installation method
        /// </summary>
        /// <param name="values">String : reference, string : description</param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns>string value in the form "reference / description"</returns>
        public object Convert(object[] values, Type targetType,
             object parameter, CultureInfo culture)
        {
            // Any exception yields Binding.DoNothing, so the target keeps its current value.
            try
            {
                // In the designer, nothing is bound, so the target value is left as is.
                if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(new DependencyObject()))
                {
                    return Binding.DoNothing;
                }
                if (values.Length < 2)
                {
                    // With fewer than two values, or if either value is not a string, the result
                    // is the boolean true rather than a string.
                    return true;
                }
                if (values[0] == null || !(values[0] is string) || values[1] == null || !(values[1] is string))
                {
                    return true;
                }
                string sReference = values[0].ToString();
                string sDescription = (string)values[1];
                // Example: "A1" and "Multi-core cable" give "A1 / Multi-core cable".
                return sReference + " / " + sDescription;
            }
            catch (Exception)
            {
                return Binding.DoNothing;
            }
        }

        /// <summary>
        /// Not implemented
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetTypes"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object[] ConvertBack(object value, Type[] targetTypes,
             object parameter, CultureInfo culture)
        {
            // Converting back always hands a single DoNothing to the source.
            return new object[] { Binding.DoNothing };
        }

        #endregion
    }
}
