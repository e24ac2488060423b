using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.EuropeCenelec.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
using JaldeMex.CustomerSoftware.Kernel.NCover;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.FinlandCenelec.Utilities
{
    /// <summary>
    /// Defines and factors all the norm dedicated classes instances.
    /// </summary>
    [Serializable]
    [CoverageExclude]
    public class ElectricalEquipmentSizingFactory : EuropeCenelec.Utilities.ElectricalEquipmentSizingFactory
    {
        /// <summary>
        /// Creates the PE conductor sizing controller.
        /// </summary>
        /// <param name="cableSizingWishes">The cable sizing wishes.</param>
        /// <param name="phaseConductorSection">Phase conductor section.</param>
        /// <param name="phaseConductorNumberOf">Phase conductor number of.</param>
        /// <param name="peMaximumSection">PE conductor maximum section.</param>
        /// <param name="maximumParallelConductor">PE conductor maximum parallel conductor.</param>
        /// <returns>The created instance</returns>
        public override ElectricalEquipmentSizing.PEConductorSizingController CreatePEConductorSizingController(CableSizingWishes cableSizingWishes, double phaseConductorSection, int phaseConductorNumberOf, double peMaximumSection, int maximumParallelConductor)
        {
            return new PEConductorSizingController(cableSizingWishes, phaseConductorSection, phaseConductorNumberOf, peMaximumSection, maximumParallelConductor);
        }
    }
}
