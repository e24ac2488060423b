namespace JaldeMex.SRP.Discrimination
{
    /// <summary>
    /// Plain text record: every field is an unvalidated string, so no parsing, units or range
    /// checks happen here; null and empty values pass through unchanged.
    /// </summary>
    public class Discrimination
    {
        private string range;
        public string Range 
        {
            get
            {
                return range;
            }
            set
            {
                range = value;
            }
        }
        private string designation;
        public string Designation
        {
            get
            {
                return designation;
            }
            set
            {
                designation = value;
            }
        }
        private string protection;
        public string Protection
        {
            get
            {
                return protection;
            }
            set
            {
                protection = value;
            }
        }
        /// <summary>
        /// Limit is kept as text, so callers comparing limits must parse it themselves.
        /// </summary>
        private string limit;
        public string Limit
        {
            get
            {
                return limit;
            }
            set
            {
                limit = value;
            }
        }


    }
}
