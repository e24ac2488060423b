using System;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.EuropeCenelec
{
    /// <summary>
    /// Represents LVNetworkFeeder for Europe Cenelec.
    /// </summary>
    [Serializable]
    public class LVNetworkFeeder : InternationalIec.LVNetworkFeeder
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="LVNetworkFeeder"/> class.
        /// </summary>
        protected internal LVNetworkFeeder()
        {
        }

        #endregion
    }
}
