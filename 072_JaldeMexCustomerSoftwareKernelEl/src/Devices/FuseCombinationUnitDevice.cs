using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Devices
{
    /// <summary>
    /// This device keeps the base designation, because its constructor sets nothing.
    /// </summary>
    [Serializable]
    public class FuseCombinationUnitDevice : ProtectionDevice
    {
        public FuseCombinationUnitDevice()
        {

        }
   }
}
