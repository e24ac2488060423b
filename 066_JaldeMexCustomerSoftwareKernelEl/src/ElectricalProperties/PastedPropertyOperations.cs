namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties
{
    /// <summary>
    /// Required operations when a property is pasted
    /// </summary>
    public enum PastedPropertyOperations
    {
        /// <summary>
        /// No operation required
        /// </summary>
        None,
        /// <summary>
        /// The Count has to be increased by 1
        /// </summary>
        AddCount,
        /// <summary>
        /// Every operation applies
        /// </summary>
        All,
        Add = 3,
        Overwrite = 4
    }
}
