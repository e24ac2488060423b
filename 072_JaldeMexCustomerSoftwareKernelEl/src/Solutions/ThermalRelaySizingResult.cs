using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions
{
    /// <summary>
    /// Sizing result for thermal relay.
    /// </summary>
    [Serializable]
    public class ThermalRelaySizingResult : ComponentSizingResult
    {
        /// <summary>
        /// Current thermal relay solution.
        /// </summary>
        public new ThermalRelaySolution CurrentSolution
        {
            // Unlike the cable and generator results, this is a direct cast, so a non-null
            // solution of another type throws.
            get { return (ThermalRelaySolution)base.CurrentSolution; }
            set { base.CurrentSolution = value; }
        }

        /// <summary>
        /// Update thermal relay display result with current solution.
        /// </summary>
        /// <param name="displayResult">Thermal relay display result</param>
        public void UpdateDisplayedValue(ThermalRelayDisplayResult displayResult)
        {
            ThermalRelayDisplayResult display = displayResult;
            if (CurrentSolution != null)
            {
                display.SetAllPropertertiesIsApplicable(true);
                display.Designation.Value = CurrentSolution.Designation;
                display.Ir.Value = CurrentSolution.Ir;
                display.TripClass.Value = CurrentSolution.TripClass;
            }
            else
            {
                // Without a solution, every field is marked not applicable, but the earlier values
                // are left in place.
                display.SetAllPropertertiesIsApplicable(false);
            }
        }
    }
}
