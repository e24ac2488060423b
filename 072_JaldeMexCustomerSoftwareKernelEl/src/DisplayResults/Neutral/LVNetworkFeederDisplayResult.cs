using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.Utilities;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral
{
    /// <summary>
    /// The results of an LV network feeder: its rated current.
    /// </summary>
    [Serializable]
    public class LVNetworkFeederDisplayResult : DisplayResult
    {
        private DoubleElectricalProperty irProperty;

        public LVNetworkFeederDisplayResult()
        {
            this.BuildProperties();
            this.InitInputMode();
        }

        private void BuildProperties()
        {
            DisplayResultResources resources = DisplayResultResources.Instance;
            this.irProperty = new DoubleElectricalProperty(resources, "ES.DPS.LVNF.Ir", this.GetType(), this, "Ir");
        }

        public DoubleElectricalProperty Ir
        {
            get { return this.irProperty; }
        }

        protected override ExploitationModeDisplayResult CreateExploitationModeDisplayResult()
        {
            return new ExploitationModeDisplayResult();
        }
    }
}
