using System;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Collections
{
    /// <summary>
    /// The low-voltage switchboards of a network, keyed by their id.
    /// </summary>
    [Serializable]
    public class NetLVSwitchboardDictionary : NetworkItemDictionary<NetLVSwitchboard>
    {
    }
}
