using System.Collections.ObjectModel;

namespace JaldeMex.CustomerSoftware.SRP.CurveAccessor
{
    /// <summary>
    /// Magnetic settings
    /// </summary>
    public class MagneticSettings
    {
        private bool isI2TApplicable;
        private bool i2T;

        private bool isIShortDelayApplicable;
        private double iShortDelay;
        private Collection<double> iShortDelayValues;

        private bool isTShortDelayApplicable;
        private double tShortDelay;
        private Collection<double> tShortDelayValues;

        /// <summary>
        /// Initializes a new instance of the <see cref="MagneticSettings"/> class.
        /// </summary>
        public MagneticSettings()
        {
            // Both lists start empty, never null, and cannot be replaced, only changed in place.
            this.iShortDelayValues = new Collection<double>();
            this.tShortDelayValues = new Collection<double>();
        }

        /// <summary>
        /// Gets or sets a value indicating whether I/t must be applied.
        /// </summary>
        /// <value><c>true</c> if the I/t applicable; otherwise, <c>false</c>.</value>
        public bool IsI2TApplicable
        {
            // IsI2TApplicable says whether the I2T option exists for this unit; I2T holds whether
            // it is switched on. I2T stays false unless it is set, and nothing here ties it to the
            // applicability flag.
            get { return this.isI2TApplicable; }
            set { this.isI2TApplicable = value; }
        }

        /// <summary>
        /// Gets or sets whether I/t is applied.
        /// </summary>
        /// <value>Whether I/t is applied.</value>
        public bool I2T
        {
            // A plain flag with no stored curve parameter; the on/off state is the only I2T
            // setting kept.
            get { return this.i2T; }
            set { this.i2T = value; }
        }

        /// <summary>
        /// Gets or sets whether the iShort threshold is applicable.
        /// </summary>
        /// <value>
        /// <c>true</c> if the iShort threshold is applicable; otherwise, <c>false</c>.
        /// </value>
        public bool IsIShortDelayApplicable
        {
            // IShortThreshold is meaningful only when this flag is true; otherwise it keeps its
            // default of 0.
            get { return this.isIShortDelayApplicable; }
            set { this.isIShortDelayApplicable = value; }
        }

        /// <summary>
        /// Gets or sets the iShort threshold.
        /// </summary>
        /// <value>The iShort threshold.</value>
        public double IShortThreshold
        {
            // Named as a threshold but backed by iShortDelay; IShortDelayValues holds the values
            // it may take, and nothing here checks membership.
            get { return this.iShortDelay; }
            set { this.iShortDelay = value; }
        }

        /// <summary>
        /// Gets the values of the IShort delays.
        /// </summary>
        /// <value>The values of the IShort delays.</value>
        public Collection<double> IShortDelayValues
        {
            // There is no setter; edit the list in place. An empty list means no values are given
            // for this setting.
            get { return this.iShortDelayValues; }
        }

        /// <summary>
        /// Gets or sets whether the tShort delay is applicable.
        /// </summary>
        /// <value><c>true</c> if the tShort delay is applicable; otherwise, <c>false</c>.</value>
        public bool IsTShortDelayApplicable
        {
            get { return this.isTShortDelayApplicable; }
            set { this.isTShortDelayApplicable = value; }
        }

        /// <summary>
        /// Gets or sets the tShort delay.
        /// </summary>
        /// <value>The tShort delay.</value>
        public double TShortDelay
        {
            // TShortDelay is meaningful only when IsTShortDelayApplicable is true, and nothing
            // here checks that it is one of TShortDelayValues.
            get { return this.tShortDelay; }
            set { this.tShortDelay = value; }
        }

        /// <summary>
        /// Gets the values of the TShort delays.
        /// </summary>
        /// <value>The values of the TShort delays.</value>
        public Collection<double> TShortDelayValues
        {
            get { return this.tShortDelayValues; }
        }
    }
}
