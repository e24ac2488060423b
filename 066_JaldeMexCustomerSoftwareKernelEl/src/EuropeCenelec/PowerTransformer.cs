using System;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.EuropeCenelec
{
    /// <summary>
    /// Represents power transformer for Europe Cenelec.
    /// </summary>
    [Serializable]
    public class PowerTransformer : InternationalIec.PowerTransformer
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PowerTransformer"/> class.
        /// </summary>
        protected internal PowerTransformer()
        {
        }

        #endregion
    }
}
