namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// Type of coordination
    /// </summary>
    public enum BtsCoordination : int
    {
        /// <summary>
        /// Zero is the default coordination for an unset field.
        /// </summary>
        IntrinsicShortCircuitWithstand = 0,
        CircuitBreakerCoordinationShortCircuitWithstand = 1,
        CircuitBreaker = 2,
        Intrinsic = 3,
    }
}
