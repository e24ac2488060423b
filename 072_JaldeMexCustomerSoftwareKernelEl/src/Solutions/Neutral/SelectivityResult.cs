using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Enumerations;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral
{
    [Serializable]
    public class SelectivityResult
    {
        public double Sensitivity { get; set; }

        public TempoSetting TempoSetting { get; set; }

        public RcdSelectivity Selectivity { get; set; }

        public RcdSolution UpstreamSolution { get; set; }

        public RcdSolution CurrentSolution { get; set; }

        public void UpateCurrentSolutionSelectivityAndSettings()
        {
            // Throws if CurrentSolution has not been set.
            CurrentSolution.UpateSelectivityAndSettings(this);
		}
    }
}
