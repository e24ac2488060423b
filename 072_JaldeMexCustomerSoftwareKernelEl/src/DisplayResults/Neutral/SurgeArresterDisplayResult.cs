namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral
{
    using System;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.Utilities;

    /// <summary>
    /// Represents the neutral (invariant to the regulation area) properties of the results display for the surge arrester solution.
    /// </summary>
    public class SurgeArresterDisplayResult : DisplayResult
    {
        #region CommonProperties
        private DoubleElectricalProperty _un;
        private DoubleElectricalProperty _iMax;
        private DoubleElectricalProperty _isc;
        private StringElectricalProperty _type;
        private StringElectricalProperty _riskCategory;
        private StringElectricalProperty _designation;
        private StringElectricalProperty _information;

        /// <summary>
        /// Property getter/setter for Un
        /// </summary>
        public DoubleElectricalProperty Un
        {
            get { return this._un; }
            set { this._un = value; }
        }

        /// <summary>
        /// Property getter/setter for Imax
        /// </summary>
        public DoubleElectricalProperty Imax
        {
            get { return this._iMax; }
            set { this._iMax = value; }
        }

        /// <summary>
        /// Property getter/setter for Isc
        /// </summary>
        public DoubleElectricalProperty Isc
        {
            get { return this._isc; }
            set { this._isc = value; }
        }

        /// <summary>
        /// Property getter/setter for Type
        /// </summary>
        public StringElectricalProperty Type
        {
            get { return this._type; }
            set { this._type = value; }
        }

        /// <summary>
        /// Property getter/setter for RiskCategory
        /// </summary>
        public StringElectricalProperty RiskCategory
        {
            get { return this._riskCategory; }
            set { this._riskCategory = value; }
        }

        /// <summary>
        /// Property getter/setter for Designation
        /// </summary>
        public StringElectricalProperty Designation
        {
            get { return this._designation; }
            set { this._designation = value; }
        }

        /// <summary>
        /// Property getter/setter for additional information.
        /// </summary>
        public StringElectricalProperty Information
        {
            get { return this._information; }
            set { this._information = value; }
        }
        #endregion

        /// <summary>
        /// Constructor that instantiates all the properties needed for the results display.
        /// </summary>
        public SurgeArresterDisplayResult()
        {
            // Properties are built before InitInputMode, as in the other display results, so input
            // mode setup sees them in place.
            this.BuildProperties();
            this.InitInputMode();
            // Manual choice is enabled only after the input mode is initialised, so InitInputMode
            // cannot overwrite this flag.
            this.IsManualChoiceEnabled = true;
        }

        private void BuildProperties()
        {
            DisplayResultResources displayResultResources = DisplayResultResources.Instance;
            this._un = new DoubleElectricalProperty(displayResultResources, "ES.DPS.SPD.Un", this.GetType(), this, "Un");
            this._iMax = new DoubleElectricalProperty(displayResultResources, "ES.DPS.SPD.Imax", this.GetType(), this, "Imax");
            this._isc = new DoubleElectricalProperty(displayResultResources, "ES.DPS.SPD.Isc", this.GetType(), this, "Isc");
            this._type = new StringElectricalProperty(displayResultResources, "ES.DPS.SPD.Type", this.GetType(), this, "Type");
            this._riskCategory = new StringElectricalProperty(displayResultResources, "ES.DPS.SPD.RiskCategory", this.GetType(), this, "RiskCategory");
            this._designation = new StringElectricalProperty(displayResultResources, "ES.DPS.SPD.Designation", this.GetType(), this, "Designation");
            // RangeName is an inherited property; Information has no builder here and stays null
            // until a caller assigns it through its setter.
            this.RangeName = new StringElectricalProperty(displayResultResources, "ES.DPS.SPD.RangeName", this.GetType(), this, "RangeName");
        }

        /// <summary>
        /// Unlike the RCD and thermal relay results, which return null, the surge arrester supplies
        /// an exploitation mode display result.
        /// </summary>
        protected override ExploitationModeDisplayResult CreateExploitationModeDisplayResult()
        {
            return new ExploitationModeDisplayResult();
        }
    }
}
