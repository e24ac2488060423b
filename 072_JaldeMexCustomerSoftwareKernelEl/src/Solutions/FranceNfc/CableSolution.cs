using System;
using System.Xml.Serialization;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.FranceNfc
{
    /// <summary>
    /// Represents the result that the cable sizing algorithm can return.
    /// </summary>
    [Serializable()]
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
            // Valid only when the active result was created by the France factory or one derived
            // from it; otherwise the cast throws.
            get { return (ConductorResult)base.ActiveConductorResult; }
        }

        /// <summary>
        /// Updates the correction factors in the cable.
        /// </summary>
        /// <param name="cable">The cable.</param>
        protected override void UpdateCorrectionFactors(Cable cable)
        {
			// Common factors first; the France factors and their reference strings follow.
			base.UpdateCorrectionFactors(cable);

			// The cable must be the France NFC cable type, or the cast throws.
			JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.FranceNfc.Cable aCable = (JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.FranceNfc.Cable)cable;
			aCable.F0.UpdateValuesAfterSizing(ActiveConductorResult.F0);
			aCable.F2Duct.UpdateValuesAfterSizing(ActiveConductorResult.F2Duct);
			aCable.F2DuctReference.UpdateValuesAfterSizing(ActiveConductorResult.F2DuctReference);
			aCable.F2LayersNumberOf.UpdateValuesAfterSizing(ActiveConductorResult.F2LayersNumberOf);
			aCable.F2LayersNumberOfReference.UpdateValuesAfterSizing(ActiveConductorResult.F2LayersNumberOfReference);
			aCable.F3Explosion.UpdateValuesAfterSizing(ActiveConductorResult.F3Explosion);
			aCable.F3Symmetry.UpdateValuesAfterSizing(ActiveConductorResult.F3Symmetry);
        }
    }
}
