using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.Utilities;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral
{
    /// <summary>
    /// The results of an HV network feeder: its short-circuit currents.
    /// </summary>
    [Serializable]
    public class HVNetworkFeederDisplayResult : DisplayResult
    {
        private DoubleElectricalProperty ik3MaxProperty;
        private DoubleElectricalProperty ik3MinProperty;

        public HVNetworkFeederDisplayResult()
        {
            this.BuildProperties();
            this.InitInputMode();
        }

        private void BuildProperties()
        {
            DisplayResultResources resources = DisplayResultResources.Instance;
            this.ik3MaxProperty = new DoubleElectricalProperty(resources, "ES.DPS.HVNF.Ik3Max", this.GetType(), this, "Ik3Max");
            this.ik3MinProperty = new DoubleElectricalProperty(resources, "ES.DPS.HVNF.Ik3Min", this.GetType(), this, "Ik3Min");
        }

        public DoubleElectricalProperty Ik3Max
        {
            get { return this.ik3MaxProperty; }
        }

        public DoubleElectricalProperty Ik3Min
        {
            get { return this.ik3MinProperty; }
        }

        protected override ExploitationModeDisplayResult CreateExploitationModeDisplayResult()
        {
            return new ExploitationModeDisplayResult();
        }
    }
}
