using System;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.EuropeCenelec
{
    /// <summary>
    /// Represents cable for Europe Cenelec.
    /// </summary>
    [Serializable]
    public class Cable : InternationalIec.Cable
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Cable"/> class.
        /// </summary>
        protected internal Cable()
        {
        }

        #endregion
    }
}
