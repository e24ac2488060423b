/*
 * Chooses the footer-node template when the item is true, and the default template when the item
 * is false or null.
 */
using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonControls.Ladder
{
  public class ReportLadderPropertyAndFooterDataTemplateSelector : DataTemplateSelector
  {
    public DataTemplate DefaultDataTemplate { get; set; }

    public DataTemplate FooterNodeDataTemplate { get; set; }

    public override DataTemplate SelectTemplate(object item, DependencyObject container)
    {
      if (item == null) return DefaultDataTemplate;
      // A non-null item that is not a bool makes this unboxing cast throw InvalidCastException.
      var displayNode = (bool) item;
      if(!displayNode) return DefaultDataTemplate;
      return FooterNodeDataTemplate;
    }
  }
}
