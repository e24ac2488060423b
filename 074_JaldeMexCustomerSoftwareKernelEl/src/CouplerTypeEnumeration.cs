using System;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology
{
    /// <summary>
    /// Side of a coupler seen by a terminal phase.
    /// </summary>
    [Serializable]
    public enum CouplerTypeEnumeration
    {
        None,
        CouplerInput,
        CouplerOutput,
    }
}
