namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec
{
    /// <summary>
    /// define the mode of coherence of versions electricalaspect
    /// </summary>
    public enum TripUnitInternationalIecCoherenceMode
    {
        /// <summary>
        /// used for every versions
        /// </summary>
        User,
        CoherenceModeSpecificForOtherRegulationArea,
    }
}
