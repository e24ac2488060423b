using JaldeMex.CustomerSoftware.Kernel.NCover;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.NetherlandsNen
{
    /// <summary>
    /// Adds no behaviour; the constructor only keeps creation inside the assembly.
    /// </summary>
    [CoverageExclude]
    public class ActiveConductorSizingController : EuropeCenelec.ActiveConductorSizingController
    {
        protected internal ActiveConductorSizingController() { }
    }
}
