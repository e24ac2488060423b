using System;
using System.Windows;
using System.Windows.Data;
using JaldeMex.CustomerSoftware.SRP.Report;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleReport.Converter
{
  /// <summary>
  /// Converter to get the status icon depending on the report status
  /// </summary>
  public class StatusToBrushConverter : IValueConverter
  {
    /// <summary>
    /// <see cref="IValueConverter.Convert"/>
    /// </summary>
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      try
      {   
        // TryFindResource returns null for a missing key rather than throwing.
        if (value == null)
        {
          return Application.Current.TryFindResource("SEShape_StatusBallWhite");
        }

        // A value that is not a ReportGenerationStatus throws here and falls to the catch.
        var status = (ReportGenerationStatus) value;

        switch (status)
        {
          case ReportGenerationStatus.InProgress:
            return Application.Current.TryFindResource("SEShape_StatusBallYellow");

          case ReportGenerationStatus.Error:
            return Application.Current.TryFindResource("SEShape_StatusColorL_Warning");


          // Running, Warning, null and unlisted statuses all share the white ball.
          case ReportGenerationStatus.Running:
	          return Application.Current.TryFindResource("SEShape_StatusBallWhite");
          
          case ReportGenerationStatus.Success:
            return Application.Current.TryFindResource("SEShape_StatusColorL_Check");
          
          case ReportGenerationStatus.Warning:
            return Application.Current.TryFindResource("SEShape_StatusBallWhite");

          default:
			  return Application.Current.TryFindResource("SEShape_StatusBallWhite");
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
