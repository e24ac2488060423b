/*
 * Records a chosen circuit breaker configuration as serializable data. It holds range and
 * designation strings, two ratings, a pole count, trip class, standard type, a curve lock flag and
 * nested protection settings. Every property passes straight through to its field, with no
 * validation or conversion.
 */
using System;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SolutionsWishes
{
    /// <summary>
    /// Represents a CircuitBreakerSolutionWishes.
    /// </summary>
    [Serializable]
    public class CircuitBreakerSolutionWishes : SolutionWishes
    {
        private string _range;
        private string _breakDeviceDesignation;
        private double _ratingItem;
        /// <summary>
        /// The pole count is kept as text, not as a number, so nothing here parses it or checks its
        /// range.
        /// </summary>
        private string _polesCount;
        private string _protectDeviceDesignation;
        private double _protectionRating;
        private string _standardTypeOf;

        private string _tripClass;

        /// <summary>
        /// Runtime serialization walks an object's fields, so the ProtectionFunctionWishes type
        /// must itself be serializable for this object to serialize.
        /// </summary>
        private ProtectionFunctionWishes _protectionSettings;

        /// <summary>
        /// This flag is stored next to the settings but is not enforced here. Nothing in this class
        /// stops ProtectionSettings from being replaced while it is true.
        /// </summary>
        private bool _curveLocked;
        public bool CurveLocked
        {
            get { return _curveLocked; }
            set { _curveLocked = value; }
        }

        public ProtectionFunctionWishes ProtectionSettings
        {
            get { return _protectionSettings; }
            set { _protectionSettings = value; }
        }

        public string StandardTypeOf
        {
            get { return _standardTypeOf; }
            set { _standardTypeOf = value; }
        }

        public string Range
        {
            get { return _range; }
            set { _range = value; }
        }

        public string BreakDeviceDesignation
        {
            get { return _breakDeviceDesignation; }
            set { _breakDeviceDesignation = value; }
        }

        public double RatingItem
        {
            get { return _ratingItem; }
            set { _ratingItem = value; }
        }

        public string PolesCount
        {
            get { return _polesCount; }
            set { _polesCount = value; }
        }

        public string ProtectDeviceDesignation
        {
            get { return _protectDeviceDesignation; }
            set { _protectDeviceDesignation = value; }
        }

        public double ProtectionRating
        {
            get { return _protectionRating; }
            set { _protectionRating = value; }
        }

        public string TripClass
        {
            get { return _tripClass; }
            set { _tripClass = value; }
        }
    }
}
