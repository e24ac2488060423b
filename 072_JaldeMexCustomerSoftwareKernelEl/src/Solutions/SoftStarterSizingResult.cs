using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults;
#region Namespaces references
using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral;
#endregion

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions 
{
    [Serializable]
    public class SoftStarterSizingResult : ComponentSizingResult
    {
        #region Properties
        /// <summary>
        /// Access to the current softStarter solution.
        /// </summary>
        public SoftStarterSolution CurrentSolution
        {
            // The direct cast throws InvalidCastException when the base holds another solution
            // type, where the other results use "as" and get null.
            get { return (SoftStarterSolution)base.CurrentSolution; }
            set { base.CurrentSolution = value; }

        }
        #endregion

    

        #region UpdateDisplayedValue
        /// <summary>
        /// Used to update display result.
        /// </summary>
        public void UpdateDisplayedValue(SoftStarterDisplayResult displayResult, ElectricalComponent component)
        {
            #region SoftStarter
            // displayResult must not be null, because it is used without a check.
            var softStarterDisplayResult = displayResult;
            if (CurrentSolution != null)
            {
                // All properties are shown when a solution exists and hidden when it does not.
                // Only Designation gets a value here.
                softStarterDisplayResult.SetAllPropertertiesIsApplicable(true);
                softStarterDisplayResult.Designation.Value = this.CurrentSolution.Designation;
            }
            else
            {
                softStarterDisplayResult.SetAllPropertertiesIsApplicable(false);
            }
            #endregion
            // Passes a null demand dictionary and phase connection 0, so the base method must
            // accept both.
            base.UpdateDisplayedValue(softStarterDisplayResult, component, null, 0);
        }
        #endregion
    }
}
