namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties
{
    /// <summary>
    /// enumeration of the mode for coherence test between electrical properties
    /// </summary>
    public enum PowerCoherenceModeEnumeration
    {
        /// <summary>
        /// mode is not well defined
        /// </summary>
        Undefined,
        /// <summary>
        /// apparent power is known and cosphi
        /// </summary>
        ModeApparentCosphi,
        /// <summary>
        /// active power is known and cosphi
        /// </summary>
        ModeActiveCosphi,
        /// <summary>
        /// reactive power is known and cosphi
        /// </summary>
        ModeReactiveCosphi
    }
}
