using System;

using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec
{
    /// <summary>
    /// IEC distribution; only reachable through the factory, since the constructor is private.
    /// </summary>
    [Serializable]
    public sealed class ElectricalDistribution : ElectricalEquipment.ElectricalDistribution
    {
        #region Constructors
        private ElectricalDistribution()
        {
        }
        #endregion
        #region Methods
        internal static ElectricalDistribution CreateElectricalDistribution()
        {
            ElectricalDistribution electricalDistribution = new ElectricalDistribution();

            // Properties must be created before the object is handed out; the constructor alone
            // leaves them unbuilt.
            electricalDistribution.CreateProperties();
            return electricalDistribution;
        }
        #endregion
    }
}
