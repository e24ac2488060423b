using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.Utilities;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral
{
    /// <summary>
    /// The results of a distribution busbar trunking: the busbar trunking results plus where it is supplied from.
    /// </summary>
    [Serializable]
    public class DistributionBtsDisplayResult : BtsDisplayResult
    {
        private StringElectricalProperty powerSupplyLocationProperty;

        public DistributionBtsDisplayResult()
        {
            this.BuildProperties();
            this.InitInputMode();
        }

        private void BuildProperties()
        {
            DisplayResultResources resources = DisplayResultResources.Instance;
            this.powerSupplyLocationProperty = new StringElectricalProperty(resources, "ES.DPS.BTS.PowerSupplyLocation", this.GetType(), this, "PowerSupplyLocation");
        }

        public StringElectricalProperty PowerSupplyLocation
        {
            get { return this.powerSupplyLocationProperty; }
        }
    }
}
