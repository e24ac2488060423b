using System;
using System.Windows;
using System.Windows.Data;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Controls.StartPage.Converters
{
	/// <summary>
	/// Visible when the system is Alpha and neither Beta nor Gamma, otherwise Collapsed.
	/// </summary>
	[ValueConversion(typeof(bool[]), typeof(Visibility))]
	public class MultiAlphaAndNotBetaAndNotGammaToVisibilityConverter : IMultiValueConverter
	{
		/// <summary>
		/// Needs three bool values, in the order Alpha, Beta, Gamma; a null array, fewer values or
		/// any non-bool value gives Collapsed.
		/// </summary>
		public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			if (values != null && values.Length > 2 && values[0] as bool? != null && values[1] as bool? != null && values[2] as bool? != null)
			{
				bool isAlpha = (bool?)values[0] == true;
				bool isBeta = (bool?)values[1] == true;
				bool isGamma = (bool?)values[2] == true;

				// Only Alpha alone is Visible; Beta or Gamma set as well hides the item.
				if (isAlpha && !isBeta && !isGamma)
				{
					return Visibility.Visible;
				}
				return Visibility.Collapsed;
			}
			return Visibility.Collapsed;
		}
		
		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
