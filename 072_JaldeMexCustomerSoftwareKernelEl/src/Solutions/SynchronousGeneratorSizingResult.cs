using System;
using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions
{
    /// <summary>
    /// Sizing result for synchronous generator.
    /// </summary>
    [Serializable]
    public class SynchronousGeneratorSizingResult : ComponentSizingResult
    {
        /// <summary>
        /// Current synchronous generator solution.
        /// </summary>
        public new SynchronousGeneratorSolution CurrentSolution
        {
            // The cast uses "as", so a solution of another type reads as null and the generator
            // fields are skipped.
            get { return base.CurrentSolution as SynchronousGeneratorSolution; }
            set { base.CurrentSolution = value; }
        }

        /// <summary>
        /// Update synchronous generator display result with current solution.
        /// </summary>
        /// <param name="displayResult">Synchronous generator display result</param>
        /// <param name="component">Simulated synchronous generator</param>
        /// <param name="threePhaseCurrentDemandExploitationModeDictionary"></param>
        /// <param name="componentPhaseConnection"></param>
        public override void UpdateDisplayedValue(DisplayResult displayResult, ElectricalComponent component, Dictionary<Guid, ThreePhasesCurrent> threePhaseCurrentDemandExploitationModeDictionary, PhaseConnectionEnumeration componentPhaseConnection)
        {
            // The generator rated power is written only when there is a solution and the display
            // is a SynchronousGeneratorDisplayResult. The base update runs afterwards in every
            // case.
            if (CurrentSolution != null)
            {
                var syncGenDisplayResult = displayResult as SynchronousGeneratorDisplayResult;
                if (syncGenDisplayResult != null)
                {
                    syncGenDisplayResult.Sr.Value = CurrentSolution.Sr;
                }
            }
            base.UpdateDisplayedValue(displayResult, component, threePhaseCurrentDemandExploitationModeDictionary, componentPhaseConnection);
        }
    }
}
