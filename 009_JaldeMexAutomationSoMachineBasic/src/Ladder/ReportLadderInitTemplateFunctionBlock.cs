/*
 * Lookless init-template function-block control; its static constructor keys the default style to
 * this type, so the matching theme style supplies its look.
 */
using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonControls.Ladder
{
  public class ReportLadderInitTemplateFunctionBlock : Control
  {
    static ReportLadderInitTemplateFunctionBlock()
    {
      DefaultStyleKeyProperty.OverrideMetadata(typeof(ReportLadderInitTemplateFunctionBlock), new FrameworkPropertyMetadata(typeof(ReportLadderInitTemplateFunctionBlock)));
    }
  }
}
