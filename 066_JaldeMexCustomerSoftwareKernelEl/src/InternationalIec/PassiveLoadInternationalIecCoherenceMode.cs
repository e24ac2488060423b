namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec
{
    /// <summary>
    /// define the mode of coherence of versions electricalaspect
    /// </summary>
    public enum PassiveLoadInternationalIecCoherenceMode
    {
        /// <summary>
        /// used when displayed value and preference value are different
        /// </summary>
        Mode01,
        /// <summary>
        /// used when displayed value and preference value are equals
        /// </summary>
        Mode02,
        /// <summary>
        /// used for version with variable length.
        /// </summary>
        Mode03,
        Current,
        ControlledSupplyActivePower,
        ControlledVariablePowerFactor,
        IrIsMain = 6,
        PrIsMain = 7,
        SrIsMain = 8
    }
}
