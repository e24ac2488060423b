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
        Double = 64,
        RatioEqualsOne = 128,
        RatioLessThanOne = 256,
        ThreeRatioWithPhasesOversized = 512,
        Zero = 1024,
        FullNeutral = 2048,
        HalfNeutral = Equal,
        Intermediate = 8192,
        InternationalOSN = 16384,
        NoNeutral = 32768,
        NotUsed = 65536,
        TimeNeutral4th0th,
        FourP3DOverload = 131072,
        FourPoleSwitch_4_4R = 262144,
        Mono = 524288,
        N100_PH100 = 1048576,
        Normal = 2097152,
        Reduce = 4194304,
        Rn_1 = 8388608,
        System3P3Wire = 16777216,
        OneNeutralOneGround = 33554432,
        EqualToPhaseConductorCSA = 67108864,
        ZeroPointFive = 134217728,
        OneOnStep = 268435456,
        Ratio100 = 536870912,
        Ratio200 = 1073741824
    }
}
