using System;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.EuropeCenelec
{
    /// <summary>
    /// Represents HVNetworkFeeder for Europe Cenelec.
    /// </summary>
    [Serializable]
    public class HVNetworkFeeder : InternationalIec.HVNetworkFeeder
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="HVNetworkFeeder"/> class.
        /// </summary>
        protected internal HVNetworkFeeder()
        {
        }

        #endregion
    }
}
