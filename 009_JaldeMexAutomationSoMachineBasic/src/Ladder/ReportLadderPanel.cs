/*
 * Ladder panel control with two dependency properties that hold the visibility of a top arrow and
 * a bottom arrow. The static constructor keys its default style to this type, so the theme style
 * supplies its visual tree.
 */
using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonControls.Ladder
{
  public class ReportLadderPanel : Control
  {
    /// <summary>
    /// Both arrow properties default to Collapsed, so each arrow stays hidden until it is set to
    /// Visible.
    /// </summary>
    public static readonly DependencyProperty TopArrowVisibilityProperty =
      DependencyProperty.Register("TopArrowVisibility", typeof(Visibility),
      typeof(ReportLadderPanel), new UIPropertyMetadata(Visibility.Collapsed));

    public static readonly DependencyProperty BottomArrowVisibilityProperty =
      DependencyProperty.Register("BottomArrowVisibility", typeof(Visibility),
      typeof(ReportLadderPanel), new UIPropertyMetadata(Visibility.Collapsed));

    public Visibility TopArrowVisibility
    {
      get { return (Visibility) GetValue(TopArrowVisibilityProperty); }
      set { SetValue(TopArrowVisibilityProperty, value); }
    }

    public Visibility BottomArrowVisibility
    {
      get { return (Visibility) GetValue(BottomArrowVisibilityProperty); }
      set { SetValue(BottomArrowVisibilityProperty, value); }
    }

    static ReportLadderPanel()
    {
      DefaultStyleKeyProperty.OverrideMetadata(typeof(ReportLadderPanel), new FrameworkPropertyMetadata(typeof(ReportLadderPanel)));
    }
  }
}
