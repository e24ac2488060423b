using System;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// Type of device to connect to the busbar to get tap off current
    /// </summary>
    public enum BtsTapOffType : int
    {
        
        /// <summary>
        /// Zero is Undefined, so an unset field means no tap-off type chosen.
        /// </summary>
        Undefined = 0,
        PlugIn = 1,
        BoltOn = 2,
    }
}
