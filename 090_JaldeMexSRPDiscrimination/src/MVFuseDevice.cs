namespace JaldeMex.SRP.Discrimination
{
    /// <summary>
    /// Medium-voltage fuse described only by technology, range and rating; it has no stage
    /// settings, unlike the relays.
    /// </summary>
    public class MVFuseDevice : IMVProtectionDevice
    {
        private string _mvFuseTechnology;
        private string _mvFuseRange;
        private double _mvFuseRating;

        public MVFuseDevice(string mvFuseTechno, string mvFuseRange, double mvFuseRating)
        {
            this._mvFuseTechnology = mvFuseTechno;
            this._mvFuseRange = mvFuseRange;
            this._mvFuseRating = mvFuseRating;
        }

        public string MvFuseTechnology
        {
            get { return _mvFuseTechnology; }
            set { _mvFuseTechnology = value; }
        }

        public string MvFuseRange
        {
            get { return _mvFuseRange; }
            set { _mvFuseRange = value; }
        }
       
        public double MvFuseRating
        {
            get { return _mvFuseRating; }
            set { _mvFuseRating = value; }
        }

    }
}
