using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.PortugalIec.MethodOfInstallation;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.PortugalIec;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.PortugalIec;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.PortugalIec.Utilities
{
    /// <summary>
    /// This is the PortugalIec factory. It overrides only the cable-related creators; every other
    /// controller comes from the EuropeCenelec factory.
    /// </summary>
    public class ElectricalEquipmentSizingFactory : ElectricalEquipmentSizing.EuropeCenelec.Utilities.ElectricalEquipmentSizingFactory
    {
        #region Methods

        public override ElectricalEquipmentSizing.Neutral.CableSizingController CreateCableSizingController()
        {
            return new CableSizingController();
        }

        public override ElectricalEquipmentSizing.CableSizingNormativeElement CreateCableSizingNormativeElement()
        {
            return new CableSizingNormativeElement();
        }

        /// <summary>
        /// Note the argument order when forwarding: the core string goes before the conductor
        /// count, unlike in this method's own signature.
        /// </summary>
        public override ElectricalEquipmentSizing.ActiveConductorSizingController CreateActiveConductorSizingController(
            JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral.ConductorResult conductorToSize,
            CableSizingWishes cableSizingWishes,
            double iSize,
            int conductorToSizeNumberOf,
            string activeConductorCore,
            int numberOfCore)
        {
            // This builds the PortugalIec active conductor controller and fills in its sizing
            // parameters before returning it.
            var retController = new ActiveConductorSizingController();
            retController.InitializeSizingParameters(
                conductorToSize,
                cableSizingWishes,
                iSize,
                activeConductorCore,
                conductorToSizeNumberOf,
                numberOfCore);

            return retController;
        }
        #endregion
    }
}
