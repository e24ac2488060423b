/*
 * Walks up from an element to its topmost FrameworkElement ancestor, trying the logical parent
 * first and then the visual parent at each step. Returns null for null input and the element
 * itself when it has no parent.
 */
using System.Windows;
using System.Windows.Media;
namespace JaldeMex.Automation.SoMachineBasic.Common.CommonControls
{
    public static class FrameworkHelper
    {
        public static FrameworkElement GetTopLevelElement(FrameworkElement element)
        {
            if (element == null)
            {
                return null;
            }
            var topElement = element;
            var parentChanged = true;

            while (parentChanged)
            {
                // The walk stops when neither parent is a FrameworkElement, or when the parent
                // equals the current element.
                var parent = LogicalTreeHelper.GetParent(topElement) as FrameworkElement 
                    ?? VisualTreeHelper.GetParent(topElement) as FrameworkElement;
                parentChanged = parent != null && !topElement.Equals(parent);
                if(parentChanged)topElement = parent;
            }
            return topElement;
        }
    }
}
