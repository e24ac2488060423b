/*
 * Lookless operation-block control; its static constructor keys the default style to this type, so
 * the theme style supplies its look.
 */
using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonControls.Ladder
{
  public class ReportLadderOperationBlock : Control
  {
    static ReportLadderOperationBlock()
    {
      DefaultStyleKeyProperty.OverrideMetadata(typeof(ReportLadderOperationBlock), new FrameworkPropertyMetadata(typeof(ReportLadderOperationBlock)));
    }
  }
}
