using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Wishes;

namespace JaldeMex.SRP.Discrimination
{
    /// <summary>
    /// Low-voltage fuse described by technology, type, size and rating, with no setting groups,
    /// unlike the circuit breaker.
    /// </summary>
    public class FuseDevice : IProtectionDevice, IFuseProtectionChoice
    {
        private string _technology;
        private string _type;
        private string _size;
        private double _rating;


        /// <summary>
        /// The arguments come in the order technology, type, size, rating, while ToString prints
        /// the rating before the size.
        /// </summary>
        public FuseDevice(string technology, string type, string size, double rating)
        {
            _technology = technology;
            _type = type;
            _rating = rating;
            _size = size;

        }

        public string FuseTechnology
        {
            get { return _technology; }
            set { this._technology = value; }
        }

        public string FuseType
        {
            get { return _type; }
            set { this._type = value; }
        }

        public double FuseRating
        {
            get { return _rating; }
            set { this._rating = value; }
        }

        public string FuseSize
        {
            get { return _size; }
            set { this._size = value; }
        }

        /// <summary>
        /// Four lines: technology, type, rating, size; the rating is formatted with the current
        /// culture.
        /// </summary>
        public override String ToString()
        {
            return _technology + "\n" + _type + "\n" + _rating + "\n" + _size;
        }
    }
}
