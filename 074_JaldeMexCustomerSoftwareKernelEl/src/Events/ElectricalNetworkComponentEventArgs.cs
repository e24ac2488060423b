using System;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Events
{
    /// <summary>
    /// Data of the events raised when a network component is added to or removed from a dictionary.
    /// </summary>
    public class ElectricalNetworkComponentEventArgs : EventArgs
    {
        private ElectricalNetworkComponent item;

        /// <summary>
        /// Constructor of ElectricalNetworkComponentEventArgs.
        /// </summary>
        public ElectricalNetworkComponentEventArgs(ElectricalNetworkComponent item)
        {
            this.item = item;
        }

        /// <summary>
        /// Gets the item added or removed.
        /// </summary>
        public ElectricalNetworkComponent ElectricalNetworkComponent
        {
            get { return this.item; }
        }
    }
}
