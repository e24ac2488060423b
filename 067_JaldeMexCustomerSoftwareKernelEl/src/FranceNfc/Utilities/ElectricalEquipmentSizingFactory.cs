using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.EuropeCenelec.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.FranceNfc;
using JaldeMex.CustomerSoftware.Kernel.Notifying;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.FranceNfc.Utilities
{
    /// <summary>
    /// Defines and factors all the norm dedicated classes instances.
    /// </summary>
    public class ElectricalEquipmentSizingFactory : EuropeCenelec.Utilities.ElectricalEquipmentSizingFactory
    {
        /// <summary>
        /// Creates the cable sizing normative element.
        /// </summary>
        /// <returns>The created instance</returns>
        public override ElectricalEquipmentSizing.CableSizingNormativeElement CreateCableSizingNormativeElement()
        {
            return new FranceNfc.CableSizingNormativeElement();
        }

        /// <summary>
        /// Creates the cable sizing controller.
        /// </summary>
        /// <returns>The created instance</returns>
        public override ElectricalEquipmentSizing.Neutral.CableSizingController CreateCableSizingController()
        {
            return new FranceNfc.CableSizingController();
        }

        /// <summary>
        /// Creates the power transformer sizing controller.
        /// </summary>
        /// <returns>The created instance</returns>
        public override ElectricalEquipmentSizing.PowerTransformerSizingController CreatePowerTransformerSizingController()
        {
            return new FranceNfc.PowerTransformerSizingController();
        }

        /// <summary>
        /// Creates the active conductor sizing controller.
        /// </summary>
        /// <param name="conductorToSize">The conductor to size</param>
        /// <param name="cableSizingWishes">The cable sizing wishes</param>
        /// <param name="iSize">The is size</param>
        /// <param name="conductorToSizeNumberOf">To size conductor number</param>
        /// <param name="activeConductorCore">The active conductor core</param>
        /// <param name="numberOfCore">The number of core</param>
        /// <returns>
        /// The created instance
        /// </returns>
        public override ElectricalEquipmentSizing.ActiveConductorSizingController CreateActiveConductorSizingController(ConductorResult conductorToSize, CableSizingWishes cableSizingWishes, double iSize, int conductorToSizeNumberOf, string activeConductorCore, int numberOfCore)
        {
            var result = new ActiveConductorSizingController();
            result.InitializeSizingParameters(conductorToSize, cableSizingWishes, iSize, activeConductorCore, conductorToSizeNumberOf, numberOfCore);
            return result;
        }

        /// <summary>
        /// Creates the active conductor sizing controller.
        /// </summary>
        /// <param name="cableNormativeElement">The cable normative element</param>
        /// <returns>
        /// The created instance
        /// </returns>
        public override ElectricalEquipmentSizing.ActiveConductorSizingController CreateActiveConductorSizingController(JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.CableNormativeElement cableNormativeElement)
        {            
            return new ActiveConductorSizingController();
        }

        /// <summary>
        /// Creates the PE conductor sizing controller.
        /// </summary>
        /// <param name="cableSizingWishes">The cable sizing wishes.</param>
        /// <param name="phaseConductorSection">Phase conductor section.</param>
        /// <param name="phaseConductorNumberOf">Phase conductor number of.</param>
        /// <param name="peMaximumSection">PE conductor maximum section.</param>
        /// <param name="maximumParallelConductor">PE conductor maximum parallel conductor.</param>
        /// <returns>
        /// The created instance
        /// </returns>
        public override ElectricalEquipmentSizing.PEConductorSizingController CreatePEConductorSizingController(CableSizingWishes cableSizingWishes, double phaseConductorSection, int phaseConductorNumberOf, double peMaximumSection, int maximumParallelConductor)
        {
            return new FranceNfc.PEConductorSizingController(cableSizingWishes, phaseConductorSection, phaseConductorNumberOf, peMaximumSection, maximumParallelConductor);
        }
    }
}
