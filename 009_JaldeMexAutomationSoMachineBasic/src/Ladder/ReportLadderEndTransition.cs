/*
 * Lookless end-transition control; the static constructor keys the default style to this type, so
 * its whole look comes from that theme style.
 */
using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonControls.Ladder
{
  public class ReportLadderEndTransition : Control
  {
    static ReportLadderEndTransition()
    {
      DefaultStyleKeyProperty.OverrideMetadata(typeof(ReportLadderEndTransition), new FrameworkPropertyMetadata(typeof(ReportLadderEndTransition)));
    }
  }
}
