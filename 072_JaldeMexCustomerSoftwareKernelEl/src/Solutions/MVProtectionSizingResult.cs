using System;
using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;


namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions
{
    /// <summary>
    /// Sizing result for a medium-voltage protection; locking the curve switches an automatic
    /// choice to a manual one and unlocking restores it.
    /// </summary>
    [Serializable]
    public class MVProtectionSizingResult : ComponentSizingResult, ICurveLockable
    {
        private static readonly Dictionary<string, ShortConductoreCore> convertingCoreDictionary = initializeConvertingCoreDictionary();

        private bool curveLocked;

        /// <summary>
        /// CurrentSolution
        /// </summary>
        public MVProtectionSolution CurrentSolution
        {
            get { return base.CurrentSolution as MVProtectionSolution; }
            set { base.CurrentSolution = value; }
        } 
        /// <summary>
        /// Curve locked for solution
        /// </summary>
        public bool CurveLocked
        {
            get { return curveLocked; }
            // Setting the same value again does nothing, so repeated assignments never toggle the
            // choice type twice.
            set
            {
                if (curveLocked != value)
                {
                    curveLocked = value;
                    if (curveLocked)
                    {
                        // Only an automatic choice is converted; a choice that is already manual
                        // is left as it is, and CalculatedSolutionLocked stays false so unlocking
                        // will not touch it.
                        if (SolutionChoiceType == SolutionChoiceTypeEnumeration.AutomaticDatabaseSolutionChoice)
                        {
                            CalculatedSolutionLocked = true;
                            SolutionChoiceType = SolutionChoiceTypeEnumeration.ManualAlernateSolutionChoice;
                        }
                    }
                    else
                    {
                        // Returns to automatic only when this lock made the choice manual, as
                        // marked by CalculatedSolutionLocked; a manual choice made by the user
                        // survives unlocking.
                        if (SolutionChoiceType == SolutionChoiceTypeEnumeration.ManualAlernateSolutionChoice &&
                            CalculatedSolutionLocked)
                        {
                            SolutionChoiceType = SolutionChoiceTypeEnumeration.AutomaticDatabaseSolutionChoice;
                            CalculatedSolutionLocked = false;
                        }
                    }
                }
            }
        }

        private static Dictionary<string, ShortConductoreCore> initializeConvertingCoreDictionary()
        {
            var dictionary = new Dictionary<string, ShortConductoreCore>
            {
                {DistributedConstantConductorCore.Copper.ToString(), ShortConductoreCore.Cu},
                {DistributedConstantConductorCore.Aluminium.ToString(), ShortConductoreCore.Al}
            };

            return dictionary;
        }

        /// <summary>
        /// Fills the display values from the current solution, then always calls the base update,
        /// even when there is no solution.
        /// </summary>
        public override void UpdateDisplayedValue(DisplayResult displayResult, ElectricalComponent component,
            Dictionary<Guid, ThreePhasesCurrent> threePhaseCurrentDemandExploitationModeDictionary,
            PhaseConnectionEnumeration componentPhaseConnection)
        {

            if (CurrentSolution != null)
            {
                // A hard cast, so a display result of another type throws here rather than being
                // skipped.
                var mvProtectionDisplayResult =
                    (MVProtectionDisplayResult)displayResult;
                var mvprotection = component as MVProtection;

              

                UpdateMvProtectionDisplayResult(mvProtectionDisplayResult,  mvprotection);

            }
            base.UpdateDisplayedValue(displayResult, component, threePhaseCurrentDemandExploitationModeDictionary,
                componentPhaseConnection);
        }

        /// <summary>
        /// Copies the solution ratings into fuse or relay fields according to the protection type;
        /// the other pair keeps its previous values.
        /// </summary>
        private void UpdateMvProtectionDisplayResult(MVProtectionDisplayResult MVProtectionDisplayResult, MVProtection mvprotection)
        {
            MVProtectionDisplayResult.IsManualChoiceEnabled = false;
            // A zero rating is replaced by the relay curve's rating current, so this writes into
            // the solution itself and needs RelayCurve to be set.
            if (CurrentSolution.Rating == 0)
            {
                CurrentSolution.Rating = CurrentSolution.RelayCurve.MVRelayProtectionFunctionSetting.RatingCurrentValue.Value;
            }

            if (mvprotection.ProtectionMVTypeOf.Value == "FuseCombinationUnit")
            {
                // Manual choice is offered only for fuses, and only when there is more than one
                // solution to pick from.
                if (SolutionList.Count > 1)
                { 
                    //Manual Choice for Fuse enabled when several solutions exist
                    MVProtectionDisplayResult.IsManualChoiceEnabled = true;
                }
                MVProtectionDisplayResult.FuseRange.Value = CurrentSolution.Range;
                MVProtectionDisplayResult.FuseRating.Value = CurrentSolution.Rating;
            }
            else if (mvprotection.ProtectionMVTypeOf.Value == "Relay")
            {
                MVProtectionDisplayResult.Range.Value = CurrentSolution.Range;
                MVProtectionDisplayResult.ProtectionRating.Value = CurrentSolution.Rating;
            }

                  
            // Each field is shown only when it holds a value: a null range or a zero rating is
            // marked not applicable.
            MVProtectionDisplayResult.Range.IsApplicable = (MVProtectionDisplayResult.Range.Value != null);
            MVProtectionDisplayResult.ProtectionRating.IsApplicable = MVProtectionDisplayResult.ProtectionRating.Value != 0.0;
            MVProtectionDisplayResult.FuseRange.IsApplicable = (MVProtectionDisplayResult.FuseRange.Value != null);
            MVProtectionDisplayResult.FuseRating.IsApplicable = (MVProtectionDisplayResult.FuseRating.Value != 0.0);

            MVProtectionDisplayResult.AssignedVoltage.Value = CurrentSolution.AssignedVoltage;
            MVProtectionDisplayResult.DesignVoltage.Value = CurrentSolution.DesignVoltage;

        }

        

        private static string GenerateSummary()
        {
            return "MVProtection GenerateSummary()";
        }
    }
}
