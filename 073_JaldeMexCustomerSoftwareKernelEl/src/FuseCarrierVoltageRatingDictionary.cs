using System.Collections.Generic;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData
{
    /// <summary>
    /// Accepted fuses per fuse carrier id.
    /// </summary>
    public class FuseCarrierVoltageRatingDictionary : Dictionary<int, VoltageRatingSizeDictionary>
    {
    }
}
