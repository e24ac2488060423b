using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.Utilities;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults
{
    /// <summary>
    /// The electrical solution data needed for MV protection display.
    /// </summary>
    [Serializable]
    public class MVProtectionDisplayResult : DisplayResult
    {
        private StringElectricalProperty rangeProperty;
        private DoubleElectricalProperty protectionRatingProperty;
        private StringElectricalProperty fuseRangeProperty;
        private DoubleElectricalProperty fuseRatingProperty;
        private DoubleElectricalProperty designVoltageProperty;
        private DoubleElectricalProperty assignedVoltageProperty;

        public MVProtectionDisplayResult()
        {
            this.BuildProperties();
            this.InitInputMode();
        }

        private void BuildProperties()
        {
            DisplayResultResources resources = DisplayResultResources.Instance;
            this.rangeProperty = new StringElectricalProperty(resources, "ES.DPS.MVP.Range", this.GetType(), this, "Range");
            this.protectionRatingProperty = new DoubleElectricalProperty(resources, "ES.DPS.MVP.ProtectionRating", this.GetType(), this, "ProtectionRating");
            this.fuseRangeProperty = new StringElectricalProperty(resources, "ES.DPS.MVP.FuseRange", this.GetType(), this, "FuseRange");
            this.fuseRatingProperty = new DoubleElectricalProperty(resources, "ES.DPS.MVP.FuseRating", this.GetType(), this, "FuseRating");
            this.designVoltageProperty = new DoubleElectricalProperty(resources, "ES.DPS.MVP.DesignVoltage", this.GetType(), this, "DesignVoltage");
            this.assignedVoltageProperty = new DoubleElectricalProperty(resources, "ES.DPS.MVP.AssignedVoltage", this.GetType(), this, "AssignedVoltage");
        }

        public StringElectricalProperty Range
        {
            get { return this.rangeProperty; }
        }

        public DoubleElectricalProperty ProtectionRating
        {
            get { return this.protectionRatingProperty; }
        }

        public StringElectricalProperty FuseRange
        {
            get { return this.fuseRangeProperty; }
        }

        public DoubleElectricalProperty FuseRating
        {
            get { return this.fuseRatingProperty; }
        }

        public DoubleElectricalProperty DesignVoltage
        {
            get { return this.designVoltageProperty; }
        }

        public DoubleElectricalProperty AssignedVoltage
        {
            get { return this.assignedVoltageProperty; }
        }

        protected override ExploitationModeDisplayResult CreateExploitationModeDisplayResult()
        {
            return new ExploitationModeDisplayResult();
        }
    }
}
