using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation
{
    /// <summary>
    /// Calculation component of a load: it takes part in the short-circuit and voltage-drop
    /// propagation, and its voltage drop is checked against the load's limit.
    /// </summary>
    public class CalculationLoad : CalculationComponent
    {
        public CalculationLoad(NetLoad myElectricalComponent, Collection<Guid> exploitationModeCollection, Dictionary<Guid, string> exploitationModeNames)
            : base(myElectricalComponent, exploitationModeCollection, exploitationModeNames)
        {
        }

        /// <summary>
        /// A load is not sized from a catalogue, so it has no solution to search.
        /// </summary>
        protected override void FindSolutionList()
        {
        }
    }
}
