using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.Utilities;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults
{
    /// <summary>
    /// The results shared by the components with distributed constants (cables, busbar trunking): voltage drops, Iz and the names of the components at both ends.
    /// </summary>
    [Serializable]
    public class DistributedConstantDisplayResult : DisplayResult
    {
        private DoubleElectricalProperty deltaUProperty;
        private DoubleElectricalProperty izProperty;
        private DoubleElectricalProperty fProperty;
        private DoubleElectricalProperty cumulatedDeltaU1PhProperty;
        private DoubleElectricalProperty cumulatedDeltaU2PhProperty;
        private DoubleElectricalProperty cumulatedDeltaU3PhProperty;
        private StringElectricalProperty incomeNameProperty;
        private StringElectricalProperty outcomeNameProperty;

        public DistributedConstantDisplayResult()
        {
            this.BuildProperties();
            this.InitInputMode();
        }

        private void BuildProperties()
        {
            DisplayResultResources resources = DisplayResultResources.Instance;
            this.deltaUProperty = new DoubleElectricalProperty(resources, "ES.DPS.DC.DeltaU", this.GetType(), this, "DeltaU");
            this.izProperty = new DoubleElectricalProperty(resources, "ES.DPS.DC.Iz", this.GetType(), this, "Iz");
            this.fProperty = new DoubleElectricalProperty(resources, "ES.DPS.DC.F", this.GetType(), this, "F");
            this.cumulatedDeltaU1PhProperty = new DoubleElectricalProperty(resources, "ES.DPS.DC.CumulatedDeltaU1Ph", this.GetType(), this, "CumulatedDeltaU1Ph");
            this.cumulatedDeltaU2PhProperty = new DoubleElectricalProperty(resources, "ES.DPS.DC.CumulatedDeltaU2Ph", this.GetType(), this, "CumulatedDeltaU2Ph");
            this.cumulatedDeltaU3PhProperty = new DoubleElectricalProperty(resources, "ES.DPS.DC.CumulatedDeltaU3Ph", this.GetType(), this, "CumulatedDeltaU3Ph");
            this.incomeNameProperty = new StringElectricalProperty(resources, "ES.DPS.DC.IncomeName", this.GetType(), this, "IncomeName");
            this.outcomeNameProperty = new StringElectricalProperty(resources, "ES.DPS.DC.OutcomeName", this.GetType(), this, "OutcomeName");
        }

        public DoubleElectricalProperty DeltaU
        {
            get { return this.deltaUProperty; }
        }

        public DoubleElectricalProperty Iz
        {
            get { return this.izProperty; }
        }

        public DoubleElectricalProperty F
        {
            get { return this.fProperty; }
        }

        public DoubleElectricalProperty CumulatedDeltaU1Ph
        {
            get { return this.cumulatedDeltaU1PhProperty; }
        }

        public DoubleElectricalProperty CumulatedDeltaU2Ph
        {
            get { return this.cumulatedDeltaU2PhProperty; }
        }

        public DoubleElectricalProperty CumulatedDeltaU3Ph
        {
            get { return this.cumulatedDeltaU3PhProperty; }
        }

        [NotResetBySetNoResults]
        public StringElectricalProperty IncomeName
        {
            get { return this.incomeNameProperty; }
        }

        [NotResetBySetNoResults]
        public StringElectricalProperty OutcomeName
        {
            get { return this.outcomeNameProperty; }
        }

        protected override ExploitationModeDisplayResult CreateExploitationModeDisplayResult()
        {
            return new ExploitationModeDisplayResult();
        }
    }
}
