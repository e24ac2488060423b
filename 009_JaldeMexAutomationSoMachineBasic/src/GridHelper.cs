/*
 * Provides RowCount and ColumnCount attached properties that rebuild a Grid's row or column
 * definitions at the fixed ladder cell size whenever the value changes. Targets that are not a
 * Grid and negative values are ignored, so the definitions declared in XAML stay as they are.
 */
using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonControls
{
  public class GridHelper
  {
    /// <summary>
    /// Fixed ladder cell size in device-independent units, used for every generated row height and
    /// column width.
    /// </summary>
    public const double LADDER_CELL_HEIGHT = 68.0;
    public const double LADDER_CELL_WIDTH = 80.0;

    /// <summary>
    /// The default of -1 makes the callback return early, so a grid keeps its own definitions until
    /// a value of 0 or more is set. The callback only runs when the value actually changes.
    /// </summary>
    public static readonly DependencyProperty RowCountProperty =
        DependencyProperty.RegisterAttached("RowCount", typeof(int), typeof(GridHelper),
        new PropertyMetadata(-1, new PropertyChangedCallback(RowCountChanged)));

    public static readonly DependencyProperty ColumnCountProperty =
        DependencyProperty.RegisterAttached("ColumnCount", typeof(int), typeof(GridHelper),
        new PropertyMetadata(-1, new PropertyChangedCallback(ColumnCountChanged)));

    public static void RowCountChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
    {
      if (!(obj is Grid) || (((int)e.NewValue) < 0))
      {
        return;
      }
      var grid = (Grid)obj;
      // Clearing first makes each change replace the definitions instead of appending to them:
      // setting 3 and then 2 leaves 2 rows of 68.
      grid.RowDefinitions.Clear();
      int count = ((int)e.NewValue);

      // Sanity check for rows count if a ladder grid is empty.
      if (count == 0)
      {
        // An empty ladder still gets one 68-high row.
        count = 1;
      }

      for (int i = 0; i < count; i++)
      {
        grid.RowDefinitions.Add(new RowDefinition {Height = new GridLength(LADDER_CELL_HEIGHT)});
      }
    }

    // Flexible method to get RowCount value
    public static int GetRowCount(DependencyObject obj)
    {
      return ((int)obj.GetValue(RowCountProperty));
    }

    // Flexible method to set RowCount value
    public static void SetRowCount(DependencyObject obj, int value)
    {
      obj.SetValue(RowCountProperty, value);
    }

    public static void ColumnCountChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
    {
      if (!(obj is Grid) || (((int)e.NewValue) < 0))
      {
        return;
      }
      var grid = (Grid)obj;
      grid.ColumnDefinitions.Clear();

      // Unlike rows, a count of 0 leaves no column definitions at all.
      for (int i = 0; i < ((int)e.NewValue); i++)
      {
        grid.ColumnDefinitions.Add(new ColumnDefinition {Width = new GridLength(LADDER_CELL_WIDTH)});
      }
    }

    public static int GetColumnCount(DependencyObject obj)
    {
      return ((int)obj.GetValue(ColumnCountProperty));
    }

    public static void SetColumnCount(DependencyObject obj, int value)
    {
      obj.SetValue(ColumnCountProperty, value);
    }
  }
}
