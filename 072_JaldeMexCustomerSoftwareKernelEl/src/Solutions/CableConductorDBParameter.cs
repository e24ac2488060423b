namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions
{
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using System;

    /// <summary>
    /// Defines parameters from the selected cable to update the displayed result.
    /// </summary>
    [Serializable]
    public class CableConductorDBParameter : Solution
    {
        /// <summary>
        /// Defines Cross-sectional area of the cable always value of the neutral.
        /// </summary>
        private Double neutralCsaValue;

        /// <summary>
        /// Defines Pe Cross-sectional area value.
        /// </summary>
        private Double peCsaValue;

        /// <summary>
        /// Defines Pen Cross-sectional area value.
        /// </summary>
        private Double penCsaValue;

        /// <summary>
        /// Defines cross-sectional area of the phase value.
        /// </summary>
        private Double phaseCsaValue;

        #region CableConductor normative specification
        /// <summary>
        /// Gets or sets Normative Neutral Cross-sectional area value.
        /// </summary>
        public Double NormativeNeutralCsaValue
        {
            // The auto-property defaults to zero until a caller assigns the normative value.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets Normative Phase Cross-sectional area value.
        /// </summary>
        public Double NormativePhaseCsaValue
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets Normative Pe Cross-sectional area value.
        /// </summary>
        public Double NormativePeCsaValue
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets Normative Pen Cross-sectional area value.
        /// </summary>
        public Double NormativePeNCsaValue
        {
            get;
            set;
        }
        #endregion 

        /// <summary>
        /// Gets or sets cross-sectional area of the phase value.
        /// </summary>
        public Double PhaseCsa
        {
            get
            {
                // The getter returns the stored field unchanged, so a value assigned here is never
                // rounded or checked against the normative values.
                return this.phaseCsaValue;
            }

            set
            {
                // Any double is accepted, including zero, negative or NaN, so callers must
                // validate a cross-section before assigning it.
                this.phaseCsaValue = value;
            }
        }

        /// <summary>
        /// Gets or sets Cross-sectional area of the cable always value of the neutral.
        /// </summary>
        public Double NeutralCsa
        {
            get
            {
                return this.neutralCsaValue;
            }

            set
            {
                // The neutral value is kept in its own field, separate from
                // NormativeNeutralCsaValue, so setting one never changes the other.
                this.neutralCsaValue = value;
            }
        }

        /// <summary>
        /// Gets or sets Pe Cross-sectional area value.
        /// </summary>
        public Double PeCsa
        {
            get
            {
                return this.peCsaValue;
            }

            set
            {
                // PE and PEN areas are independent fields; setting one leaves the other unchanged.
                this.peCsaValue = value;
            }
        }

        /// <summary>
        /// Gets or sets Pen Cross-sectional area value.
        /// </summary>
        public Double PenCsa
        {
            get
            {
                return this.penCsaValue;
            }

            set
            {
                this.penCsaValue = value;
            }
        }

        #region Methods

        /// <summary>
        /// Update the electricalComponent according to the current solution.
        /// </summary>
        /// <param name="electricalComponent">The electrical component to update.</param>
        public override void UpdateComponentWithSolution(ElectricalComponent electricalComponent)
        {
        }

        #endregion

    }
}
