using System.Collections.Generic;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData
{
    /// <summary>
    /// Making capacities per fuse carrier id.
    /// </summary>
    public class FuseCarrierVoltageIcmDictionary : Dictionary<int, VoltageIcmDictionary>
    {
    }
}
