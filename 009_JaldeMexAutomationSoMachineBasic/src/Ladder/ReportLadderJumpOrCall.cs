/*
 * Lookless jump-or-call control; the static constructor keys its default style to this type, so
 * the theme style defines its appearance.
 */
using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonControls.Ladder
{
  public class ReportLadderJumpOrCall : Control
  {
    static ReportLadderJumpOrCall()
    {
      DefaultStyleKeyProperty.OverrideMetadata(typeof(ReportLadderJumpOrCall), new FrameworkPropertyMetadata(typeof(ReportLadderJumpOrCall)));
    }
  }
}
