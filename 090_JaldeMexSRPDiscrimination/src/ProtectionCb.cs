namespace JaldeMex.SRP.Discrimination
{
    /// <summary>
    /// Rating, trip unit rating and breaking capacity are numeric, while poles, trip class and
    /// standard are strings.
    /// </summary>
    public class ProtectionCb
    {
        private string _range;
        private string _designation;
        private double _rating;
        private string _poles;
        private string _tripClass;
        private double _tripUnitRating;
        private double _breakingCapacity;
        private string _standard;

        public ProtectionCb(string range, string designation, double rating, string poles, string tripClass, double tripUnitRating, double breakingCapacity, string standard)
        {
            this._range = range;
            this._designation = designation;
            this._rating = rating;
            this._poles = poles;
            this._tripClass = tripClass; 
            this._tripUnitRating = tripUnitRating;
            this._breakingCapacity = breakingCapacity;
            this._standard = standard;
        }

        public string ProtectionCbRange
        {
            get
            {
                return this._range;
            }
            set
            {
                this._range = value;
            }
        }
        public string ProtectionCbDesignation
        {
            get
            {
                return this._designation;
            }
            set
            {
                this._designation = value;
            }
        }
        public double ProtectionCbRating
        {
            get
            {
                return this._rating;
            }
            set
            {
                this._rating = value;
            }
        }
        public string Poles
        {
            get
            {
                return this._poles;
            }
            set
            {
                this._poles = value;
            }
        }
        public string TripClass
        {
            get
            {
                return this._tripClass;
            }
            set
            {
                this._tripClass = value;
            }
        }
        public double ProtectionCbTripUnitRating
        {
            get
            {
                return this._tripUnitRating;
            }
            set
            {
                this._tripUnitRating = value;
            }
        }
        public double ProtectionCbBreakingCapacity
        {
            get
            {
                return this._breakingCapacity;
            }
            set
            {
                this._breakingCapacity = value;
            }
        }
        public string Standard
        {
            get
            {
                return this._standard;
            }
            set
            {
                this._standard = value;
            }
        }

        /// <summary>
        /// One field per line, in constructor order, with no labels; doubles use the current
        /// culture's formatting.
        /// </summary>
        public override string ToString()
        {
            // A null string field appears as an empty line, because string concatenation treats
            // null as empty.
            return this._range + "\n" + this._designation + "\n" + this._rating + "\n" + this._poles + "\n" + this._tripClass + "\n" + this._tripUnitRating + "\n" + this._breakingCapacity + "\n"  + this._standard;
        }
    }
}
