/*
 * Lookless connector control; its static constructor keys the default style to this type, so the
 * theme style supplies its appearance.
 */
using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonControls.Ladder
{
  public class ReportLadderConnector : Control
  {
    static ReportLadderConnector()
    {
      DefaultStyleKeyProperty.OverrideMetadata(typeof(ReportLadderConnector), new FrameworkPropertyMetadata(typeof(ReportLadderConnector)));
    }
  }
}
