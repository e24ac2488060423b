using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Wishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData;

namespace JaldeMex.SRP.Discrimination
{
    /// <summary>
    /// Low-voltage circuit breaker exposed through several protection interfaces at once, so one
    /// instance can serve as the choice, its settings and the device.
    /// </summary>
    public class CircuiBreakerDevice : IProtectionChoiceSettings, IProtectionChoice, ICircuitBreakerSettings, IProtectionDevice
    {
        private string _range;
        private string _designation;
        private double _rating;
        private PolesTypeEnum _poles;
        private string _protectionDesignation;
        private double _protectionRating;
        private string _tripClass;

        private IMagneticSettings _magneticSettings;
        private IThermalSettings _thermalSettings;
        private IInstantaneousSettings _instantaneousSettings;

        /// <summary>
        /// The constructor fills every descriptive field and gives each setting group an object of
        /// its own, so the three settings properties are never null on a new breaker.
        /// </summary>
        public CircuiBreakerDevice(string range, string designation, double rating, PolesTypeEnum poles, string protectionDesignation, double protectionRating, string tripClass)
        {
            _range = range;
            _designation = designation;
            _rating = rating;
            _poles = poles;
            _protectionDesignation = protectionDesignation;
            _protectionRating = protectionRating;
            _tripClass = tripClass;

            // Setting groups start at the defaults of their settings classes and are meant to be
            // filled in afterwards; the setters below may swap in other instances or null.
            _thermalSettings = new ThermalSettings();
            _magneticSettings = new MagneticSettings();
            _instantaneousSettings = new InstantaneousSettings();
        }

        public string CircuitBreakerRange
        {
            get { return _range; }
            set { this._range = value; }
        }

        public string CircuitBreakerDesignation
        {
            get { return _designation; }
            set { this._designation = value; }
        }

        public double CircuitBreakerRating
        {
            get { return _rating; }
            set { this._rating = value; }
        }

        public PolesTypeEnum Poles
        {
            get { return _poles; }
            set { this._poles = value; }
        }

        public string ProtectionDesignation
        {
            get { return _protectionDesignation; }
            set { this._protectionDesignation = value; }
        }

        public double ProtectionRating
        {
            get { return _protectionRating; }
            set { this._protectionRating = value; }
        }

        public string TripClass
        {
            get { return _tripClass; }
            set { this._tripClass = value; }
        }

        public IMagneticSettings MagneticSettings
        {
            get { return _magneticSettings; }
            set { this._magneticSettings = value; }
        }

        public IThermalSettings ThermalSettings
        {
            get { return _thermalSettings; }
            set { this._thermalSettings = value; }
        }

        public IInstantaneousSettings InstantaneousSettings
        {
            get { return _instantaneousSettings; }
            set { this._instantaneousSettings = value; }
        }

        /// <summary>
        /// One field per line, in constructor order, without the trip class or the settings;
        /// numbers use the current culture, so 2.5 may print as "2,5".
        /// </summary>
        public override String ToString()
        {
            return _range + "\n" + _designation + "\n" + _rating + "\n" + _poles + "\n" +
                _protectionDesignation + "\n" + _protectionRating;
        }
    }
}
