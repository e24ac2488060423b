namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral
{
    using System.Collections.Generic;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.Utilities;

    /// <summary>
    /// Display result for a thermal relay; like the RCD result, all of its properties start as not
    /// applicable.
    /// </summary>
    public class ThermalRelayDisplayResult : DisplayResult
    {
        List<ElectricalProperty> _allProperties;

        private StringElectricalProperty _designation;
        private DoubleElectricalProperty _ir;
        private DoubleElectricalProperty _tripClass;

        /// <summary>
        /// A plain flag with no link to the properties' applicability; it is only stored and
        /// returned here.
        /// </summary>
        private bool _isDisplayed;
        public bool IsDisplayed
        {
            get { return this._isDisplayed; }
            set { this._isDisplayed = value; }
        }

        public ThermalRelayDisplayResult()
        {
            this.BuildProperties();
            this.InitInputMode();
        }
        private void BuildProperties()
        {
            DisplayResultResources resources = DisplayResultResources.Instance;

            this._designation = new StringElectricalProperty( resources, "ES.DPS.ThermalRelay.Designation", this.GetType(), this, "Designation" );
            this._ir = new DoubleElectricalProperty( resources, "ES.DPS.ThermalRelay.Ir", this.GetType(), this, "Ir" );
            this._tripClass = new DoubleElectricalProperty( resources, "ES.DPS.ThermalRelay.TripClass", this.GetType(), this, "TripClass" );

            _allProperties = new List<ElectricalProperty>()
            {
                this._designation,
                this._ir,
                this._tripClass
            };
            
            // When Build() For the thermal relay, all ElectricalProperty must be set to IsApplicable = false, and then set to IsApplicable = true depending on the selection.
            SetAllPropertertiesIsApplicable(false);
        }

        /// <summary>
        /// Switches applicability on all three properties at once; properties chosen by the
        /// selection must be turned back on one by one afterwards.
        /// </summary>
        public void SetAllPropertertiesIsApplicable(bool isApplicable)
        {
            foreach (var e in _allProperties)
            {
                e.IsApplicable = isApplicable;
            }
        }

        public StringElectricalProperty Designation
        {
            get { return this._designation; }
        }

        public DoubleElectricalProperty Ir
        {
            get { return this._ir; }
        }

        public DoubleElectricalProperty TripClass
        {
            get { return this._tripClass; }
        }

        /// <summary>
        /// No exploitation mode for the thermal relay, so this returns null.
        /// </summary>
        protected override ExploitationModeDisplayResult CreateExploitationModeDisplayResult()
        {
            return null;
        }
    }
}
