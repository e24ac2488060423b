using System;
using System.Collections.Generic;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Propagation
{
    /// <summary>
    /// The components found by a network scan, keyed by their id, in the order they were found.
    /// </summary>
    public class NetworkScanResult
    {
        private Dictionary<Guid, ElectricalNetworkComponent> electricalNetworkComponentDictionary = new Dictionary<Guid, ElectricalNetworkComponent>();

        /// <summary>
        /// Gets the components found.
        /// </summary>
        public Dictionary<Guid, ElectricalNetworkComponent> ElectricalNetworkComponentDictionary
        {
            get { return this.electricalNetworkComponentDictionary; }
        }

        /// <summary>
        /// Adds a component found from the given terminal, unless it was already found.
        /// </summary>
        public void AddIfNotInDictionary(ElectricalNetworkComponent component, Terminal foundFromTerminal)
        {
            if (!this.electricalNetworkComponentDictionary.ContainsKey(component.Id))
            {
                this.electricalNetworkComponentDictionary.Add(component.Id, component);
            }
        }
    }
}
