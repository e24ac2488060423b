using System;
using JaldeMex.CustomerSoftware.Kernel;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Wishes
{
    /// <summary>
    /// <see cref="IProtectionChoice"/> implementation
    /// </summary>
    public class ProtectionWishes : IProtectionChoice
    {
        /// <summary>
        /// This is a simple carrier for the user's protective device choice; no value is checked,
        /// so null strings and zero ratings are passed on as given.
        /// </summary>
        private string _range;
        string _designation;
        double _rating;
        PolesTypeEnum _poles;
        string _protectionDesignation;
        double _protectionRating;
        string _tripCLass;

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="range">range of the circuit breaker</param>
        /// <param name="designation">designation of the circuit breaker</param>
        /// <param name="rating">rating of the circuit breaker</param>
        /// <param name="poles">pole of the circuit breaker</param>
        /// <param name="protectionDesignation">designation of the circuit breaker protection</param>
        /// <param name="protectionRating">rating of the circuit breaker protection</param>
        /// <param name="tripClass">tripclass of the circuit breaker</param>
        public ProtectionWishes(string range, string designation, double rating, PolesTypeEnum poles,
            string protectionDesignation, double protectionRating, string tripClass)
        {
            // The stored values are copied from the arguments exactly as they arrive; the setters
            // below can change any of them later.
            _range = range;
            _designation = designation;
            _rating = rating;
            _poles = poles;
            _protectionDesignation = protectionDesignation;
            _protectionRating = protectionRating;
            _tripCLass = tripClass;
        }

        /// <summary>
        /// Range of the circuit breaker
        /// </summary>
        public string CircuitBreakerRange
        {
            get 
            {
                return _range;
            }
            set
            {
                _range = value;
            }
        }

        /// <summary>
        /// Designation of the breaker
        /// </summary>
        public string CircuitBreakerDesignation
        {
            get
            {
                return _designation;
            }
            set
            {
                _designation = value;
            }
        }

        /// <summary>
        /// Rating of the breaker
        /// </summary>
        public double CircuitBreakerRating
        {
            get
            {
                return _rating;
            }
            set
            {
                _rating = value;
            }
        }

        /// <summary>
        /// Poles of the breaker
        /// </summary>
        public PolesTypeEnum Poles
        {
            get
            {
                return _poles;
            }
            // The poles value is kept as the enum, and converting it to text is done through
            // PolesConvertor.
            set
            {
                _poles = value;
            }
        }

        /// <summary>
        /// Designation of the protection
        /// </summary>
        public string ProtectionDesignation
        {
            get
            {
                return _protectionDesignation;
            }
            set
            {
                _protectionDesignation = value;
            }
        }

        /// <summary>
        /// Rating of the protection
        /// </summary>
        public double ProtectionRating
        {
            get
            {
                return _protectionRating;
            }
            set
            {
                _protectionRating = value;
            }
        }

        /// <summary>
        /// Tripclass of the breaker
        /// </summary>
        public string TripClass
        {
            get
            {
                return _tripCLass;
            }
            set
            {
                _tripCLass = value;
            }
        }
    }
}
