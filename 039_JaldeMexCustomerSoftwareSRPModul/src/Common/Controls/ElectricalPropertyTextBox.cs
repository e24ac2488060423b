using System.Windows;
using System.Windows.Controls;
using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.Common.Tools;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.Common.Controls
{
    /// <summary>
    /// Text box that writes its text back to the electrical property behind its DataContext when it
    /// loses focus.
    /// </summary>
    public class ElectricalPropertyTextBox : TextBox
    {
        public ElectricalPropertyTextBox()
            : base()
        {
            this.Loaded += new RoutedEventHandler(CustomTextBox_Loaded);
        }

        void CustomTextBox_Loaded(object sender, RoutedEventArgs e)
        {
            // Attached after load, so focus changes during construction are ignored. Each further
            // Loaded event adds another handler.
            this.LostFocus += new RoutedEventHandler(CustomTextBox_LostFocus);
        }

        /// <summary>
        /// Public so callers can commit the text without waiting for focus to leave, for example
        /// before a command runs.
        /// </summary>
        public void UpdateTextBoxBinding()
        {
            ElectricalPropertyUpdater.UpdateTextBoxControlDataContext(this);
        }

        void CustomTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            UpdateTextBoxBinding();
        }
    }
}
