using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
using N_Equipment = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using N_Sizing = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.FranceNfc;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.Logging;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.BelgiumNfc
{
    /// <summary>
    /// Belgium PE sizing follows the French rules unchanged.
    /// </summary>
    public class PEConductorSizingController : N_Sizing::PEConductorSizingController
    {
        protected internal PEConductorSizingController(CableSizingWishes cableSizingWishes, double phaseConductorSection, int phaseConductorNumberOf, double peMaximumSection, int maximumParallelConductor) : base(cableSizingWishes, phaseConductorSection, phaseConductorNumberOf, peMaximumSection, maximumParallelConductor)
        {
        }
    }
}
