namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing
{
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Exceptions;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Utilities;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
    using JaldeMex.CustomerSoftware.Kernel.Logging;
    using System.Collections.Generic;

    /// <summary>
    /// A model conductor sizing controller from which all conductor sizing controllers inherit.
    /// </summary>
    public abstract class ConductorSizingController
    {
        /// <summary>
        /// Results go into the given message list, which callers are expected to pass non-null.
        /// </summary>
        public abstract ConductorResult Size(List<SizingMessage> sizingMessageList);

        /// <summary>
        /// Current and future outgoing conductors result.
        /// </summary>
        protected ConductorResult ConductorResult { get; set; }

        /// <summary>
        /// ConductorSizingController constructor.
        /// </summary>
        protected internal ConductorSizingController()
        {
            // The result is created in the constructor, so subclasses always start with a non-null
            // ConductorResult.
            ConductorResult = ElectricalEquipmentSizingFactory.CreateConductorResult();
        }
    }
}
