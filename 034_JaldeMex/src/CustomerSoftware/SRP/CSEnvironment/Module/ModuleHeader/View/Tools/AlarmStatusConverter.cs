/*
 * Multi-value WPF converter that picks the visibility of one of two alarm elements from two
 * boolean flags; the converter parameter says which element is asking. The element bound with
 * parameter "0" and the other element always get opposite visibility, so for any two boolean
 * inputs exactly one of them shows.
 */
using System;
using System.Text;
using System.Windows.Data;
using System.Windows.Controls;
using System.Windows;
using System.ComponentModel;

namespace JaldeMex.CustomerSoftware.SRP.CSEnvironment.Module.ModuleHeader.View.Tools
{
    public class AlarmStatusConverter : IMultiValueConverter
    {
        object IMultiValueConverter.Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // In the designer no value is produced, so the target keeps its design-time value.
            if (DesignerProperties.GetIsInDesignMode(new DependencyObject()))
                    {
                        return Binding.DoNothing;
                    }

            // With fewer than two bound values the result is a bool true, not a Visibility.
            if (values.Length < 2)
            {
                return true;
            }
            else
            {
                // Both values must be booleans; otherwise Binding.DoNothing leaves the target
                // unchanged.
                if ((values[0] is Boolean) && (values[1] is Boolean))
                {
                    if ((bool)values[0] == false)
                    {
                        // Parameter "0" marks the element shown when there is no alarm or several
                        // alarms; any other parameter, including null, gets the opposite
                        // visibility.
                        if ((string)parameter == "0")
                        {
                            return Visibility.Visible;
                        }
                        else
                        {
                            return Visibility.Collapsed;
                        }
                    }

                    else // values[0] = true  ==> one alarm
                    {
                        if ((bool)values[1]) //more than 1 alarm
                        {
                            if ((string)parameter == "0")
                            {
                                return Visibility.Visible;
                            }
                            else
                            {
                                return Visibility.Collapsed;
                            }

                        }
                        else // only 1 alarm
                        {
                            // Trace: values {true, false} with parameter "0" gives Collapsed, and
                            // with "1" gives Visible; this is the only case where the non-"0"
                            // element shows.
                            if ((string)parameter == "0")
                            {
                                return Visibility.Collapsed;
                            }
                            else
                            {
                                return Visibility.Visible;
                            }

                        }
                    }
                }
                else
                {
                    return Binding.DoNothing;
                }
            }
        }

        /// <summary>
        /// The binding is one way only, so null is returned for any value pushed back.
        /// </summary>
        object[] IMultiValueConverter.ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
