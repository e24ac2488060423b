using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.Utilities;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults
{
    /// <summary>
    /// The electrical solution data needed for switch display.
    /// </summary>
    [Serializable]
    public class SwitchDisplayResult : DisplayResult
    {
        private StringElectricalProperty designationProperty;
        private StringElectricalProperty rangeProperty;
        private DoubleElectricalProperty ratingProperty;
        private DoubleElectricalProperty ratingMinProperty;
        private DoubleElectricalProperty ratingMaxProperty;
        private DoubleElectricalProperty voltageMinProperty;
        private DoubleElectricalProperty voltageMaxProperty;
        private DoubleElectricalProperty ibProperty;
        private IntegerElectricalProperty interruptedPolesProperty;
        private DoubleElectricalProperty icmProperty;
        private DoubleElectricalProperty icwProperty;
        private DoubleElectricalProperty icwBreakingTimeProperty;
        private DoubleElectricalProperty calculatedIcmProperty;
        private DoubleElectricalProperty coordinatedIcmProperty;
        private BooleanElectricalProperty choosenInCoordinationWithUpstreamProtectionProperty;
        private BooleanElectricalProperty choosenInUpstreamProtectionCalculatedIcmProperty;
        private BooleanElectricalProperty hasMotorMechanismProperty;
        private BooleanElectricalProperty hasRemoteOpeningProperty;
        private BooleanElectricalProperty isBreakingVisibleProperty;
        private BooleanElectricalProperty isWithdrawableProperty;

        public SwitchDisplayResult()
        {
            this.BuildProperties();
            this.InitInputMode();
        }

        private void BuildProperties()
        {
            DisplayResultResources resources = DisplayResultResources.Instance;
            this.designationProperty = new StringElectricalProperty(resources, "ES.DPS.SW.Designation", this.GetType(), this, "Designation");
            this.rangeProperty = new StringElectricalProperty(resources, "ES.DPS.SW.Range", this.GetType(), this, "Range");
            this.ratingProperty = new DoubleElectricalProperty(resources, "ES.DPS.SW.Rating", this.GetType(), this, "Rating");
            this.ratingMinProperty = new DoubleElectricalProperty(resources, "ES.DPS.SW.RatingMin", this.GetType(), this, "RatingMin");
            this.ratingMaxProperty = new DoubleElectricalProperty(resources, "ES.DPS.SW.RatingMax", this.GetType(), this, "RatingMax");
            this.voltageMinProperty = new DoubleElectricalProperty(resources, "ES.DPS.SW.VoltageMin", this.GetType(), this, "VoltageMin");
            this.voltageMaxProperty = new DoubleElectricalProperty(resources, "ES.DPS.SW.VoltageMax", this.GetType(), this, "VoltageMax");
            this.ibProperty = new DoubleElectricalProperty(resources, "ES.DPS.SW.Ib", this.GetType(), this, "Ib");
            this.interruptedPolesProperty = new IntegerElectricalProperty(resources, "ES.DPS.SW.InterruptedPoles", this.GetType(), this, "InterruptedPoles");
            this.icmProperty = new DoubleElectricalProperty(resources, "ES.DPS.SW.Icm", this.GetType(), this, "Icm");
            this.icwProperty = new DoubleElectricalProperty(resources, "ES.DPS.SW.Icw", this.GetType(), this, "Icw");
            this.icwBreakingTimeProperty = new DoubleElectricalProperty(resources, "ES.DPS.SW.IcwBreakingTime", this.GetType(), this, "IcwBreakingTime");
            this.calculatedIcmProperty = new DoubleElectricalProperty(resources, "ES.DPS.SW.CalculatedIcm", this.GetType(), this, "CalculatedIcm");
            this.coordinatedIcmProperty = new DoubleElectricalProperty(resources, "ES.DPS.SW.CoordinatedIcm", this.GetType(), this, "CoordinatedIcm");
            this.choosenInCoordinationWithUpstreamProtectionProperty = new BooleanElectricalProperty(resources, "ES.DPS.SW.ChoosenInCoordinationWithUpstreamProtection", this.GetType(), this, "ChoosenInCoordinationWithUpstreamProtection");
            this.choosenInUpstreamProtectionCalculatedIcmProperty = new BooleanElectricalProperty(resources, "ES.DPS.SW.ChoosenInUpstreamProtectionCalculatedIcm", this.GetType(), this, "ChoosenInUpstreamProtectionCalculatedIcm");
            this.hasMotorMechanismProperty = new BooleanElectricalProperty(resources, "ES.DPS.SW.HasMotorMechanism", this.GetType(), this, "HasMotorMechanism");
            this.hasRemoteOpeningProperty = new BooleanElectricalProperty(resources, "ES.DPS.SW.HasRemoteOpening", this.GetType(), this, "HasRemoteOpening");
            this.isBreakingVisibleProperty = new BooleanElectricalProperty(resources, "ES.DPS.SW.IsBreakingVisible", this.GetType(), this, "IsBreakingVisible");
            this.isWithdrawableProperty = new BooleanElectricalProperty(resources, "ES.DPS.SW.IsWithdrawable", this.GetType(), this, "IsWithdrawable");
        }

        public StringElectricalProperty Designation
        {
            get { return this.designationProperty; }
        }

        public StringElectricalProperty Range
        {
            get { return this.rangeProperty; }
        }

        public DoubleElectricalProperty Rating
        {
            get { return this.ratingProperty; }
        }

        public DoubleElectricalProperty RatingMin
        {
            get { return this.ratingMinProperty; }
        }

        public DoubleElectricalProperty RatingMax
        {
            get { return this.ratingMaxProperty; }
        }

        public DoubleElectricalProperty VoltageMin
        {
            get { return this.voltageMinProperty; }
        }

        public DoubleElectricalProperty VoltageMax
        {
            get { return this.voltageMaxProperty; }
        }

        public DoubleElectricalProperty Ib
        {
            get { return this.ibProperty; }
        }

        public IntegerElectricalProperty InterruptedPoles
        {
            get { return this.interruptedPolesProperty; }
        }

        public DoubleElectricalProperty Icm
        {
            get { return this.icmProperty; }
        }

        public DoubleElectricalProperty Icw
        {
            get { return this.icwProperty; }
        }

        public DoubleElectricalProperty IcwBreakingTime
        {
            get { return this.icwBreakingTimeProperty; }
        }

        public DoubleElectricalProperty CalculatedIcm
        {
            get { return this.calculatedIcmProperty; }
        }

        public DoubleElectricalProperty CoordinatedIcm
        {
            get { return this.coordinatedIcmProperty; }
        }

        public BooleanElectricalProperty ChoosenInCoordinationWithUpstreamProtection
        {
            get { return this.choosenInCoordinationWithUpstreamProtectionProperty; }
        }

        public BooleanElectricalProperty ChoosenInUpstreamProtectionCalculatedIcm
        {
            get { return this.choosenInUpstreamProtectionCalculatedIcmProperty; }
        }

        public BooleanElectricalProperty HasMotorMechanism
        {
            get { return this.hasMotorMechanismProperty; }
        }

        public BooleanElectricalProperty HasRemoteOpening
        {
            get { return this.hasRemoteOpeningProperty; }
        }

        public BooleanElectricalProperty IsBreakingVisible
        {
            get { return this.isBreakingVisibleProperty; }
        }

        public BooleanElectricalProperty IsWithdrawable
        {
            get { return this.isWithdrawableProperty; }
        }

        protected override ExploitationModeDisplayResult CreateExploitationModeDisplayResult()
        {
            return new ExploitationModeDisplayResult();
        }
    }
}
