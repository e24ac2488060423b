namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties
{
    /// <summary>
    /// delegate to change a property in a owner component. Use this delegate if you have to undo-redo your command
    /// </summary>
    /// <param name="ownerComponent">the component which is the owner of the property to change</param>
    /// <param name="theElectricalPropertyToModify">the electrical property to modify</param>
    /// <param name="theNewValueToSet">the new value we want to use</param>
    /// <param name="theNewDisplayValueToSet">the new value to display</param>
    /// <param name="optionalParameters">optional parameters. Use for instance this to transmit a PastedPropertyOperation.AddCount</param>
    /// <returns>true if the property is set, false if not</returns>
    public delegate bool ChangePropertyDelegate(IHasElectricalProperty ownerComponent, ElectricalProperty theElectricalPropertyToModify, object theNewValueToSet, string theNewDisplayValueToSet, params object[] optionalParameters);
}
