using System;
using System.Linq;
using System.Windows.Data;
using System.Windows;

using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults;
using JaldeMex.CustomerSoftware.Kernel.Notifying;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.Common.Tools
{
    /// <summary>
    /// Expects the displayed value first and its DoubleElectricalProperty second.
    /// </summary>
    public class IrxInFactorDisplayConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (values.Count() == 2 && values[1] != null)
            {
                if (values[1] is DoubleElectricalProperty)
                {
                    CircuitBreakerDisplayResult displayResult = (values[1] as DoubleElectricalProperty).OwnerObject as CircuitBreakerDisplayResult;
                    if (displayResult != null)
                    {
                        // Only the short-time key takes IsdFactor and only the long-time key takes
                        // IrFactor; an empty factor leaves the text without brackets.
                        if ((values[1] as DoubleElectricalProperty).Key == "ES.DPS.CB.ICr" && !string.IsNullOrEmpty(displayResult.IsdFactor))
                        {
                            // values[0] is joined as text, so a null first value gives just the
                            // bracketed factor.
                            return values[0] + " (" + displayResult.IsdFactor + ")";
                        }
                        else if ((values[1] as DoubleElectricalProperty).Key == "ES.DPS.CB.ILr" && !string.IsNullOrEmpty(displayResult.IrFactor))
                        {
                            return values[0] + " (" + displayResult.IrFactor + ")";
                        }
                    }
                }
            }
            // Falls through to the first value unchanged when there are not exactly two values,
            // the second is null or not a DoubleElectricalProperty, its owner is not a
            // CircuitBreakerDisplayResult, or the key has no factor.
            return values[0];
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // One-way only: the bracketed text cannot be parsed back.
            throw new NotSupportedException();
        }

    }
}
