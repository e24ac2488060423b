namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec
{
    /// <summary>
    /// define the mode of coherence of versions electricalaspect
    /// </summary>
    public enum LightingInternationalIecCoherenceMode
    {
        /// <summary>
        /// 'original' mode
        /// </summary>
        Mode01,
        CoherenceWithCosPhiRated,
    }
}
