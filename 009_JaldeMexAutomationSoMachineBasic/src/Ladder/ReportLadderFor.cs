/*
 * Lookless for-loop control; the static constructor keys its default style to this type, so the
 * theme style supplies its look.
 */
using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonControls.Ladder
{
  public class ReportLadderFor : Control
  {
    static ReportLadderFor()
    {
      DefaultStyleKeyProperty.OverrideMetadata(typeof(ReportLadderFor), new FrameworkPropertyMetadata(typeof(ReportLadderFor)));
    }
  }
}
