using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.Utilities;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults
{
    /// <summary>
    /// The electrical solution data needed for synchronous generator display.
    /// </summary>
    [Serializable]
    public class SynchronousGeneratorDisplayResult : DisplayResult
    {
        private DoubleElectricalProperty srProperty;

        public SynchronousGeneratorDisplayResult()
        {
            this.BuildProperties();
            this.InitInputMode();
        }

        private void BuildProperties()
        {
            DisplayResultResources resources = DisplayResultResources.Instance;
            this.srProperty = new DoubleElectricalProperty(resources, "ES.DPS.SG.Sr", this.GetType(), this, "Sr");
        }

        public DoubleElectricalProperty Sr
        {
            get { return this.srProperty; }
        }

        protected override ExploitationModeDisplayResult CreateExploitationModeDisplayResult()
        {
            return new ExploitationModeDisplayResult();
        }
    }
}
