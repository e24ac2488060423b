using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.View
{
    /// <summary>
    /// Wraps a WPF element used as a control on the curve view.
    /// </summary>
    public abstract class ProtectionControlElement
    {
        public UIElement Element { get; set; }

        protected ProtectionControlElement()
        {
            
        }
        
    }

    public class ProtectionLabelElement : ProtectionControlElement
    {
        /// <summary>
        /// The constructor is protected, so this type is only usable through subclasses.
        /// </summary>
        protected ProtectionLabelElement()
        {
            Element = new Label();
        }
    }
}
