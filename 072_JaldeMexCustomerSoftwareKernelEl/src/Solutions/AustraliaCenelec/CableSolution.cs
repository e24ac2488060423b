using System;
using System.Xml.Serialization;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.NCover;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.AustraliaCenelec
{
    /// <summary>
    /// Represents the result that the cable sizing algorithm can return.
    /// </summary>
    [Serializable()]
    [CoverageExclude]
    public class CableSolution : Kernel.ElectricalSolution.Solutions.Neutral.CableSolution
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CableSolution"/> class.
        /// </summary>
        internal CableSolution()
            : base()
        {
        }

        /// <summary>
        /// Gets the active conductor result.
        /// </summary>
        /// <value>The active conductor result.</value>
        public new ConductorResult ActiveConductorResult
        {
            // Valid only when the active result was created by the Australia factory; otherwise
            // the cast throws.
            get { return (ConductorResult)base.ActiveConductorResult; }
        }

        /// <summary>
        /// Updates the correction factors in the cable.
        /// </summary>
        /// <param name="cable">The cable.</param>
        protected override void UpdateCorrectionFactors(Cable cable)
        {
            base.UpdateCorrectionFactors(cable);

            // The cable must be the Australia Cenelec cable type, or the cast throws.
            JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.AustraliaCenelec.Cable aCable = (JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.AustraliaCenelec.Cable)cable;
			aCable.FInsulation.UpdateValuesAfterSizing(ActiveConductorResult.FInsulation);
        }
    }    
}
