namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties
{
    /// <summary>
    /// delegate to change the locked state property of an electical property
    /// </summary>
    /// <param name="theElectricalPropertyToModify">the electrical property to modify</param>
    /// <param name="theNewValueToSet">the new value of the locked property to set</param>
    /// <returns>true if the property is set, false if not</returns>
    public delegate bool ChangeIsLockedPropertyDelegate(ElectricalProperty theElectricalPropertyToModify, bool theNewValueToSet);
}
