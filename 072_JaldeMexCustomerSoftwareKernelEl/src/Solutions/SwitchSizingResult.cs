#region Usings

using System;
using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults;

using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;

using JaldeMex.CustomerSoftware.Kernel.Mathematics;

#endregion

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions
{
    /// <summary>
    /// Sizing result for a switch. It copies the chosen SwitchSolution into a SwitchDisplayResult
    /// and sets which short-circuit ratings are shown.
    /// </summary>
    [Serializable]
    public class SwitchSizingResult : ComponentSizingResult
    {
        #region Members

        /// <summary>
        /// Hides the base property with a typed view. The "as" cast returns null when the base
        /// solution is not a SwitchSolution, so callers must handle null.
        /// </summary>
        public new SwitchSolution CurrentSolution
        {
            get => base.CurrentSolution as SwitchSolution;
            set => base.CurrentSolution = value;
        }

        #endregion Members

        #region ManageValue behaviours

        #region Updating Displayed

        /// <summary>
        /// Copies the current solution's ratings and settings into the display result. The base
        /// update always runs, even when there is no current solution.
        /// </summary>
        public override void UpdateDisplayedValue(DisplayResult displayResult, ElectricalComponent component,
                Dictionary<Guid, ThreePhasesCurrent> threePhaseCurrentDemandExploitationModeDictionary, PhaseConnectionEnumeration componentPhaseConnection)
        {
            if (CurrentSolution != null)
            {
                // If the display result is not a SwitchDisplayResult, this is null and the copy
                // block below is skipped.
                var switchDisplayResult = displayResult as SwitchDisplayResult;

                if (switchDisplayResult != null && CurrentSolution != null)
                {
                    switchDisplayResult.VoltageMin.Value = CurrentSolution.VoltageMin;
                    switchDisplayResult.VoltageMax.Value = CurrentSolution.VoltageMax;
                    switchDisplayResult.Range.Value = CurrentSolution.Range;
                    switchDisplayResult.Designation.Value = CurrentSolution.Designation;
                    switchDisplayResult.Rating.Value = CurrentSolution.Rating;
                    switchDisplayResult.InterruptedPoles.Value = CurrentSolution.InterruptedPoles;
                    switchDisplayResult.IsWithdrawable.Value = CurrentSolution.IsWithdrawable;
                    switchDisplayResult.IsBreakingVisible.Value = CurrentSolution.IsBreakingVisible;
                    switchDisplayResult.HasRemoteOpening.Value = CurrentSolution.HasRemoteOpening;
                    switchDisplayResult.HasMotorMechanism.Value = CurrentSolution.HasMotorMechanism;
                    switchDisplayResult.ChoosenInCoordinationWithUpstreamProtection.Value = CurrentSolution.ChoosenInCoordinationWithUpstreamProtection;
                    switchDisplayResult.ChoosenInUpstreamProtectionCalculatedIcm.Value = CurrentSolution.ChoosenInUpstreamProtectionCalculatedIcm;
                    switchDisplayResult.Icm.Value = CurrentSolution.Icm;
                    switchDisplayResult.Icw.Value = CurrentSolution.Icw;
                    switchDisplayResult.IcwBreakingTime.Value = CurrentSolution.IcwBreakingTime;
                    switchDisplayResult.CoordinatedIcm.Value = CurrentSolution.CoordinatedIcm;
                    switchDisplayResult.CalculatedIcm.Value = CurrentSolution.CalculatedIcm;

                    // Only one group of short-circuit values is shown at a time. Coordination with
                    // the upstream protection is checked first, so it wins when both flags are
                    // set. Icm is used next when calculated from the upstream protection.
                    // Otherwise the intrinsic Icm, Icw and Icw breaking time are shown.
                    if (switchDisplayResult.ChoosenInCoordinationWithUpstreamProtection.Value)
                    {
                        switchDisplayResult.Icm.IsApplicable = false;
                        switchDisplayResult.IcwBreakingTime.IsApplicable = false;
                        switchDisplayResult.Icw.IsApplicable = false;
                        switchDisplayResult.CoordinatedIcm.IsApplicable = true;
                        switchDisplayResult.CalculatedIcm.IsApplicable = false;
                    }
                    else if (switchDisplayResult.ChoosenInUpstreamProtectionCalculatedIcm.Value)
                    {
                        switchDisplayResult.Icm.IsApplicable = false;
                        switchDisplayResult.Icw.IsApplicable = false;
                        switchDisplayResult.IcwBreakingTime.IsApplicable = false;
                        switchDisplayResult.CoordinatedIcm.IsApplicable = false;
                        switchDisplayResult.CalculatedIcm.IsApplicable = true;
                    }
                    else
                    {
                        switchDisplayResult.Icm.IsApplicable = true;
                        switchDisplayResult.Icw.IsApplicable = true;
                        switchDisplayResult.IcwBreakingTime.IsApplicable = true;
                        switchDisplayResult.CoordinatedIcm.IsApplicable = false;
                        switchDisplayResult.CalculatedIcm.IsApplicable = false;
                    }

                    switchDisplayResult.RatingMin.Value = CurrentSolution.RatingMin;
                    switchDisplayResult.RatingMax.Value = CurrentSolution.RatingMax;
                }

                // Ib is taken from the solution's phase sizing current. The sizing wishes are only
                // a fallback.
                var switchSizingWishes = SizingWishes as SwitchSizingWishes;
                if (CurrentSolution != null)
                {
                    switchDisplayResult.Ib.Value = CurrentSolution.ISizePhase;
                }
                else if (switchSizingWishes != null)
                {
                    switchDisplayResult.Ib.Value = switchSizingWishes.ISizePhase;
                }

                // Keeps this display result as the one tied to this sizing result.
                AssociatedDisplayResult = switchDisplayResult;
            }
            // Runs for every call, whether or not a solution exists.
            base.UpdateDisplayedValue(displayResult, component, threePhaseCurrentDemandExploitationModeDictionary, componentPhaseConnection);
        }

        #endregion Updating Displayed

        #region Special solution functions

        /// <summary>
        /// True when a solution's SolutionLabel equals the trimmed text of the parameter. The match
        /// is exact and case-sensitive, and an empty list gives false. Every entry is cast to
        /// SwitchSolution, so any other type in the list throws.
        /// </summary>
        public override bool isTestedSolutionInSolutionCollection(object parameters)
        {
            var designation = parameters.ToString().Trim();
            foreach (var solution in SolutionList)
            {
                if (((SwitchSolution)solution).SolutionLabel == designation)
                {
                    return true;
                }
            }
            return false;
        }

        #endregion Special solution functions

        #endregion ManageValue behaviours

    }//end of class
}//end of nameSpace
