/*
 * Lookless contact-or-coil control; its static constructor keys the default style to this type, so
 * the theme style supplies its look.
 */
using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonControls.Ladder
{
  public class ReportLadderContactOrCoil : Control
  {
    static ReportLadderContactOrCoil()
    {
      DefaultStyleKeyProperty.OverrideMetadata(typeof(ReportLadderContactOrCoil), new FrameworkPropertyMetadata(typeof(ReportLadderContactOrCoil)));
    }
  }
}
