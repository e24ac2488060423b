/*
 * Inverts a Visibility in both binding directions: Visible becomes Collapsed, and Hidden or
 * Collapsed becomes Visible.
 */
namespace JaldeMex.CustomerSoftware.Pace.Shell.Controls.StartPage.Converters
{
  using System;
  using System.Globalization;
  using System.Windows;
  using System.Windows.Data;

  /// <summary>
  /// Convert a visibility to the opposite value.
  /// </summary>
  [ValueConversion(typeof(Visibility), typeof(Visibility))]
  public class VisibilityInverterConverter : IValueConverter
  {
    #region IValueConvert implementation

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      if (value is Visibility)
      {
        var visibility = (Visibility)value;
        if (visibility == Visibility.Visible)
          return Visibility.Collapsed;

        return Visibility.Visible;
      }

      // Any input that is not a Visibility, null included, yields Collapsed.
      return Visibility.Collapsed;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      // The back conversion reuses Convert, so Hidden maps to Visible here as well.
      return this.Convert(value, targetType, parameter, culture);
    }

    #endregion
  }
}
