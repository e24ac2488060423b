using System;

using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Events;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology
{
    /// <summary>
    /// Network-wide events that listeners outside a network (such as functional block managers)
    /// subscribe to.
    /// </summary>
    public static class NetEvents
    {
        /// <summary>
        /// Raised when a component is added to a network.
        /// </summary>
        public static event EventHandler<ElectricalNetworkComponentEventArgs> ElectricalNetworkComponentAdded;

        public static void OnElectricalNetworkComponentAdded(ElectricalNetworkComponentEventArgs args)
        {
            EventHandler<ElectricalNetworkComponentEventArgs> handler = ElectricalNetworkComponentAdded;
            if (handler != null)
            {
                handler(null, args);
            }
        }
    }
}
