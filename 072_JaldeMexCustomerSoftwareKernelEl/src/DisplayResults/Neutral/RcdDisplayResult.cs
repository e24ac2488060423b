namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral
{
    using System.Collections.Generic;
	using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
	using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.Utilities;

    /// <summary>
    /// Represents the neutral (invariant to the regulation area) properties of the results display for RCD.
    /// </summary>
    public class RcdDisplayResult : DisplayResult
    {
        /// <summary>
        /// Lists the properties that SetAllPropertertiesIsApplicable switches together;
        /// DesignationForAnnotation is not in it, so its applicability is never changed by that
        /// method.
        /// </summary>
        List<ElectricalProperty> _allProperties;

        #region CommonProperties
        private DoubleElectricalProperty _breakTime;
        private StringElectricalProperty _breakTimeBounds;
        private StringElectricalProperty _class;
        private StringElectricalProperty _designation;
        private StringElectricalProperty _implementation;
        private StringElectricalProperty _selectivity;
        private DoubleElectricalProperty _sensivity;
        private StringElectricalProperty _sensivityBounds;
        private StringElectricalProperty _tempoLabel;
        private DoubleElectricalProperty _tempo;
        private StringElectricalProperty _designationForAnnotation;

        /// <summary>
        /// Tempo property getter/setter
        /// </summary>
        public DoubleElectricalProperty Tempo
        {
            get { return this._tempo; }
            set { this._tempo = value; }
        }

        /// <summary>
        /// constructor that instantiates all the properties needed for the results display.
        /// </summary>
        public RcdDisplayResult()
        {
            // BuildProperties leaves every listed property not applicable, so callers must turn on
            // only the ones that fit the selection.
            this.BuildProperties();
            this.InitInputMode();

        }

        /// <summary>
        /// Gets the SensitivityBounds.
        /// </summary>
        public StringElectricalProperty SensitivityBounds
        {
            get { return this._sensivityBounds; }
        }

        /// <summary>
        /// Gets the BreakTimeBounds.
        /// </summary>
        public StringElectricalProperty BreakTimeBounds
        {
            get { return this._breakTimeBounds; }
        }

        /// <summary>
        /// Getter for the Selectivity property.
        /// </summary>
        public StringElectricalProperty Selectivity
        {
            get { return this._selectivity; }
        }

        /// <summary>
        /// Property getter TempoLabel.
        /// </summary>
        public StringElectricalProperty TempoLabel
        {
            get { return this._tempoLabel; }
        }

        /// <summary>
        /// Gets the break time.
        /// </summary>
        public DoubleElectricalProperty BreakTime
        {
            get { return this._breakTime; }
        }

        /// <summary>
        /// Gets Id
        /// </summary>
        public DoubleElectricalProperty Sensivity
        {
            get { return this._sensivity; }
        }

        #endregion
        #region PropertiesWithIHM
        /// <summary>
        /// Gets the Class.
        /// </summary>
        public StringElectricalProperty Class
        {
            get
            {
                return this._class;
            }
        }
        #endregion

        /// <summary>
        /// Property getter for Implementation.
        /// </summary>
        public StringElectricalProperty Implementation
        {
            get { return this._implementation; }
        }

        /// <summary>
        /// Property getter for Designation.
        /// </summary>
        public StringElectricalProperty Designation
        {
            get { return this._designation; }
        }

        /// <summary>
        /// Property getter for DesignationForAnnotation.
        /// </summary>
        public StringElectricalProperty DesignationForAnnotation
        {
            get { return this._designationForAnnotation; }
        }

        /// <summary>
        /// For RCD solution no exploitation mode display result.
        /// </summary>
        /// <returns>Null.</returns>
        protected override ExploitationModeDisplayResult CreateExploitationModeDisplayResult()
        {
            return null;
        }

        private void BuildProperties()
        {
            var resources = DisplayResultResources.Instance;
            this._designation = new StringElectricalProperty(resources, "ES.DPS.RCD.Designation", this.GetType(), this, "Designation");
            this._designationForAnnotation = new StringElectricalProperty(resources, "ES.DPS.RCD.DesignationForAnnotation", this.GetType(), this, "DesignationForAnnotation");
            this._implementation = new StringElectricalProperty(resources, "ES.DPS.RCD.Implementation", this.GetType(), this, "Implementation");
            this._class = new StringElectricalProperty(resources, "ES.DPS.RCD.Class", this.GetType(), this, "Class");
            this._sensivity = new DoubleElectricalProperty(resources, "ES.DPS.RCD.Sensivity", this.GetType(), this, "Sensivity");
            this._breakTime = new DoubleElectricalProperty(resources, "ES.DPS.RCD.BreakTime", this.GetType(), this, "BreakTime");
            this._tempoLabel = new StringElectricalProperty(resources, "ES.DPS.RCD.TempoLabel", this.GetType(), this, "TempoLabel");
            this._selectivity = new StringElectricalProperty(resources, "ES.DPS.RCD.Selectivity", this.GetType(), this, "Selectivity");
            this._breakTimeBounds = new StringElectricalProperty(resources, "ES.DPS.RCD.BreakTimeBounds", this.GetType(), this, "BreakTimeBounds");
            // The field is spelled sensivity but the key and bound name use SensitivityBounds,
            // matching the public property name.
            this._sensivityBounds = new StringElectricalProperty(resources, "ES.DPS.RCD.SensitivityBounds", this.GetType(), this, "SensitivityBounds");
            this._tempo = new DoubleElectricalProperty(resources, "ES.DPS.RCD.Tempo", this.GetType(), this, "Tempo");

            _allProperties = new List<ElectricalProperty>
            {
                _designation,
                _implementation,
                _class,
                _sensivity,
                _breakTime,
                _tempo,
                _tempoLabel,
                _selectivity,
                _breakTimeBounds,
                _sensivityBounds,
            };

            // When Build() For RCD, all ElectricalProperty must be set to IsApplicable = false, and then set to IsApplicable = true depending on the selection.
            SetAllPropertertiesIsApplicable(false);
        }

        /// <summary>
        /// Sets the same flag on every property in the list; it relies on BuildProperties having
        /// filled the list, which the constructor always does first.
        /// </summary>
        public void SetAllPropertertiesIsApplicable(bool isApplicable)
        {
            foreach (ElectricalProperty e in _allProperties)
            {
                e.IsApplicable = isApplicable;
            }
        }
    }
}
