using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.NCover;
using P_Sizing = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.EuropeCenelec;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.AustraliaCenelec.Utilities
{
    [Serializable()]
    [CoverageExclude]
    public class ElectricalEquipmentSizingFactory : P_Sizing.Utilities.ElectricalEquipmentSizingFactory
    {
        #region Public methods
        /// <summary>
        /// 1.07 is applied as a multiplier on the required current for the table search and as a
        /// divisor on the Iz read back, only for copper conductors with PVC insulation.
        /// </summary>
        public static double CableAdmissibleCurrentFactor
        {
            get { return 1.07; }
        }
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

        public override ElectricalEquipmentSizing.PEConductorSizingController CreatePEConductorSizingController(CableSizingWishes cableSizingWishes, double phaseConductorSection, int phaseConductorNumberOf, double peMaximumSection, int maximumParallelConductor)
        {
            return new PEConductorSizingController(cableSizingWishes, phaseConductorSection, phaseConductorNumberOf, peMaximumSection, maximumParallelConductor);
        }


         /// <summary>
         /// Returns the Australian cable controller, which applies the Iz derating.
         /// </summary>
         public override JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Neutral.CableSizingController CreateCableSizingController()
        {
            return new CableSizingController();
        }
        
        
        #endregion

        #region Private methods
        /// <summary>
        /// The first argument is parsed as a CableInsulation and the second as a conductor core.
        /// Callers pass the insulation first and the core second. Parsing is case-sensitive, and an
        /// unknown name throws.
        /// </summary>
        public static bool CableIsCopperWithPvc(string cableMaterial, string cableInsulation)
        {

            CableInsulation material = (CableInsulation)Enum.Parse(typeof(CableInsulation), cableMaterial, false );
            DistributedConstantConductorCore insulation = (DistributedConstantConductorCore)
                     Enum.Parse(typeof(DistributedConstantConductorCore), cableInsulation, false);
 
            // True only for copper with PVC. Every other combination leaves Iz unchanged.
            return (insulation == DistributedConstantConductorCore.Copper && material == CableInsulation.Pvc);
        }
        #endregion
    }
}
