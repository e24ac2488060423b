using System;
using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions
{
    /// <summary>
    /// Sizing result for cable.
    /// </summary>
    [Serializable]
    public class CableSizingResult : ComponentSizingResult
    {
        /// <summary>
        /// Maps the full core material name to the short label shown after a conductor summary. A
        /// core whose name is not a key leaves that summary unchanged.
        /// </summary>
        private static readonly Dictionary<string, ShortConductoreCore> convertingCoreDictionary = initializeConvertingCoreDictionary();

        static Dictionary<string, ShortConductoreCore> initializeConvertingCoreDictionary()
        {
            return new Dictionary<string, ShortConductoreCore>
          {
            {DistributedConstantConductorCore.Copper.ToString(), ShortConductoreCore.Cu},
            {DistributedConstantConductorCore.Aluminium.ToString(), ShortConductoreCore.Al}
          };

        }

        /// <summary>
        /// Current cable solution.
        /// </summary>
        public new CableSolution CurrentSolution
        {
            // A plain cast to CableSolution would throw when the base holds another solution type;
            // "as" gives null, and UpdateDisplayedValue then skips the cable fields.
            get { return base.CurrentSolution as CableSolution; }
            set { base.CurrentSolution = value; }
        }

        /// <summary>
        /// Property for case where conductor sizing ended with a solution defined by the user but this solution is not validated by the current installation Method
        /// </summary>
        public bool FixedCableSolutionNotValidForCurrentInstallationMethod { get; set; }

        /// <summary>
        /// more information about cables element  to definite whether a cable is feeding a source block
        /// </summary>
        public static string ElectricalComponentDetails { get; set; }

        /// <summary>
        /// Property to store EarthingArrangement Value 
        /// </summary>
        public static string EarthingArrangement { get; set; }

        /// <summary>
        /// Update cable display result with current solution.
        /// </summary>
        /// <param name="displayResult">Cable display result</param>
        /// <param name="component">Simulated cable</param>
        /// <param name="threePhaseCurrentDemandExploitationModeDictionary"></param>
        /// <param name="componentPhaseConnection"></param>
        public override void UpdateDisplayedValue(DisplayResult displayResult, ElectricalComponent component, Dictionary<Guid, ThreePhasesCurrent> threePhaseCurrentDemandExploitationModeDictionary, PhaseConnectionEnumeration componentPhaseConnection)
        {
            // Cable fields are filled only when there is a solution. The base update still runs in
            // every case, after the cable fields.
            if (CurrentSolution != null)
            {
                // The direct cast throws if the display result is not a CableDisplayResult, while
                // "cable" comes from "as" and may be null.
                var cableDisplayResult = (CableDisplayResult)displayResult;
                var cable = component as Cable;
                UpdateCableDisplayResult(cableDisplayResult, cable);
            }

            base.UpdateDisplayedValue(displayResult, component, threePhaseCurrentDemandExploitationModeDictionary, componentPhaseConnection);
        }

        private void UpdateCableDisplayResult(CableDisplayResult cableDisplayResult, Cable cable)
        {
            string summary = GenerateSummary();
            cableDisplayResult.Summary.Value = summary;

            // F is written here from the solution and written again from the cable at the end when
            // the cable is not null, so the cable value wins.
            cableDisplayResult.Iz.Value = CurrentSolution.ActiveConductorResult.NormativeIz;
            cableDisplayResult.F.Value = CurrentSolution.ActiveConductorResult.F;

            cableDisplayResult.SizingInformation.Value = string.Empty;

            if (!CurrentSolution.ActiveConductorResult.IsIncreasedForVoltageDrop)
            {
                cableDisplayResult.SizingConstraint.Value = CableSizingConstraint.None.ToString();
            }
            else
            {
                cableDisplayResult.SizingConstraint.Value = CableSizingConstraint.VoltageDrop.ToString();
            }

            // Each later message is prefixed with the separator only once an earlier message has
            // been written. For example, a voltage drop report followed by the THDI note gives
            // "report", newline, "note", with no leading newline.
            string currentSizingInformationMessageSeparator = "";

            if (CurrentSolution.ActiveConductorResult.IsIncreasedForVoltageDrop == true)
            {
                cableDisplayResult.SizingInformation.Value = cableDisplayResult.SizingInformation.Value + CurrentSolution.ActiveConductorResult.VoltageDropInfo.ReportMessage;
                currentSizingInformationMessageSeparator = Environment.NewLine;
            }

            LocalizedMessage localizedMessage = null;

            // Reads cable.Thdi3 without a null check, so a null cable fails here even though the
            // block at the end guards against it.
            if (cable.Thdi3.Value > 0)
            {
                // The sizing names the neutral Neutral; N is another version's name for it.
                if (CurrentSolution.SizingConductor == CableActiveConductor.Neutral || CurrentSolution.SizingConductor == CableActiveConductor.N)
                {

                    localizedMessage = new LocalizedMessage("Sizing.SizingInformation.Cable.THDI.SizingConductorIsNeutral", DisplayResults.Neutral.Utilities.NeutralDictionaryAccessor.Instance);
                }
                else
                {
                    localizedMessage = new LocalizedMessage("Sizing.SizingInformation.Cable.THDI.SizingConductorIsPhase", DisplayResults.Neutral.Utilities.NeutralDictionaryAccessor.Instance);
                }
                cableDisplayResult.SizingInformation.Value = cableDisplayResult.SizingInformation.Value + currentSizingInformationMessageSeparator + localizedMessage.Text;
                currentSizingInformationMessageSeparator = Environment.NewLine;
            }

            // This message is always appended, so SizingInformation is never empty when a solution
            // exists.
            if (cable.SizingCurrentChoice.Value == SizingCurrent.In.ToString())
            {
                localizedMessage = new LocalizedMessage("Sizing.SizingInformation.Cable.SizingCurrentChoice.In", DisplayResults.Neutral.Utilities.NeutralDictionaryAccessor.Instance);
            }
            else
            {
                localizedMessage = new LocalizedMessage("Sizing.SizingInformation.Cable.SizingCurrentChoice.Ir", DisplayResults.Neutral.Utilities.NeutralDictionaryAccessor.Instance);
            }
            cableDisplayResult.SizingInformation.Value = cableDisplayResult.SizingInformation.Value + currentSizingInformationMessageSeparator + localizedMessage.Text;


            cableDisplayResult.PhaseConductorNumberOf.Value = CurrentSolution.PhaseConductorNumber;
            cableDisplayResult.PhaseConductorCrossSectionArea.Value = CurrentSolution.PhaseCsa;
            // The phase count and cross-section are always applicable. The phase summary only
            // becomes applicable when the core material is in the dictionary.
            cableDisplayResult.PhaseConductorNumberOf.IsApplicable = cableDisplayResult.PhaseConductorCrossSectionArea.IsApplicable = true;
            cableDisplayResult.PhaseRealIz.Value = CurrentSolution.PhaseConductorResult.RealIz;
            cableDisplayResult.PhaseRealIzWithoutCorrectionFactor.Value = CurrentSolution.PhaseConductorResult.RealIzWithoutCorrectionFactor;
            if (convertingCoreDictionary.ContainsKey(cable.PhaseConductorCore.ToString()))
            {
                cableDisplayResult.PhaseConductorSummary.Value = cableDisplayResult.PhaseConductorNumberOf.DisplayedValue + "x" + cableDisplayResult.PhaseConductorCrossSectionArea.DisplayedValue + " " + convertingCoreDictionary[cable.PhaseConductorCore.ToString()].ToString();
                cableDisplayResult.PhaseConductorSummary.IsApplicable = true;
            }


            cableDisplayResult.NeutralConductorCrossSectionArea.IsApplicable = CurrentSolution.IsNeutralSized;
            cableDisplayResult.NeutralConductorNumberOf.IsApplicable = CurrentSolution.IsNeutralSized;
            cableDisplayResult.NeutralConductorSummary.IsApplicable = CurrentSolution.IsNeutralSized;
            cableDisplayResult.NeutralRealIz.IsApplicable = CurrentSolution.IsNeutralSized;
            cableDisplayResult.NeutralRealIzWithoutCorrectionFactor.IsApplicable = CurrentSolution.IsNeutralSized;
            // When the neutral is not sized, zero values and an empty summary replace the previous
            // figures, so a stale neutral is not shown.
            if (CurrentSolution.IsNeutralSized)
            {
                cableDisplayResult.NeutralConductorNumberOf.Value = CurrentSolution.NeutralConductorResult.NumberOfConductor;
                cableDisplayResult.NeutralConductorCrossSectionArea.Value = CurrentSolution.NeutralCsa;
                cableDisplayResult.NeutralRealIz.Value = CurrentSolution.NeutralConductorResult.RealIz;
                cableDisplayResult.NeutralRealIzWithoutCorrectionFactor.Value = CurrentSolution.NeutralConductorResult.RealIzWithoutCorrectionFactor;
                if (convertingCoreDictionary.ContainsKey(cable.NeutralConductorCore.ToString()))
                {
                    cableDisplayResult.NeutralConductorSummary.Value = cableDisplayResult.NeutralConductorNumberOf.DisplayedValue + "x" + cableDisplayResult.NeutralConductorCrossSectionArea.DisplayedValue + " " + convertingCoreDictionary[cable.NeutralConductorCore.ToString()].ToString();
                }
            }
            else
            {
                cableDisplayResult.NeutralConductorNumberOf.Value = 0;
                cableDisplayResult.NeutralConductorCrossSectionArea.Value = 0;
                cableDisplayResult.NeutralConductorSummary.Value = "";
            }


            cableDisplayResult.PEConductorNumberOf.IsApplicable = CurrentSolution.IsPESized;
            // IsPE is set to true on every update, so the IT source block exception below applies
            // only to the current update.
            cableDisplayResult.PEConductorNumberOf.IsPE = true;

            // element details contain the "SourceBlock" string when the element is a Source Block.
            // When the cable is feeding a Source Block and EarthingArrangement is IT the result should not contain a PE conductor.

            if (ElectricalComponentDetails.Contains("SourceBlock") && EarthingArrangement == "IT")
            {
                // Only the IsPE flag is cleared. The PE count, cross-section and summary below are
                // still filled from IsPESized.
                cableDisplayResult.PEConductorNumberOf.IsPE = false;
            }

            cableDisplayResult.PEConductorCrossSectionArea.IsApplicable = CurrentSolution.IsPESized;
            cableDisplayResult.PEConductorSummary.IsApplicable = CurrentSolution.IsPESized;


            if (CurrentSolution.IsPESized)
            {
                cableDisplayResult.PEConductorNumberOf.Value = CurrentSolution.PEConductorResult.NumberOfConductor;
                cableDisplayResult.PEConductorCrossSectionArea.Value = CurrentSolution.PECsa;
                if (convertingCoreDictionary.ContainsKey(cable.PEConductorCore.ToString()))
                {
                    cableDisplayResult.PEConductorSummary.Value = cableDisplayResult.PEConductorNumberOf.DisplayedValue + "x" + cableDisplayResult.PEConductorCrossSectionArea.DisplayedValue + " " + convertingCoreDictionary[cable.PEConductorCore.ToString()].ToString();

                }
            }
            else
            {
                cableDisplayResult.PEConductorSummary.Value = "";
                cableDisplayResult.PEConductorNumberOf.Value = 0;
                cableDisplayResult.PEConductorCrossSectionArea.Value = 0;
            }


            cableDisplayResult.PENConductorNumberOf.IsApplicable = CurrentSolution.IsPENSized;
            cableDisplayResult.PENConductorCrossSectionArea.IsApplicable = CurrentSolution.IsPENSized;
            cableDisplayResult.PENConductorSummary.IsApplicable = CurrentSolution.IsPENSized;
            if (CurrentSolution.IsPENSized)
            {
                cableDisplayResult.PENConductorNumberOf.Value = CurrentSolution.PENConductorResult.NumberOfConductor;
                cableDisplayResult.PENConductorCrossSectionArea.Value = CurrentSolution.PENCsa;
                // The PEN summary takes its material from the PE conductor core.
                if (convertingCoreDictionary.ContainsKey(cable.PEConductorCore.ToString()))
                {
                    cableDisplayResult.PENConductorSummary.Value = cableDisplayResult.PENConductorNumberOf.DisplayedValue + "x" + cableDisplayResult.PENConductorCrossSectionArea.DisplayedValue + " " + convertingCoreDictionary[cable.PEConductorCore.ToString()].ToString();
                }
            }
            else
            {
                cableDisplayResult.PENConductorSummary.Value = "";
                cableDisplayResult.PENConductorNumberOf.Value = 0;
                cableDisplayResult.PENConductorCrossSectionArea.Value = 0;
            }

            if (cable != null)
            {
                cableDisplayResult.DeltaU.Value = cable.VoltageDrop;
                // NaN and zero both mean no cumulated drop, so the field is hidden rather than
                // shown as zero. The same rule applies to the two-phase and one-phase drops below.
                if (double.IsNaN(CurrentSolution.MaxThreePhasesVoltageDrop) || CurrentSolution.MaxThreePhasesVoltageDrop == 0)
                {
                    cableDisplayResult.CumulatedDeltaU3Ph.IsApplicable = false;
                }
                else
                {
                    cableDisplayResult.CumulatedDeltaU3Ph.IsApplicable = true;
                    cableDisplayResult.CumulatedDeltaU3Ph.Value = CurrentSolution.MaxThreePhasesVoltageDrop;
                }

                if (double.IsNaN(CurrentSolution.MaxTwoPhasesVoltageDrop) || CurrentSolution.MaxTwoPhasesVoltageDrop == 0)
                {
                    cableDisplayResult.CumulatedDeltaU2Ph.IsApplicable = false;
                }
                else
                {
                    cableDisplayResult.CumulatedDeltaU2Ph.IsApplicable = true;
                    cableDisplayResult.CumulatedDeltaU2Ph.Value = CurrentSolution.MaxTwoPhasesVoltageDrop;
                }

                if (double.IsNaN(CurrentSolution.MaxOnePhaseVoltageDrop) || CurrentSolution.MaxOnePhaseVoltageDrop == 0)
                {
                    cableDisplayResult.CumulatedDeltaU1Ph.IsApplicable = false;
                }
                else
                {
                    cableDisplayResult.CumulatedDeltaU1Ph.IsApplicable = true;
                    cableDisplayResult.CumulatedDeltaU1Ph.Value = CurrentSolution.MaxOnePhaseVoltageDrop;
                }

                cableDisplayResult.F.Value = cable.F.Value;
            }
        }

        /// <summary>
        /// Builds "count x section / " for the phase conductor, then for the neutral, PEN and PE
        /// conductors when present, in that order. For example, 3x95 phase and 1x50 PE give "3x95 /
        /// 1x50 / ", ending with a trailing separator.
        /// </summary>
        private string GenerateSummary()
        {
            string summary = "";
            // Unlike the other conductors, the phase conductor result is read without a null
            // check.
            summary = CurrentSolution.PhaseConductorResult.NumberOfConductor + "x" + CurrentSolution.PhaseConductorResult.OfferConductorSection + " / ";

            if (CurrentSolution.NeutralConductorResult != null)
            {
                summary = summary + CurrentSolution.NeutralConductorResult.NumberOfConductor + "x" + CurrentSolution.NeutralConductorResult.OfferConductorSection + " / ";
            }

            if (CurrentSolution.PENConductorResult != null)
            {
                summary = summary + CurrentSolution.PENConductorResult.NumberOfConductor + "x" + CurrentSolution.PENConductorResult.OfferConductorSection + " / ";
            }

            if (CurrentSolution.PEConductorResult != null)
            {
                summary = summary + CurrentSolution.PEConductorResult.NumberOfConductor + "x" + CurrentSolution.PEConductorResult.OfferConductorSection + " / ";
            }

            return summary;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public CableSizingResult()
        {
        }
    }
}
