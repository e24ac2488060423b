using System;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// Undefined is 0 and therefore the default.
    /// </summary>
    [Serializable]
    public enum VariatorOvertorqueType
    {
        Undefined=0, Strong = 1, Standard = 2
    }
}
