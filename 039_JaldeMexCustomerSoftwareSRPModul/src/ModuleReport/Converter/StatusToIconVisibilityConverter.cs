using System;
using System.Windows;
using System.Windows.Data;
using JaldeMex.CustomerSoftware.SRP.Report;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleReport.Converter
{
  /// <summary>
  /// Converter to display the download icon depending on the report status
  /// </summary>
  public class StatusToIconVisibilityConverter : IValueConverter
  {
    /// <summary>
    /// <see cref="IValueConverter.Convert"/>
    /// </summary>
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      try
      {   
        // A missing status still shows the download icon.
        if (value == null)
        {
          return Visibility.Visible;
        }

        // A value that is not a ReportGenerationStatus throws here and falls to the catch.
        var status = (ReportGenerationStatus) value;

        switch (status)
        {
          case ReportGenerationStatus.InProgress:
            return Visibility.Visible;

          case ReportGenerationStatus.Error:
            return Visibility.Visible;


          // Only Running hides the icon; every other status, including unlisted ones, shows it.
          case ReportGenerationStatus.Running:
            return Visibility.Collapsed;
          
          case ReportGenerationStatus.Success:
            return Visibility.Visible; 
          
          case ReportGenerationStatus.Warning:
            return Visibility.Visible;

          default:
            return Visibility.Visible; 
        }
        
      }
      catch (Exception)
      {
        return Binding.DoNothing;
      }
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      return Binding.DoNothing;
    }
  }
}
