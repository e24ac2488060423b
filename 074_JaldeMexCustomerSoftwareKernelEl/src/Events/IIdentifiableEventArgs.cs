using System;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Events
{
    /// <summary>
    /// Data of the events raised when an identifiable item is added to or removed from a dictionary.
    /// </summary>
    public class IIdentifiableEventArgs : EventArgs
    {
        private JaldeMex.CustomerSoftware.Kernel.ElectricalResources.IIdentifiable item;

        /// <summary>
        /// Constructor of IIdentifiableEventArgs.
        /// </summary>
        public IIdentifiableEventArgs(JaldeMex.CustomerSoftware.Kernel.ElectricalResources.IIdentifiable item)
        {
            this.item = item;
        }

        /// <summary>
        /// Gets the item added or removed.
        /// </summary>
        public JaldeMex.CustomerSoftware.Kernel.ElectricalResources.IIdentifiable IIdentifiable
        {
            get { return this.item; }
        }
    }
}
