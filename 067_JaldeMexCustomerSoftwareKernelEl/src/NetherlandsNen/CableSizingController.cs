using JaldeMex.CustomerSoftware.Kernel.NCover;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.NetherlandsNen
{
    /// <summary>
    /// Only narrows construction to the assembly and its subclasses.
    /// </summary>
    [CoverageExclude]
    public class CableSizingController : EuropeCenelec.CableSizingController
    {
        protected internal CableSizingController() { }
    }
}
