using JaldeMex.CustomerSoftware.Kernel.Controller;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
    /// <summary>
    /// Property edit use case for medium-voltage switchgear; it adds no treatment of its own and
    /// relies on the base use case once the type check passes.
    /// </summary>
    public class UseCaseChangePropertyMVSwitchgear : UseCaseChangeProperty
    {
        public UseCaseChangePropertyMVSwitchgear(KernelController theParentController)
            : base(theParentController)
        {
        }

        /// <summary>
        /// Accepts only MVSwitchgear components as owners of the edited property.
        /// </summary>
        protected override bool CheckComponentType(IHasElectricalProperty theComponent)
        {
            return CheckElectricalComponentWithType(theComponent, typeof(MVSwitchgear));
        }
    }
}
