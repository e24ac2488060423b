/*
 * Lookless end-for-or-conditions control; its static constructor keys the default style to this
 * type, so the theme style supplies all of its look.
 */
using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonControls.Ladder
{
  public class ReportLadderEndforOrConditions : Control
  {
    static ReportLadderEndforOrConditions()
    {
      DefaultStyleKeyProperty.OverrideMetadata(typeof(ReportLadderEndforOrConditions), new FrameworkPropertyMetadata(typeof(ReportLadderEndforOrConditions)));
    }
  }
}
