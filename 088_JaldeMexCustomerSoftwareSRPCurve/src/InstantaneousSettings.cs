using System.Collections.ObjectModel;

namespace JaldeMex.CustomerSoftware.SRP.CurveAccessor
{
    /// <summary>
    /// Instantaneous settings
    /// </summary>
    public class InstantaneousSettings
    {
        private bool isIInstantaneousApplicable;
        private double iInstantaneous;
        private Collection<double> iInstantaneousValues;

        private bool isTInstantaneousApplicable;
        private double tInstantaneous;
        private Collection<double> tInstantaneousValues;

        /// <summary>
        /// Initializes a new instance of the <see cref="InstantaneousSettings"/> class.
        /// </summary>
        public InstantaneousSettings()
        {
            // Both lists start empty, never null, and have no setters, so callers change them in
            // place.
            this.iInstantaneousValues = new Collection<double>();
            this.tInstantaneousValues = new Collection<double>();
        }

        /// <summary>
        /// Gets or sets whether the instantaneous threshold is applicable.
        /// </summary>
        /// <value>
        /// <c>true</c> if the instantaneous threshold is applicable; otherwise, <c>false</c>.
        /// </value>
        public bool IsIInstantaneousApplicable
        {
            // IInstantaneousThreshold is meaningful only when this flag is true; otherwise it
            // stays at 0 and is not a real setting.
            get { return this.isIInstantaneousApplicable; }
            set { this.isIInstantaneousApplicable = value; }
        }

        /// <summary>
        /// Gets or sets the instantaneous threshold.
        /// </summary>
        /// <value>The instantaneous threshold.</value>
        public double IInstantaneousThreshold
        {
            // This is the current threshold; IInstantaneousValues lists the values it may take,
            // and nothing here checks membership.
            get { return this.iInstantaneous; }
            set { this.iInstantaneous = value; }
        }

        /// <summary>
        /// Gets the values of the I thresholds.
        /// </summary>
        /// <value>The values of the I thresholds.</value>
        public Collection<double> IInstantaneousValues
        {
            // There is no setter; an empty list means no values are given for this setting.
            get { return this.iInstantaneousValues; }
        }

        /// <summary>
        /// Gets or sets whether the instantaneous delay is applicable.
        /// </summary>
        /// <value><c>true</c> if the instantaneous delay is applicable; otherwise, <c>false</c>.</value>
        public bool IsTInstantaneousApplicable
        {
            get { return this.isTInstantaneousApplicable; }
            set { this.isTInstantaneousApplicable = value; }
        }

        /// <summary>
        /// Gets or sets the instantaneous delay.
        /// </summary>
        /// <value>The instantaneous delay.</value>
        public double TInstantaneousDelay
        {
            // TInstantaneousDelay is meaningful only when IsTInstantaneousApplicable is true;
            // otherwise it keeps its default of 0.
            get { return this.tInstantaneous; }
            set { this.tInstantaneous = value; }
        }

        /// <summary>
        /// Gets the values of the T delays.
        /// </summary>
        /// <value>The values of the T delays.</value>
        public Collection<double> TInstantaneousValues
        {
            get { return this.tInstantaneousValues; }
        }
    }
}
