using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonControls.Ladder
{
  public class ReportLadderFunctionBlock : Control
  {
    private Grid _mainGrid;
    private Border _mainGridBorder;
    private ItemsControl _inputsCtrl;
    private ItemsControl _outputsCtrl;
    private ReportLadderProperty _ladderProperty;

    /// <summary>
    /// Both counts default to 1 when the consumer sets nothing.
    /// </summary>
    public static readonly DependencyProperty RowCountProperty =
      DependencyProperty.Register("RowCount", typeof(int),
      typeof(ReportLadderFunctionBlock), new UIPropertyMetadata(1));

    public static readonly DependencyProperty ColumnCountProperty =
      DependencyProperty.Register("ColumnCount", typeof(int),
      typeof(ReportLadderFunctionBlock), new UIPropertyMetadata(1));

    public int RowCount
    {
      get { return (int)GetValue(RowCountProperty); }
      set { SetValue(RowCountProperty, value); }
    }

    public int ColumnCount
    {
      get { return (int)GetValue(ColumnCountProperty); }
      set { SetValue(ColumnCountProperty, value); }
    }

    static ReportLadderFunctionBlock()
    {
      DefaultStyleKeyProperty.OverrideMetadata(typeof(ReportLadderFunctionBlock), new FrameworkPropertyMetadata(typeof(ReportLadderFunctionBlock)));
    }

    public override void OnApplyTemplate()
    {
      base.OnApplyTemplate();
      // FindName returns null when a name is absent, and InitializeFromDataContext dereferences
      // all five parts. The template must therefore define each one with this name and type.
      _mainGrid = Template.FindName("mainGrid", this) as Grid;
      _mainGridBorder = Template.FindName("mainGridBorder", this) as Border;
      _inputsCtrl = Template.FindName("inputsCtrl", this) as ItemsControl;
      _outputsCtrl = Template.FindName("outputsCtrl", this) as ItemsControl;
      _ladderProperty = Template.FindName("PART_LadderProperty", this) as ReportLadderProperty;
      // Runs on every template application, so the adjustments are made on the freshly created
      // template grid.
      InitializeFromDataContext();
    }

    private void InitializeFromDataContext()
    {
      // Here we retrive original RowCount of the function block to be able to add or remove properties if needed
      var originalRowCount = _mainGrid.RowDefinitions.Count;
      // If the function block row count is less than the original function row then hide and reduce the row height of the out of range properties
      if (RowCount < originalRowCount)
      {
        for (var i = RowCount; i < originalRowCount; i++)
        {
          // Surplus rows are collapsed rather than removed, so RowDefinitions.Count still matches
          // the template. For example, 4 template rows with RowCount 2 collapse rows 2 and 3.
          _mainGrid.RowDefinitions[i].MaxHeight = 0;
        }
      }
      // If the function block row count is more than the original function row then add new rows
      else if (RowCount > originalRowCount)
      { 
        for (var i = 0; i < RowCount - originalRowCount; i++)
        {
          // New rows copy the height of row 0, so the template grid needs at least one row. For
          // example, 2 template rows with RowCount 5 add 3 rows.
          _mainGrid.RowDefinitions.Add(new RowDefinition { Height = _mainGrid.RowDefinitions[0].Height });
        }
      }
      // Binding the main grid, inputs and outputs to the new row count
      _mainGridBorder.SetValue(Grid.RowSpanProperty, RowCount);
      _inputsCtrl.SetValue(Grid.RowSpanProperty, RowCount);
      _outputsCtrl.SetValue(Grid.RowSpanProperty, RowCount);
      // Width details and attached arrows width
      var minWidth = GridHelper.LADDER_CELL_WIDTH * ColumnCount;
      _mainGrid.Width = _mainGrid.Width < minWidth ? minWidth : _mainGrid.Width;
      if (_ladderProperty.Width < minWidth)
      {
        _ladderProperty.Width = minWidth;
      }
    }
  }
}
