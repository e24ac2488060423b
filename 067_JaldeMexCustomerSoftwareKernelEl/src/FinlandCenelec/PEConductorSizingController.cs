using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Exceptions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
using JaldeMex.CustomerSoftware.Kernel.Logging;
using JaldeMex.CustomerSoftware.Kernel.NCover;
using eq = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.FinlandCenelec
{
    /// <summary>
    /// The dedicated pe conductor sizing for Finland Cenelec norm
    /// </summary>
    [CoverageExclude]
    public class PEConductorSizingController : EuropeCenelec.PEConductorSizingController
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PEConductorSizingController"/> class.
        /// </summary>
        /// <param name="cableSizingWishes">The cable sizing wishes.</param>
        /// <param name="phaseConductorSection">Phase conductor section.</param>
        /// <param name="phaseConductorNumberOf">Phase conductor number of.</param>
        /// <param name="peMaximumSection">PE conductor maximum section.</param>
        /// <param name="maximumParallelConductor">PE conductor maximum parallel conductor.</param>
        protected internal PEConductorSizingController(CableSizingWishes cableSizingWishes, double phaseConductorSection, int phaseConductorNumberOf, double peMaximumSection, int maximumParallelConductor)
            : base(cableSizingWishes, phaseConductorSection, phaseConductorNumberOf, peMaximumSection, maximumParallelConductor)
        {
        }

        /// <summary>
        /// Calculates the total corrected phase section.
        /// I' parameter defined in Finland (NATF)
        /// </summary>
        /// <returns>The corrected phase section</returns>
        protected override double CalculateTotalCorrectedPhaseSection()
        {
            var correctingFactor = 0.8;
            return this.PhaseConductorSection * correctingFactor * this.PhaseConductorNumberOf;
        }
    }
}
