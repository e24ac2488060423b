namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Neutral
{
    /// <summary>
    /// Whether a protective device is a breaker or a switch.
    /// </summary>
    public enum DeviceType
    {
        /// <summary>
        /// Unnumbered, so members take 0 and 1 by declaration order; reordering changes stored
        /// values.
        /// </summary>
        CB,
        SW
    }
}
