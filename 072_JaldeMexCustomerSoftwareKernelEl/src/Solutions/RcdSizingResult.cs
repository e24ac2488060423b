#region Usings

using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral;

using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;

#endregion

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions
{
    /// <summary>
    /// Sizing result for a residual current device. It manages the curve lock and fills an
    /// RcdDisplayResult from the chosen RcdSolution.
    /// </summary>
    [Serializable]
    public class RcdSizingResult : ComponentSizingResult
    {
        #region members
        bool curveLocked;

        public new RcdSolution CurrentSolution
        {
            // This is a direct cast, unlike the switch result's "as". It throws if the base holds
            // another solution type, and it only returns null when the base is null.
            get => (RcdSolution)base.CurrentSolution;
            set => base.CurrentSolution = value;
        }

        /// <summary>
        /// Locking the curve turns an automatic database choice into a manual one. It records that
        /// change in CalculatedSolutionLocked. Unlocking reverts to automatic only when that flag
        /// shows the lock made the change, so a choice the user made manually stays manual. Setting
        /// the same value again does nothing.
        /// </summary>
        public bool CurveLocked
        {
            get => curveLocked;
            set
            {
                if (curveLocked != value)
                {
                    curveLocked = value;
                    if (curveLocked)
                    {
                        if (SolutionChoiceType == SolutionChoiceTypeEnumeration.AutomaticDatabaseSolutionChoice)
                        {
                            CalculatedSolutionLocked = true;
                            SolutionChoiceType = SolutionChoiceTypeEnumeration.ManualAlernateSolutionChoice;
                        }
                    }
                    else
                    {
                        if (SolutionChoiceType == SolutionChoiceTypeEnumeration.ManualAlernateSolutionChoice && CalculatedSolutionLocked)
                        {
                            SolutionChoiceType = SolutionChoiceTypeEnumeration.AutomaticDatabaseSolutionChoice;
                            CalculatedSolutionLocked = false;
                        }
                    }
                }
            }
        }
        #endregion

        #region ManageValue behaviours

        #region Updating Displayed

        /// <summary>
        /// This is not an override. It passes no demand dictionary and PhasePhase to the base
        /// update.
        /// </summary>
        public void UpdateDisplayedValue(RcdDisplayResult displayResult, ElectricalComponent component)
        {
            var rcdDisplayResult = displayResult;
            if (CurrentSolution != null)
            {
                // All fields are made applicable first. Without a solution they are all made not
                // applicable.
                rcdDisplayResult.SetAllPropertertiesIsApplicable(true);

                rcdDisplayResult.Designation.Value = CurrentSolution.Designation;
                // For an RCBO the annotation designation is left empty. Other devices repeat the
                // designation.
                rcdDisplayResult.DesignationForAnnotation.Value = CurrentSolution.IsRCBO ? "" : CurrentSolution.Designation;
                rcdDisplayResult.Implementation.Value = CurrentSolution.Implementation.ToString();
                rcdDisplayResult.Class.Value = ElectricalPropertyBuilder.ParameterBuilderInstance.Build(CurrentSolution.Class).DisplayedValue;
                rcdDisplayResult.Sensivity.Value = CurrentSolution.Sensivity;
                rcdDisplayResult.BreakTime.Value = CurrentSolution.BreakTime;

                rcdDisplayResult.Tempo.Value = CurrentSolution.CurrentTempoSetting.TempoTime;
                rcdDisplayResult.TempoLabel.Value = CurrentSolution.CurrentTempoSetting.TempoLabel;
                rcdDisplayResult.Selectivity.Value = CurrentSolution.Selectivity.ToString();

                // The normative sensitivity and break time bounds are shown as text, next to the
                // chosen values.
                rcdDisplayResult.SensitivityBounds.Value = CurrentSolution.NormativeSensivity.ToString();
                rcdDisplayResult.BreakTimeBounds.Value = CurrentSolution.NormativeBreakTime.ToString();
            }
            else
            {
                rcdDisplayResult.SetAllPropertertiesIsApplicable(false);
            }
            base.UpdateDisplayedValue(rcdDisplayResult, component, null, PhaseConnectionEnumeration.PhasePhase);
        }

        #endregion Updating Displayed

        #region Special solution functions

        /// <summary>
        /// Exact match on Designation, with no trimming, unlike the FindSolutionCollection
        /// overloads. Casting the parameter throws if it is not a string.
        /// </summary>
        public override bool isTestedSolutionInSolutionCollection(object parameters)
        {
            var designation = (string)parameters;
            foreach (var solution in SolutionList)
            {
                if (((RcdSolution)solution).Designation == designation)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the first solution whose trimmed designation matches, or null when none does. A
        /// null designation throws.
        /// </summary>
        public RcdSolution FindSolutionCollection(string designation)
        {
            foreach (RcdSolution sol in this.SolutionList)
            {
                if (sol.Designation.Trim() == designation.Trim())
                {
                    return sol;
                }
            }
            return null;
        }

        /// <summary>
        /// Sensitivity is compared with exact double equality, so values must match bit for bit.
        /// </summary>
        public RcdSolution FindSolutionCollection(string designation, double sensivity)
        {
            foreach (RcdSolution sol in this.SolutionList)
            {
                if (sol.Designation.Trim() == designation.Trim() && sol.Sensivity == sensivity)
                {
                    return sol;
                }
            }
            return null;
        }

        /// <summary>
        /// Break time is also compared with exact equality. The first match is returned, or null
        /// when none matches.
        /// </summary>
        public RcdSolution FindSolutionCollection(string designation, double sensivity, double breakTime)
        {
            foreach (RcdSolution sol in this.SolutionList)
            {
                if (sol.Designation.Trim() == designation.Trim() && sol.Sensivity == sensivity && sol.BreakTime == breakTime)
                {
                    return sol;
                }
            }
            return null;
        }

        #endregion

        #endregion

    }//end of class
}//end of nameSpace
