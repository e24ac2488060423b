using System;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// Class that represents certified variator  Degree of protection
    /// </summary>
    [Serializable()]
    public enum VariatorProtectionIndex
    {
        /// <summary>
        /// Undefined is 0; the numbers are positions, not the IP digits, so IP20 is 2.
        /// </summary>
        Undefined = 0,
        IP00 = 1,
        IP20 = 2,
        IP21 = 3,
        IP23 = 4,
        IP54 = 5,
        IP55 = 6
    }
}
