using System;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// ThermalRelay is 0, the default; Nothing is 1.
    /// </summary>
    [Serializable()]
    public enum ThermalRelayChoice
    {
        /// <summary>
        /// Yes
        /// </summary>
        ThermalRelay=0,
        /// <summary>
        /// Nothing
        /// </summary>
        Nothing
    }
}
