using System.Windows;
using System.Windows.Controls;
using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.Common.Tools;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.Common.Controls
{
    /// <summary>
    /// Combo box that writes the chosen item back to the electrical property behind its DataContext
    /// instead of relying on a two-way binding.
    /// </summary>
    public class ElectricalPropertyComboBox : ComboBox
    {
        public ElectricalPropertyComboBox()
            : base()
        {
            this.Loaded += new RoutedEventHandler(ElectricalPropertyComboBox_Loaded);
        }
        void ElectricalPropertyComboBox_Loaded(object sender, RoutedEventArgs e)
        {
            // Subscribing only once the control is loaded skips selection changes raised while the
            // initial items and value are set. A second Loaded event would add the handler again.
            this.SelectionChanged += new SelectionChangedEventHandler(ElectricalPropertyComboBox_SelectionChanged);
        }
        void ElectricalPropertyComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A change needs both an added and a removed item. The first selection from an empty
            // state, or a cleared selection, is not written back.
            if ((e.AddedItems.Count > 0) && (e.RemovedItems.Count > 0))
            {
                ElectricalPropertyUpdater.UpdateComboBoxControlDataContext(this, (e.AddedItems[0]));
            }
            // Marked handled so the routed event does not reach parent selectors.
            e.Handled = true;
        }
    }
}
