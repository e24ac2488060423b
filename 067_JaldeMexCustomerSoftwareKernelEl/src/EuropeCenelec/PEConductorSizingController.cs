using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
using N_Sizing = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.InternationalIec;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using N_Equipment = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.EuropeCenelec
{
    /// <summary>
    /// Takes all PE sizing rules from the IEC controller. Arguments pass straight through to the
    /// base.
    /// </summary>
    public class PEConductorSizingController : N_Sizing::PEConductorSizingController
    {
        protected internal PEConductorSizingController(CableSizingWishes cableSizingWishes, double phaseConductorSection, int phaseConductorNumberOf, double peMaximumSection, int maximumParallelConductor) : base(cableSizingWishes, phaseConductorSection, phaseConductorNumberOf, peMaximumSection, maximumParallelConductor)
        {
        }
    }
}
