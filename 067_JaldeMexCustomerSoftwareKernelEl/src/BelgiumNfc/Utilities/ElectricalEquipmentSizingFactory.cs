using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.BelgiumNfc;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using System;
using Neutral = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Neutral;
namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.BelgiumNfc.Utilities
{
    /// <summary>
    /// Serializable like its Australian counterpart. Only the listed creators differ from the
    /// French factory.
    /// </summary>
    [Serializable()]
    public class ElectricalEquipmentSizingFactory : FranceNfc.Utilities.ElectricalEquipmentSizingFactory
    {
        /// <summary>
        /// Returns a Belgian controller so that the French base class does not substitute its own
        /// type.
        /// </summary>
        public override ElectricalEquipmentSizing.ActiveConductorSizingController CreateActiveConductorSizingController(ConductorResult conductorToSize, CableSizingWishes cableSizingWishes, double iSize, int conductorToSizeNumberOf, string activeConductorCore, int numberOfCore)
        {
            ActiveConductorSizingController controller = new ActiveConductorSizingController();
            controller.InitializeSizingParameters(conductorToSize, cableSizingWishes, iSize, activeConductorCore, conductorToSizeNumberOf, numberOfCore);
            return controller;
        }

        public override ElectricalEquipmentSizing.ActiveConductorSizingController CreateActiveConductorSizingController(CableNormativeElement cableNormativeElement)
        {
            return new ActiveConductorSizingController();
        }

        public override Neutral.CableSizingController CreateCableSizingController()
        {
            return new CableSizingController();
        }

        public override ElectricalEquipmentSizing.PowerTransformerSizingController CreatePowerTransformerSizingController()
        {
            return new PowerTransformerSizingController();
        }
 
        public override ElectricalEquipmentSizing.PEConductorSizingController CreatePEConductorSizingController(CableSizingWishes cableSizingWishes, double phaseConductorSection, int phaseConductorNumberOf, double peMaximumSection, int maximumParallelConductor)
        {
            return new PEConductorSizingController(cableSizingWishes, phaseConductorSection, phaseConductorNumberOf, peMaximumSection, maximumParallelConductor);
        }
    }
}
