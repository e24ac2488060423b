using System;
using System.Globalization;
using System.Windows.Data;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleCableMoiWizard.View.Tools
{
    public class UnityConverter : IMultiValueConverter
    {

        #region IMultiValueConverter Members

        /// <summary>
        /// values[0] must be an MksaUnit and values[1] a string or null; any other value or too few
        /// entries leaves the target unchanged.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            MksaUnit unit;
            string name;
            try
            {
                unit = (MksaUnit)values[0];
                name = (string)values[1];
            }
            catch
            {
                return System.Windows.Data.Binding.DoNothing;
            }

            // With no unit the label is empty; otherwise the name is shown in parentheses, e.g.
            // "V" becomes "(V)".
            if (unit == MksaUnit.NotSet)
            {
                return String.Empty;
            }
            else
                return "(" + name + ")";
        }

        /// <summary>
        /// Only one-way use is intended; converting back changes nothing.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return new object[] { System.Windows.Data.Binding.DoNothing };
        }

        #endregion

    }
}
