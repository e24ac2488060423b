using JaldeMex.CustomerSoftware.Kernel.Controller;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;

namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
    /// <summary>
    /// Property edit use case for the upstream network feeder, with base treatment only.
    /// </summary>
    public class UseCaseChangePropertyHVNetworkFeeder : UseCaseChangeProperty
    {
        public UseCaseChangePropertyHVNetworkFeeder(KernelController theParentController)
            : base(theParentController)
        {
        }

        /// <summary>
        /// Accepts only HVNetworkFeeder components as owners of the edited property.
        /// </summary>
        protected override bool CheckComponentType(ElectricalEquipment.ElectricalProperties.IHasElectricalProperty theComponent)
        {
            return CheckElectricalComponentWithType(theComponent, typeof(HVNetworkFeeder));
        }
    }
}
