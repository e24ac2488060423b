namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.Common.Tools
{
    using System;
    using System.Windows;
    using System.Windows.Data;
    using System.ComponentModel;
    using System.Windows.Media;

    using IEC = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

    /// <summary>
    /// Colours a field by its input mode: the parameter brush (light green by default) when the
    /// mode maps to true, white otherwise.
    /// </summary>
    public class InputModeToBackgroundConverter : IValueConverter
    {

        #region IValueConverter Membre

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                 // In the designer there is no real data to convert, so the binding is left
                 // untouched.
                 if (DesignerProperties.GetIsInDesignMode(new DependencyObject()))
                             return Binding.DoNothing;

                Object answerTrue = Brushes.LightGreen;
                Object answerFalse = Brushes.White;
                if (parameter is string)
                {
                    string param = parameter as string;
                    BrushConverter converter = new BrushConverter();
                    // A string parameter overrides the default true brush, e.g. "Yellow" or
                    // "#FFFFE0"; a malformed string throws and falls to the catch.
                    answerTrue = converter.ConvertFromString(param);
                }

                InputMode mode = (InputMode)value;

                //return if input is connected or not
                if (InputAlgo.InputModeAndStatusToBool(mode))
                    return answerTrue;

                return answerFalse;
            }
            catch (Exception)
            {
                // A null or non-InputMode value makes the cast throw, so the binding keeps its
                // current brush instead of failing.
                return Binding.DoNothing;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // One-way only: brushes never write back to the input mode.
            return Binding.DoNothing;
        }

        #endregion
    }
}
