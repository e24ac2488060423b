using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.Utilities;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults
{
    /// <summary>
    /// The results of an LV/LV transformer with its main breaker: the breaker results plus the transformer short-circuit voltage.
    /// </summary>
    [Serializable]
    public class LVLVTransformerDisplayResult : CircuitBreakerDisplayResult
    {
        private DoubleElectricalProperty ukrProperty;

        public LVLVTransformerDisplayResult()
        {
            this.BuildProperties();
            this.InitInputMode();
        }

        private void BuildProperties()
        {
            DisplayResultResources resources = DisplayResultResources.Instance;
            this.ukrProperty = new DoubleElectricalProperty(resources, "ES.DPS.LVLV.Ukr", this.GetType(), this, "Ukr");
        }

        public DoubleElectricalProperty Ukr
        {
            get { return this.ukrProperty; }
        }
    }
}
