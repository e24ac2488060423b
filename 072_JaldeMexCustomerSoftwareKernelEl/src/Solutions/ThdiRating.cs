using System;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions
{
    /// <summary>
    /// Helper class to map the database fields ITN to get the ITHDI at 0%, 15% and 30%.
    /// </summary>
    [Serializable]
    public class ThdiRating
    {
        private int _ratingThdi00;
        private int _ratingThdi15;
        private int _ratingThdi30;

        public int RatingThdi00
        {
            get
            {
                return _ratingThdi00;
            }
            set
            {
                _ratingThdi00 = value;
            }
        }

        public int RatingThdi15
        {
            get
            {
                return _ratingThdi15;
            }
            set
            {
                _ratingThdi15 = value;
            }
        }

        public int RatingThdi30
        {
            get
            {
                return _ratingThdi30;
            }
            set
            {
                _ratingThdi30 = value;
            }
        }
    }
}
