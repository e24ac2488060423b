using System;
using System.Collections.ObjectModel;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Collections;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology
{
    /// <summary>
    /// Interface for the Busbar objects and the coupling switches etc and so on. 
    /// </summary>
    public interface ICoupler : IIdentifiable
    {
        /// <summary>
        /// Gets the name of the electrical component element.
        /// </summary>
        NetworkItemNameElectricalProperty Name { get; }

        /// <summary>
        /// Gets the first of the 2 coupler terminals.
        /// </summary>
        Terminal FirstCouplerTerminal { get; }

        /// <summary>
        /// Gets the second of the 2 coupler terminals.
        /// </summary>
        Terminal SecondCouplerTerminal { get; }

        /// <summary>
        /// Gets the list of the coupler internal terminals. For some coupler there is just the coupler terminal.
        /// </summary>
        Collection<Terminal> AllInternalTerminal { get; }

        /// <summary>
        /// Get all control and signalling components attached to this coupler
        /// </summary>
        Collection<IIsInCoupling> AttachedIsInCouplingObjects
        {
            // There is no setter, but Collection<T> itself can be changed, so callers can still
            // add or remove items in the coupler's own list.
            get;
        }

        /// <summary>
        /// Gets whether the coupler is closed or open for an exploitation mode
        /// </summary>
        bool IsClose(Guid exploitationModeId);

        /// <summary>
        /// Gets or sets the parent coupling of this coupler
        /// </summary>
        ICoupling ParentCoupling { get; set; }

        /// <summary>
        /// Read-only flag that implementations decide. Unlike ParentCoupling, it cannot be assigned
        /// through this interface, and it is separate from IsMutualizer.
        /// </summary>
        bool IsCoupling { get; }

        /// <summary>
        /// Is the coupler a mutualizer?
        /// </summary>
        bool IsMutualizer { get; }

        /// <summary>
        /// Gets the dictionary of all components that compose the coupler 
        /// </summary>
        ComponentDictionary ElectricalComponents { get; }
    }
}
