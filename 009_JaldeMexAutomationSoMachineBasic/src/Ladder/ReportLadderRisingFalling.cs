using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonControls.Ladder
{
  public class ReportLadderRisingFalling : Control
  {
    static ReportLadderRisingFalling()
    {
      // Uses the theme style keyed on this type for its template.
      DefaultStyleKeyProperty.OverrideMetadata(typeof(ReportLadderRisingFalling), new FrameworkPropertyMetadata(typeof(ReportLadderRisingFalling)));
    }
  }
}
