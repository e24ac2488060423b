using System;
using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using System.Globalization;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions
{
    /// <summary>
    /// Sizing result for a medium-voltage cable, shown as conductor count, cross-section and core
    /// material.
    /// </summary>
    [Serializable]
    public class MVCableSizingResult : ComponentSizingResult
    {
        /// <summary>
        /// Maps the core name to its short symbol; a core other than copper or aluminium makes the
        /// lookup in UpdateCableDisplayResult throw.
        /// </summary>
        private static readonly Dictionary<string, ShortConductoreCore> convertingCoreDictionary = initializeConvertingCoreDictionary();

        /// <summary>
        /// CurrentSolution
        /// </summary>
        public MVCableSolution CurrentSolution
        {
            get { return base.CurrentSolution as MVCableSolution; }
            set { base.CurrentSolution = value; }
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
        
        public override void UpdateDisplayedValue(DisplayResult displayResult, ElectricalComponent component,
            Dictionary<Guid, ThreePhasesCurrent> threePhaseCurrentDemandExploitationModeDictionary,
            PhaseConnectionEnumeration componentPhaseConnection)
        {

            if (CurrentSolution != null)
            {
                var mvCableDisplayResult =
                    (MVCableDisplayResult)displayResult;

                // A hard cast above, so a display result of another type throws instead of being
                // skipped.
                UpdateCableDisplayResult(mvCableDisplayResult);

            }
            base.UpdateDisplayedValue(displayResult, component, threePhaseCurrentDemandExploitationModeDictionary,
                componentPhaseConnection);
        }



        private void UpdateCableDisplayResult(MVCableDisplayResult mvCableDisplayResult)
        {
            mvCableDisplayResult.CrossSectionArea.Value = CurrentSolution.CrossSectionArea;
            mvCableDisplayResult.Un.Value = CurrentSolution.RatedVoltage;
            mvCableDisplayResult.Icc.Value = CurrentSolution.IccMax;
            mvCableDisplayResult.In.Value = CurrentSolution.RatedCurrent;
            // Uses the formatted cross-section rather than the raw number, so the text follows the
            // display unit and culture, e.g. "3 x 95 Cu".
            mvCableDisplayResult.NumberCSA.Value = string.Format(CultureInfo.CurrentUICulture, "{0} x {1} {2}",
                CurrentSolution.ConductorNumber, mvCableDisplayResult.CrossSectionArea.DisplayedValue,
                convertingCoreDictionary[CurrentSolution.ConductorCore.ToString()]);

        }

        private static string GenerateSummary()
        {
            return "MVCABLE GenerateSummary()";
        }
    }
}
