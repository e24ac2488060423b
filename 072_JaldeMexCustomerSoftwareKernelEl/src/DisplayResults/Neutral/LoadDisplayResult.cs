using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.Utilities;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral
{
    /// <summary>
    /// The results of a load: the fault currents at its terminals and its greatest utilisation factor over the exploitation modes.
    /// </summary>
    [Serializable]
    public class LoadDisplayResult : DisplayResult
    {
        private DoubleElectricalProperty ik1MaxProperty;
        private DoubleElectricalProperty ik2MaxProperty;
        private DoubleElectricalProperty ik3MaxProperty;
        private DoubleElectricalProperty ik1MinProperty;
        private DoubleElectricalProperty ik2MinProperty;
        private DoubleElectricalProperty ifProperty;
        private DoubleElectricalProperty if2MinCurrentProperty;

        public LoadDisplayResult()
        {
            this.BuildProperties();
            this.InitInputMode();
        }

        private void BuildProperties()
        {
            DisplayResultResources resources = DisplayResultResources.Instance;
            this.ik1MaxProperty = new DoubleElectricalProperty(resources, "ES.DPS.LOAD.Ik1Max", this.GetType(), this, "Ik1Max");
            this.ik2MaxProperty = new DoubleElectricalProperty(resources, "ES.DPS.LOAD.Ik2Max", this.GetType(), this, "Ik2Max");
            this.ik3MaxProperty = new DoubleElectricalProperty(resources, "ES.DPS.LOAD.Ik3Max", this.GetType(), this, "Ik3Max");
            this.ik1MinProperty = new DoubleElectricalProperty(resources, "ES.DPS.LOAD.Ik1Min", this.GetType(), this, "Ik1Min");
            this.ik2MinProperty = new DoubleElectricalProperty(resources, "ES.DPS.LOAD.Ik2Min", this.GetType(), this, "Ik2Min");
            this.ifProperty = new DoubleElectricalProperty(resources, "ES.DPS.LOAD.If", this.GetType(), this, "If");
            this.if2MinCurrentProperty = new DoubleElectricalProperty(resources, "ES.DPS.LOAD.If2MinCurrent", this.GetType(), this, "If2MinCurrent");
        }

        public DoubleElectricalProperty Ik1Max
        {
            get { return this.ik1MaxProperty; }
        }

        public DoubleElectricalProperty Ik2Max
        {
            get { return this.ik2MaxProperty; }
        }

        public DoubleElectricalProperty Ik3Max
        {
            get { return this.ik3MaxProperty; }
        }

        public DoubleElectricalProperty Ik1Min
        {
            get { return this.ik1MinProperty; }
        }

        public DoubleElectricalProperty Ik2Min
        {
            get { return this.ik2MinProperty; }
        }

        public DoubleElectricalProperty If
        {
            get { return this.ifProperty; }
        }

        public DoubleElectricalProperty If2MinCurrent
        {
            get { return this.if2MinCurrentProperty; }
        }

        public double MaxKu { get; set; }

        public string MaxKuExploitationModeName { get; set; }

        protected override ExploitationModeDisplayResult CreateExploitationModeDisplayResult()
        {
            return new ExploitationModeDisplayResult();
        }
    }
}
