using System;
using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation
{
    /// <summary>
    /// The sizing results of one network sizing, keyed by the Guid of the sized network component.
    /// </summary>
    public class ElectricalNetworkSizingResult : Dictionary<Guid, ComponentSizingResult>
    {
        /// <summary>
        /// Records the result of a component; a second result for the same component replaces
        /// the first.
        /// </summary>
        public void AddComponentSizingResult(Guid componentId, ComponentSizingResult componentSizingResult)
        {
            this[componentId] = componentSizingResult;
        }
    }
}
