using System;
using System.Windows;
using System.Windows.Data;
using JaldeMex.CustomerSoftware.SRP.Report;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleReport.Converter
{
  /// <summary>
  /// Converter to display the Animation icon depending on the report status
  /// </summary>
  public class StatusToVisibilityConverter : IValueConverter
  {
    /// <summary>
    /// <see cref="IValueConverter.Convert"/>
    /// </summary>
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      try
      {   
        // A missing status hides the animation.
        if (value == null)
        {
          return Visibility.Collapsed;
        }

        // A value that is not a ReportGenerationStatus throws here and falls to the catch.
        var status = (ReportGenerationStatus) value;

        switch (status)
        {
          case ReportGenerationStatus.InProgress:
            return Visibility.Collapsed;

          case ReportGenerationStatus.Error:
            return Visibility.Collapsed;


          // The animation is the inverse of StatusToIconVisibilityConverter: it is visible only
          // while Running.
          case ReportGenerationStatus.Running:
            return Visibility.Visible;
          
          case ReportGenerationStatus.Success:
            return Visibility.Collapsed; 
          
          case ReportGenerationStatus.Warning:
            return Visibility.Collapsed;

          default:
            return Visibility.Collapsed; 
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
