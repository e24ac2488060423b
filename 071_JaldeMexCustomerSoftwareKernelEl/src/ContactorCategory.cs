namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// This enumeration is no more use. Declared only for ensure the backward compatibility
    /// </summary>
    public enum ContactorCategory : int
    {
        /// <summary>
        /// Values run in declaration order from 1; keep them for reading stored data.
        /// </summary>
        Undefined = 0,
        AC1 = 1,
        AC2 = 2,
        AC3 = 3,
        AC4 = 4,
        AC5a = 5,
        AC5b = 6,
        AC6a = 7,
        AC6b = 8,
        AC7a = 9,
        AC7b = 10,
        AC8a = 11,
        AC8b = 12,
        Any,
        Differential = 14,
    }
}
