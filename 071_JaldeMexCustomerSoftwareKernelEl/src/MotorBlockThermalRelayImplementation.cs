using System;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// Members have implicit values 0, 1, 2, so inserting one shifts every later value.
    /// </summary>
    [Serializable()]
    public enum MotorBlockThermalRelayImplementation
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
        Without
    }
}
