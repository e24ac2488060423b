namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec
{
    /// <summary>
    /// define the mode of coherence of versions electricalaspect
    /// </summary>
    public enum LVNetworkFeederInternationalIecCoherenceMode
    {
        /// <summary>
        /// 'original' mode
        /// </summary>
        Mode01,
        Iec,
        ShortcircuitPower,
    }
}
