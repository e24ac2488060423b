using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Collections;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology
{
    /// <summary>
    /// Interface for all elements that are "couplable". These elements are source, load & so on
    /// </summary>
    public interface ICouplable : IIdentifiable
    {
        /// <summary>
        /// Gets the name of the electrical component element.
        /// </summary>
        NetworkItemNameElectricalProperty Name { get; }

        /// <summary>
        /// Gets whether the component can be coupled or not
        /// </summary>
        bool CanBeCoupled { get; }

        /// <summary>
        /// Gets or sets whether the component is coupled or not
        /// </summary>
        bool IsCoupled { get; set; }

        /// <summary>
        /// Gets the dictionary containing all the terminals of the object, coupled and uncoupled
        /// </summary>
        TerminalDictionary AllTerminals { get; }

        /// <summary>
        /// Gets or sets the parent coupling of the component
        /// </summary>
        ICoupling ParentCoupling { get; set; }

        /// <summary>
        /// The count depends on the exploitation mode, because couplers can be open or closed per
        /// mode (see ICoupler.IsClose). A result for one mode must not be reused for another.
        /// </summary>
        int NumberOfFeedingSource(Guid exploitationModeId);

        /// <summary>
        /// Computes the power demand of the couplable object in watts
        /// </summary>
        /// <param name="exploitationModeId">the exploitation mode id</param>
        /// <param name="withCoupledOutput">the parameter which sets if the coupled output of the couplable is taken into account in the demand computation</param>
        /// <returns>the electrical demands</returns>
        ElectricalDemands ComputeDemands(Guid exploitationModeId, bool withCoupledOutput = false);

        /// <summary>
        /// Computes the current source demand of the couplable object in amps
        /// </summary>
        /// <param name="exploitationModeId">the exploitation mode id</param>
        /// <param name="withCoupledOutput">the parameter which sets if the coupled output of the couplable is taken into account in the demand computation</param>
        /// <returns>the current source demand in amps</returns>
        ElectricalSources ComputeCurrentSourceDemands(Guid exploitationModeId, bool withCoupledOutput = false);

        /// <summary>
        /// Gets the polarity of the couplable if it's uncoupled.
        /// </summary>
        PolarityEnumeration UncoupledPolarity { get; }

        /// <summary>
        /// Updates power demand of the couplable if required
        /// </summary>
        /// <param name="theExploitationModeId">the exploitation mode id</param>
        /// <returns>if the computing has been performed</returns>
        bool UpdatePowerDemand(Guid theExploitationModeId);
    }
}
