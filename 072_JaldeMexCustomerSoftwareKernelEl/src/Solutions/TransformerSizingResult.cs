using System;
using System.Collections.Generic;

using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Devices;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults;


namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions
{
    [Serializable]
    public class TransformerSizingResult : ComponentSizingResult
    {
        /// <summary>
        /// Yields null when the stored solution is of another type, so callers must check before
        /// use.
        /// </summary>
        public TransformerSolution CurrentSolution
        {
            get
            {
                return base.CurrentSolution as TransformerSolution;
            }
            set
            {
                base.CurrentSolution = value;
            }
        }

        public override void UpdateDisplayedValue(DisplayResult displayResult, ElectricalComponent component, Dictionary<Guid, ThreePhasesCurrent> threePhaseCurrentDemandExploitationModeDictionary, PhaseConnectionEnumeration componentPhaseConnection)
        {
            // Transformer fields are only filled when a transformer solution exists; the base
            // update below still runs either way.
            if (CurrentSolution != null)
            {
                TransformerDisplayResult transformerDisplayResult = displayResult as TransformerDisplayResult;
                if (transformerDisplayResult != null)
                {
                    transformerDisplayResult.RangeName.Value = CurrentSolution.Range;

                    // Ukr is taken from the network component, not from the solution's UkrT, and
                    // is left unchanged when the component is not a PowerTransformer.
                    PowerTransformer powerTransformer = component as PowerTransformer;
                    if (powerTransformer != null)
                    {
                        transformerDisplayResult.Ukr.Value = powerTransformer.Ukr.Value;
                    }

                    transformerDisplayResult.Pkr.Value = CurrentSolution.PkrT;
                }

            }
            // Runs after the transformer-specific fields, so the base class fills the common
            // display values last.
            base.UpdateDisplayedValue(displayResult, component, threePhaseCurrentDemandExploitationModeDictionary, componentPhaseConnection);
        }
    }
}
