using System;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// This type describes one of the three kind of overload protection relays.
    /// </summary>
    [Serializable]
    public enum MotorBlockProtection : int
    {
        /// <summary>
        /// Any is the default at zero.
        /// </summary>
        Any  = 0,
        Integrated = 1,
        ThermalRelay = 2,
        External,
        NoProtection
    }
}
