namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec
{
    /// <summary>
    /// define the mode of coherence of versions electricalaspect
    /// </summary>
    public enum SwitchInternationalIecCoherenceMode
    {
        /// <summary>
        /// 'original' mode
        /// </summary>
        User,
        Mode01,
    }
}
