using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.Utilities;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults
{
    /// <summary>
    /// The electrical solution data needed for fuse combination unit display.
    /// </summary>
    [Serializable]
    public class FuseCombinationUnitDisplayResult : DisplayResult
    {
        private StringElectricalProperty fuseTypeProperty;
        private StringElectricalProperty fuseTechnologyProperty;
        private StringElectricalProperty fuseTypeTechnologyProperty;
        private StringElectricalProperty fuseSizeProperty;
        private StringElectricalProperty fuseCapacityProperty;
        private DoubleElectricalProperty phaseRatingProperty;
        private DoubleElectricalProperty neutralRatingProperty;
        private DoubleElectricalProperty phaseBreakingCapacityProperty;
        private DoubleElectricalProperty neutralBreakingCapacityProperty;
        private DoubleElectricalProperty iSizePhaseProperty;
        private DoubleElectricalProperty iSizeNeutralProperty;
        private StringElectricalProperty polarityProperty;
        private BooleanElectricalProperty hasFuseCarrierProperty;
        private StringElectricalProperty fuseCarrierDesignationProperty;
        private DoubleElectricalProperty fuseCarrierIcmProperty;
        private DoubleElectricalProperty fuseFusionTimeIfProperty;
        private DoubleElectricalProperty fuseFusionTimeIkminProperty;
        private StringElectricalProperty contactorImplementationProperty;
        private StringElectricalProperty upstreamProtectionImplementationProperty;

        public FuseCombinationUnitDisplayResult()
        {
            this.BuildProperties();
            this.InitInputMode();
        }

        private void BuildProperties()
        {
            DisplayResultResources resources = DisplayResultResources.Instance;
            this.fuseTypeProperty = new StringElectricalProperty(resources, "ES.DPS.FCU.FuseType", this.GetType(), this, "FuseType");
            this.fuseTechnologyProperty = new StringElectricalProperty(resources, "ES.DPS.FCU.FuseTechnology", this.GetType(), this, "FuseTechnology");
            this.fuseTypeTechnologyProperty = new StringElectricalProperty(resources, "ES.DPS.FCU.FuseTypeTechnology", this.GetType(), this, "FuseTypeTechnology");
            this.fuseSizeProperty = new StringElectricalProperty(resources, "ES.DPS.FCU.FuseSize", this.GetType(), this, "FuseSize");
            this.fuseCapacityProperty = new StringElectricalProperty(resources, "ES.DPS.FCU.FuseCapacity", this.GetType(), this, "FuseCapacity");
            this.phaseRatingProperty = new DoubleElectricalProperty(resources, "ES.DPS.FCU.PhaseRating", this.GetType(), this, "PhaseRating");
            this.neutralRatingProperty = new DoubleElectricalProperty(resources, "ES.DPS.FCU.NeutralRating", this.GetType(), this, "NeutralRating");
            this.phaseBreakingCapacityProperty = new DoubleElectricalProperty(resources, "ES.DPS.FCU.PhaseBreakingCapacity", this.GetType(), this, "PhaseBreakingCapacity");
            this.neutralBreakingCapacityProperty = new DoubleElectricalProperty(resources, "ES.DPS.FCU.NeutralBreakingCapacity", this.GetType(), this, "NeutralBreakingCapacity");
            this.iSizePhaseProperty = new DoubleElectricalProperty(resources, "ES.DPS.FCU.ISizePhase", this.GetType(), this, "ISizePhase");
            this.iSizeNeutralProperty = new DoubleElectricalProperty(resources, "ES.DPS.FCU.ISizeNeutral", this.GetType(), this, "ISizeNeutral");
            this.polarityProperty = new StringElectricalProperty(resources, "ES.DPS.FCU.Polarity", this.GetType(), this, "Polarity");
            this.hasFuseCarrierProperty = new BooleanElectricalProperty(resources, "ES.DPS.FCU.HasFuseCarrier", this.GetType(), this, "HasFuseCarrier");
            this.fuseCarrierDesignationProperty = new StringElectricalProperty(resources, "ES.DPS.FCU.FuseCarrierDesignation", this.GetType(), this, "FuseCarrierDesignation");
            this.fuseCarrierIcmProperty = new DoubleElectricalProperty(resources, "ES.DPS.FCU.FuseCarrierIcm", this.GetType(), this, "FuseCarrierIcm");
            this.fuseFusionTimeIfProperty = new DoubleElectricalProperty(resources, "ES.DPS.FCU.FuseFusionTimeIf", this.GetType(), this, "FuseFusionTimeIf");
            this.fuseFusionTimeIkminProperty = new DoubleElectricalProperty(resources, "ES.DPS.FCU.FuseFusionTimeIkmin", this.GetType(), this, "FuseFusionTimeIkmin");
            this.contactorImplementationProperty = new StringElectricalProperty(resources, "ES.DPS.FCU.ContactorImplementation", this.GetType(), this, "ContactorImplementation");
            this.upstreamProtectionImplementationProperty = new StringElectricalProperty(resources, "ES.DPS.FCU.UpstreamProtectionImplementation", this.GetType(), this, "UpstreamProtectionImplementation");
        }

        public StringElectricalProperty FuseType
        {
            get { return this.fuseTypeProperty; }
        }

        public StringElectricalProperty FuseTechnology
        {
            get { return this.fuseTechnologyProperty; }
        }

        public StringElectricalProperty FuseTypeTechnology
        {
            get { return this.fuseTypeTechnologyProperty; }
        }

        public StringElectricalProperty FuseSize
        {
            get { return this.fuseSizeProperty; }
        }

        public StringElectricalProperty FuseCapacity
        {
            get { return this.fuseCapacityProperty; }
        }

        public DoubleElectricalProperty PhaseRating
        {
            get { return this.phaseRatingProperty; }
        }

        public DoubleElectricalProperty NeutralRating
        {
            get { return this.neutralRatingProperty; }
        }

        public DoubleElectricalProperty PhaseBreakingCapacity
        {
            get { return this.phaseBreakingCapacityProperty; }
        }

        public DoubleElectricalProperty NeutralBreakingCapacity
        {
            get { return this.neutralBreakingCapacityProperty; }
        }

        public DoubleElectricalProperty ISizePhase
        {
            get { return this.iSizePhaseProperty; }
        }

        public DoubleElectricalProperty ISizeNeutral
        {
            get { return this.iSizeNeutralProperty; }
        }

        public StringElectricalProperty Polarity
        {
            get { return this.polarityProperty; }
        }

        public BooleanElectricalProperty HasFuseCarrier
        {
            get { return this.hasFuseCarrierProperty; }
        }

        public StringElectricalProperty FuseCarrierDesignation
        {
            get { return this.fuseCarrierDesignationProperty; }
        }

        public DoubleElectricalProperty FuseCarrierIcm
        {
            get { return this.fuseCarrierIcmProperty; }
        }

        public DoubleElectricalProperty FuseFusionTimeIf
        {
            get { return this.fuseFusionTimeIfProperty; }
        }

        public DoubleElectricalProperty FuseFusionTimeIkmin
        {
            get { return this.fuseFusionTimeIkminProperty; }
        }

        public StringElectricalProperty ContactorImplementation
        {
            get { return this.contactorImplementationProperty; }
        }

        public StringElectricalProperty UpstreamProtectionImplementation
        {
            get { return this.upstreamProtectionImplementationProperty; }
        }

        protected override ExploitationModeDisplayResult CreateExploitationModeDisplayResult()
        {
            return new ExploitationModeFuseCombinationUnitDisplayResult();
        }
    }
}
