using System;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.EuropeCenelec
{
    /// <summary>
    /// Represents trip unit for EuropeCenelec.
    /// </summary>
    [Serializable]
    public class TripUnit : InternationalIec.TripUnit
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TripUnit"/> class.
        /// </summary>
        protected internal TripUnit()
        {
        }

        #endregion
    }
}
