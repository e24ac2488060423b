using System.Collections.ObjectModel;

namespace JaldeMex.CustomerSoftware.SRP.CurveAccessor
{
    /// <summary>
    /// Thermal settings
    /// </summary>
    public class ThermalSettings
    {
        private bool isILongDelayApplicable;
        private double iLongDelay;
        private Collection<double> iLongDelayValues;

        private bool isTLongDelayApplicable;
        private double tLongDelay;
        private Collection<double> tLongDelayValues;

        /// <summary>
        /// Initializes a new instance of the <see cref="ThermalSettings"/> class.
        /// </summary>
        public ThermalSettings()
        {
            // Both lists start empty, never null, so callers can add to them or enumerate them
            // without a null check.
            this.tLongDelayValues = new Collection<double>();
            this.iLongDelayValues = new Collection<double>();
        }

        /// <summary>
        /// Gets or sets a value indicating whether the iLong threshold is applicable.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if the iLong threshold is applicable; otherwise, <c>false</c>.
        /// </value>
        public bool IsILongDelayApplicable
        {
            // This flag says whether ILongThreshold carries meaning; when false the threshold
            // keeps its default of 0 and should not be read as a real setting.
            get { return this.isILongDelayApplicable; }
            set { this.isILongDelayApplicable = value; }
        }

        /// <summary>
        /// Gets or sets the iLong threshold.
        /// </summary>
        /// <value>The iLong threshold.</value>
        public double ILongThreshold
        {
            // Named ILongThreshold but backed by iLongDelay; this is the current threshold, and
            // ILongDelayValues holds the values it may take.
            get { return this.iLongDelay; }
            set { this.iLongDelay = value; }
        }

        /// <summary>
        /// Gets the values of the ILong thresholds.
        /// </summary>
        /// <value>The values of the ILong thresholds.</value>
        public Collection<double> ILongDelayValues
        {
            // There is no setter; fill or clear this collection in place. Nothing here checks that
            // ILongThreshold is one of these values.
            get { return this.iLongDelayValues; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the tLong delay is applicable.
        /// </summary>
        /// <value><c>true</c> if the tLong delay is applicable; otherwise, <c>false</c>.</value>
        public bool IsTLongDelayApplicable
        {
            get { return this.isTLongDelayApplicable; }
            set { this.isTLongDelayApplicable = value; }
        }

        /// <summary>
        /// Gets or sets the time long delay.
        /// </summary>
        /// <value>The time long delay.</value>
        public double TLongDelay
        {
            // TLongDelay is meaningful only when IsTLongDelayApplicable is true; otherwise it
            // stays at 0.
            get { return this.tLongDelay; }
            set { this.tLongDelay = value; }
        }

        /// <summary>
        /// Gets the values of the TLong delays.
        /// </summary>
        /// <value>The values of the TLong delays.</value>
        public Collection<double> TLongDelayValues
        {
            get { return this.tLongDelayValues; }
        }
    }
}
