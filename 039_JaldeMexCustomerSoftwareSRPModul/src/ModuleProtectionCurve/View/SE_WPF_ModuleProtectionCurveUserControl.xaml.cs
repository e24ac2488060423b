using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.View;
using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleProtectionCurve.View.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Globalization;
using System;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleProtectionCurve.View
{
    /// <summary>
    /// Converts a selectivity icon status into the matching status icon.
    /// </summary>
    public class SeletctivityStateToIconConverter : System.Windows.Data.IValueConverter
    {

		/// <summary>
		/// Icons are cached on first use and shared by all converter instances.
		/// </summary>
		private static object SEShape_StatusColorL_Warning;
		private static object SEShape_StatusColorL_Check;
		private static object SEShape_StatusColorL_Information;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // A non-enum or null value throws here; the catch then returns DoNothing, keeping
                // the current target value.
                SelectivityIconStatusType status = (SelectivityIconStatusType)value;

                switch (status)
                {
                    case SelectivityIconStatusType.Hidden:

                        // Hidden gives null, so no icon is shown.
                        return null;
						
                    case SelectivityIconStatusType.NonApplicable:

                        // FindResource throws if the key is missing; the catch turns that into
                        // DoNothing.
                        if (SEShape_StatusColorL_Information == null) SEShape_StatusColorL_Information = Application.Current.FindResource("SEShape_StatusColorL_Information");
						return SEShape_StatusColorL_Information;
						
                    case SelectivityIconStatusType.None:

                        if (SEShape_StatusColorL_Warning == null) SEShape_StatusColorL_Warning = Application.Current.FindResource("SEShape_StatusColorL_Warning");
						return SEShape_StatusColorL_Warning;
						
                    case SelectivityIconStatusType.Total:

                        if (SEShape_StatusColorL_Check == null) SEShape_StatusColorL_Check = Application.Current.FindResource("SEShape_StatusColorL_Check");
						return SEShape_StatusColorL_Check;
						
                    
					// Unlisted values look up the warning icon each time without using the cache.
					default:

						return Application.Current.FindResource("SEShape_StatusColorL_Warning");
                }
            }
            catch (Exception)
            {
                return System.Windows.Data.Binding.DoNothing;
            }
        }

        /// <summary>
        /// One-way use only; the returned object is not a status.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return new object();
        }
    }
}
