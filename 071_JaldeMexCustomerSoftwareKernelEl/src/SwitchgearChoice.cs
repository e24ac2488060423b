namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// Types of switchgear
    /// </summary>
    public enum SwitchgearChoice
    {
        /// <summary>
        /// Circuit breaker
        /// </summary>
        CircuitBreaker,
        /// <summary>
        /// Fuse combination unit
        /// </summary>
        FuseCombinationUnit,
        /// <summary>
        /// Switch
        /// </summary>
        Switch,
        /// <summary>
        /// Nothing
        /// </summary>
        Nothing,
        /// <summary>
        /// None
        /// </summary>
        NoProtection,
        Breaker,
        CIRCUITBREAKER,
        FUSE,
        Fuse,
        FuseCombination,
        FuseType,
        NONE,
        NONPROTECTION,
        NoDevice,
        No_Protection,
        None,
        Cb,
        Supplied,
        CircuitBreakerForComponentProtection = 18,
        NonNormalized = 19,
        OFF = 20,
        SwitchOnly = 21,
        Disconnector = 22,
        IcuSetManually = 23,
        NP = 24,
        Off = 25,
        SwitchDisconnector = 26,
        Unprotected = 27,
        WithoutProtection = 28,
        NoSwitchgear = 29,
        D,
        Advisor,
        Switchgear_IncompatibleDevice,

        /// <summary>Named by the working screens (039).</summary>
        Interrupter = 30
    }
}
