using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.Utilities;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults
{
    /// <summary>
    /// The electrical solution data needed for UPS display.
    /// </summary>
    [Serializable]
    public class UpsDisplayResult : DisplayResult
    {
        private StringElectricalProperty solutionSummaryProperty;
        private DoubleElectricalProperty srProperty;
        private DoubleElectricalProperty srTotalProperty;
        private IntegerElectricalProperty nbUpsProperty;
        private IntegerElectricalProperty nbUpsRedundancyProperty;
        private DoubleElectricalProperty nbR2Property;
        private DoubleElectricalProperty redundancyProperty;
        private StringElectricalProperty r1R2Property;
        private BooleanElectricalProperty hasInternalTransfoProperty;
        private DoubleElectricalProperty upsCosPhiProperty;
        private DoubleElectricalProperty plossesProperty;
        private DoubleElectricalProperty ambientTemperatureProperty;
        private StringElectricalProperty batteryBackupProperty;
        private DoubleElectricalProperty ik1Property;
        private DoubleElectricalProperty ik2Property;
        private DoubleElectricalProperty ik3Property;

        public UpsDisplayResult()
        {
            this.BuildProperties();
            this.InitInputMode();
        }

        private void BuildProperties()
        {
            DisplayResultResources resources = DisplayResultResources.Instance;
            this.solutionSummaryProperty = new StringElectricalProperty(resources, "ES.DPS.UPS.SolutionSummary", this.GetType(), this, "SolutionSummary");
            this.srProperty = new DoubleElectricalProperty(resources, "ES.DPS.UPS.Sr", this.GetType(), this, "Sr");
            this.srTotalProperty = new DoubleElectricalProperty(resources, "ES.DPS.UPS.SrTotal", this.GetType(), this, "SrTotal");
            this.nbUpsProperty = new IntegerElectricalProperty(resources, "ES.DPS.UPS.NbUps", this.GetType(), this, "NbUps");
            this.nbUpsRedundancyProperty = new IntegerElectricalProperty(resources, "ES.DPS.UPS.NbUpsRedundancy", this.GetType(), this, "NbUpsRedundancy");
            this.nbR2Property = new DoubleElectricalProperty(resources, "ES.DPS.UPS.NbR2", this.GetType(), this, "NbR2");
            this.redundancyProperty = new DoubleElectricalProperty(resources, "ES.DPS.UPS.Redundancy", this.GetType(), this, "Redundancy");
            this.r1R2Property = new StringElectricalProperty(resources, "ES.DPS.UPS.R1R2", this.GetType(), this, "R1R2");
            this.hasInternalTransfoProperty = new BooleanElectricalProperty(resources, "ES.DPS.UPS.HasInternalTransfo", this.GetType(), this, "HasInternalTransfo");
            this.upsCosPhiProperty = new DoubleElectricalProperty(resources, "ES.DPS.UPS.UpsCosPhi", this.GetType(), this, "UpsCosPhi");
            this.plossesProperty = new DoubleElectricalProperty(resources, "ES.DPS.UPS.Plosses", this.GetType(), this, "Plosses");
            this.ambientTemperatureProperty = new DoubleElectricalProperty(resources, "ES.DPS.UPS.AmbientTemperature", this.GetType(), this, "AmbientTemperature");
            this.batteryBackupProperty = new StringElectricalProperty(resources, "ES.DPS.UPS.BatteryBackup", this.GetType(), this, "BatteryBackup");
            this.ik1Property = new DoubleElectricalProperty(resources, "ES.DPS.UPS.Ik1", this.GetType(), this, "Ik1");
            this.ik2Property = new DoubleElectricalProperty(resources, "ES.DPS.UPS.Ik2", this.GetType(), this, "Ik2");
            this.ik3Property = new DoubleElectricalProperty(resources, "ES.DPS.UPS.Ik3", this.GetType(), this, "Ik3");
        }

        public StringElectricalProperty SolutionSummary
        {
            get { return this.solutionSummaryProperty; }
        }

        public DoubleElectricalProperty Sr
        {
            get { return this.srProperty; }
        }

        public DoubleElectricalProperty SrTotal
        {
            get { return this.srTotalProperty; }
        }

        public IntegerElectricalProperty NbUps
        {
            get { return this.nbUpsProperty; }
        }

        public IntegerElectricalProperty NbUpsRedundancy
        {
            get { return this.nbUpsRedundancyProperty; }
        }

        public DoubleElectricalProperty NbR2
        {
            get { return this.nbR2Property; }
        }

        public DoubleElectricalProperty Redundancy
        {
            get { return this.redundancyProperty; }
        }

        public StringElectricalProperty R1R2
        {
            get { return this.r1R2Property; }
        }

        public BooleanElectricalProperty HasInternalTransfo
        {
            get { return this.hasInternalTransfoProperty; }
        }

        public DoubleElectricalProperty UpsCosPhi
        {
            get { return this.upsCosPhiProperty; }
        }

        public DoubleElectricalProperty Plosses
        {
            get { return this.plossesProperty; }
        }

        public DoubleElectricalProperty AmbientTemperature
        {
            get { return this.ambientTemperatureProperty; }
        }

        public StringElectricalProperty BatteryBackup
        {
            get { return this.batteryBackupProperty; }
        }

        public DoubleElectricalProperty Ik1
        {
            get { return this.ik1Property; }
        }

        public DoubleElectricalProperty Ik2
        {
            get { return this.ik2Property; }
        }

        public DoubleElectricalProperty Ik3
        {
            get { return this.ik3Property; }
        }

        protected override ExploitationModeDisplayResult CreateExploitationModeDisplayResult()
        {
            return new ExploitationModeDisplayResult();
        }
    }
}
