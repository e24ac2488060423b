using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.EuropeCenelec;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using Neutral = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Neutral;
namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.EuropeCenelec.Utilities
{
    /// <summary>
    /// Creates the EuropeCenelec controllers. Regional factories derive from it and override only
    /// what differs.
    /// </summary>
    public class ElectricalEquipmentSizingFactory : InternationalIec.Utilities.ElectricalEquipmentSizingFactory
    {
        public override Neutral.CableSizingController CreateCableSizingController()
        {
            return new CableSizingController();
        }

        public override ElectricalEquipmentSizing.PowerTransformerSizingController CreatePowerTransformerSizingController()
        {
            return new PowerTransformerSizingController();
        }

        /// <summary>
        /// InitializeSizingParameters takes the core before the conductor count, so the arguments
        /// are reordered relative to this method's signature.
        /// </summary>
        public override ElectricalEquipmentSizing.ActiveConductorSizingController CreateActiveConductorSizingController(ElectricalSolution.Solutions.Neutral.ConductorResult conductorToSize, CableSizingWishes cableSizingWishes, double iSize, int conductorToSizeNumberOf, string activeConductorCore, int numberOfCore)
        {
            ActiveConductorSizingController controller = new ActiveConductorSizingController();
            controller.InitializeSizingParameters(conductorToSize, cableSizingWishes, iSize, activeConductorCore, conductorToSizeNumberOf, numberOfCore);
            return controller;
        }

        /// <summary>
        /// The normative element argument is not used. The controller reaches its normative data
        /// through its own properties.
        /// </summary>
        public override ElectricalEquipmentSizing.ActiveConductorSizingController CreateActiveConductorSizingController(CableNormativeElement cableNormativeElement)
        {
            return new ActiveConductorSizingController();
        }

        /// <summary>
        /// The PE constructor arguments are forwarded unchanged in the same order.
        /// </summary>
        public override ElectricalEquipmentSizing.PEConductorSizingController CreatePEConductorSizingController(CableSizingWishes cableSizingWishes, double phaseConductorSection, int phaseConductorNumberOf, double peMaximumSection, int maximumParallelConductor)
        {
            return new PEConductorSizingController(cableSizingWishes, phaseConductorSection, phaseConductorNumberOf, peMaximumSection, maximumParallelConductor);
        }
    }
}
