using System;
using System.Globalization;
using System.IO;
using System.Windows.Data;
using NCoverExclusions;

namespace JaldeMex.CustomerSoftware.Pace.QuestionFormsGui.Converters
{
	[ValueConversion(typeof(FileInfo), typeof(bool))]
	[CoverageExclude]
	public class PathToBooleanConverter : IValueConverter
	{
		/// <summary>
		/// Returns true only for a non-null FileInfo whose file exists when the binding is
		/// evaluated; the result does not update if the file appears later.
		/// </summary>
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			bool isFileExists = false;

			var fileInfo = value as FileInfo;
			if (fileInfo != null)
			{
				isFileExists = File.Exists(fileInfo.FullName);
			}

			return isFileExists;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// One-way only; null is returned for any value.
			return null;
		}
	}
}
