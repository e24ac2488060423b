namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.Common.Tools
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;
    using System.ComponentModel;

    using STP = JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using IEC = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

    public class InputModeToBoolCoherenceConverter : IMultiValueConverter
    {
        #region IMultiValueConverter Membres

        /// <summary>
        /// Convert input mode to boolean for coherence (isConnected, isRequired)
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                if (DesignerProperties.GetIsInDesignMode(new DependencyObject()))
                    return Binding.DoNothing;

                // A non-string parameter makes this cast throw, which ends in DoNothing; null
                // gives no inversion.
                string specialCase = (string)parameter;
                bool invert = (specialCase == "Not");

                //security check
                if (values.Length < 2)
                    return !invert;
                else if (!(values[0] is IEC::Lighting || values[0] is IEC::AsynchronousMotor))
                    return !invert;
                else if (values[1] == null || !(values[1] is InputMode))
                    return !invert;

                InputMode mode = (InputMode)values[1];

                if (invert)
                    return !InputAlgo.InputModeAndStatusToBool(mode);

                return InputAlgo.InputModeAndStatusToBool(mode);
            }
            catch (Exception)
            {
                return Binding.DoNothing;
            }
        }

        /// <summary>
        /// One-way only: nothing is written back to the sources.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return new object[] { Binding.DoNothing };
        }

        #endregion
    }
}
