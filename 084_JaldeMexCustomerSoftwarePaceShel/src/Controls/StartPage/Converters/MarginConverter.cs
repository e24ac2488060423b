/*
 * Turns a numeric input into a smaller margin value by subtracting the binding parameter, or 15
 * when the parameter does not apply, with 15 as the floor result.
 */
namespace JaldeMex.CustomerSoftware.Pace.Shell.Controls.StartPage.Converters
{
  using System;
  using System.Globalization;
  using System.Windows.Data;

  /// <summary>
  /// This class converts the margin property of items grid.
  /// </summary>
  public class MarginConverter : IValueConverter
  {
    #region IValueConverter
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      var thickness = value as Double?;
      double difference;

      // The parameter is parsed from its string form, and one that cannot be parsed is treated as
      // absent.
      if (parameter != null && double.TryParse(parameter.ToString(), out difference))
      { // if parameter is provided
        if (thickness != null && thickness > difference)
        {
          return thickness - difference;
        }
      }

      // For example, a value of 10 with parameter "12" fails the first test and, not exceeding 15,
      // gives 15; a value of 20 with no parameter gives 5.
      if (thickness != null && thickness > 15)
      {
        return thickness - 15;
      }

      return 15;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      return null;
    }
    #endregion
  }
}
