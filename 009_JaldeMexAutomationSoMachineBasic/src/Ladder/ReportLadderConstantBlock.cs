/*
 * Lookless constant-block control; the static constructor keys its default style to this type, so
 * the theme style defines its look.
 */
using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonControls.Ladder
{
  public class ReportLadderConstantBlock : Control
  {
    static ReportLadderConstantBlock()
    {
      DefaultStyleKeyProperty.OverrideMetadata(typeof(ReportLadderConstantBlock), new FrameworkPropertyMetadata(typeof(ReportLadderConstantBlock)));
    }
  }
}
