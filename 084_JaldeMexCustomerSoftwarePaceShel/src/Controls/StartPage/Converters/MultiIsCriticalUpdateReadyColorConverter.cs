using System;
using System.Linq;
using System.Windows.Data;
using System.Windows.Media;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Controls.StartPage.Converters
{
	/// <summary>
	/// Usefull to indicates the color of background when an update is ready.
	/// GreenBackground => Update is Optional.
	/// OrangeBackground => Update is Critical and Pending.
	/// </summary>
	public class MultiIsCriticalUpdateReadyColorConverter : IMultiValueConverter
	{

		/// <summary>
		/// Orange needs both values true; any other pair, too few values or non-bool input falls
		/// back to the green brush. A new brush is built on every call.
		/// </summary>
		public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			if (values.Count() > 1 && values[0] is bool && values[1] is bool)
			{
				if (((bool)values[0]) && ((bool)values[1]))
				{
					return new SolidColorBrush(Color.FromArgb(255, 0xE4, 0x7F, 0x00));
				}
				return new SolidColorBrush(Color.FromArgb(255, 0x4F, 0xA6, 0x00));
			}
			return new SolidColorBrush(Color.FromArgb(255, 0x4F, 0xA6, 0x00));
		}

		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
