using System.Collections.ObjectModel;

namespace JaldeMex.SRP.Discrimination
{
    using CustomerSoftware.Kernel.ElectricalSolutionRuntimeData;

    /// <summary>
    /// Short-delay settings, with IsI2T as a separate flag from the time value.
    /// </summary>
    public class MagneticSettings : CurveSettings, IMagneticSettings
    {
        #region Protected Members

        private double _iShortDelay;
        private double _tShortDelay;
        private bool _isI2T;
        private Collection<double> _iShortDelayValues;
        private Collection<double> _tShortDelayValues;

        #endregion

        #region IMagneticSettings

        /// <summary>
        /// Both value lists stay null until a caller assigns them.
        /// </summary>
        public Collection<double> IShortDelayValues
        {
            get { return _iShortDelayValues; }
            set { _iShortDelayValues = value; }
        }

        public Collection<double> TShortDelayValues
        {
            get { return _tShortDelayValues; }
            set { _tShortDelayValues = value; }
        }

        /// <summary>
        /// Gets or sets the I short delay.
        /// </summary>
        public double IShortDelay
        {
            // Not validated against IShortDelayValues; the setter stores whatever it is given.
            get { return _iShortDelay; }
            set
            {
                _iShortDelay = value;
            }
        }

        /// <summary>
        /// Gets or sets the T short delay.
        /// </summary>
        public double TShortDelay
        {
            get { return _tShortDelay; }
            set
            {
                _tShortDelay = value;
            }
        }

        public bool IsI2T
        {
            get { return _isI2T; }
            set { _isI2T = value; }
        }
        #endregion
    }
}
