namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions
{
    using Neutral;
    using System;
    using System.Collections.Generic;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults;
    using JaldeMex.CustomerSoftware.Kernel.Mathematics;

    /// <summary>
    /// Represents the result of the sizing done for a busbar.
    /// </summary>
    [Serializable]
    public class BusbarSizingResult : ComponentSizingResult
    {
        #region Properties

        /// <summary>
        /// Gets or sets the current solution.
        /// </summary>
        /// <value>
        /// The current solution.
        /// </value>
        public new BusbarSolution CurrentSolution
        {
            // The "as" cast yields null for a solution of another type, and the code below then
            // treats that the same as having no solution.
            get { return base.CurrentSolution as BusbarSolution; }
            set { base.CurrentSolution = value; }
        }

        #endregion

        /// <summary>
        /// Updates the displayed value.
        /// </summary>
        /// <param name="displayResult">The display result.</param>
        /// <param name="component">The electrical component.</param>
        /// <param name="threePhaseCurrentDemandExploitationModeDictionary">The 3-phase current demand exploitation mode dictionary.</param>
        /// <param name="componentPhaseConnection">The component phase connection.</param>
        public override void UpdateDisplayedValue(DisplayResult displayResult, ElectricalComponent component, Dictionary<Guid, ThreePhasesCurrent> threePhaseCurrentDemandExploitationModeDictionary, PhaseConnectionEnumeration componentPhaseConnection)
        {
            if (CurrentSolution != null)
            {
                // The "as" cast gives null for a display result that is not a BusbarDisplayResult,
                // and that null is still stored as the associated display result.
                var busbarDisplayResult = displayResult as BusbarDisplayResult;
                // Only updated when a solution exists, so with no solution the previous
                // association is left unchanged.
                AssociatedDisplayResult = busbarDisplayResult;
            }

            // Called whether or not a solution exists, so the base display is always refreshed.
            base.UpdateDisplayedValue(displayResult, component, threePhaseCurrentDemandExploitationModeDictionary, componentPhaseConnection);
        }
    }
}
