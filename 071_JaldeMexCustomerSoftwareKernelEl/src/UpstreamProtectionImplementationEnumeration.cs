namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// Upstream protection implementation
    /// </summary>
    public enum UpstreamProtectionImplementationEnumeration
    {
        /// <summary>
        /// N/A
        /// </summary>
        Undefined,
        /// <summary>
        /// Integrated to starter
        /// </summary>
        Integrated,
        /// <summary>
        /// Thermal relay
        /// </summary>
        ThermalRelay,
        /// <summary>
        /// Integrated & thermal relay
        /// </summary>
        Any,
        Separated,
        NotMounted,
        External,
        CircuitBreakerAndFuses,
        IntegratedUpstreamProtection = 8,
        IncomerInBreaker
    }
}
