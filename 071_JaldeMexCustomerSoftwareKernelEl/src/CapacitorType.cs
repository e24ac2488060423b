using System;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// Capacitor range
    /// </summary>
    [Serializable]
    public enum CapacitorType : int
    {
        /// <summary>
        /// Zero is None.
        /// </summary>
        None = 0,
        Classic = 1,
        Comfort = 2,
        Harmony = 3,
        Unfiltered,
        Filtered,
        Compensation,
        NoType,
        NA,
        TypeA,
        TypeB,
        TypeC,
        Detuned = 12,
        NotApply = 13,
        Tuned = 14,
        Automatic = 15,
        DualBank = 16,
        Isolated = 17
    }
}
