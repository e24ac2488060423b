namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec
{
    /// <summary>
    /// define the mode of coherence of versions electricalaspect
    /// </summary>
    public enum SynchronousGeneratorInternationalIecCoherenceMode
    {
        /// <summary>
        /// 'original' mode for global
        /// </summary>
        Mode01,
        /// <summary>
        /// to compute Eb and ErcdInf for testHighImpedance.
        /// </summary>
        Mode02,
        /// <summary>
        /// first mode to activate XcdsupProtectionDetermination
        /// </summary>
        Mode03
    }
}
