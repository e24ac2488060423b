using System;
using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions
{
    /// <summary>
    /// Sizing result for a surge arrester; values are copied into the display result when one
    /// exists.
    /// </summary>
    [Serializable]
    public class SurgeArresterSizingResult : ComponentSizingResult
    {
        /// <summary>
        /// CurrentSolution
        /// </summary>
        public SurgeArresterSolution CurrentSolution
        {
            get { return base.CurrentSolution as SurgeArresterSolution; }
            set { base.CurrentSolution = value; }
        }

        public override void UpdateDisplayedValue(DisplayResult displayResult, ElectricalComponent component,
            Dictionary<Guid, ThreePhasesCurrent> threePhaseCurrentDemandExploitationModeDictionary,
            PhaseConnectionEnumeration componentPhaseConnection)
        {

            if (CurrentSolution != null)
            {
                var surgeArresterDisplayResult = displayResult as SurgeArresterDisplayResult;
                if (surgeArresterDisplayResult != null)
                {
                    surgeArresterDisplayResult.RangeName.Value = CurrentSolution.RangeName;
                    surgeArresterDisplayResult.Designation.Value = CurrentSolution.Designation;
                    surgeArresterDisplayResult.Un.Value = CurrentSolution.Voltage;
                    // The solution holds Imax and Isc in units a thousand times larger than the
                    // display ones, so 40 becomes 40000.
                    surgeArresterDisplayResult.Imax.Value = CurrentSolution.Imax*1000;
                    surgeArresterDisplayResult.Isc.Value = CurrentSolution.Isc*1000;
                    surgeArresterDisplayResult.Type.Value = CurrentSolution.TypeOrClass.ToString();

                    // Get the RiskCategory from Application Wish(user see this wish value when Surge Arrester insert)
                    var sagWish = SizingWishes as SurgeArresterSizingWishes;
                    // The risk category comes from the sizing wishes; with other wishes it keeps
                    // its previous value.
                    if (sagWish != null)
                    {
                        surgeArresterDisplayResult.RiskCategory.Value = sagWish.RiskCategory.ToString();
                    }

                    AssociatedDisplayResult = surgeArresterDisplayResult;
                }
                // Unlike the other results, the base update runs only when there is a current
                // solution.
                base.UpdateDisplayedValue(displayResult, component, threePhaseCurrentDemandExploitationModeDictionary,
                    componentPhaseConnection);
            }
        }
    }
}
