using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults
{
    /// <summary>
    /// The electrical solution data needed for cable feeder display.
    /// </summary>
    [Serializable]
    public class CableDisplayResult : DistributedConstantDisplayResult
    {
        #region Private Attributes

        /// <summary>
        /// The max TNS and TNC cable lengths.
        /// </summary>
        DoubleElectricalProperty maximumLengthTNSorTNC;

        /// <summary>
        /// The phase Iz max for cable.
        /// </summary>
        DoubleElectricalProperty phaseRealIz;
        DoubleElectricalProperty neutralRealIz;

        /// <summary>
        /// The phase Iz max for cable without correction factor.
        /// </summary>
        DoubleElectricalProperty phaseRealIzWithoutCorrectionFactor;
        DoubleElectricalProperty neutralRealIzWithoutCorrectionFactor;

        /// <summary>
        /// The sizing criterion for the cable between this and upstream device.
        /// </summary>
        StringElectricalProperty sizingConstraint;

        /// <summary>
        /// The sizing information for the cable between this and upstream device.
        /// </summary>
        StringElectricalProperty sizingInformation;

        /// <summary>
        /// The summary of the cable between this and upstream device.
        /// </summary>
        StringElectricalProperty summaryProperty;

        DoubleElectricalProperty neutralConductorCrossSectionAreaProperty;
        IntegerElectricalProperty neutralConductorNumberOfProperty;
        StringElectricalProperty neutralConductorSummaryProperty;
        DoubleElectricalProperty pEConductorCrossSectionAreaProperty;
        IntegerElectricalProperty pEConductorNumberOfProperty;
        DoubleElectricalProperty pENConductorCrossSectionAreaProperty;
        IntegerElectricalProperty pENConductorNumberOfProperty;
        StringElectricalProperty peConductorSummaryProperty;
        StringElectricalProperty penConductorSummaryProperty;
        DoubleElectricalProperty phaseConductorCrossSectionAreaProperty;
        IntegerElectricalProperty phaseConductorNumberOfProperty;
        StringElectricalProperty phaseConductorSummaryProperty;

        #endregion

        #region Constructors

        /// <summary>
        /// Builds a new instance of the object.
        /// </summary>
        public CableDisplayResult()
        {
            // Properties must exist before InitInputMode runs, since the conductor properties are
            // created hidden and later toggled through their IsApplicable flags.
            BuildProperties();
            InitInputMode();
        }

        #endregion

        #region Public properties

        /// <summary>
        /// The neutral max Iz for cable
        /// </summary>
        public DoubleElectricalProperty NeutralRealIz
        {
            get { return neutralRealIz; }
            set { neutralRealIz = value; }
        }
        /// <summary>
        /// Read-only: the instance is built once in BuildProperties and only its IsApplicable flag
        /// is changed afterwards.
        /// </summary>
        public DoubleElectricalProperty MaximumLengthTNSorTNC
        {
            get { return maximumLengthTNSorTNC; }
        }


        /// <summary>
        /// The phase max IZ for cable.
        /// </summary>
        public DoubleElectricalProperty PhaseRealIz
        {
            get { return phaseRealIz; }
        }

        /// <summary>
        /// The neutral Iz max for cable without correction factor
        /// </summary>
        public DoubleElectricalProperty NeutralRealIzWithoutCorrectionFactor
        {
            get { return neutralRealIzWithoutCorrectionFactor; }
        }

        /// <summary>
        /// The phase Iz max for cable without correction factor
        /// </summary>
        public DoubleElectricalProperty PhaseRealIzWithoutCorrectionFactor
        {
            get { return phaseRealIzWithoutCorrectionFactor; }
        }


        /// <summary>
        /// The sizing information for the cable between this and upstream device.
        /// </summary>
        public StringElectricalProperty SizingInformation
        {
            get { return sizingInformation; }
        }

        /// <summary>
        /// The sizing criterion for the cable between this and upstream device.
        /// </summary>
        public StringElectricalProperty SizingConstraint
        {
            get { return sizingConstraint; }
        }

        /// <summary>
        /// The summary of the cable between this and upstream device.
        /// </summary>
        public StringElectricalProperty Summary
        {
            get { return summaryProperty; }
            protected set { summaryProperty = value; }
        }

        /// <summary>
        /// Phase conductor number of
        /// </summary> 
        public IntegerElectricalProperty PhaseConductorNumberOf
        {
            get { return phaseConductorNumberOfProperty; }
            protected set { phaseConductorNumberOfProperty = value; }
        }

        /// <summary>
        /// Phase conductor cross-section area
        /// </summary>  
        public DoubleElectricalProperty PhaseConductorCrossSectionArea
        {
            get { return phaseConductorCrossSectionAreaProperty; }
            protected set { phaseConductorCrossSectionAreaProperty = value; }
        }

        /// <summary>
        /// Neutral conductor number of
        /// </summary> 
        public IntegerElectricalProperty NeutralConductorNumberOf
        {
            get { return neutralConductorNumberOfProperty; }
            protected set { neutralConductorNumberOfProperty = value; }
        }

        /// <summary>
        /// Neutral conductor cross-section area
        /// </summary> 
        public DoubleElectricalProperty NeutralConductorCrossSectionArea
        {
            get { return neutralConductorCrossSectionAreaProperty; }
            protected set { neutralConductorCrossSectionAreaProperty = value; }
        }

        /// <summary>
        /// PEConductor number of
        /// </summary> 
        public IntegerElectricalProperty PEConductorNumberOf
        {
            get { return pEConductorNumberOfProperty; }
            protected set { pEConductorNumberOfProperty = value; }
        }

        /// <summary>
        /// PEConductor cross-section area
        /// </summary> 
        public DoubleElectricalProperty PEConductorCrossSectionArea
        {
            get { return pEConductorCrossSectionAreaProperty; }
            protected set { pEConductorCrossSectionAreaProperty = value; }
        }

        /// <summary>
        /// PENConductor number of
        /// </summary> 
        public IntegerElectricalProperty PENConductorNumberOf
        {
            get { return pENConductorNumberOfProperty; }
            protected set { pENConductorNumberOfProperty = value; }
        }

        /// <summary>
        /// PENConductor cross-section area
        /// </summary> 
        public DoubleElectricalProperty PENConductorCrossSectionArea
        {
            get { return pENConductorCrossSectionAreaProperty; }
            protected set { pENConductorCrossSectionAreaProperty = value; }
        }

        /// <summary>
        /// Phase conductor summary
        /// </summary>
        public StringElectricalProperty PhaseConductorSummary
        {
            get { return phaseConductorSummaryProperty; }
            protected set { phaseConductorSummaryProperty = value; }
        }

        /// <summary>
        /// Neutral conductor summary
        /// </summary>
        public StringElectricalProperty NeutralConductorSummary
        {
            get { return neutralConductorSummaryProperty; }
            protected set { neutralConductorSummaryProperty = value; }
        }

        /// <summary>
        /// PE conductor summary
        /// </summary>
        public StringElectricalProperty PEConductorSummary
        {
            get { return peConductorSummaryProperty; }
            protected set { peConductorSummaryProperty = value; }
        }

        /// <summary>
        /// PEN conductor summary
        /// </summary>
        public StringElectricalProperty PENConductorSummary
        {
            get { return penConductorSummaryProperty; }
            protected set { penConductorSummaryProperty = value; }
        }

        #endregion
        #region IDislayResult overrides

        private void BuildProperties()
        {
            DisplayResultResources displayResultResources = DisplayResultResources.Instance;

            // The twelve conductor-detail properties (count, cross-section and summary for phase,
            // neutral, PE and PEN) start with IsApplicable false, so they stay hidden until
            // something sets them applicable.
            this.phaseConductorNumberOfProperty = new IntegerElectricalProperty(displayResultResources,
                "ES.DPS.DC.PhaseConductorNumberOf",
                this.GetType(),
                this,
                "PhaseConductorNumberOf");
            this.phaseConductorNumberOfProperty.IsApplicable = false;
            this.phaseConductorCrossSectionAreaProperty = new DoubleElectricalProperty(displayResultResources,
                "ES.DPS.DC.PhaseConductorCrossSectionArea",
                this.GetType(),
                this,
                "PhaseConductorCrossSectionArea");
            this.phaseConductorCrossSectionAreaProperty.IsApplicable = false;
            this.neutralConductorNumberOfProperty = new IntegerElectricalProperty(displayResultResources,
                "ES.DPS.DC.NeutralConductorNumberOf",
                this.GetType(),
                this,
                "NeutralConductorNumberOf");
            this.neutralConductorNumberOfProperty.IsApplicable = false;
            this.neutralConductorCrossSectionAreaProperty = new DoubleElectricalProperty(displayResultResources,
                "ES.DPS.DC.NeutralConductorCrossSectionArea",
                this.GetType(),
                this,
                "NeutralConductorCrossSectionArea");
            this.neutralConductorCrossSectionAreaProperty.IsApplicable = false;
            this.pEConductorNumberOfProperty = new IntegerElectricalProperty(displayResultResources,
                "ES.DPS.DC.PEConductorNumberOf",
                this.GetType(),
                this,
                "PEConductorNumberOf");
            this.pEConductorNumberOfProperty.IsApplicable = false;
            this.pEConductorCrossSectionAreaProperty = new DoubleElectricalProperty(displayResultResources,
                "ES.DPS.DC.PEConductorCrossSectionArea",
                this.GetType(),
                this,
                "PEConductorCrossSectionArea");
            this.pEConductorCrossSectionAreaProperty.IsApplicable = false;
            this.pENConductorNumberOfProperty = new IntegerElectricalProperty(displayResultResources,
                "ES.DPS.DC.PENConductorNumberOf",
                this.GetType(),
                this,
                "PENConductorNumberOf");
            this.pENConductorNumberOfProperty.IsApplicable = false;
            this.pENConductorCrossSectionAreaProperty = new DoubleElectricalProperty(displayResultResources,
                "ES.DPS.DC.PENConductorCrossSectionArea",
                this.GetType(),
                this,
                "PENConductorCrossSectionArea");
            this.pENConductorCrossSectionAreaProperty.IsApplicable = false;
            this.phaseConductorSummaryProperty = new StringElectricalProperty(displayResultResources,
                "ES.DPS.DC.PhaseConductorSummary",
                this.GetType(),
                this,
                "PhaseConductorSummary");
            this.phaseConductorSummaryProperty.IsApplicable = false;
            this.neutralConductorSummaryProperty = new StringElectricalProperty(displayResultResources,
                "ES.DPS.DC.NeutralConductorSummary",
                this.GetType(),
                this,
                "NeutralConductorSummary");
            this.neutralConductorSummaryProperty.IsApplicable = false;
            this.peConductorSummaryProperty = new StringElectricalProperty(displayResultResources,
                "ES.DPS.DC.PEConductorSummary",
                this.GetType(),
                this,
                "PEConductorSummary");
            this.peConductorSummaryProperty.IsApplicable = false;
            this.penConductorSummaryProperty = new StringElectricalProperty(displayResultResources,
                "ES.DPS.DC.PENConductorSummary",
                this.GetType(),
                this,
                "PENConductorSummary");
            this.penConductorSummaryProperty.IsApplicable = false;
            // From here on the cable-level properties take "ES.DPS.CBL." keys and keep the default
            // applicability, unlike the "ES.DPS.DC." conductor properties above.
            this.summaryProperty = new StringElectricalProperty(displayResultResources,
                    "ES.DPS.CBL.SUMMARY",
                    this.GetType(),
                    this,
                    "Summary");
            this.sizingConstraint = new StringElectricalProperty(displayResultResources,
                "ES.DPS.CBL.SizingConstraint",
                this.GetType(),
                this,
                "SizingConstraint");

            this.sizingInformation = new StringElectricalProperty(displayResultResources,
                "ES.DPS.CBL.SizingInformation",
                this.GetType(),
                this,
                "SizingInformation");

            this.phaseRealIz = new DoubleElectricalProperty(displayResultResources,
                "ES.DPS.CBL.PhaseRealIz",
                this.GetType(),
                this,
                "PhaseRealIz");

            this.neutralRealIz = new DoubleElectricalProperty(displayResultResources,
                "ES.DPS.CBL.NeutralRealIz",
                this.GetType(),
                this,
                "NeutralRealIz");

            // The name passed here is "PhaseRealIz'" with a trailing apostrophe, not the public
            // property name PhaseRealIzWithoutCorrectionFactor; keep it in step with whatever
            // looks properties up by this name.
            this.phaseRealIzWithoutCorrectionFactor = new DoubleElectricalProperty(displayResultResources,
                "ES.DPS.CBL.PhaseRealIzWithoutCorrectionFactor",
                this.GetType(),
                this,
                "PhaseRealIz'");

            // Same pattern as the phase value: registered under "NeutralRealIz'" rather than
            // NeutralRealIzWithoutCorrectionFactor.
            this.neutralRealIzWithoutCorrectionFactor = new DoubleElectricalProperty(displayResultResources,
                "ES.DPS.CBL.NeutralRealIzWithoutCorrectionFactor",
                this.GetType(),
                this,
                "NeutralRealIz'");

            this.maximumLengthTNSorTNC = new DoubleElectricalProperty(displayResultResources,
                "ES.DPS.CBL.MaximumLengthTNSorTNC",
                this.GetType(),
                this,
                "MaximumLengthTNSorTNC");
        }

        /// <summary>
        /// Cable results supply the cable-specific exploitation-mode result in place of the base
        /// type.
        /// </summary>
        protected override ExploitationModeDisplayResult CreateExploitationModeDisplayResult()
        {
            return new ExploitationModeCableDisplayResult();
        }

        /// <summary>
        /// This hides the base method with "new", so it runs only when called through a
        /// CableDisplayResult reference; a call through the base type skips all the cable-specific
        /// flags below.
        /// </summary>
        public new void ShowDisplayedResultPropertyForDirectLink(bool show)
        {
            // The base properties, the summary, the sizing constraint and the sizing information
            // follow show both ways; the conductor details, the neutral Iz and the maximum length
            // are only hidden here, and the next sizing and calculation show them again.
            base.ShowDisplayedResultPropertyForDirectLink(show);
            this.Summary.IsApplicable = show;
            this.SizingConstraint.IsApplicable = show;
            this.sizingInformation.IsApplicable = show;
            if (!show)
            {
                this.PhaseConductorNumberOf.IsApplicable = show;
                this.PhaseConductorCrossSectionArea.IsApplicable = show;
                this.NeutralConductorNumberOf.IsApplicable = show;
                this.NeutralConductorCrossSectionArea.IsApplicable = show;
                this.PEConductorNumberOf.IsApplicable = show;
                this.PEConductorCrossSectionArea.IsApplicable = show;
                this.PENConductorNumberOf.IsApplicable = show;
                this.PENConductorCrossSectionArea.IsApplicable = show;
                this.PhaseConductorSummary.IsApplicable = show;
                this.NeutralConductorSummary.IsApplicable = show;
                this.PEConductorSummary.IsApplicable = show;
                this.PENConductorSummary.IsApplicable = show;
                // Both IzWithoutCorrectionFactor values and PhaseRealIz are left out of this
                // block; PhaseRealIz is handled after it.
                this.neutralRealIz.IsApplicable = show;
                this.maximumLengthTNSorTNC.IsApplicable = show;
            }

            // Runs for both values of show.
            this.PhaseRealIz.IsApplicable = show;
        }

        #endregion
    }
}
