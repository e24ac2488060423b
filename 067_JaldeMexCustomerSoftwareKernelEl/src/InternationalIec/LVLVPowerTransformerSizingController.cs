namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.InternationalIec
{
    using System.Linq;

    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec.Utilities;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData;

    /// <summary>
    /// Enable to size an LV/LV transformer.
    /// </summary>
    
    public class LVLVPowerTransformerSizingController : ElectricalEquipmentSizing.LVLVPowerTransformerSizingController
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LVLVPowerTransformerSizingController" /> class.
        /// </summary>
        protected internal LVLVPowerTransformerSizingController()
        {
        }

        /// <summary>
        /// Sizes the transformer given the requested power.
        /// </summary>
        /// <param name="lvPowerTransformer">Transformer to size.</param>
        /// <param name="maxCurrentMaxDemanded">Current to use for sizing.</param>
        /// <returns>
        /// Result of the sizing (Ok, no solution found).
        /// </returns>
        public override PowerTransformerSizingResult Sizing(LVLVPowerTransformer lvPowerTransformer, double maxCurrentMaxDemanded)
        {
            double? requestedPower = null;
            double? powerBeforeMargin = ElectricalComponent.CalculatePower(lvPowerTransformer.PolarityAsEnum, lvPowerTransformer.Vr.Value, maxCurrentMaxDemanded);
            if (powerBeforeMargin != null)
            {
                // The margin divides rather than multiplies, so a K1 below 1 raises the request;
                // for example 10 000 VA at K1 = 0.8 asks for 12 500 VA. K1 of zero is not guarded
                // here.
                requestedPower = powerBeforeMargin.Value / lvPowerTransformer.K1.Value;
            }

            // Only the LV power coherence mode (and Method1, the one 066 sets on an LV/LV transformer) is sized;
            // every other mode falls through to NoSolutionFound.
            if (lvPowerTransformer.CoherenceMode.Value == InternationalIecPowerTransformerRessources.PowerTransformerInternationalIecCoherenceMode.LVPowerOnly.ToString()
                || lvPowerTransformer.CoherenceMode.Value == InternationalIecPowerTransformerRessources.PowerTransformerInternationalIecCoherenceMode.Method1.ToString())
            {
                // A non-positive input voltage makes sizing meaningless, so this returns before
                // the catalogue is queried and leaves the stored solutions untouched.
                if (lvPowerTransformer.VrInput.Value <= 0)
                {
                    return PowerTransformerSizingResult.TransformerSizingNotApplicable;
                }

                this.TransformerSolutions = TransformerRuntimeDatabase.GetLVLVTransformers(lvPowerTransformer, requestedPower);
                if (this.TransformerSolutions.Count > 0)
                {
                    this.TransformerSolution = GetSolutionWithLowestSr(this.TransformerSolutions);

                    // A null requested power compares false here, so a null power always reports
                    // Ok once a catalogue unit is found.
                    if (this.TransformerSolution.Sr < requestedPower)
                    {
                        // A locked Sr means the user fixed the rating, so an undersized unit is
                        // reported as a shortfall rather than a replaceable pick.
                        if (lvPowerTransformer.Sr.IsLocked)
                        {
                            return PowerTransformerSizingResult.TransformerLesserThanRequired;
                        }

                        return PowerTransformerSizingResult.TransformerFoundButLesser;
                    }

                    return PowerTransformerSizingResult.Ok;
                }
            }

            return PowerTransformerSizingResult.NoSolutionFound;
        }

        /// <summary>
        /// Gets the biggest transformer (used to check bigger solutions)
        /// </summary>
        /// <param name="powerTransformer">The power transformer.</param>
        /// <returns>Found solution status.</returns>
        public override PowerTransformerSizingResult GetBiggestTransformer(LVLVPowerTransformer powerTransformer)
        {
            if (powerTransformer.CoherenceMode.Value == InternationalIecPowerTransformerRessources.PowerTransformerInternationalIecCoherenceMode.LVPowerOnly.ToString()
                || powerTransformer.CoherenceMode.Value == InternationalIecPowerTransformerRessources.PowerTransformerInternationalIecCoherenceMode.Method1.ToString())
            {
                this.TransformerSolutions = TransformerRuntimeDatabase.GetBiggestLVLVTransformer(powerTransformer);
                if (this.TransformerSolutions.Count > 0)
                {
                    // The lowest Sr among the biggest units is kept, so duplicates of the top
                    // rating resolve to the first listed.
                    TransformerSolution = GetSolutionWithLowestSr(this.TransformerSolutions);

                    return PowerTransformerSizingResult.Ok;
                }
            }

            return PowerTransformerSizingResult.NoSolutionFound;
        }

        /// <summary>
        /// Gets the transformer with lowest S.
        /// </summary>
        /// <param name="solutions">The solutions.</param>
        /// <returns>Result solution.</returns>
        protected static LVLVTransformerSolution GetSolutionWithLowestSr(System.Collections.Generic.List<LVLVTransformerSolution> solutions)
        {
            // Min is re-evaluated for every element, so the cost grows with the square of the list
            // size; ties keep the first in list order, and an empty list would throw from Min.
            return solutions.Where(solution => solution.Sr == solutions.Min(sol => sol.Sr)).FirstOrDefault();
        }
    }
}
