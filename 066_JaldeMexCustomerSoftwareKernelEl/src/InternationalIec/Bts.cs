using System;

using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;

using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec
{
    /// <summary>
    /// Adds nothing to the base busbar trunking; mode handling is entirely inherited.
    /// </summary>
    [Serializable]
    public class Bts : ElectricalEquipment.Bts
    {
        #region Constructors
        protected internal Bts()
        {
        }
        #endregion
        #region Methods
        protected override void SetCoherenceMode(string coherenceMode)
        {
            base.SetCoherenceMode(coherenceMode);
        }
        #endregion
    }
}
