namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Globalization;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.Utilities;
    using JaldeMex.CustomerSoftware.Kernel.Mathematics;
    using JaldeMex.CustomerSoftware.Kernel.Notifying;

    /// <summary>
    /// Represents the result of the sizing done for a BTS.
    /// </summary>
    [Serializable]
    public class BtsSizingResult : ComponentSizingResult
    {
        #region Properties

        /// <summary>
        /// Gets or sets the current solution.
        /// </summary>
        /// <value>
        /// The current solution.
        /// </value>
        public new BtsSolution CurrentSolution
        {
            // The "as" cast returns null when the stored base solution is not a BtsSolution, so
            // callers see no solution rather than an exception.
            get { return base.CurrentSolution as BtsSolution; }
            set { base.CurrentSolution = value; }
        }

        /// <summary>
        /// The list of associated BtsSolution of the proposed solutions
        /// </summary>
        public List<BtsSolution> BtsSolutionList
        {
            // Unlike CurrentSolution, this uses a hard cast, so any non-BtsSolution entry in
            // SolutionList throws InvalidCastException. A new list is built on every read, so
            // adding to it does not change SolutionList.
            get { return SolutionList.Select(solution => (BtsSolution)solution).ToList(); }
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
            // Hard cast: passing any display result that is not a BtsDisplayResult throws
            // InvalidCastException before the null check on the solution.
            var btsDisplayResult = (BtsDisplayResult)displayResult;
            if (CurrentSolution != null)
            {
                btsDisplayResult.Designation.Value = CurrentSolution.Designation;
                btsDisplayResult.ConductorCore.Value = ElectricalPropertyBuilder.ParameterBuilderInstance.Build(CurrentSolution.ConductorCore).DisplayedValue;
                // The "00" format rounds to a whole number and pads to two digits, so 6.4 shows as
                // "06" and 125.6 as "126".
                btsDisplayResult.IkValue.Value = String.Format(CultureInfo.CurrentCulture, "{0:00}", CurrentSolution.IkValue);
                btsDisplayResult.IpValue.Value = String.Format(CultureInfo.CurrentCulture, "{0:00}", CurrentSolution.IpValue);
                btsDisplayResult.Iz.Value = CurrentSolution.Iz;
                btsDisplayResult.MaxPeakCurrent.Value = CurrentSolution.CbMaxPeakCurrent;
                btsDisplayResult.IntrinsicMaxPeakCurrent.Value = CurrentSolution.IntrinsicMaxPeakCurrent;
                btsDisplayResult.PeType.Value = CurrentSolution.PeTypeOf.ToString();
                btsDisplayResult.RangeName.Value = CurrentSolution.RangeDesignation;
                btsDisplayResult.Rating.Value = CurrentSolution.Rating;
                btsDisplayResult.SupportedApplication.Value = CurrentSolution.ReadSupportedApplicationString();
                btsDisplayResult.K1.Value = CurrentSolution.K1;
                btsDisplayResult.K2.Value = CurrentSolution.K2;
                btsDisplayResult.K3.Value = CurrentSolution.K3;
                // Distribution and lighting results are checked separately because each declares
                // its own PowerSupplyLocation; other BTS display results get no location.
                if (btsDisplayResult is DistributionBtsDisplayResult)
                {
                    ((DistributionBtsDisplayResult)btsDisplayResult).PowerSupplyLocation.Value = CurrentSolution.PowerSupplyLocation.ToString();
                }
                else if (btsDisplayResult is LightingBtsDisplayResult)
                {
                    ((LightingBtsDisplayResult)btsDisplayResult).PowerSupplyLocation.Value = CurrentSolution.PowerSupplyLocation.ToString();
                }
                // Voltage drop, F and sizing information are only filled when the component is a
                // Bts; other components keep whatever these fields held before.
                var distributedConstant = component as Bts;
                if (distributedConstant != null)
                {
                    btsDisplayResult.DeltaU.Value = CurrentSolution.DeltaU;
                    // NaN or zero means no cumulated three-phase drop is available, so only the
                    // solution's own DeltaU stays displayed.
                    if ((double.IsNaN(CurrentSolution.MaxThreePhasesVoltageDrop)) || (CurrentSolution.MaxThreePhasesVoltageDrop == 0))
                    {
                        btsDisplayResult.CumulatedDeltaU3Ph.IsApplicable = false;
                    }
                    else
                    {
                        btsDisplayResult.CumulatedDeltaU3Ph.IsApplicable = true;
                        // When a cumulated three-phase drop exists it replaces the DeltaU written
                        // above, so both fields show the same value.
                        btsDisplayResult.DeltaU.Value = CurrentSolution.MaxThreePhasesVoltageDrop;
                        btsDisplayResult.CumulatedDeltaU3Ph.Value = CurrentSolution.MaxThreePhasesVoltageDrop;
                    }
                    btsDisplayResult.F.Value = distributedConstant.F.Value;
                    LocalizedMessage sizingCurrentChoiceMessage;
                    // Any choice other than In, including an unset value, falls back to the Ir
                    // message.
                    if (distributedConstant.SizingCurrentChoice.Value == SizingCurrent.In.ToString())
                    {
                        sizingCurrentChoiceMessage = new LocalizedMessage("Sizing.SizingInformation.Cable.SizingCurrentChoice.In", NeutralDictionaryAccessor.Instance);
                    }
                    else
                    {
                        sizingCurrentChoiceMessage = new LocalizedMessage("Sizing.SizingInformation.Cable.SizingCurrentChoice.Ir", NeutralDictionaryAccessor.Instance);
                    }

                    btsDisplayResult.SizingInformation.Value = sizingCurrentChoiceMessage.Text;
                }
            }

            // Runs last and even when there is no current solution, so the base fields are
            // refreshed after the BTS-specific ones.
            base.UpdateDisplayedValue(displayResult, component, threePhaseCurrentDemandExploitationModeDictionary, componentPhaseConnection);
        }
    }
}
