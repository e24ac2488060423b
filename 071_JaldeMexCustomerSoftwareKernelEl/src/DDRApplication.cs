using System;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// This type indicate the utilisation of DDR into the application.
    /// </summary>
    [Obsolete("still used for persistence")]
    public enum DDRApplication : int
    {
        /// <summary>
        /// Still kept because stored data may hold these values.
        /// </summary>
        Indifferent =0,
        Separated =1,
        Integrated =2,
    }
}
