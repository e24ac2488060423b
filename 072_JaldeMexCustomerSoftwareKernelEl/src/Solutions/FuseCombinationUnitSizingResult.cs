using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults;
#region Namespaces references
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using System;
#endregion


namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions 
{
    #region FuseCombinationUnitSizingResult
    /// <summary>
    /// Sizing result for a fuse-combination unit. It copies the chosen solution into a
    /// FuseCombinationUnitDisplayResult and lets the curve lock switch the solution choice between
    /// automatic and manual.
    /// </summary>
    [Serializable]
    public class FuseCombinationUnitSizingResult : ComponentSizingResult, ICurveLockable, IHasMotorStarterDisplayResult
    {

        #region Default void constructor
        /// <summary>
        /// Default void constructor
        /// </summary>
        public FuseCombinationUnitSizingResult()
        {

        }

        #endregion

        #region Properties
        /// <summary>
        /// Access to the current fuseCombinationUnit solution.
        /// </summary>
        public Neutral.FuseCombinationUnitSolution CurrentSolution
        {
            get
            {
                // The "as" cast gives null when the base holds a solution of another type, so
                // callers must test for null rather than expect an exception.
                return base.CurrentSolution as Neutral.FuseCombinationUnitSolution;
            }
            set
            {
                base.CurrentSolution = value;
            }
        }


        #endregion

        #region UpdateDisplayedValue
        /// <summary>
        ///   Used to update display result.
        /// </summary>
        public override void UpdateDisplayedValue(DisplayResult displayResult, ElectricalComponent component, Dictionary<Guid, ThreePhasesCurrent> threePhaseCurrentDemandExploitationModeDictionary, PhaseConnectionEnumeration componentPhaseConnection)
        {

            #region FuseCombinationUnit


            // When no solution is chosen, nothing is written and AssociatedDisplayResult keeps its
            // earlier value, but the base update still runs.
            if (CurrentSolution != null)
            {
                // Any other display result type gives null here. AssociatedDisplayResult is then
                // set to null below, and UpdateMotorStarterDisplayResult would fail on it.
                FuseCombinationUnitDisplayResult fuseCombinationUnitdisplayResult = displayResult as FuseCombinationUnitDisplayResult;
                if (fuseCombinationUnitdisplayResult != null)
                {
                    // Set Properties
                    fuseCombinationUnitdisplayResult.FuseType.Value = CurrentSolution.FuseType.ToString();
                    fuseCombinationUnitdisplayResult.FuseTechnology.Value = CurrentSolution.FuseTechnology.ToString();
                    // Built from the two display values just set, so it must stay after them. For
                    // example a technology "gG" and a type "T" give "gG/T".
                    fuseCombinationUnitdisplayResult.FuseTypeTechnology.Value = fuseCombinationUnitdisplayResult.FuseTechnology.Value
                        + "/"
                        + fuseCombinationUnitdisplayResult.FuseType.Value;
                    fuseCombinationUnitdisplayResult.FuseSize.Value = CurrentSolution.FuseSize.ToString();
                    fuseCombinationUnitdisplayResult.PhaseRating.Value = CurrentSolution.PhaseRating;
                    fuseCombinationUnitdisplayResult.NeutralRating.Value = CurrentSolution.NeutralRating;
                    fuseCombinationUnitdisplayResult.PhaseBreakingCapacity.Value = CurrentSolution.PhaseBreakingCapacity;
                    fuseCombinationUnitdisplayResult.NeutralBreakingCapacity.Value = CurrentSolution.NeutralBreakingCapacity;
                    fuseCombinationUnitdisplayResult.RangeName.Value = CurrentSolution.FuseCarrierRangeDesignation;
                    fuseCombinationUnitdisplayResult.FuseCarrierDesignation.Value = CurrentSolution.FuseCarrierDesignation;
                    fuseCombinationUnitdisplayResult.Polarity.Value = CurrentSolution.Poles;
                    fuseCombinationUnitdisplayResult.FuseCarrierIcm.Value = CurrentSolution.FuseCarrierIcm;
                    fuseCombinationUnitdisplayResult.FuseCapacity.Value = CurrentSolution.FuseCapacity.ToString();
                    fuseCombinationUnitdisplayResult.HasFuseCarrier.Value = CurrentSolution.HasFuseCarrier;
                    // The neutral fields are marked not applicable when there is no neutral fuse.
                    // Their values are still copied above.
                    if (CurrentSolution.HasNeutralFuse)
                    {
                        fuseCombinationUnitdisplayResult.ISizeNeutral.IsApplicable = true;
                        fuseCombinationUnitdisplayResult.NeutralRating.IsApplicable = true;
                        fuseCombinationUnitdisplayResult.NeutralBreakingCapacity.IsApplicable = true;
                    }
                    else
                    {
                        fuseCombinationUnitdisplayResult.ISizeNeutral.IsApplicable = false;
                        fuseCombinationUnitdisplayResult.NeutralRating.IsApplicable = false;
                        fuseCombinationUnitdisplayResult.NeutralBreakingCapacity.IsApplicable = false;
                    }
                    // The fuse-carrier fields follow the same rule: they are shown only when a
                    // carrier is present.
                    if (CurrentSolution.HasFuseCarrier)
                    {
                        fuseCombinationUnitdisplayResult.RangeName.IsApplicable = true;
                        fuseCombinationUnitdisplayResult.FuseCarrierDesignation.IsApplicable = true;
                        fuseCombinationUnitdisplayResult.Polarity.IsApplicable = true;
                        fuseCombinationUnitdisplayResult.FuseCapacity.IsApplicable = true;
                        fuseCombinationUnitdisplayResult.FuseCarrierIcm.IsApplicable = true;
                    }
                    else
                    {
                        fuseCombinationUnitdisplayResult.RangeName.IsApplicable = false;
                        fuseCombinationUnitdisplayResult.FuseCarrierDesignation.IsApplicable = false;
                        fuseCombinationUnitdisplayResult.Polarity.IsApplicable = false;
                        fuseCombinationUnitdisplayResult.FuseCapacity.IsApplicable = false;
                        fuseCombinationUnitdisplayResult.FuseCarrierIcm.IsApplicable = false;
                    }
                    SizingComponentWishes.FuseCombinationUnitSizingWishes currentSizingWish = this.SizingWishes as SizingComponentWishes.FuseCombinationUnitSizingWishes;
                     // CurrentSolution was already checked above, so this branch is always taken
                     // and the sizing-wish fallback is never reached.
                     if (CurrentSolution != null)
                    {
                        fuseCombinationUnitdisplayResult.ISizePhase.Value = CurrentSolution.ISizePhase;
                        fuseCombinationUnitdisplayResult.ISizeNeutral.Value = CurrentSolution.ISizeNeutral;
                    }
                    else if (currentSizingWish != null)
                    {
                        fuseCombinationUnitdisplayResult.ISizePhase.Value = currentSizingWish.ISizePhase;
                        fuseCombinationUnitdisplayResult.ISizeNeutral.Value = currentSizingWish.ISizeNeutral;
                    }                   
                    fuseCombinationUnitdisplayResult.FuseFusionTimeIf.Value = CurrentSolution.FuseFusionIef;
                    fuseCombinationUnitdisplayResult.FuseFusionTimeIkmin.Value = CurrentSolution.FuseFusionIkmin;
                }
                // Kept so UpdateMotorStarterDisplayResult can reach the display result later. It
                // must run before that method is called.
                AssociatedDisplayResult = fuseCombinationUnitdisplayResult;
            }

            #endregion
            base.UpdateDisplayedValue(displayResult, component, threePhaseCurrentDemandExploitationModeDictionary, componentPhaseConnection);
        }


        /// <summary>
        /// Returns true when a solution's SolutionLabel equals the parameter text with its outer
        /// whitespace removed. The match is exact and case-sensitive, and an empty list gives
        /// false.
        /// </summary>
        public override bool isTestedSolutionInSolutionCollection(object parameters)
        {
            String currentTestedFuseCombinationUnitSolutiontypeLabel = parameters.ToString().Trim();
            foreach (Solution solution in this.SolutionList)
            {
                // The direct cast throws InvalidCastException if the list holds any other Solution
                // type.
                if (((JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral.FuseCombinationUnitSolution)solution).SolutionLabel == currentTestedFuseCombinationUnitSolutiontypeLabel)
                    return true;
            }
            return false;
        }

        #endregion

        #region ICurveLockable
        private bool curveLocked;
        public bool CurveLocked
        {
            get
            {
                return curveLocked;
            }
            set
            {
                // Acts only on a real change, so setting the same value twice leaves the choice
                // type and the lock flag untouched.
                if (curveLocked != value)
                {
                    curveLocked = value;
                    if (curveLocked == true)
                    {
                        // Locking takes effect only from automatic choice. It switches to manual
                        // and records in CalculatedSolutionLocked that the switch came from the
                        // lock.
                        if (this.SolutionChoiceType ==
                            SolutionChoiceTypeEnumeration.AutomaticDatabaseSolutionChoice)
                        {
                            CalculatedSolutionLocked = true;
                            SolutionChoiceType = SolutionChoiceTypeEnumeration.ManualAlernateSolutionChoice;
                        }
                    }
                    else
                    {
                        if (this.SolutionChoiceType == SolutionChoiceTypeEnumeration.ManualAlernateSolutionChoice)
                        {
                            // Unlocking goes back to automatic only when the lock caused the
                            // manual choice. A manual choice made by the user stays manual.
                            if (CalculatedSolutionLocked)
                            {
                                SolutionChoiceType = SolutionChoiceTypeEnumeration.AutomaticDatabaseSolutionChoice;
                                CalculatedSolutionLocked = false;
                            }
                        }
                    }
                }

            }
        }

        #endregion

        /// <summary>
        /// Requires an earlier UpdateDisplayedValue that stored a FuseCombinationUnitDisplayResult
        /// and a non-null CurrentSolution. Otherwise the cast or the member access throws.
        /// </summary>
        public void UpdateMotorStarterDisplayResult()
        {
            FuseCombinationUnitDisplayResult fuseCombinationUnitDisplayResult =
                     (FuseCombinationUnitDisplayResult)AssociatedDisplayResult;

            fuseCombinationUnitDisplayResult.UpstreamProtectionImplementation.IsApplicable = CurrentSolution.HasIntegratedUpstreamProtection;
            fuseCombinationUnitDisplayResult.ContactorImplementation.IsApplicable = CurrentSolution.HasIntegratedContactor;
        }
    }
    #endregion
}
