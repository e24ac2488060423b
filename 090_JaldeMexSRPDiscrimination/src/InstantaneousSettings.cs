using System.Collections.ObjectModel;

namespace JaldeMex.SRP.Discrimination
{
    using CustomerSoftware.Kernel.ElectricalSolutionRuntimeData;

    /// <summary>
    /// Instantaneous settings, laid out like the long and short delay types with a chosen pair plus
    /// candidate lists.
    /// </summary>
    public class InstantaneousSettings : CurveSettings, IInstantaneousSettings
    {
        #region Protected Members

        private double _iInstantaneous;
        private double _tInstantaneous;
        private Collection<double> _iInstantaneousValues;
        private Collection<double> _tInstantaneousValues;
        #endregion

        #region IInstantaneousSettings

        /// <summary>
        /// Returns null until assigned, so callers must check before iterating.
        /// </summary>
        public Collection<double> IInstantaneousValues
        {
            get { return _iInstantaneousValues; }
            set { _iInstantaneousValues = value; }
        }

        public Collection<double> TInstantaneousValues
        {
            get { return _tInstantaneousValues; }
            set { _tInstantaneousValues = value; }
        }

        /// <summary>
        /// Gets or sets the I instantaneous.
        /// </summary>
        public double IInstantaneous
        {
            get { return _iInstantaneous; }
            set
            {
                _iInstantaneous = value;
            }
        }

        /// <summary>
        /// Gets or sets the T instantaneous.
        /// </summary>
        public double TInstantaneous
        {
            get { return _tInstantaneous; }
            set
            {
                _tInstantaneous = value;
            }
        }

        #endregion
    }
}
