using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions
{
    /// <summary>
    /// Sizing result for a modular contactor, filled only when the switchgear asks for one.
    /// </summary>
    [Serializable]
    public class ModularContactorSizingResult : ComponentSizingResult
    {
        /// <summary>
        /// CurrentSolution
        /// </summary>
        public ModularContactorSolution CurrentSolution
        {
            // A hard cast, so a base solution of another type throws here rather than returning
            // null.
            get { return (ModularContactorSolution)base.CurrentSolution; }
            set { base.CurrentSolution = value; }
        }  

        public void UpdateDisplayedValue(ModularContactorDisplayResult displayResult, ElectricalComponent component)
        {
            var modularContactorData = displayResult;

            // Mise à jour des propriétés si une solution a été trouvée
            if ((CurrentSolution != null) && (((Switchgear)component).NeedModularContactor.Value))
            {
                modularContactorData.SetAllPropertertiesIsApplicable(true);
                modularContactorData.ModularContactorDesignation.Value = CurrentSolution.ModularContactorDesignation;
                modularContactorData.ModularContactorRating.Value = CurrentSolution.ModularContactorRating;
                // Shown as interrupted poles, then "P", then detected poles, then "d", e.g. 2 and
                // 1 give "2P1d".
                modularContactorData.ModularContactorInterruptedPoles.Value = CurrentSolution.ModularContactorInterruptedPoles + "P" + CurrentSolution.ModularContactorDetectedPoles + "d";
                modularContactorData.ModularContactorDetectedPoles.Value = CurrentSolution.ModularContactorDetectedPoles;
                modularContactorData.LAMPPower = CurrentSolution.LAMPPower;
                modularContactorData.MinLampCount = CurrentSolution.MinLampCount;
                modularContactorData.MaxLampCount = CurrentSolution.MaxLampCount;
            }
            else
            {
                modularContactorData.SetAllPropertertiesIsApplicable(false);
            }
            // No demand currents or phase connection are given to the base update.
            base.UpdateDisplayedValue(modularContactorData, component, null,
                PhaseConnectionEnumeration.None);
        }
    }
}
