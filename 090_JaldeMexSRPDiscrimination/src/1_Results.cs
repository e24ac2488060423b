namespace JaldeMex.SRP.Discrimination
{
    public class RcdDevice
    {
        private string _implementation;

        private string _separated;

        private string _rcdClass;

        private string _designation;

        private string _rating;

        private string _pole;

        private string _sensitivityMode;

        /// <summary>
        /// Sensitivities and Tempos are each held as a single string, not a list, so any splitting
        /// into individual values is left to the caller.
        /// </summary>
        private string _sensitivities;

        private string _tempoMode;

        private string _tempos;

        /// <summary>
        /// Takes every field except Separated, which stays null until its setter is called.
        /// </summary>
        public RcdDevice(string implementation, string rcdClass, string designation, string rating, string poles, string sensitivityMode, string sensitivities, string tempoMode, string tempos)
        {
            _implementation = implementation;
            _rcdClass = rcdClass;
            _designation = designation;
            _rating = rating;
            // The poles argument is stored behind the singular Pole property.
            _pole = poles;
            _sensitivityMode = sensitivityMode;
            _sensitivities = sensitivities;
            _tempoMode = tempoMode;
            _tempos = tempos;
        }

        public string Implementation
        {
            get
            {
                return _implementation;
            }
            set
            {
                _implementation = value;
            }
        }
        public string Separated
        {
            get
            {
                return _separated;
            }
            set
            {
                _separated = value;
            }
        }
        public string RcdClass
        {
            get
            {
                return _rcdClass;
            }
            set
            {
                _rcdClass = value;
            }
        }
        public string Designation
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
        public string Rating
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
        public string Pole
        {
            get
            {
                return _pole;
            }
            set
            {
                _pole = value;
            }
        }
        public string SensitivityMode
        {
            get
            {
                return _sensitivityMode;
            }
            set
            {
                _sensitivityMode = value;
            }
        }
        public string Sensitivities
        {
            get
            {
                return _sensitivities;
            }
            set
            {
                _sensitivities = value;
            }
        }
        public string TempoMode
        {
            get
            {
                return _tempoMode;
            }
            set
            {
                _tempoMode = value;
            }
        }
        public string Tempos
        {
            get
            {
                return _tempos;
            }
            set
            {
                _tempos = value;
            }
        }
    }

    /// <summary>
    /// Plain property bag with no constructor, so every field is null until set.
    /// </summary>
    public class DiscriminationCB
    {
        private string range;
        private string designation;
        private string protection;
        private string limit;
        private string ratingRange;

        public string Range
        {
            get { return range; }
            set { range = value; }
        }

        public string Designation
        {
            get { return designation; }
            set { designation = value; }
        }

        public string Protection
        {
            get { return protection; }
            set { protection = value; }
        }

        public string Limit
        {
            get { return limit; }
            set { limit = value; }
        }

        public string RatingRange
        {
            get { return ratingRange; }
            set { ratingRange = value; }
        }
    }
}
