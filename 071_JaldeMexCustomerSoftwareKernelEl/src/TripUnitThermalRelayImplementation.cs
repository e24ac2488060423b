using System;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// Implicit values 0, 1, 2; None is last, not the default.
    /// </summary>
    [Serializable()]
    public enum TripUnitThermalRelayImplementation
    {
        /// <summary>
        /// Integrated
        /// </summary>
        Integrated,
        /// <summary>
        /// Separated
        /// </summary>
        Separated,
        /// <summary>
        /// Without
        /// </summary>
        None
    }
}
