namespace JaldeMex.Automation.SoMachineBasic.Catalog.EntitiesCatalog
{
    /// <summary>
    /// The properties of a catalogue device that can be read one by one.
    /// </summary>
    public enum DetailFields
    {
    }
}
