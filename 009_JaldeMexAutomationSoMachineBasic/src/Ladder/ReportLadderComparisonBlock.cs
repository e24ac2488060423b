/*
 * Lookless comparison-block control; the static constructor keys its default style to this type,
 * so the theme style supplies its look.
 */
using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonControls.Ladder
{
  public class ReportLadderComparisonBlock : Control
  {
    static ReportLadderComparisonBlock()
    {
      DefaultStyleKeyProperty.OverrideMetadata(typeof(ReportLadderComparisonBlock), new FrameworkPropertyMetadata(typeof(ReportLadderComparisonBlock)));
    }
  }
}
