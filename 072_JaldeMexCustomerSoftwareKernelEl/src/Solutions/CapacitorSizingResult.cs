namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions
{
    using System;
    using System.Collections.Generic;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.Utilities;
    using JaldeMex.CustomerSoftware.Kernel.Mathematics;
    
    /// <summary>
    /// Represents the result of the sizing done for a capacitor.
    /// </summary>
    [Serializable]
    public class CapacitorSizingResult : ComponentSizingResult
    {
        #region Properties

        /// <summary>
        /// Gets or sets the current solution.
        /// </summary>
        /// <value>
        /// The current solution.
        /// </value>
        public new CapacitorSolution CurrentSolution
        {
            get { return base.CurrentSolution as CapacitorSolution; }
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
            // With no solution, nothing is updated here and the base update is skipped too, so the
            // panel keeps its old values.
            if (CurrentSolution != null)
            {
                // The "as" cast gives null for a display result of another type, and then only the
                // base update runs.
                var capacitorDisplayResult = displayResult as CapacitorDisplayResult;
                // Nothing checks this result for null; a component that is not a Capacitor makes
                // the reactive power lines below throw NullReferenceException.
                var capacitor = component as Capacitor;
                if (capacitorDisplayResult != null)
                {
                    //Preset defaults
                    capacitorDisplayResult.SetAllPropertertiesIsApplicable(true);
                    capacitorDisplayResult.CapacitorRangeName.Value = CurrentSolution.RangeName;
                    capacitorDisplayResult.CapacitorDesignation.Value = CurrentSolution.CapacitorDesignation;
                    capacitorDisplayResult.InstallationType.Value = CurrentSolution.InstallationType.ToString();
                    capacitorDisplayResult.ReactivePowerInstalled.Value = CurrentSolution.ReactivePowerInstalled;
                    capacitorDisplayResult.Nature.Value = CurrentSolution.Nature.ToString();
                    capacitorDisplayResult.Type.Value = CurrentSolution.Type.ToString();
                    // A free capacitor has no steps, so a "not applicable" text is shown instead
                    // of the step breakdown.
                    capacitorDisplayResult.Gradins.Value = CurrentSolution.Nature == CapacitorNature.Free
                                                                ? NeutralDictionaryAccessor.Instance.GetString("ES.DPS.Capacitor.NonApplicatble.CapacitorDisplayResult")
                                                                : CurrentSolution.ReactivePowerDecomposed;
                    capacitorDisplayResult.Pollution.Value = CurrentSolution.Pollution;
                    capacitorDisplayResult.FinalCosPhi.Value = CurrentSolution.FinalCosPhi;
                    capacitorDisplayResult.UpstreamReactivePowerToCompensate.Value = capacitor.UpstreamReactivePowerToCompensate.Value;
                    capacitorDisplayResult.DownstreamReactivePowerToCompensate.Value = capacitor.DownstreamReactivePowerToCompensate.Value;
                    capacitorDisplayResult.TotalReactivePowerToCompensate.Value = capacitor.TotalReactivePowerToCompensate.Value;
                    capacitorDisplayResult.Accord.Value = CurrentSolution.Accord;
                    // Zero is read as no Accord value, so the field is hidden rather than showing
                    // 0.
                    capacitorDisplayResult.Accord.IsApplicable = CurrentSolution.Accord != 0;
                    // Set only when the display result is a CapacitorDisplayResult, so otherwise
                    // the previous association is kept.
                    this.AssociatedDisplayResult = capacitorDisplayResult;
                }

                base.UpdateDisplayedValue(displayResult, component, threePhaseCurrentDemandExploitationModeDictionary, componentPhaseConnection);
            }
        }
    }
}
