namespace JaldeMex.Automation.SoMachineBasic.Catalog.EntitiesCatalog
{
    /// <summary>
    /// The current counterpart of a TwidoSuite reference.
    /// </summary>
    public class TwidoObject
    {
    }
}
