using System;
using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology
{
    /// <summary>
    /// Interface for a SFCable (Single Functional Cable). Functional blocks are composed of SFCables
    /// </summary>
    public interface ICoupling : IIdentifiable, ISwitchCoordinatorOwner
    {
        /// <summary>
        /// Couplables belonging to this coupling, keyed by Guid.
        /// </summary>
        Dictionary<Guid, ICouplable> Couplables { get; }

        /// <summary>
        /// Couplers belonging to this coupling, keyed by Guid.
        /// </summary>
        Dictionary<Guid, ICoupler> Couplers { get; }

        void AddCouplable(ICouplable couplable);

        void RemoveCouplable(ICouplable couplable);

        void AddCoupler(ICoupler coupler);

        void RemoveCoupler(ICoupler coupler);

        /// <summary>
        /// Empties the coupling's members.
        /// </summary>
        void Clear();

        /// <summary>
        /// Merge a coupling with a current coupling
        /// </summary>
        /// <param name="coupling">coupling to be merged</param>
        /// <returns>current merged coupling</returns>
        ICoupling Merge(ICoupling coupling);

        // switch coordinator management
        
        int GetCurrentUsedFeederNumberOnCoupledForExploitationMode(Guid coupled, Guid exploitationMode);

        /// <summary>
        /// Propagates power demand for the given Guid from the terminal and returns a list of
        /// terminals.
        /// </summary>
        List<Terminal> DoPropagatePowerDemand(Guid guid, Terminal theTerminal);
        List<Terminal> DoPropagateSourceCurrent(Guid guid, Terminal theTerminal);

        /// <summary>
        /// Unlike the two propagations above, polarity propagation takes no Guid.
        /// </summary>
        List<Terminal> DoPropagatePolarity(Terminal theTerminal);
    }
}
