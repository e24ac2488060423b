namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec
{
    /// <summary>
    /// define the mode of coherence of versions electricalaspect
    /// </summary>
    public enum MVSwitchgearInternationalIecCoherenceMode
    {
        /// <summary>
        /// 'original' mode
        /// </summary>
        User,
        Vr_Ir,
    }
}
