using System;

namespace JaldeMex.SRP.Discrimination
{
    /// <summary>
    /// Fuse description in which even the limit and the rating range are kept as text, unlike the
    /// numeric ratings of the device classes.
    /// </summary>
    public class DiscriminationFuse
    {
        private String type;
        private String technology;
        private String limit;
        private String ratingRange;

        public String Type
        {
            get { return type; }
            set { type = value; }
        }

        public String Technology
        {
            get { return technology; }
            set { technology = value; }
        }

        public String Limit
        {
            get { return limit; }
            set { limit = value; }
        }

        public String RatingRange
        {
            get { return ratingRange; }
            set { ratingRange = value; }
        }
    }
}
