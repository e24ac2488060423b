using System.Collections.ObjectModel;

namespace JaldeMex.SRP.Discrimination
{
    using CustomerSoftware.Kernel.ElectricalSolutionRuntimeData;

    /// <summary>
    /// Long-delay settings, where the current and time pair is the chosen value and the collections
    /// hold the candidate values.
    /// </summary>
    public class ThermalSettings : CurveSettings, IThermalSettings
    {
        #region Protected Members

        private double _iLongDelay;
        private double _tLongDelay;
        private Collection<double> _iLongDelayValues;
        private Collection<double> _tLongDelayValues;
        private string _tldShortLabel;

        #endregion

        #region Public : IThermalCurveSettings interface methods
        /// <summary>
        /// No lazy creation here, unlike CurveModuleCollection, so this stays null until assigned.
        /// </summary>
        public Collection<double> ILongDelayValues
        {
            get { return _iLongDelayValues; }
            set { _iLongDelayValues = value; }

        }
        public Collection<double> TLongDelayValues
        {
            get { return _tLongDelayValues; }
            set { _tLongDelayValues = value; }

        }

        /// <summary>
        /// Gets or sets the I long delay.
        /// </summary>
        public double ILongDelay
        {
            // No check ties the current to ILongDelayValues; any double is accepted.
            get { return _iLongDelay; }
            set
            {
                _iLongDelay = value;
            }
        }

        /// <summary>
        /// Gets or sets the T long delay.
        /// </summary>
        public double TLongDelay
        {
            get { return _tLongDelay; }
            set
            {
                _tLongDelay = value;
            }
        }

        public string TldShortLabel
        {
            get { return _tldShortLabel; }
            set { _tldShortLabel = value; }
        }
        #endregion
    }
}
