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
        /// Every operation applies: the count is added (074 marks a name so, 063 adds it as Add)
        /// </summary>
        All = AddCount,
        Add = AddCount,
        Overwrite = 4
    }
}
