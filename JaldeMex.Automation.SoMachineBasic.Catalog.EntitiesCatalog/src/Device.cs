namespace JaldeMex.Automation.SoMachineBasic.Catalog.EntitiesCatalog
{
    /// <summary>
    /// A device of the catalogue (controller, cartridge, expansion module, modem, option).
    /// </summary>
    public class Device
    {
    }
}
