using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.MethodOfInstallation;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.InternationalIec.Utilities
{
    /// <summary>
    /// Factory creating the sizing controllers of the International IEC regulation area.
    /// </summary>
    [Serializable]
    public class ElectricalEquipmentSizingFactory : JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Utilities.ElectricalEquipmentSizingFactory
    {
        /// <summary>
        /// The cached controller is excluded from serialization and is rebuilt lazily after
        /// deserialization.
        /// </summary>
        [NonSerialized]
        private CapacitorSizingController capacitorSizingController = null;

        /// <summary>
        /// Creates the sizing controllers of the International IEC regulation area. Every method
        /// except CreateCapacitorSizingController returns a new instance on each call.
        /// </summary>
        public override JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Neutral.BtsSizingController CreateBtsSizingController()
        {
            return new JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Neutral.BtsSizingController();
        }

        /// <summary>
        /// Returns a single capacitor controller per factory instance, created on first request and
        /// reused afterwards, so its state is shared between callers.
        /// </summary>
        public override JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.CapacitorSizingController CreateCapacitorSizingController()
        {
            // The null check without a lock is not synchronized, so concurrent first calls may
            // each create an instance.
            if (capacitorSizingController == null)
            {
                capacitorSizingController = new CapacitorSizingController();
            }

            return capacitorSizingController;
        }

        public override JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.MVCableSizingController CreateMVCableSizingController()
        {
            return new MVCableSizingController();
        }

        public override JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.MVProtectionSizingController CreateMVProtectionSizingController()
        {
            return new MVProtectionSizingController();
        }

        public override JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.PowerTransformerSizingController CreatePowerTransformerSizingController()
        {
            return new PowerTransformerSizingController();
        }

        public override JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.UpsSizingController CreateUpsSizingController()
        {
            return new UpsSizingController();
        }

        public override JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.LVLVPowerTransformerSizingController CreateLVLVPowerTransformerSizingController()
        {
            return new LVLVPowerTransformerSizingController();
        }

        public override JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Neutral.CableSizingController CreateCableSizingController()
        {
            return new CableSizingController();
        }
        public override JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.CableSizingNormativeElement CreateCableSizingNormativeElement()
        {
            return new CableSizingNormativeElement ();
        }

        /// <summary>
        /// The controller is initialized before it is returned, so callers can call Size right
        /// away.
        /// </summary>
        public override JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.ActiveConductorSizingController CreateActiveConductorSizingController
            (ConductorResult conductorToSize, CableSizingWishes cableSizingWishes, double iSize, int conductorToSizeNumberOf, string activeConductorCore, int numberOfCore)
        {
            var controller = new ActiveConductorSizingController ();
            // Note the argument order: the core comes before the conductor count, unlike in this
            // method's own signature.
            controller.InitializeSizingParameters (conductorToSize, cableSizingWishes, iSize, activeConductorCore, conductorToSizeNumberOf, numberOfCore);
            return controller;
        }

        /// <summary>
        /// The normative element argument is ignored, and the controller returned has no sizing
        /// parameters set.
        /// </summary>
        public override JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.ActiveConductorSizingController CreateActiveConductorSizingController(CableNormativeElement cableNormativeElement)
        {
            return new ActiveConductorSizingController ();
        }

        /// <summary>
        /// The cable normative element parameter is not passed on to the controller.
        /// </summary>
        public override JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.PhaseConductorSizingController CreatePhaseConductorSizingController
            (double neutralConductorSection, int neutralConductorNumberOf, double neutralIzth, string phaseConductorCoreValue, CableSizingWishes cableSizingWishes,
             int numberOfCore, int numberOfTotalConductorInParallel, CableNormativeElement cableNormativeElement, int maximumAllowedParallelCable)
        {
            // The last two arguments are swapped to match the constructor's parameter order; keep
            // this mapping if either signature changes.
            return new PhaseConductorSizingController (neutralConductorSection, neutralConductorNumberOf, neutralIzth, phaseConductorCoreValue, cableSizingWishes, numberOfCore, maximumAllowedParallelCable, numberOfTotalConductorInParallel);
        }

        public override JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.NeutralConductorSizingController CreateNeutralConductorSizingController
            (CableSizingWishes cableSizingWishes, double phaseCrossSectionArea, int phaseConductorNumberOf, string activeConductorCore, int numberOfCore, int numberOfTotalConductorInParallel, double maxAllowedSection)
        {
            return new NeutralConductorSizingController (cableSizingWishes, phaseCrossSectionArea, phaseConductorNumberOf, activeConductorCore, numberOfCore, numberOfTotalConductorInParallel, maxAllowedSection);
        }

        public override JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.PEConductorSizingController CreatePEConductorSizingController
            (CableSizingWishes cableSizingWishes, double phaseConductorSection, int phaseConductorNumberOf, double peMaximumSection, int maximumParallelConductor)
        {
            return new PEConductorSizingController (cableSizingWishes, phaseConductorSection, phaseConductorNumberOf, peMaximumSection, maximumParallelConductor);
        }

        /// <summary>
        /// The cable normative element parameter is not passed on to the controller.
        /// </summary>
        public override JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.PENConductorSizingController CreatePENConductorSizingController
            (CableSizingWishes cableSizingWishes, double phaseConductorSection, int phaseConductorNumberOf, double peMaximumSection, int maximumParallelConductor, CableNormativeElement cableNormativeElement, string activeConductorCore, int numberOfCore, int numberOfTotalConductorInParallel, double maxAllowedSection)
        {
            return new PENConductorSizingController (cableSizingWishes, phaseConductorSection, phaseConductorNumberOf, peMaximumSection, maximumParallelConductor,activeConductorCore, numberOfCore, numberOfTotalConductorInParallel, maxAllowedSection);
        }

        public override JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Neutral.RcdSizingController CreateRcdController()
        {
            return new JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Neutral.RcdSizingController ();
        }

        public override JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.CircuitBreakerSizingController CreateCircuitBreakerSizingController()
        {
            return new CircuitBreakerSizingController();
        }

        public override JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.FuseCombinationUnitSizingController CreateFuseCombinationUnitSizingController()
        {
            return new FuseCombinationUnitSizingController();
        }

        public override JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.VariableSpeedDriveSizingController CreateVariableSpeedDriveSizingController()
        {
            return new VariableSpeedDriveSizingController();
        }

        public override JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.SwitchSizingController CreateSwitchSizingController()
        {
            return new SwitchSizingController();
        }

        public override JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Neutral.SurgeArresterSizingController CreateSurgeArresterSizingController()
        {
            return new SurgeArresterSizingController();
        }

    }
}
