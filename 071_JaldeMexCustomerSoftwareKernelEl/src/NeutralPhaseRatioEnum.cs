using System;
namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// List of phase neutral ratio
    /// </summary>
    [Flags]
    public enum NeutralPhaseRatioEnum: int
    {
        /// <summary>
        /// None
        /// </summary>
        None = 0,
        /// <summary>
        /// Equal
        /// </summary>
        Equal = 1,
        /// <summary>
        /// Reduced
        /// </summary>
        Reduced = 2,
        /// <summary>
        /// Oversized
        /// </summary>
        Oversized = 4,
        Full = 8,
        Half = 16,
        Unprotected = 32,
    }
}
