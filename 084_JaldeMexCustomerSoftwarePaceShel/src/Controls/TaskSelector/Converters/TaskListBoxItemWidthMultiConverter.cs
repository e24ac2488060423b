using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Controls.TaskSelector.Converters
{
	/// <summary>
	/// MultiValueConverter to calculate list box item width 
	/// (list box width / (number of list box items) - 10 (size of list box padding))
	/// </summary>
    public class TaskListBoxItemWidthMultiConverter : IMultiValueConverter
    {
        #region IMultiValueConverter Members

        /// <summary>
        /// Expects the available width first and the ListBox second; with fewer values or other
        /// types the target keeps its current width.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (values.Count() < 2 || !(values[0] is double) || !(values[1] is ListBox))
            {
                return (Binding.DoNothing);
            }

            var itemWidth = (double)values[0];
            var listBox = (ListBox)values[1];

            if (listBox.Items.Count > 0)
            {
                // Splits the width evenly and subtracts 10 for padding, e.g. 400 wide with 4 items
                // gives 90. An empty list returns DoNothing instead of dividing by zero.
                itemWidth = (itemWidth / listBox.Items.Count) - 10;
                return (itemWidth);
            }
            return (Binding.DoNothing);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }

        #endregion
    }
}
