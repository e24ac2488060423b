using System;

using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;

using System.Globalization;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions
{
    /// <summary>
    /// Sizing result for a UPS, showing the modules including redundant ones.
    /// </summary>
    [Serializable]
    public class UpsSizingResult : ComponentSizingResult
    {

        /// <summary>
        /// CurrentSolution
        /// </summary>
        public UpsSolution CurrentSolution
        {
            get { return base.CurrentSolution as UpsSolution; }
            set { base.CurrentSolution = value; }
        }

        public override void UpdateDisplayedValue(DisplayResult displayResult, ElectricalComponent component,
            Dictionary<Guid, ThreePhasesCurrent> threePhaseCurrentDemandExploitationModeDictionary,
            PhaseConnectionEnumeration componentPhaseConnection)
        {
            if (CurrentSolution != null)
            {
                var upsDisplayResult = displayResult as UpsDisplayResult;
                if (upsDisplayResult != null)
                {
                    // Component-based values are filled only for a Ups component; otherwise the
                    // display result is still associated but left unfilled.
                    var ups = component as Ups;
                    if (ups != null)
                    {
                        upsDisplayResult.RangeName.Value = CurrentSolution.Range;
                        upsDisplayResult.Plosses.Value = CurrentSolution.PLosses;
                        upsDisplayResult.Sr.Value = CurrentSolution.Sr;
                        upsDisplayResult.SrTotal.Value = CurrentSolution.SrTotal;
                        upsDisplayResult.R1R2.Value = ups.R1R2Connection.Value;
                        // The displayed count includes redundant units: 2 working plus 1 redundant
                        // shows 3.
                        upsDisplayResult.NbUps.Value = CurrentSolution.NbUps + CurrentSolution.NbUpsForRedundancy;
                        upsDisplayResult.NbUpsRedundancy.Value = CurrentSolution.NbUpsForRedundancy;
                        upsDisplayResult.Redundancy.Value = ups.Redundancy.Value;
                        upsDisplayResult.HasInternalTransfo.Value = CurrentSolution.HasInternalTransfo;
                        upsDisplayResult.AmbientTemperature.Value = CurrentSolution.AmbientTemperature;
                        upsDisplayResult.UpsCosPhi.Value = CurrentSolution.UpsCosPhi;
                        upsDisplayResult.Ik1.Value = CurrentSolution.Ik1;
                        upsDisplayResult.Ik2.Value = CurrentSolution.Ik2;
                        upsDisplayResult.Ik3.Value = CurrentSolution.Ik3;
                        upsDisplayResult.NbR2.Value = CurrentSolution.NbR2;

                        var nbUps = CurrentSolution.NbUps + CurrentSolution.NbUpsForRedundancy;
                        // The summary uses the formatted Sr with the total count, e.g. "3 x"
                        // followed by the rating text.
                        upsDisplayResult.SolutionSummary.Value = string.Format(CultureInfo.CurrentUICulture, "{0} x {1}", nbUps, upsDisplayResult.Sr.DisplayedValue);
                        upsDisplayResult.BatteryBackup.Value = string.Format(CultureInfo.CurrentUICulture,"{0}",CurrentSolution.BatteryBackupTime);
                    }
                    AssociatedDisplayResult = upsDisplayResult;
                }

            }
            base.UpdateDisplayedValue(displayResult, component, threePhaseCurrentDemandExploitationModeDictionary,
            componentPhaseConnection);
        }
    }
}
