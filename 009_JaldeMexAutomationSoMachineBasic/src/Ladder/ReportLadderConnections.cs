/*
 * Lookless connections control whose static constructor keys its default style to this type, so
 * its look comes from that theme style.
 */
using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonControls.Ladder
{
  public class ReportLadderConnections : Control
  {
    static ReportLadderConnections()
    {
      DefaultStyleKeyProperty.OverrideMetadata(typeof(ReportLadderConnections), new FrameworkPropertyMetadata(typeof(ReportLadderConnections)));
    }
  }
}
