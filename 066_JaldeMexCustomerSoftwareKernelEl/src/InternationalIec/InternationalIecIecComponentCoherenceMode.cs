namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec
{
    /// <summary>
    /// define the mode of coherence of versions electricalaspect
    /// </summary>
    public enum AsynchronousMotorInternationalIecCoherenceMode
    {
        /// <summary>
        /// 'original' mode
        /// </summary>
        Mode01,
        Default,
    }

    /// <summary>
    /// define the mode of coherence of versions electricalaspect
    /// </summary>
    public enum CircuitBreakerInternationalIecCoherenceMode
    {
        /// <summary>
        /// 'original' mode
        /// </summary>
        User,
        /// <summary>
        /// SPECIAL TERMINAL CIRCUIT MODE
        /// </summary>
        TerminalCircuit
    }

    /// <summary>
    /// define the mode of coherence of versions electricalaspect
    /// </summary>
    public enum FuseCombinationUnitInternationalIecCoherenceMode
    {
        /// <summary>
        /// 'original' mode
        /// </summary>
        User,
        /// <summary>
        /// specific mode
        /// </summary>
        TerminalCircuit
    }

    /// <summary>
    /// define the mode of coherence of versions electricalaspect
    /// </summary>
    public enum FuseInternationalIecCoherenceMode
    {
        /// <summary>
        /// 'original' mode
        /// </summary>
        User
    }

    /// <summary>
    /// define the mode of coherence of versions electricalaspect
    /// </summary>
    public enum HVNetworkFeederInternationalIecCoherenceMode
    {
        /// <summary>
        /// 'original' mode
        /// </summary>
        Mode1,
        Default,
    }
}
