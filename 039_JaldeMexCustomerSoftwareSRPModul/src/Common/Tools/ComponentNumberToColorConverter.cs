using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Xml.Serialization;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.Common.Tools
{
    public class ComponentNumberToColorConverter : IValueConverter
    {
        #region IValueConverter Membres

        /// <summary>
        /// The parameter selects which layout part is coloured. A missing or unknown parameter
        /// falls back to Foreground.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (DesignerProperties.GetIsInDesignMode(new System.Windows.DependencyObject()))
                return Binding.DoNothing;
            // Non-int input, including null, leaves the target unchanged.
            if (!(value is int))
                return Binding.DoNothing;
            var theLayoutComponent = LayoutComponent.Foreground;
            try
            {
                // A bad cast or parse is swallowed on purpose so the Foreground default holds.
                theLayoutComponent = (LayoutComponent)Enum.Parse(typeof(LayoutComponent), (string)parameter);
            }
            catch
            { }
            switch (theLayoutComponent)
            {
                case LayoutComponent.Foreground:
                    // Foreground takes the accent colour only for 0 and is white otherwise.
                    // Background takes its colour only for 1. So when the value is 1, a white
                    // foreground sits on the green background.
                    if ((int)value == 0)
                        return Application.Current.Resources["SEColor_LadyFernGreen"];
                    else
                        return "White";
                case LayoutComponent.Background:
                    if ((int)value == 1)
                        return Application.Current.Resources["SEColor_SeedingGreen"];
                    else
                        return "White";
                // Reached only for enum members other than Foreground and Background.
                default:
                    return Application.Current.Resources["SEColor_LadyFernGreen"];
            }
        }
        
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // No ConvertBack required.
            return Binding.DoNothing;
        }

        #endregion
    }
    
}
