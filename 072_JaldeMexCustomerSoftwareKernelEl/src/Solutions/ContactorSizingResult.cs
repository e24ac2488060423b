namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions
{
    using System;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral;

    /// <summary>
    /// Represents the result of the sizing done for a contactor.
    /// </summary>
    [Serializable]
    public class ContactorSizingResult : ComponentSizingResult
    {
        #region Properties

        /// <summary>
        /// Gets or sets the current solution.
        /// </summary>
        /// <value>
        /// The current solution.
        /// </value>
        public new JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral.ContactorSolution CurrentSolution
        {
            // Hard cast, unlike the other sizing results: a stored solution of another type throws
            // InvalidCastException instead of reading as null.
            get { return (JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral.ContactorSolution)base.CurrentSolution; }
            set { base.CurrentSolution = value; }
        }

        #endregion

        /// <summary>
        /// Updates the display result.
        /// </summary>
        /// <param name="displayResult">The display result.</param>
        /// <param name="component">The electrical component.</param>
        public void UpdateDisplayedValue(ContactorDisplayResult displayResult, ElectricalComponent component)
        {
            // This method is an overload, not an override, so callers that hold only the base type
            // reach the base method and skip the contactor fields.
            var contactorDisplayResult = displayResult;
            if (CurrentSolution != null)
            {
                // Fields are marked applicable before being filled; with no solution they are all
                // marked not applicable instead.
                contactorDisplayResult.SetAllPropertertiesIsApplicable(true);
                contactorDisplayResult.Designation.Value = CurrentSolution.Designation;
                contactorDisplayResult.Category.Value = ElectricalEquipment.ElectricalProperties.ElectricalPropertyBuilder.ParameterBuilderInstance.Build(CurrentSolution.Category).DisplayedValue;
                contactorDisplayResult.Rating.Value = CurrentSolution.Rating;
                contactorDisplayResult.InterruptedPolesCount.Value = CurrentSolution.InterruptedPoles;
                // Coordination type is only copied from a Switchgear component; otherwise the
                // previous value stays displayed.
                var switchgear = component as Switchgear;
                if (switchgear != null)
                {
                    contactorDisplayResult.CoordinationTypeOf.Value = switchgear.CoordinationTypeOf.Value;
                }
            }
            else
            {
                contactorDisplayResult.SetAllPropertertiesIsApplicable(false);
            }

            // No current-demand dictionary is passed, and the phase connection is fixed to
            // Symphase whatever the component's actual connection is.
            base.UpdateDisplayedValue(contactorDisplayResult, component, null, PhaseConnectionEnumeration.Symphase);
        }
    }
}
