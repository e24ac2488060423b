using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Utilities
{
    /// <summary>
    /// This is the factory class that manage objects creation for namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing
    /// It is the only class that knows where to find classes to create
    /// This class is used to be easily extended to support new regulation area and new Electrical equipment
    /// </summary>
    [Serializable()]
    public abstract class ElectricalEquipmentSizingFactory
    {
        #region Methods

        #region Create ElectricalEquipment Sizig Controller


        /// <summary>
        /// CreateCircuitBreakerSizingController
        /// </summary>
        /// <returns></returns>
        public abstract CircuitBreakerSizingController CreateCircuitBreakerSizingController();

        /// <summary>
        /// CreateFuseCombinationUnitSizingController
        /// </summary>
        /// <returns></returns>
        public abstract FuseCombinationUnitSizingController CreateFuseCombinationUnitSizingController();

        /// <summary>
        /// CreateVariableSpeedDriveSizingController
        /// </summary>
        /// <returns></returns>
        public abstract VariableSpeedDriveSizingController CreateVariableSpeedDriveSizingController();

        /// <summary>
        /// CreateSwitchSizingController
        /// </summary>
        /// <returns></returns>
        public abstract SwitchSizingController CreateSwitchSizingController();

        /// <summary>
        /// CreateCableSizingNormativeElement
        /// </summary>
        /// <returns></returns>
        public abstract CableSizingNormativeElement CreateCableSizingNormativeElement();

        /// <summary>
        /// CreateCableSizingController
        /// </summary>
        /// <returns></returns>
        public abstract Neutral.CableSizingController CreateCableSizingController();

        /// <summary>
        /// CreatePowerTransformerSizingController
        /// </summary>
        /// <returns></returns>
        public abstract PowerTransformerSizingController CreatePowerTransformerSizingController();

        /// <summary>
        /// CreateUpsSizingController
        /// </summary>
        /// <returns></returns>
        public abstract UpsSizingController CreateUpsSizingController();

        /// <summary>
        /// CreateLVLVPowerTransformerSizingController
        /// </summary>
        /// <returns></returns>
        public abstract LVLVPowerTransformerSizingController CreateLVLVPowerTransformerSizingController();

        /// <summary>
        /// Create the right model of ActiveConductorSizingController
        /// </summary>
        /// <param name="conductorToSize"></param>
        /// <param name="cableSizingWishes"></param>
        /// <param name="iSize"></param>
        /// <param name="conductorToSizeNumberOf"></param>
        /// <param name="activeConductorCore"></param>
        /// <param name="numberOfCore"></param>
        /// <returns></returns>
        public abstract ActiveConductorSizingController CreateActiveConductorSizingController(
            JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral.ConductorResult conductorToSize,
            CableSizingWishes cableSizingWishes,
            double iSize,
            int conductorToSizeNumberOf,
            string activeConductorCore,
            int numberOfCore);

        /// <summary>
        /// CreateActiveConductorSizingController
        /// </summary>
        /// <param name="cableNormativeElement"></param>
        /// <returns></returns>
        public abstract ActiveConductorSizingController CreateActiveConductorSizingController(
            CableNormativeElement cableNormativeElement);

        /// <summary>
        /// CreatePhaseConductorSizingController
        /// </summary>
        /// <param name="neutralConductorSection"></param>
        /// <param name="neutralConductorNumberOf"></param>
        /// <param name="neutralIzth"></param>
        /// <param name="phaseConductorCoreValue"></param>
        /// <param name="cableSizingWishes"></param>
        /// <param name="numberOfCore"></param>
        /// <param name="numberOfTotalConductorInParallel"></param>
        /// <param name="cableNormativeElement"></param>
        /// <param name="maximumAllowedParallelCable"></param>
        /// <returns></returns>
        public abstract PhaseConductorSizingController CreatePhaseConductorSizingController(
            double neutralConductorSection,
            int neutralConductorNumberOf,
            double neutralIzth,
            string phaseConductorCoreValue,
            CableSizingWishes cableSizingWishes,
            int numberOfCore,
            int numberOfTotalConductorInParallel,
            CableNormativeElement cableNormativeElement,
            int maximumAllowedParallelCable);

        /// <summary>
        /// CreateNeutralConductorSizingController
        /// </summary>
        /// <param name="cableSizingWishes"></param>
        /// <param name="phaseCrossSectionArea"></param>
        /// <param name="phaseConductorNumberOf"></param>
        /// <param name="activeConductorCore"></param>
        /// <param name="numberOfCore"></param>
        /// <param name="numberOfTotalConductorInParallel"></param>
        /// <param name="maxAllowedSection"></param>
        /// <returns></returns>
        public abstract NeutralConductorSizingController CreateNeutralConductorSizingController(
            CableSizingWishes cableSizingWishes,
            double phaseCrossSectionArea,
            int phaseConductorNumberOf,
            string activeConductorCore,
            int numberOfCore,
            int numberOfTotalConductorInParallel,
            double maxAllowedSection);

        /// <summary>
        /// CreatePEConductorSizingController
        /// </summary>
        /// <param name="cableSizingWishes"></param>
        /// <param name="phaseConductorSection"></param>
        /// <param name="phaseConductorNumberOf"></param>
        /// <param name="peMaximumSection"></param>
        /// <param name="maximumParallelConductor"></param>
        /// <returns></returns>
        public abstract PEConductorSizingController CreatePEConductorSizingController(
            CableSizingWishes cableSizingWishes,
            double phaseConductorSection,
            int phaseConductorNumberOf,
            double peMaximumSection,
            int maximumParallelConductor);

        /// <summary>
        /// CreatePENConductorSizingController
        /// </summary>
        /// <param name="cableSizingWishes"></param>
        /// <param name="phaseConductorSection"></param>
        /// <param name="phaseConductorNumberOf"></param>
        /// <param name="peMaximumSection"></param>
        /// <param name="maximumParallelConductor"></param>
        /// <param name="cableNormativeElement"></param>
        /// <param name="activeConductorCore"></param>
        /// <param name="numberOfCore"></param>
        /// <param name="numberOfTotalConductorInParallel"></param>
        /// <param name="maxAllowedSection"></param>
        /// <returns></returns>
        public abstract PENConductorSizingController CreatePENConductorSizingController(
            CableSizingWishes cableSizingWishes,
            double phaseConductorSection,
            int phaseConductorNumberOf,
            double peMaximumSection,
            int maximumParallelConductor,
            CableNormativeElement cableNormativeElement,
            string activeConductorCore,
            int numberOfCore,
            int numberOfTotalConductorInParallel,
            double maxAllowedSection);

        /// <summary>
        /// CreateRcdController
        /// </summary>
        /// <returns></returns>
        public abstract Neutral.RcdSizingController CreateRcdController();

        /// <summary>
        /// CreateBtsSizingController
        /// </summary>
        /// <returns></returns>
        public abstract Neutral.BtsSizingController CreateBtsSizingController();

        /// <summary>
        /// Create CapacitorSizingController
        /// </summary>
        /// <returns></returns>
        public abstract CapacitorSizingController CreateCapacitorSizingController();

        /// <summary>
        /// CreateMVCableSizingController.
        /// </summary>
        /// <returns> CreateMVCableSizingController. </returns>
        public abstract MVCableSizingController CreateMVCableSizingController();

        /// <summary>
        /// Create MVProtectionSizingController
        /// </summary>
        /// <returns></returns>
        public abstract MVProtectionSizingController CreateMVProtectionSizingController();
        /// <summary>
        /// Create SurgeArrester sizing controller
        /// </summary>
        /// <returns></returns>
        public abstract Neutral.SurgeArresterSizingController CreateSurgeArresterSizingController();

        /// <summary>
        /// The Electrical equipment resources instance
        /// </summary>
        public static ElectricalEquipmentSizingFactory Instance
        {
            // This returns the factory for the regulation area currently in effect. It is rebuilt
            // whenever the area changes, so callers should not cache it across such a change.
            get
            {
                return ElectricalEquipmentSizingResources.Instance.ElectricalEquipmentSizingFactory;
            }
        }
        #endregion

        /// <summary>
        /// Conductor results come from the solution factory, not from the sizing factory, so they
        /// follow that factory's area mapping.
        /// </summary>
        public static ConductorResult CreateConductorResult()
        {
            return CableSolutionFactory.Instance.CreateConductorResult();
        }
        #endregion
    }
}
