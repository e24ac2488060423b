using System;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology
{
    /// <summary>
    /// Component name tokens found inside FunctionalBlockTypeEnumeration member names.
    /// </summary>
    [Serializable]
    public enum FunctionalBlockTypeComponentNameEnumeration
    {
        Undefined,
        Bts,
        Cable,
        CB,
        Fuse
    }
}
